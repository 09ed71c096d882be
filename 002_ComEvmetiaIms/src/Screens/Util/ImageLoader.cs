/*
 * Supplies bitmaps for user photos and chat previews, looking first in two size-bounded memory
 * caches, then in files on storage, and for user photos finally on the server. LoadImage shows a
 * placeholder at once. It then either finishes on the calling thread (sync) or passes storage
 * reads to the thread pool and downloads to one worker handler, with results applied through the
 * UI handler. Each target view is tagged with its request under _checkLock, so a result for a view
 * already reused elsewhere is cached but not shown.
 */
using System;
using System.IO;
using System.Threading;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Bitmap = Android.Graphics.Bitmap;
using File = Java.IO.File;
using Path = System.IO.Path;
using Thread = System.Threading.Thread;
using Uri = Android.Net.Uri;

namespace Com.Evmetia.Ims.Screens.Util
{
    /// <summary>
    /// Download images in separate thread from network.
    /// Store it in memory cache for user photos and preview photos (for messages)
    /// Delegate set image to component via weak reference
    /// </summary>
    public class ImageLoader
    {
        private Context _context;

        // Cache limit 6Mb for user photos and Height*Width*Quality*NumberOfImages for previews
        // Bitmap Quality = 4 bytes (GetConfig = RGBA_8888)
        // Define other qualities RGB_565 (2bytes), ARGB_4444 (2bytes), ALPHA_8 (1byte)    
        private const int Mb = 1048576; //1024 x 1024          
        /// <summary>
        /// 6 × 1048576 = 6291456 bytes for user photos.
        /// </summary>
        private const int UserPhotosMemoryLimit = 6 * Mb;
        /// <summary>
        /// Byte limit of the preview cache, computed from the chat balloon size.
        /// </summary>
        private readonly int PhotosPreviewMemoryLimit;

        private ImageCache _userImagesCache;
        private ImageCache _photoPreviewCache;
        private Handler _uiHandler;
        private Handler _workerHandler;
        private EvmeTiaLogger _logger;
        private Bitmap _defaultBitmapSmall;
        private Bitmap _defaultBitmapBig;

        public ImageLoader(Context context)
        {
            _context = context;
            _logger = EvmetiaLoggerFactory.CreateLogger("ImageLoader");

            _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
            _workerHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.ImageLoader);

            // Must run before InitCaches, which sizes the preview cache from this value.
            PhotosPreviewMemoryLimit = CalculatePreviewCacheSize();
            InitCaches();
        }

        #region Init Caches

        private void InitCaches()
        {
            _userImagesCache = new ImageCache(UserPhotosMemoryLimit);
            _photoPreviewCache = new ImageCache(PhotosPreviewMemoryLimit);
        }

        #endregion

        #region Default Bitmaps

        /// <summary>
        /// Default preview image
        /// </summary>
        public Bitmap DefaultThumbBig
        {
            // Decodes the resource again when the cached placeholder is missing or has been
            // recycled, and tracks the recycled case.
            get
            {
                var needRecycle = _defaultBitmapBig != null && _defaultBitmapBig.IsRecycled;
                if (needRecycle) EvmeTiaApplication.InsightsTrack("DefaultBitmapBig recycled");
                if (_defaultBitmapBig == null || needRecycle)
                    _defaultBitmapBig = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.no_photo_big);
                return _defaultBitmapBig;
            }
        }

        /// <summary>
        /// Default profile/avatar image
        /// </summary>
        public Bitmap DefaultThumbSmall
        {
            // Follows the same rule as DefaultThumbBig for the small placeholder.
            get
            {
                var needRecycle = _defaultBitmapSmall != null && _defaultBitmapSmall.IsRecycled;
                if (needRecycle) EvmeTiaApplication.InsightsTrack("DefaultBitmapSmall recycled");
                if (_defaultBitmapSmall == null || needRecycle)
                    _defaultBitmapSmall = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.no_photo_small);
                return _defaultBitmapSmall;
            }
        }

        /// <summary>
        /// Previews and any other type get no placeholder, so the view is set to null until the
        /// real image arrives.
        /// </summary>
        private Bitmap GetDefaultThumb(ImageRequest request)
        {
            if (ImageRequest.PhotoType.SmallThumbnail == request.Type)
            {
                return DefaultThumbSmall;
            }

            if (ImageRequest.PhotoType.BigThumbnail == request.Type)
            {
                return DefaultThumbBig;
            }

            return null;
        }

        #endregion

        #region Cache size calculation

        /// <summary>
        /// Allows room for ten full-size balloons at 4 bytes per pixel; for a 400 × 300 balloon
        /// that is 400 × 300 × 4 × 10 = 4800000 bytes.
        /// </summary>
        private int CalculatePreviewCacheSize()
        {
            var app = EvmeTiaApplication.App;
            var width = app.ChatBalloonMaxSize.Item1;
            var height = app.ChatBalloonMaxSize.Item2;
            var quality = 4; // = GetConfig=RGBA_8888
            var numberOfImages = 10;
            return width * height * quality * numberOfImages;
        }

        #endregion

        #region Sanitize cache keys

        /// <summary>
        /// For prefix P, UserId 42 and ImageId 7 the key is P_42_7.
        /// </summary>
        private string GenerateUserCacheKey(UserImageRequest request)
        {
            // Key to avoid evicting not thumb user photo (ex. user photo QR Code)
            return $"{request.GetAttrPrefix()}_{request.UserId}_{request.ImageId}";
        }

        private string GeneratePreviewCacheKey(ChatPreviewRequest request)
        {
            return $"{request.GetAttrPrefix()}_{request.Name}";
        }

        #endregion

        #region Cache purging methods

        public void PurgeAllCaches()
        {
            PurgePreviewCache();
            PurgeUserPhotosCache();
        }

        /// <summary>
        /// Cleanup image preview cache
        /// </summary>
        public void PurgePreviewCache()
        {
            _photoPreviewCache.EvictAll();
        }

        /// <summary>
        /// Cleanup user images cache
        /// </summary>
        public void PurgeUserPhotosCache()
        {
            _userImagesCache.EvictAll();
        }

        #endregion

        #region Load and store images methods

        /// <summary>
        /// Load photos for ImageView in a smart way:
        /// 1. Check if this photo loaded already for this view - exit.
        /// 2. Set default image
        /// 3. Find in memory cache and display.
        /// 4. Try to load from SD.
        /// 5. Bonus: Try to download from server.
        /// </summary>
        /// <returns>Image</returns>
        public Bitmap LoadImage(ImageRequest request, IImageSetable imageSetable = null, bool sync = false)
        {
            // Steps in order: tag the view under _checkLock and show the placeholder. An invalid
            // request stops there with the placeholder. Otherwise try memory, then fall back to
            // storage and download. In sync mode the bitmap found is returned (null if every
            // source failed). In async mode null is returned, and the result reaches the view and
            // the listener later.
            WeakReference imageRef = null;
            var defaultBitmap = GetDefaultThumb(request);

            // set image
            if (imageSetable != null)
            {
                // The tag is written before any work starts, so CheckIfRequestValid can compare it
                // with the request that each later step carries.
                lock (_checkLock)
                {
                    // Assign tag before anything. This tag will let us know if this async task is still valid.
                    imageSetable.AsView().SetTag(Resource.Id.photo_request_token, request);
                }

                imageSetable.SetImageBitmap(defaultBitmap);
                imageRef = new WeakReference(imageSetable);
            }

            if (!request.IsValid)
                return defaultBitmap;

            // Try to find it in cache or storage
            var bitmap = GetFromCache(request);
            // A recycled cached bitmap counts as a miss and is loaded again.
            var bitmapInvalid = bitmap != null && bitmap.IsRecycled;
            if (bitmapInvalid) EvmeTiaApplication.InsightsTrack("Bitmap recycled");
            if (bitmap != null && !bitmapInvalid)
            {
                Set(request, imageRef, bitmap);
            }
            else
            {
                bitmap = GetFromSDCard(request, imageRef, sync);
                // On a sync load from storage only the cache and the listener are updated; the
                // view keeps the placeholder.
                if (sync)
                    SetSync(request, bitmap);                             
            }

            if (sync)
                return bitmap;

            return null;
        }

        /// <summary>
        /// Returns true only when the view is still alive, its Java handle is non-zero and its tag
        /// is this same request. A view reused for another row carries a newer tag, so the result
        /// is stale.
        /// </summary>
        private bool CheckIfRequestValid(WeakReference imageRef, ImageRequest request)
        {
            lock (_checkLock)
            {

                var imageSetable = imageRef.IsAlive ? imageRef.Target as IImageSetable : null;
                if (imageSetable != null && imageSetable.AsView().Handle != IntPtr.Zero)
                {
                    // Check if the same request is for the saved view
                    if (request == imageSetable.AsView().GetTag(Resource.Id.photo_request_token))
                    {
                        // The attached imageSetable still waits for our data
                        return true;
                    }

                    // It means imageSetable was reused by ListView. Release the link for GC.
                    imageRef = null;
                }

                return false;
            }
        }

        /// <summary>
        /// The cache is chosen by request.Type, and every non-preview request is treated as a
        /// UserImageRequest. The signed-in user's photo is read from AccountSettings instead of
        /// from the user cache.
        /// </summary>
        private Bitmap GetFromCache(ImageRequest request)
        {
            Bitmap bitmap = null;

            if (ImageRequest.PhotoType.Preview == request.Type)
            {
                var previewRequest = request as ChatPreviewRequest;
                bitmap = _photoPreviewCache.GetImage(previewRequest);
            }
            else
            {
                var userRequest = request as UserImageRequest;
                if (userRequest.UserId == EvmeTiaApplication.App.AccountSettings.UserId)
                {
                    // Load current user image from memory.
                    // Keep in memory for fast access and notifications.
                    bitmap = EvmeTiaApplication.App.AccountSettings.UserPhotoCachedBitmap;
                }
                else
                {
                    bitmap = _userImagesCache.GetImage(userRequest);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Null results and requests with PutToCache off are not cached. Unlike GetFromCache, this
        /// method chooses the target cache by the request's runtime class.
        /// </summary>
        private void PutToCache(ImageRequest request, Bitmap bitmap)
        {
            if(bitmap == null || !request.PutToCache) return;
            if (request is ChatPreviewRequest)
                _photoPreviewCache.PutImage(request, bitmap);
            else
                _userImagesCache.PutImage(request, bitmap);
        }

        #region Store/Load from FS

        /// <summary>
        /// Try to Load image from external storage
        /// </summary>
        /// <returns>bitmap or null</returns>
        private Bitmap GetFromSDCard(ImageRequest request, WeakReference imageRef, bool sync)
        {
            // Sync mode reads storage on the calling thread. For user photos with
            // DownloadFromRemote it then downloads and reads the saved file again. Async mode
            // returns null at once: a pool thread reads storage and sets the result with a fade,
            // or queues a download when nothing was found. Both async steps first drop the work if
            // the view has moved on.
            Bitmap bitmap = null;
            if (sync)
            {
                bitmap = GetFromSDByType(request);
                if (bitmap == null && request.DownloadFromRemote && request is UserImageRequest)
                {
                    DownloadUserPhoto(request as UserImageRequest);
                    bitmap = GetFromSDByType(request);
                }
            }
            else
            {
                // Lets offload expensive SD-card IO and photo scaling to thread pool
                ThreadPool.QueueUserWorkItem(delegate (object state)
                {
                    if (imageRef != null && !CheckIfRequestValid(imageRef, request))
                        return;

                    bitmap = GetFromSDByType(request);

                    // Set on UI
                    if (bitmap != null)
                    {
                        Set(request, imageRef, bitmap, true);
                    }
                    else if (request.DownloadFromRemote)
                    {
                        // Downloads go to the image-loader worker handler, not the thread pool, so
                        // network fetches run one at a time, in queue order.
                        _workerHandler.Post(() =>
                        {
                            if (imageRef != null && !CheckIfRequestValid(imageRef, request))
                                return;

                            // Download photo from media server
                            bitmap = DownloadUserPhoto(request as UserImageRequest);
                            // Set is called even with a null bitmap, so the listener learns of a
                            // failed download through OnImageLoadError.
                            Set(request, imageRef, bitmap, true);
                        });
                    }
                });
            }

            return bitmap;
        }

        /// <summary>
        /// Holding _storageLock keeps a read from overlapping SaveUserPhotoToFile while it writes
        /// the same files.
        /// </summary>
        private Bitmap GetFromSDByType(ImageRequest request)
        {
            Bitmap bitmap;

            lock (_storageLock)
            {
                bitmap = null;
                if (ImageRequest.PhotoType.Preview == request.Type)
                {
                    bitmap = GetPreviewFromSD(request as ChatPreviewRequest);
                }
                else
                {
                    // For user photos
                    bitmap = GetUserPhotoFromSD(request as UserImageRequest);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// A preview is scaled from its stored thumbnail in ThumbDir when one exists. Otherwise it
        /// is built from the original file at request.Path and saved there, so the next load takes
        /// the first branch. The saved thumbnail is JPEG when the MIME type contains jpeg, and PNG
        /// for everything else.
        /// </summary>
        private Bitmap GetPreviewFromSD(ChatPreviewRequest request)
        {
            Bitmap bitmap = null;
            Uri uri = null;

            if (System.IO.File.Exists(FileUtils.CreateFileUri(FileUtils.ThumbDir, request.Name, true).Path))
            {
                        _logger.D($"ChatPreviewRequest: path={request.Path}, width={request.Width}, height={request.Height} from thumb dir");
                uri = FileUtils.CreateFileUri(FileUtils.ThumbDir, request.Name, true);
                bitmap = ImageUtils.CreateThumbnail(_context, uri, request.Width, request.Height);
            }
            else
            {
                _logger.D($"ChatPreviewRequest: path={request.Path}, width={request.Width}, height={request.Height} from file dir");
                uri = Uri.FromFile(new File(request.Path));
                var mimeType = FileUtils.GetMimeType(request.Path);
                var newUri = FileUtils.CreateFileUri(FileUtils.ThumbDir, request.Name, true);
                bitmap = ImageUtils.CreateThumbFromUriAndStore(_context, uri, newUri, request.Width, request.Height, true, mimeType.Contains("jpeg") ? Bitmap.CompressFormat.Jpeg : Bitmap.CompressFormat.Png);
            }
            return bitmap;
        }

        /// <summary>
        /// Returns null when the user's photo directory is unknown or the file is missing. An
        /// existing file is decoded scaled to a square with ImageSize on each side.
        /// </summary>
        private Bitmap GetUserPhotoFromSD(UserImageRequest request)
        {
            var fileDir = request.GetPhotoFullFileDirPath();
            if (string.IsNullOrEmpty(fileDir))
                return null;

            var filePath = Path.Combine(fileDir, request.GetPhotoFileName());

            if (System.IO.File.Exists(filePath))
            {
                // Create thumbnail from file
                var uri = Uri.FromFile(new Java.IO.File(filePath));
                var sideSize = request.ImageSize;
                var bitmap = ImageUtils.CreateBitmapFromUri(EvmeTiaApplication.App, uri, sideSize, sideSize, true);
                if (bitmap != null)
                    return bitmap;
            }
            return null;
        }

        /// <summary>
        /// Return loaded user image from remote storage
        /// </summary>
        /// <returns>Bitmap or default thumbnail or null on error</returns>
        private Bitmap DownloadUserPhoto(UserImageRequest request)
        {
            // Downloads run one at a time under _downloadLock. The storage check inside the lock
            // lets a request queued behind another for the same photo reuse the file just saved
            // instead of fetching it again. The network call runs outside _storageLock, and any
            // exception yields null.
            Bitmap bitmap;
            lock (_downloadLock)
            {
                try
                {
                    // Double check
                    var checkExists = GetFromSDByType(request);

                    if (checkExists != null)
                        return checkExists;

                    var photoData = EvmeTiaApplication.App.Core.File.GetImage(request.UserId, null);
                    // Item2 of the returned pair holds the image bytes.
                    bitmap = SaveUserPhotoToFile(photoData.Item2, request);
                }
                catch (Exception)
                {
                    bitmap = null;
                }

                return bitmap;
            }
        }

        /// <summary>
        /// Writes the downloaded bytes as the full photo under cache/UserId. It then re-encodes
        /// that file as PNG after decoding it with MaxPhotoWidth for both sizes, and derives big
        /// and small thumbnail files from it. All three files are written whatever the request
        /// type; bitmaps not asked for are recycled, and the one matching request.Type is returned.
        /// Any exception returns null.
        /// </summary>
        private Bitmap SaveUserPhotoToFile(byte[] data, UserImageRequest request)
        {
            lock (_storageLock)
            {
                try // Decode image from byte array
                {
                    var dir = Path.Combine("cache", request.UserId.ToString());

                    var fileUri = FileUtils.CreateFileUri(dir, UserImageRequest.CreatePhotoFileName(ImageRequest.PhotoType.Default, request.ImageId));
                    var bigImgUri = FileUtils.CreateFileUri(dir,
                        UserImageRequest.CreatePhotoFileName(ImageRequest.PhotoType.BigThumbnail, request.ImageId));
                    var thumbUri = FileUtils.CreateFileUri(dir, UserImageRequest.CreatePhotoFileName(ImageRequest.PhotoType.SmallThumbnail, request.ImageId));

                    // Store photo on SD card
                    Stream output = null;
                    try
                    {
                        output = _context.ContentResolver.OpenOutputStream(fileUri);
                        output.Write(data, 0, data.Length);
                    }
                    finally
                    {
                        if (output != null)
                        {
                            output.Close();
                            output.Dispose();
                        }

                        if (data != null)
                            // Clears arc after we don't need that value array anymore
                            Array.Clear(data, 0, data.Length);
                    }

                    // Create Bitmaps from data on SD
                    var bitmap = ImageUtils.CreateBitmapFromUri(_context, fileUri,
                        ImageUtils.MaxPhotoWidth, ImageUtils.MaxPhotoWidth, false);
                    // Overwrites the raw download in place with the PNG at quality 100; the
                    // thumbnails are then read from this file.
                    ImageUtils.StoreBitmap(_context, bitmap, fileUri, Bitmap.CompressFormat.Png, 100);
                    if (request.Type != ImageRequest.PhotoType.Default)
                    {
                        // Recycle only if we don't need return
                        if (!bitmap.IsRecycled) bitmap.Recycle();
                    }

                    var bigImgBitmap = ImageUtils.CreateThumbFromUriAndStore(_context, fileUri, bigImgUri,
                        ImageUtils.MaxPhotoBigThumbnailWidth, ImageUtils.MaxPhotoBigThumbnailWidth, true,
                        Bitmap.CompressFormat.Png);
                    if (request.Type != ImageRequest.PhotoType.BigThumbnail)
                        bigImgBitmap.Recycle();

                    var thumbBitmap = ImageUtils.CreateThumbFromUriAndStore(_context, fileUri, thumbUri,
                        ImageUtils.MaxPhotoThumbnailHeight, ImageUtils.MaxPhotoThumbnailHeight, true,
                        Bitmap.CompressFormat.Png);
                    if (request.Type != ImageRequest.PhotoType.SmallThumbnail)
                        thumbBitmap.Recycle();

                    // return result
                    if (request.Type == ImageRequest.PhotoType.Default) return bitmap;
                    if (request.Type == ImageRequest.PhotoType.BigThumbnail) return bigImgBitmap;
                    return thumbBitmap;

                }
                catch (Exception) { }
                return null;
            }
        }
        #endregion

        #endregion

        #region Set bitmap methods

        /// <summary>
        /// Used by sync loads: caches and notifies the listener but never touches a view.
        /// </summary>
        private void SetSync(ImageRequest request, Bitmap bitmap)
        {
            PutToCache(request, bitmap);
            NotifyListener(request, bitmap);
        }

        private void Set(ImageRequest request, WeakReference imageReference, Bitmap bitmap, bool withAnimation = false)
        {
            // Calls SetOnUI directly when already on the main looper and otherwise posts it to the
            // UI handler, so views are only changed on the main thread.
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                SetOnUI(request, imageReference, bitmap, withAnimation);
            }
            else
            {
                _uiHandler.Post(() => { SetOnUI(request, imageReference, bitmap, withAnimation); });
            }
        }

        private void SetOnUI(ImageRequest request, WeakReference imageReference, Bitmap bitmap, bool withAnimation)
        {
            // Caching happens before the validity check, so a result that arrives for a reused
            // view still fills the cache.
            PutToCache(request, bitmap);

            if (imageReference != null)
            {
                // A stale result returns here, before NotifyListener. The listener is told only
                // when there is no view or the view still waits for this request.
                if (!CheckIfRequestValid(imageReference, request))
                    return;

                var imageSetable = imageReference.Target as IImageSetable;

                // Set Image; a failed download (null) keeps the default image shown earlier.
                if (imageSetable != null && bitmap != null)
                {
                    imageSetable.SetImageBitmap(bitmap);
                    if (withAnimation)
                    {
                        var view = imageSetable.AsView();
                        view.Alpha = 0;
                        int durationOfFade = 300;
                        // Fades the view in from alpha 0 to 1 over 300 ms.
                        ObjectAnimator.OfFloat(view, "alpha", 0f, 1f).SetDuration(durationOfFade).Start();
                    }
                }
            }

            NotifyListener(request, bitmap);
        }

        /// <summary>
        /// A null bitmap reports OnImageLoadError and any other bitmap reports OnImageLoaded;
        /// requests without a listener are skipped.
        /// </summary>
        private void NotifyListener(ImageRequest request, Bitmap bitmap)
        {
            // notify listener
            if (request.Listener != null)
            {
                if (bitmap == null)
                {
                    request.Listener.OnImageLoadError(request);
                }
                else
                {
                    request.Listener.OnImageLoaded(request, bitmap);
                }
            }
        }

        #endregion

        #region Locks

        /// <summary>
        /// _checkLock guards view tags, _storageLock guards file reads and writes, and
        /// _downloadLock guards server fetches. DownloadUserPhoto takes _downloadLock before
        /// _storageLock.
        /// </summary>
        private object _checkLock = new object();
        private object _storageLock = new object();
        private object _downloadLock = new object();

        #endregion

    }
}
