/*
 * Fluent builder for image requests. Its four static factories pick the photo type and size, then
 * create either a user photo request or a chat preview request; the constructors are private, so
 * these factories are the only way in. The setters change that same request, and Build hands it
 * back.
 */
using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Screens.Util
{
    public class ImageRequestBuilder
    {
        /// <summary>
        /// The request is held per builder, so setters and Build act only on the request
        /// this builder created.
        /// </summary>
        private readonly ImageRequest _request;

        private ImageRequestBuilder(ImageRequest.PhotoType photoType, int imageSize, long userId, string imageId)
        {
            // The image size comes from the ImageUtils constant the calling factory picked, for
            // example MaxPhotoThumbnailWidth for small thumbnails.
            _request = new UserImageRequest(photoType, imageSize, userId, imageId);
        }

        private ImageRequestBuilder(ImageRequest.PhotoType photoType, string path, string name, int width, int height)
        {
            _request = new ChatPreviewRequest(photoType, path, name, width, height);
            // Previews are local-only by default, overriding the base default of true.
            // DownloadFromRemote(true) can switch this back.
            _request.DownloadFromRemote = false;
        }

        public static ImageRequestBuilder SmallThumbnailRequest(long userId, string imageId)
        {
            return new ImageRequestBuilder(ImageRequest.PhotoType.SmallThumbnail, ImageUtils.MaxPhotoThumbnailWidth, userId, imageId);
        }

        public static ImageRequestBuilder BigThumbnailRequest(long userId, string imageId)
        {
            return new ImageRequestBuilder(ImageRequest.PhotoType.BigThumbnail, ImageUtils.MaxPhotoBigThumbnailWidth, userId, imageId);
        }

        public static ImageRequestBuilder DefaultPhotoRequest(long userId, string imageId)
        {
            return new ImageRequestBuilder(ImageRequest.PhotoType.Default, ImageUtils.MaxPhotoWidth, userId, imageId);
        }

        /// <summary>
        /// Width and height pass straight through. BalloonPreviewViewBinder supplies the app's
        /// ChatBalloonMaxSize.
        /// </summary>
        public static ImageRequestBuilder PreviewRequest(string path, string name, int width, int height)
        {
            return new ImageRequestBuilder(ImageRequest.PhotoType.Preview, path, name, width, height);
        }

        /// <summary>
        /// Each setter returns this, so calls can be chained before Build.
        /// </summary>
        public ImageRequestBuilder PutToCache(bool putToCache)
        {
            _request.PutToCache = putToCache;
            return this;
        }

        public ImageRequestBuilder DownloadFromRemote(bool downloadFromRemote)
        {
            _request.DownloadFromRemote = downloadFromRemote;
            return this;
        }

        public ImageRequestBuilder SetListener(IImageLoaderListener listener)
        {
            _request.Listener = listener;
            return this;
        }

        /// <summary>
        /// Build returns this builder's request itself, not a copy.
        /// </summary>
        public ImageRequest Build()
        {
            return _request;
        }
    }
}
