using System;
using System.Collections.Generic;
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
    /// <summary>
    /// This interface represents a list of Image objects.
    /// </summary>
    public interface IImageList : IParcelable, IJavaObject, IDisposable
    {
        /// <summary>
        /// Maps bucket ids to names.
        /// </summary>
        Dictionary<string, string> GetBucketIds ();

        void Deactivate ();
        
        /// <summary>
        /// The index passed to GetImageAt runs from 0 to GetCount() minus 1.
        /// </summary>
        int GetCount ();

        bool IsEmpty ();

        /// <summary>
        /// Gets the I media item at. The position is 0-indexed
        /// </summary>
        /// <returns></returns>
        /// <param name="i">The index.</param>
        IImage GetImageAt (int i);

        /// <summary>
        /// Gets the I media item for URI.
        /// </summary>
        /// <returns></returns>
        /// <param name="uri">URI.</param>
        IImage GetImageForUri (System.Uri uri);

        /// <summary>
        /// The bool tells whether the removal happened.
        /// </summary>
        bool RemoveImage (IImage image);

        bool RemoveImageAt(int i);

        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <returns>The image index.</returns>
        /// <param name="image">Image.</param>
        int GetImageIndex (IImage image);

        /// <summary>
        /// Checks the thumbnail of the image at this index.
        /// </summary>
        void CheckThumbnail(int index);

        /// <summary>
        /// Open takes a ContentResolver and comes before image reads; Close pairs with it.
        /// </summary>
        void Open (ContentResolver resolver);

        void Close ();

    }
}
