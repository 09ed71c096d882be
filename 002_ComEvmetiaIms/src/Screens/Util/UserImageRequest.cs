/*
 * Request for one user's photo, identified by user id and image id at a given size. It derives a
 * cache key, an on-disk file name and a per-user cache directory. The file name and the directory
 * are kept after they are first computed.
 */
using System;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Utilities.FileUtilities;

namespace Com.Evmetia.Ims.Screens.Util
{
    public class UserImageRequest : ImageRequest
    {
        private string _fullFileDirPath;
        private string _fileName;

        public UserImageRequest(PhotoType photoType, int imageSize, long userId, string imageId)
            : base(photoType)
        {
            UserId = userId;
            ImageId = imageId;
            ImageSize = imageSize;
        }

        public long UserId { get; private set; }

        public string ImageId { get; private set; }

        public int ImageSize { get; private set; }

        /// <summary>
        /// The external storage check runs on every call, even after the path is stored. If it
        /// fails, the method returns null. The directory is the "cache" files directory joined with
        /// the user id, so user 42 gives ".../42". A NullReferenceException while building it is
        /// swallowed and leaves the field null, so the next call tries again.
        /// </summary>
        public string GetPhotoFullFileDirPath()
        {
            if (!FileUtils.CheckExternalStorageState())
            {
                return null;
            }
            if (_fullFileDirPath == null)
            {
                try
                {
                    _fullFileDirPath = System.IO.Path.Combine(FileUtils.GetFilesDirectory("cache").AbsolutePath, UserId.ToString());
                }
                catch (NullReferenceException)
                { }
            }
            return _fullFileDirPath;
        }

        public string GetPhotoFileName()
        {
            if (_fileName == null)
            {
                // Gives the same result as CreatePhotoFileName. For example, SmallThumbnail with
                // image id "abc" gives "smallthumb_abc".
                _fileName = string.Format("{0}_{1}", GetAttrPrefix(), ImageId);
            }
            return _fileName;
        }

        /// <summary>
        /// Static form, for callers that have a type and image id but no request.
        /// </summary>
        public static string CreatePhotoFileName(PhotoType type, string imageId)
        {
            return string.Format("{0}_{1}", ((PhotoTypeAttr)EnumHelper.GetAttr(type)).Prefix, imageId);
        }

        public override string ToString()
        {
            return string.Format("base {0}, {1}", base.ToString(), string.Format("[UserImageRequest: UserId={0}, ImageId={1}]", UserId, ImageId));
        }

        public override bool IsValid
        {
            get
            {
                // Valid only with a positive user id and an image id that is not blank. For
                // example, UserId 0 is invalid.
                return UserId > 0L && !string.IsNullOrEmpty(ImageId) && !string.IsNullOrWhiteSpace(ImageId);
            }
        }

        public override string GenerateCacheKey()
        {
            // Unlike the file name, the key includes the user id. For example, BigThumbnail, user
            // 42 and image "abc" give "bigthumb_42_abc".
            return string.Format("{0}_{1}_{2}", GetAttrPrefix(), UserId, ImageId);
        }
    }
}
