/*
 * Holds the menu's navigation entries and the messages entry's label and unread-count views,
 * looked up by resource id in the constructor. NavArchive and NavProfile are not set by the
 * constructor, so they stay null unless a caller assigns them.
 */
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;

namespace Com.Evmetia.Ims.Screens.SlideMenu.Wrappers
{
	public class SlidingNavigationHolder : BaseViewHolder
	{

		public FrameLayout NavStatus { get; set; }

		public FrameLayout NavContacts { get; set; }

		public FrameLayout NavMessages { get; set; }

		public FrameLayout NavArchive { get; set; }

		public FrameLayout NavSettings { get; set; }

		public FrameLayout NavProfile { get; set; }

		public FrameLayout NavExit { get; set; }


		public TextView MessagesTextView { get; set; }

		public TextView NewMessagesView { get; set; }


		public SlidingNavigationHolder(View view) : base(view)
		{
			NavStatus = (FrameLayout) view.FindViewById(Resource.Id.nav_status_holder);
			NavContacts = (FrameLayout)view.FindViewById(Resource.Id.nav_contacts_holder);
			NavMessages = (FrameLayout)view.FindViewById(Resource.Id.nav_messages_holder);
			NavSettings = (FrameLayout) view.FindViewById(Resource.Id.nav_settings_holder);
			NavExit = (FrameLayout) view.FindViewById(Resource.Id.nav_exit_holder);

			// These lookups search only inside NavMessages, so they must come after it is
			// assigned; if that id is missing, NavMessages is null and this line throws.
			MessagesTextView = (TextView) NavMessages.FindViewById(Resource.Id.tv_navtext);
			NewMessagesView = (TextView) NavMessages.FindViewById(Resource.Id.unread_messages_text);
		}
	}
}
