/*
 * Shows the typing indicator row. When the adapter's ShowTyping flag is set, it shows the typer's
 * avatar and starts a frame animation. When the flag clears, it hides both and stops the
 * animation. Bind acts only when the flag and the animation's running state disagree, so repeated
 * binds in the same state change nothing.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chat.Adapters;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Com.Evmetia.Ims.Screens.Widget.ListViewBinders;
using Com.Evmetia.Ims.Utilities.PhotoUtils;

namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
    public class TypingViewBinderItem : BaseViewBinderItem<ChatBinderElement, ChatBinderSettings>
    {
        private readonly View _content;
        private readonly AvatarView _photoView;
        private readonly ImageView _typingView;
        private readonly AnimationDrawable _frameAnimation;
        private readonly ChatMessagesAdapter _adapter;

        public TypingViewBinderItem(ChatMessagesAdapter adapter, View view)
            :base(view)
        {
            _adapter = adapter;
            _content = view.FindViewById(Resource.Id.view_chat_balloon_content);
            _photoView = view.FindViewById<AvatarView>(Resource.Id.view_chat_photo);
            _typingView = view.FindViewById<ImageView>(Resource.Id.view_chat_typing);
            // If the image's drawable is not an AnimationDrawable, this field is null and Bind
            // throws at IsRunning.
            _frameAnimation = _typingView.Drawable as AnimationDrawable;
        }

        public override void Bind(ChatBinderElement binderElement, ChatBinderSettings settings)
        {
            base.Bind(binderElement, settings);
            // The not-running check means the photo is set and the animation started only once,
            // not on every rebind while typing goes on.
            if (_adapter.ShowTyping && !_frameAnimation.IsRunning)
            {
                _adapter.SetPhoto(binderElement.CurrentUserId, binderElement.CurrenImageId, _photoView);
                _photoView.Visibility = ViewStates.Visible;
                _typingView.Visibility = ViewStates.Visible;
                _frameAnimation.Start();
            }
            else if (!_adapter.ShowTyping && _frameAnimation.IsRunning)
            {
                // Invisible rather than Gone, so the row keeps its space while the indicator is
                // hidden.
                _photoView.Visibility = ViewStates.Invisible;
                _typingView.Visibility = ViewStates.Invisible;
                _frameAnimation.Stop();
            }
        }
    }
}
