/*
 * Wraps a chat-list header row view and exposes its header TextView, found once in the
 * constructor.
 */
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Com.Evmetia.Ims.Screens.Wrappers;
using Android.Util;

namespace Com.Evmetia.Ims.Screens.Chats.Wrappers
{
    public class ChatsListHeaderItemWrapper : BaseViewWrapper
    {
        public TextView HeaderField { get; set; }

        public ChatsListHeaderItemWrapper(View baseView) : base(baseView)
        {
            // The cast throws InvalidCastException if that view is not a TextView.
            HeaderField = (TextView)baseView.FindViewById(Resource.Id.chat_header_textview);
        }

    }
}
