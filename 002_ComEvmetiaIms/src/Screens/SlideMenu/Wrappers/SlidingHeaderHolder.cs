/*
 * Keeps a header row's content frame and title text view, found by resource id when the holder is
 * built.
 */
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;

namespace Com.Evmetia.Ims.Screens.SlideMenu.Wrappers
{
	public class SlidingHeaderHolder : BaseViewHolder
	{

		public FrameLayout Content { get; set; }

		public TextView HeaderText { get; set; }

		public SlidingHeaderHolder(View view) : base(view)
		{
			Content = (FrameLayout) view.FindViewById(Resource.Id.content_layout);
			HeaderText = (TextView) view.FindViewById(Resource.Id.header_tv);
		}
	}
}
