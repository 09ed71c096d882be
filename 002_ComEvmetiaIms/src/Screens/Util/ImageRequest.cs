/*
 * Abstract base for image-loading requests. It holds the photo type, the remote-download and
 * caching flags, and a listener. Subclasses must supply a cache key. Each PhotoType carries a
 * prefix through PhotoTypeAttr; GetAttrPrefix reads it once and keeps it, and subclasses build
 * their keys and file names from it.
 */
using System;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities;
using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Util
{
    public abstract class ImageRequest : Java.Lang.Object, ICacheable
    {
        private string _attrPrefix;

        /// <summary>
        /// The JNI handle constructor sets nothing itself, so Type keeps its default value and both
        /// flags are false.
        /// </summary>
        public ImageRequest(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Both flags default to true. The builder turns DownloadFromRemote off for previews.
        /// </summary>
        public ImageRequest(PhotoType photoType)
        {
            Type = photoType;
            DownloadFromRemote = true;
            PutToCache = true;
        }

        public abstract string GenerateCacheKey();

        public virtual bool IsValid
        {
            get { return true; }
        }

        public PhotoType Type { get; private set; }

        public bool DownloadFromRemote { get; set; }

        public bool PutToCache { get; set; }

        public IImageLoaderListener Listener { get; set; }

        public string GetAttrPrefix()
        {
            if (_attrPrefix == null)
            {
                // The cast needs EnumHelper.GetAttr to return a PhotoTypeAttr. All four PhotoType
                // members declare one. For example, Preview gives "preview".
                _attrPrefix = ((PhotoTypeAttr)EnumHelper.GetAttr(Type)).Prefix;
            }
            return _attrPrefix;
        }

        public override string ToString()
        {
            return string.Format("[ImageRequest: Type={0}, DownloadFromRemote={1}, PutToCache={2}, Listener={3}]", Type, DownloadFromRemote, PutToCache, Listener);
        }

        public enum PhotoType
        {
            [PhotoTypeAttr(Prefix = "default")] Default = 0,
            [PhotoTypeAttr(Prefix = "bigthumb")] BigThumbnail = 1,
            [PhotoTypeAttr(Prefix = "smallthumb")] SmallThumbnail = 2,
            [PhotoTypeAttr(Prefix = "preview")] Preview = 3,
        }

        public class PhotoTypeAttr : EnumHelper.EnumAttr
        {
            public string Prefix { get; set; }
        }
    }
}
