/*
 * Adapter contract for a list with a pinned header, giving header state per position and
 * configuring the header view.
 */
using Android.Views;


namespace Com.Evmetia.Ims.Screens.Widget.HeaderedList
{

    public interface PinnedHeaderAdapter
    {
        int GetPinnedHeaderState(int position);
        void ConfigurePinnedHeader(View header, int position, int alpha);
    }
}
