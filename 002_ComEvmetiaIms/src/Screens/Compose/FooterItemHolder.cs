/*
 * Wraps a row view in a BaseViewHolder without looking up any child views.
 */
using Android.Views;
using Com.Evmetia.Ims.Screens.Wrappers;

namespace Com.Evmetia.Ims.Screens.Compose
{
	public class FooterItemHolder : BaseViewHolder
	{
		public FooterItemHolder(View baseView) : base(baseView)
		{
		}
	}
}
