/*
 * Declares a chat message binder whose binding defers entirely to its base class. Also declares a
 * small adapter that lets a C# delegate act as a ValueAnimator update listener.
 */
using System;
using Android.Animation;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Com.Evmetia.Ims.Screens.Chat.Adapters;
using Com.Evmetia.Ims.Screens.Widget.ListViewBinders;

namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
    [Obsolete]
    public class AnimatedMessageViewBinder : BaseViewBinderItem<ChatBinderElement, ChatBinderSettings>
    {
        private const int RemovalDuration = 500;
        protected readonly ChatMessagesAdapter _adapter;

        private View _contentView;
        private ValueAnimator _valueAnimator;
        private bool _isAnimating;

        /// <summary>
        /// Keeps the adapter and looks up the row's content view by its resource id inside the
        /// inflated item view.
        /// </summary>
        public AnimatedMessageViewBinder(ChatMessagesAdapter adapter, View view) : base(view)
        {
            _adapter = adapter;
            _contentView = view.FindViewById(Resource.Id.contentView);
        }

        public override void Bind(ChatBinderElement binderElement, ChatBinderSettings settings)
        {
            base.Bind(binderElement, settings);
        }



    }
    /// <summary>
    /// Every animation frame is forwarded to the handler. The handler is called without a null
    /// check, so one must be supplied.
    /// </summary>
    public class AnimatorUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
    {
        private Action<ValueAnimator> _handler;

        public AnimatorUpdateListener(Action<ValueAnimator> handler)
        {
            _handler = handler;
        }


        public void OnAnimationUpdate(ValueAnimator animation)
        {
            _handler(animation);
        }
    }
}
