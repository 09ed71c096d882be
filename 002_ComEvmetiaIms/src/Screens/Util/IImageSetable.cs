using Android.Graphics;
using Android.Views;


namespace Com.Evmetia.Ims.Screens.Util
{
    /// <summary>
    /// Lets the image loader set bitmaps on any view type.
    /// </summary>
    public interface IImageSetable
    {
        /// <summary>   
        /// Sets the image bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        void SetImageBitmap(Bitmap bitmap);

        /// <summary>
        /// Returns the implementer as a plain View.
        /// </summary>
        View AsView();
    }
}
