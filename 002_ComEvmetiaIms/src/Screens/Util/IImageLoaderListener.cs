/*
 * Listener told whether an ImageRequest produced a Bitmap or failed.
 */
using Android.Graphics;


namespace Com.Evmetia.Ims.Screens.Util
{

    public interface IImageLoaderListener
    {
        void OnImageLoaded(ImageRequest imageRequest, Bitmap bitmap);
        void OnImageLoadError(ImageRequest imageRequest);
    }
}
