/*
 * Shows a text message in a chat balloon. The base binder sets up the shared balloon first. This
 * binder then fills the text view with either the message or the settings' deleted-message text,
 * and makes links in it clickable. A trailing icon marks the message as deleted, edited or plain.
 * Both icons are loaded lazily and kept for later binds on the same binder.
 */
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chat.Adapters;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
    public class BalloonMessageViewBinder : BalloonViewBinder
    {
        private TextView _messageView;
        private Drawable _trashIcon;
        private Drawable _penIcon;

        public BalloonMessageViewBinder(View view, ChatMessagesAdapter adapter)
            : base(view, adapter)
        {
            _messageView = view.FindViewById<TextView>(Resource.Id.view_chat_text_message);
        }

        public override void Bind(ChatBinderElement binderElement, ChatBinderSettings settings)
        {
            base.Bind(binderElement, settings);
            _messageView.Visibility = ViewStates.Visible;
            // A deleted message shows settings.DeletedMessageText in place of its Msg.
            _messageView.Text = binderElement.CurrentMessage.IsDeleted ? settings.DeletedMessageText : binderElement.CurrentMessage.Msg;
            Linkify.AddLinks(_messageView, MatchOptions.All);
            _messageView.Tag = settings.WindowHasFocus;
            // The deleted check comes first, so a message that is both deleted and edited shows
            // only the trash icon.
            if (binderElement.CurrentMessage.IsDeleted)
            {
                if (_trashIcon == null)
                {
                    _trashIcon = _view.Resources.GetDrawable(Resource.Drawable.ic_small_message_trashed);
                }
                _messageView.SetCompoundDrawablesWithIntrinsicBounds(null, null, _trashIcon, null);
            }
            else if (binderElement.CurrentMessage.MessageVersion > 0 && !binderElement.CurrentMessage.IsFileMessage)
            {
                if (_penIcon == null)
                {
                    _penIcon = _view.Resources.GetDrawable(Resource.Drawable.ic_small_message_edited);
                }
                _messageView.SetCompoundDrawablesWithIntrinsicBounds(null, null, _penIcon, null);
            }
            else
            {
                // The same binder can be bound again for another message, so an icon left from an
                // earlier bind has to be cleared here.
                _messageView.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            }
        }

        protected override BalloonType Type
        {
            get { return BalloonType.Message; }
        }
    }
}
