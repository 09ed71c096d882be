/*
 * Base for objects that fill one list item view; the default Bind records the element in
 * _currentElement for subclasses that call it.
 */
using System;
using Android.Views;

namespace Com.Evmetia.Ims.Screens.Widget.ListViewBinders
{
	public abstract class BaseViewBinder<T, TSettings> : Java.Lang.Object, IViewBinder<T, TSettings>
		where T : IViewBinderElement
		where TSettings : BaseBinderSettings
	{
		protected readonly View _view;

		protected T _currentElement;

		protected BaseViewBinder (View v)
		{
			_view = v;
		}

		public virtual void Bind (T binderElement, TSettings settings)
		{
			_currentElement = binderElement;
		}
	}
}
