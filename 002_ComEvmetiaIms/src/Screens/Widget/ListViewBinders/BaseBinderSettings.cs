/*
 * Base for binder settings; keeps the Context for subclasses as _context.
 */
using Android.Content;

namespace Com.Evmetia.Ims.Screens.Widget.ListViewBinders
{
	public abstract class BaseBinderSettings
	{
		protected Context _context;

		protected BaseBinderSettings (Context context)
		{
			_context = context;
		}
	}
}
