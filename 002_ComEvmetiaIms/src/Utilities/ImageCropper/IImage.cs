/*
 * Describes one image in an IImageList, covering its metadata, dimensions, rotation and bitmaps at
 * full, thumbnail and mini-thumbnail sizes. GetContainer links the image back to its list.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Java.IO;
using Android.Runtime;
using Android.Net;
using Android.Database;

namespace Com.Evmetia.Ims.Utilities.ImageCropper
{
    public interface IImage
    {
        IImageList GetContainer();

        Bitmap FullSizeBitmap (int minSideLength, int maxNumberOfPixels);

        /// <summary>
        /// This overload adds rotation and native-decoding flags on top of the two size limits
        /// taken by the shorter form.
        /// </summary>
        Bitmap FullSizeBitmap (int minSideLength, int maxNumberOfPixels, bool rotateAsNeeded, bool useNative);

        int GetDegreesRotated ();

        Java.IO.InputStream FullSizeImageData ();

        /// <summary>
        /// This returns a System.Uri, not the Android Uri type from the imported Android.Net
        /// namespace.
        /// </summary>
        System.Uri FullSizeImageUri ();

        String GetDataPath ();

        String GetTitle ();

        long GetDateTaken ();

        String GetMimeType ();

        int GetWidth ();

        int GetHeight ();

        bool IsReadonly ();

        bool IsDrm ();

        Bitmap ThumbBitmap (bool rotateAsNeeded);

        Bitmap MiniThumbBitmap ();
        
        bool RotateImageBy (int degrees);

    }
}
