/*
 * Composite binder: Bind keeps the element for BinderElement and passes the same element and
 * settings to each child binder in list order. Subclasses add children to childBindersItems and
 * may override ViewType, which is 0 by default.
 */
using System.Collections.Generic;
using Android.Views;

namespace Com.Evmetia.Ims.Screens.Widget.ListViewBinders
{
	public abstract class BaseViewBinderItem<T, TSettings> : BaseViewBinder<T, TSettings>, IViewBinderItem<T, TSettings>
		where T : IViewBinderElement
		where TSettings : BaseBinderSettings
	{
		protected T _binderElement;

		protected List<BaseViewBinder<T, TSettings>> childBindersItems;

		public virtual int ViewType {
			get {
				return 0;
			}
		}

		public T BinderElement {
			get {
				return _binderElement;
			}
		}

		protected BaseViewBinderItem (View view) : base (view)
		{
			childBindersItems = new List<BaseViewBinder<T, TSettings>> ();
		}

		public override void Bind (T binderElement, TSettings settings)
		{
			_binderElement = binderElement;
			BindChildViewBinders (binderElement, settings);
		}

		private void BindChildViewBinders (T binderElement, TSettings settings)
		{
			// A subclass may set the list to null, in which case no child is bound.
			if (childBindersItems == null) {
				return;
			}
			foreach (BaseViewBinder<T, TSettings> binder in childBindersItems) {
				binder.Bind (binderElement, settings);
			}
		}
	}
}
