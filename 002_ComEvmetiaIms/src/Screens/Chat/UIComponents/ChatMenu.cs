/*
 * A RelativeLayout subclass with no behaviour of its own. The context and attribute constructors
 * serve code and layout inflation, and the handle constructor serves the Xamarin runtime when it
 * wraps an existing Java object.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Chat.UIComponents
{
    public class ChatMenu : RelativeLayout
    {

        private ChatMenu(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        public ChatMenu(Context context) : base(context)
        {

        }

        public ChatMenu(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public ChatMenu(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {

        }
    }
}
