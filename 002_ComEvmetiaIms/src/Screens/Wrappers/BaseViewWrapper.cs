using Android.Views;

namespace Com.Evmetia.Ims.Screens.Wrappers
{
	/// <summary>
	/// ListView row holder: keeps the row view so the child views are looked up only once. It is
	/// stored in the row's Tag, so it is a Java object.
	/// </summary>
	public class BaseViewWrapper : Java.Lang.Object
	{
		public View BaseView { get; private set; }

		public BaseViewWrapper(View baseView)
		{
			BaseView = baseView;
		}
	}
}
