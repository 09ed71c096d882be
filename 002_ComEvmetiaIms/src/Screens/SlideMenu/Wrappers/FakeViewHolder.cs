/*
 * Wraps a row view in the base holder and looks up no child views.
 */
using Android.Views;
using Com.Evmetia.Ims.Screens.Wrappers;

namespace Com.Evmetia.Ims.Screens.SlideMenu.Wrappers
{
	public class FakeViewHolder : BaseViewHolder
	{
		public FakeViewHolder(View view) : base(view)
		{
		
		}
	}
}
