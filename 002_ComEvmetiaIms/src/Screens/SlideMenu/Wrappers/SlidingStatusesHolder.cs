/*
 * Holds the status section of the slide menu: the container, the online and do-not-disturb rows,
 * and one checkbox inside each row. ResetCheckBoxes clears both boxes.
 */
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;

namespace Com.Evmetia.Ims.Screens.SlideMenu.Wrappers
{
	public class SlidingStatusesHolder : BaseViewHolder
	{

		public LinearLayout StatusesContent { get; set; }

		public FrameLayout OnlineContent { get; set; }

		public FrameLayout DndContent { get; set; }

		public CheckBox OnlineCheckbox { get; set; }

		public CheckBox DndCheckbox { get; set; }

		public SlidingStatusesHolder(View view) : base(view)
		{
			StatusesContent = (LinearLayout) view.FindViewById(Resource.Id.statuses_content);
			OnlineContent = (FrameLayout) view.FindViewById(Resource.Id.online_status);
			DndContent = (FrameLayout) view.FindViewById(Resource.Id.dnd_status);
			// Both checkboxes use the same id, so each is searched only inside its own row. A
			// search from the root would find the same box both times.
			OnlineCheckbox = (CheckBox) OnlineContent.FindViewById(Resource.Id.checkbox);
			DndCheckbox = (CheckBox) DndContent.FindViewById(Resource.Id.checkbox);

		}

		public void ResetCheckBoxes()
		{
			OnlineCheckbox.Checked = false;
			DndCheckbox.Checked = false;
		}
	}
}
