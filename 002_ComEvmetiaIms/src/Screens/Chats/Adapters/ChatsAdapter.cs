using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chats;
using Com.Evmetia.Ims.Screens.Chats.Wrappers;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Chats.Adapters
{
    /// <summary>
    /// Recent chats list: one row per chat of the loader, in the loader's order, with a day
    /// header above the first chat of each day. Each row view carries its ChatsListItemWrapper
    /// and takes the clicks and long presses.
    /// </summary>
    public class ChatsAdapter : BaseAdapter
    {
        private readonly Activity _activity;
        private readonly IChatsCallbacks _chatsCallbacks;
        private readonly Action<View> _registerForContextMenu;
        private readonly EventHandler _onItemClick;
        private ChatsLoader _loader;

        public ChatsAdapter(Activity activity, IChatsCallbacks chatsCallbacks, Action<View> registerForContextMenu, EventHandler onItemClick)
        {
            _activity = activity;
            _chatsCallbacks = chatsCallbacks;
            _registerForContextMenu = registerForContextMenu;
            _onItemClick = onItemClick;
        }

        /// <summary>
        /// Takes the loader's current result and redraws the list.
        /// </summary>
        public void SetData(ChatsLoader loader)
        {
            _loader = loader;
            NotifyDataSetChanged();
        }

        public override int Count
        {
            get { return _loader == null ? 0 : _loader.Count; }
        }

        public Mono.EvmeTia.Core.BL.Models.Chat GetUnwrappedItem(int position)
        {
            return _loader.GetEntity(position);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return GetUnwrappedItem(position).ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ChatsListItemWrapper wrapper;
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.layout_chats_list_item, parent, false);
                wrapper = new ChatsListItemWrapper(convertView);
                convertView.Tag = wrapper;
                convertView.Click += _onItemClick;
                _registerForContextMenu(convertView);
            }
            else
            {
                wrapper = (ChatsListItemWrapper)convertView.Tag;
            }
            wrapper.Position = position;

            var chat = GetUnwrappedItem(position);
            BindHeader(wrapper, chat, position);

            wrapper.NameField.Text = chat.Name;
            wrapper.MessageField.Text = chat.IsLastMessageFile
                ? string.Format(_activity.GetString(Resource.String.notification_file), chat.LastMessageText)
                : chat.LastMessageText;
            // A chat without messages has no time.
            var time = chat.LastMessageTime.ToLocalTime();
            wrapper.TimeField.Text = chat.LastMessageTime == default(DateTime) ? "" : TimeUtils.IsToday(time) ? time.ToString("HH:mm") : time.ToString("d");
            wrapper.UnreadField.Text = chat.UnreadMessagesCount.ToString();
            wrapper.UnreadField.Visibility = chat.UnreadMessagesCount > 0 ? ViewStates.Visible : ViewStates.Gone;
            // Marks the chat shown in the tablet's chat pane; on phones the current id is -1.
            wrapper.Content.Activated = chat.ID == _chatsCallbacks.GetCurrentChatId();

            if (chat.IsGroup || chat.Participants.Count == 0)
            {
                wrapper.PhotoView.SetImageResource(Resource.Drawable.ic_avatar_group);
            }
            else
            {
                var contact = chat.Participants[0].Contact;
                wrapper.PhotoView.SetStatus(contact);
                EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contact.UserId, contact.IconNameID).Build(), wrapper.PhotoView);
            }
            return convertView;
        }

        /// <summary>
        /// The first row and every row whose day label differs from the row above show the label.
        /// </summary>
        private void BindHeader(ChatsListItemWrapper wrapper, Mono.EvmeTia.Core.BL.Models.Chat chat, int position)
        {
            string header = TimeUtils.GetSymbolicData(_activity, chat.LastMessageTime);
            bool visible = position == 0 || header != TimeUtils.GetSymbolicData(_activity, GetUnwrappedItem(position - 1).LastMessageTime);
            wrapper.Header.HeaderField.Text = header;
            wrapper.Header.HeaderField.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
