using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;
using Com.Evmetia.Ims.Utilities.PhotoUtils;

namespace Com.Evmetia.Ims.Screens.Chats.Wrappers
{
    /// <summary>
    /// Holds the views of one recent chats row, found once in the base view, which carries the
    /// wrapper in its Tag. Position is the row's index in the loaded chats.
    /// </summary>
    public class ChatsListItemWrapper : BaseViewWrapper
    {
        public int Position { get; set; }

        /// <summary>
        /// The day header above the row, shown when the day changes from the row before.
        /// </summary>
        public ChatsListHeaderItemWrapper Header { get; private set; }

        public View Content { get; private set; }
        public AvatarView PhotoView { get; private set; }
        public TextView NameField { get; private set; }
        public TextView MessageField { get; private set; }
        public TextView TimeField { get; private set; }
        public TextView UnreadField { get; private set; }

        public ChatsListItemWrapper(View baseView) : base(baseView)
        {
            Header = new ChatsListHeaderItemWrapper(baseView);
            Content = baseView.FindViewById(Resource.Id.chats_item_content);
            PhotoView = baseView.FindViewById<AvatarView>(Resource.Id.chats_item_photo);
            NameField = baseView.FindViewById<TextView>(Resource.Id.chats_item_name);
            MessageField = baseView.FindViewById<TextView>(Resource.Id.chats_item_message);
            TimeField = baseView.FindViewById<TextView>(Resource.Id.chats_item_time);
            UnreadField = baseView.FindViewById<TextView>(Resource.Id.chats_item_unread);
        }
    }
}
