/*
 * A ListView that adds a lookup from an item position to the child view currently showing it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Widget
{
    public class BaseListView : ListView
    {

        #region Constructors

        public BaseListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BaseListView(Context context) : base(context)
        {
        }

        public BaseListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BaseListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public BaseListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        #endregion

        /// <summary>
        /// Converts position to a child index by subtracting FirstVisiblePosition minus
        /// HeaderViewsCount. With first visible 5, one header and position 7, the index is 7 - 4 =
        /// 3. Off-screen positions give null, either from GetChildAt or from the caught exception.
        /// </summary>
        public View GetListChild(int position)
        {
            try
            {
                int firstListItemPosition = FirstVisiblePosition - HeaderViewsCount;
                int pos = position - firstListItemPosition;
                return GetChildAt(pos);
            }
            catch (IndexOutOfBoundsException)
            {
                return null;
            }
        }
    }
}
