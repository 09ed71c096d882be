/*
 * Decodes images from content URIs into bitmaps, downsampling them, optionally resizing or
 * centre-cropping them, and rotating them upright according to their EXIF orientation; it can also
 * write bitmaps out to URIs. DetermineDecodeOptionsAndAngle is the shared first step: it reads
 * only the image bounds, picks a power-of-two sample size, and returns the decode options with the
 * orientation angle and the sampled size. CreateBitmapFromUri and CreateThumbnail build on it, the
 * latter cropping through BitmapRegionDecoder, and the store helpers chain these with StoreBitmap.
 * The resize, rotate and circle helpers recycle their input by default once a new bitmap is made,
 * so callers must not reuse it. Small helpers convert dips to pixels.
 */
using Android.Graphics;
using Android.Content;
using Android.Net;
using Android.Media;
using Android.Util;
using Android.OS;
using Java.Lang;
using System;
using Java.IO;
using Com.Evmetia.Ims.Utilities.LoggerUtils;

namespace Com.Evmetia.Ims.Utilities
{
    public class ImageUtils
    {
        /// <summary>
        /// Passing this as a target width or height removes the downsampling limit: the sample size
        /// stays 1 and the resize branch in CreateBitmapFromUri is skipped.
        /// </summary>
        public const int NewSizeWrapContent = -1;

        public static readonly int MaxPhotoWidth = 800;

        public static readonly int MaxPhotoHeight = 800;

        /// <summary>
        /// Thumbnail sizes are filled in by the static constructor from dimension resources; each
        /// height equals its width, so thumbnails are square.
        /// </summary>
        public static readonly int MaxPhotoThumbnailWidth;

        public static readonly int MaxPhotoThumbnailHeight;

        public static readonly int MaxPhotoBigThumbnailWidth;

        public static readonly int MaxPhotoBigThumbnailHeight;

        private static readonly EvmeTiaLogger _logger = EvmetiaLoggerFactory.CreateLogger("ImageUtils");

        static ImageUtils()
        {
            // Runs on first use of the class and needs the application's resources to be available
            // at that moment.
            MaxPhotoThumbnailWidth = EvmeTiaApplication.App.Resources.GetDimensionPixelSize(Resource.Dimension.contact_profile_thumbnail_width);
            MaxPhotoThumbnailHeight = MaxPhotoThumbnailWidth;

            MaxPhotoBigThumbnailWidth = EvmeTiaApplication.App.Resources.GetDimensionPixelSize(Resource.Dimension.contact_profile_big_thumbnail_width);
            MaxPhotoBigThumbnailHeight = MaxPhotoBigThumbnailWidth;
        }

        private static Tuple<BitmapFactory.Options, int[]> DetermineDecodeOptionsAndAngle(Context context,
                Android.Net.Uri imageUri,
                int newImageWidth,
                int newImageHeight)
        {
            var cr = context.ContentResolver;

            //First check the dimensions of the image
            var o = new BitmapFactory.Options();
            // With InJustDecodeBounds set, the decode fills only OutWidth and OutHeight and
            // allocates no pixels.
            o.InJustDecodeBounds = true;
            try
            {
                BitmapFactory.DecodeStream(cr.OpenInputStream(imageUri), null, o);
            }
            catch (FileNotFoundException)
            {
                _logger.D("CreateBitmapFromUri file does not exist: fileUri - " + imageUri.ToString());
                // A missing file yields null, which both public callers pass on as "no bitmap".
                return null;
            }

            var newWidth = o.OutWidth;
            var newHeight = o.OutHeight;
            var sampleSize = 1;
            _logger.D("new width = " + newWidth + "new height = " + newHeight);

            // For a 90 or 180 reading, the target width and height are swapped locally so the
            // halving check compares against the stored orientation; the caller's own values are
            // unchanged.
            var exifOrientation = GetExifOrientation(imageUri.Path);
            if (exifOrientation == 90 ||
                exifOrientation == 180)
            {
                var p = newImageHeight;
                newImageHeight = newImageWidth;
                newImageWidth = p;
            }

            //Work out what the sample size should be

            while (true)
            {
                //Keep cutting the sample by 2 each time until we reach the desired size
                if (newWidth / 2 < newImageWidth ||
                    newImageWidth == NewSizeWrapContent ||
                    newHeight / 2 < newImageHeight ||
                    newImageHeight == NewSizeWrapContent)
                {
                    // Halving stops as soon as another halving would drop either side below its
                    // target, or as soon as either target is NewSizeWrapContent.
                    break;
                }
                // Example: a 4000x3000 image with an 800x800 target halves once to 2000x1500 with
                // sample size 2; the next halving would give a height of 750, so the loop stops.
                newWidth /= 2;
                newHeight /= 2;
                sampleSize *= 2;
            }

            //Create the options
            var options = new BitmapFactory.Options
            {
                InSampleSize = sampleSize,
                InDither = false,
                InPurgeable = true,
                InInputShareable = true,
                InPreferredConfig = Bitmap.Config.Argb8888
            };

            // The int array holds the orientation angle, the sampled width and the sampled height,
            // in that order; callers index it as [0], [1] and [2].
            return new Tuple<BitmapFactory.Options, int[]>(options, new[] { exifOrientation, newWidth, newHeight });
        }

        public static Bitmap CreateBitmapFromUri(Context context,
                Android.Net.Uri imageUri,
                int newImageWidth = NewSizeWrapContent,
                int newImageHeight = NewSizeWrapContent,
                bool accurateResize = false,
                bool isThumbnail = false)
        {
            var decodeResults = DetermineDecodeOptionsAndAngle(context, imageUri, newImageWidth, newImageHeight);
            if (decodeResults == null)
            {
                return null;
            }

            Bitmap bitmap = null;
            // Full images are decoded through a file descriptor, thumbnails through a fresh input
            // stream; both use the sample size chosen above.
            if (!isThumbnail)
            {
                var parcelFileDescriptor = context.ContentResolver.OpenFileDescriptor(imageUri, "r");
                var fileDescriptor = parcelFileDescriptor.FileDescriptor;
                bitmap = BitmapFactory.DecodeFileDescriptor(fileDescriptor, null, decodeResults.Item1);
            }
            else
            {
                bitmap = BitmapFactory.DecodeStream(context.ContentResolver.OpenInputStream(imageUri), null, decodeResults.Item1);
            }

            if (bitmap != null)
            {
                _logger.D("resizeImage: width: " + bitmap.Width + " height:" + bitmap.Height);
            }
            // Resizing needs positive targets and a decoded bitmap larger than both of them;
            // otherwise only rotation is applied below.
            if ((bitmap != null)
                && (newImageHeight > 0)
                && (newImageWidth > 0)
                && (bitmap.Height > newImageHeight)
                && (bitmap.Width > newImageWidth))
            {
                if (accurateResize)
                {
                    // shortSide is the larger of the two targets and is matched against the bitmap
                    // height; for example, a target of 800x600 and a 2000x1500 bitmap give a
                    // factor of 800/1500, about 1067x800, rotated by the EXIF angle in the same
                    // step.
                    var shortSide = (newImageWidth > newImageHeight) ? newImageWidth : newImageHeight;
                    var newBitmap = ResizeAndRotateBitmap(bitmap, shortSide, true, false, decodeResults.Item2[0]);
                    if (bitmap != newBitmap)
                    {
                        bitmap.Recycle();
                    }
                    bitmap = newBitmap;
                    return bitmap;
                }
            }
            if (bitmap != null)
            {
                // Without accurate resizing, the sampled bitmap is only rotated; RotateBitmap
                // recycles it if it makes a rotated copy.
                var newBitmap = RotateBitmap(bitmap, decodeResults.Item2[0]);
                bitmap = null;
                return newBitmap;
            }
            return null;
        }

        /// <summary>
        /// Builds a thumbnail of about the target size and returns it rotated upright. A small
        /// image is scaled to cover the target; for a large one, only a centred region is decoded.
        /// </summary>
        public static Bitmap CreateThumbnail(Context context, Android.Net.Uri imageUri, int newImageWidth, int newImageHeight)
        {
            var decodeResults = DetermineDecodeOptionsAndAngle(context, imageUri, newImageWidth, newImageHeight);
            if (decodeResults == null)
            {
                return null;
            }
            var exifOrientation = decodeResults.Item2[0];

            // For 90 or 180, the target sides are swapped when building the canvas and crop
            // window, so that after RotateBitmap the result has the requested orientation.
            var isViewRotated = exifOrientation == 90 || exifOrientation == 180;
            var parcelFileDescriptor = context.ContentResolver.OpenFileDescriptor(imageUri, "r");
            var fileDescriptor = parcelFileDescriptor.FileDescriptor;
            BitmapRegionDecoder bitmapRegionDecoder;
            try
            {
                bitmapRegionDecoder = BitmapRegionDecoder.NewInstance(fileDescriptor, false);
            }
            catch (IOException e)
            {
                _logger.D("CreateThumbnail IOException: fileUri - " + imageUri.ToString() + ", e=" + (e).Message);
                return null;
            }
            Rect rect = null;
            Bitmap sampledBitmap;

            // Taken when the sampled image is smaller than the target on either side.
            if (decodeResults.Item2[1] < newImageWidth ||
                decodeResults.Item2[2] < newImageHeight)
            {
                rect = new Rect(0, 0, decodeResults.Item2[1], decodeResults.Item2[2]);
                sampledBitmap = bitmapRegionDecoder.DecodeRegion(rect, decodeResults.Item1);

                var scaledBitmap = Bitmap.CreateBitmap(isViewRotated ? newImageHeight : newImageWidth,
                        isViewRotated ? newImageWidth : newImageHeight,
                        Bitmap.Config.Argb8888);
                float scale;
                float deltaX = 0;
                float deltaY = 0;

                // Cross-multiplied aspect comparison: a relatively wider source is scaled to fill
                // the height and centred horizontally, otherwise it fills the width and is centred
                // vertically. Example: 1000x500 into 200x200 scales by 0.4 to 400x200 and shifts
                // left by 100, cropping both sides.
                if (sampledBitmap.Width * scaledBitmap.Height > sampledBitmap.Height * scaledBitmap.Width)
                {
                    scale = (float)scaledBitmap.Height / (float)sampledBitmap.Height;
                    deltaX = (scaledBitmap.Width - sampledBitmap.Width * scale) * 0.5f;
                }
                else
                {
                    scale = (float)scaledBitmap.Width / (float)sampledBitmap.Width;
                    deltaY = (scaledBitmap.Height - sampledBitmap.Height * scale) * 0.5f;
                }

                var srcMatrix = new Matrix();
                srcMatrix.SetScale(scale, scale);
                // The centring offsets are rounded to whole pixels before translating.
                srcMatrix.PostTranslate((int)(deltaX + 0.5f), (int)(deltaY + 0.5f));

                var canvas = new Canvas(scaledBitmap);
                canvas.DrawBitmap(sampledBitmap, srcMatrix, new Paint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap));
                // The decoded region is released once drawn, and the scaled bitmap takes its
                // place.
                sampledBitmap.Recycle();
                sampledBitmap = scaledBitmap;
            }
            else
            {
                // A target-sized window centred in the sampled image is mapped back to
                // full-resolution coordinates by multiplying by InSampleSize, so decoding it at
                // that sample size yields about the target size. Example: sampled 2000x1500,
                // sample 2, target 800x800: the window 600..1400 by 350..1150 becomes Rect(1200,
                // 700, 2800, 2300) and decodes to 800x800.
                var centerX = decodeResults.Item2[1] / 2.0f;
                var centerY = decodeResults.Item2[2] / 2.0f;

                var left = centerX - (float)(isViewRotated ? newImageHeight : newImageWidth) / 2.0f;
                // Only left and top are clamped to zero; right and bottom keep their computed
                // values.
                if (left < 0)
                {
                    left = 0;
                }

                var right = centerX + ((float)(isViewRotated ? newImageHeight : newImageWidth) / 2.0f);
                var top = centerY - (float)(isViewRotated ? newImageWidth : newImageHeight) / 2.0f;
                if (top < 0)
                {
                    top = 0;
                }

                var bottom = centerY + ((float)((isViewRotated ? newImageWidth : newImageHeight) / 2.0f));

                rect = new Rect((int)System.Math.Round(left * decodeResults.Item1.InSampleSize),
                        (int)System.Math.Round(top * decodeResults.Item1.InSampleSize),
                        (int)System.Math.Round(right * decodeResults.Item1.InSampleSize),
                        (int)System.Math.Round(bottom * decodeResults.Item1.InSampleSize));
                sampledBitmap = bitmapRegionDecoder.DecodeRegion(rect, decodeResults.Item1);
            }
            if (sampledBitmap != null)
            {
                // RotateBitmap recycles the unrotated bitmap if it returns a rotated copy.
                var scaledBitmap = RotateBitmap(sampledBitmap, exifOrientation);
                sampledBitmap = null;
                return scaledBitmap;
            }
            return null;
        }

        public static Bitmap CreateBitmapFromUriAndStore(Context context, Android.Net.Uri imageUri, Android.Net.Uri outputUri, int newImageWidth, int newImageHeight, bool accurateResize = false, bool isThumbnail = false)
        {
            // Decodes as CreateBitmapFromUri does and writes the result as JPEG at quality 100; a
            // null result is returned without writing anything.
            Bitmap scaledBitmap = CreateBitmapFromUri(context, imageUri, newImageWidth, newImageHeight, accurateResize, isThumbnail);
            StoreBitmap(context, scaledBitmap, outputUri, Bitmap.CompressFormat.Jpeg, 100);
            return scaledBitmap;
        }

        public static Bitmap CreateThumbFromUriAndStore(Context context,
                Android.Net.Uri imageUri, Android.Net.Uri outputUri,
                int newImageWidth, int newImageHeight,
                bool accurateResize, Bitmap.CompressFormat format)
        {
            Bitmap scaledBitmap = CreateBitmapFromUri(context, imageUri, newImageWidth, newImageHeight, accurateResize);
            if (scaledBitmap != null)
            {
                // The decoded image is written to outputUri and then recycled; CreateThumbnail
                // reads that stored file back to crop it, and the cropped thumbnail overwrites the
                // same URI and is returned.
                StoreBitmap(context, scaledBitmap, outputUri, format, 100);

                scaledBitmap.Recycle();
                if (scaledBitmap != null)
                {
                    scaledBitmap = CreateThumbnail(context, outputUri, newImageWidth, newImageHeight);
                    StoreBitmap(context, scaledBitmap, outputUri, format, 100);
                }
            }

            return scaledBitmap;
        }

        public static void StoreBitmap(Context context, Bitmap bmp, Android.Net.Uri outputUri,
                Bitmap.CompressFormat format, int quality)
        {
            // A null bitmap writes nothing and never opens the output stream.
            if (bmp != null)
            {
                // The using block disposes the stream after compression, even if Compress throws.
                using (var stream = context.ContentResolver.OpenOutputStream(outputUri))
                {
                    bmp.Compress(format, quality, stream);
                }
            }
        }

        public static Bitmap ResizeAndRotateBitmap(Bitmap bitmap, int sideSize, bool resizeToHeight, bool increase, int angle, bool recycleInputBitmap = true)
        {
            if (bitmap == null || bitmap.IsRecycled)
            {
                return null;
            }
            Bitmap newBitmap;
            var originalWidth = bitmap.Width;
            var originalHeight = bitmap.Height;

            float factor;
            if (resizeToHeight)
            {
                // Example: sideSize 800 on a 1600-high bitmap gives a factor of 0.5, halving both
                // sides.
                factor = (float)sideSize / (float)originalHeight;
            }
            else
            {
                factor = (float)sideSize / (float)originalWidth;
            }
            // When the factor is 1 or more and increase is false, the input comes back unchanged
            // and the angle is not applied.
            if (factor < 1 || increase)
            {
                var matrix = new Matrix();
                matrix.PostScale(factor, factor);
                if (angle != 0)
                {
                    matrix.PostRotate(angle);
                }
                // Scaling and rotation happen in a single filtered CreateBitmap call; the input is
                // recycled only if a distinct bitmap came back and recycleInputBitmap is set.
                var scaledBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                if (bitmap != scaledBitmap)
                {
                    if (recycleInputBitmap)
                    {
                        bitmap.Recycle();
                    }
                }
                newBitmap = scaledBitmap;
            }
            else
            {
                newBitmap = bitmap;
            }
            return newBitmap;
        }

        public static Bitmap RotateBitmap(Bitmap bitmap, int angle, bool recycleInputBitmap = true)
        {
            // A zero angle or a null bitmap returns the input as is, with nothing recycled.
            if (angle == 0 || bitmap == null)
            {
                return bitmap;
            }

            var matrix = new Matrix();
            matrix.PostRotate(angle);
            var scaledBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
            if (bitmap != scaledBitmap)
            {
                if (recycleInputBitmap)
                {
                    bitmap.Recycle();
                }
            }

            // Falls back to the input if CreateBitmap returns null.
            return scaledBitmap ?? bitmap;
        }


        public static int GetExifOrientation(string path)
        {
            ExifInterface exif = null;
            path = path.Replace("file://", "");
            try
            {
                exif = new ExifInterface(path);
            }
            catch (Java.IO.IOException e)
            {
                (e).PrintStackTrace();
            }

            // When the EXIF data can't be read, the image is treated as upright.
            if (exif == null)
            {
                return 0;
            }

            var exifOrientation = (Orientation)exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Undefined);
            _logger.D("exif =" + exif + " , " + "orientation = " + exifOrientation + ", path = " + path);
            // Only the three pure rotations map to degrees; undefined, normal and mirrored
            // orientations all return 0.
            switch (exifOrientation)
            {
                case Orientation.Rotate90:
                    return 90;
                case Orientation.Rotate180:
                    return 180;
                case Orientation.Rotate270:
                    return 270;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Converts dp values to pixels using the display density.
        /// </summary>
        public static int GetPixelsFromDips(float dips)
        {
            return GetPixelsFromDips(dips, ComplexUnitType.Dip);
        }

        public static int GetPixelsFromDips(float dips, Android.Util.ComplexUnitType type)
        {
            // Get the screen's density scale
            return (int)System.Math.Round(TypedValue.ApplyDimension(
                    type, dips, EvmeTiaApplication.App.Resources.DisplayMetrics));
        }

        public static Bitmap CreateCircularBitmap(Bitmap bitmap, bool recycleInputBitmap = true)
        {
            if (bitmap != null)
            {
                try {
                    var circularBitmap = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
                    var canvas = new Canvas(circularBitmap);
                    var paint = new Paint(PaintFlags.AntiAlias);

                    paint.Color = Color.White;
                    // The circle is centred with a radius of half the shorter side, using integer
                    // halves; for example, a 100x60 bitmap gets a circle at (50, 30) with radius
                    // 30, and the rest stays transparent.
                    canvas.DrawCircle(circularBitmap.Width / 2,
                            circularBitmap.Height / 2,
                            System.Math.Min(bitmap.Width / 2, bitmap.Height / 2),
                            paint);
                    // SrcIn keeps the bitmap's pixels only where the white circle was drawn.
                    paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
                    try
                    {
                        // Any exception from drawing is ignored, in which case the plain white
                        // circle is returned.
                        canvas.DrawBitmap(bitmap, 0, 0, paint);
                    } catch(System.Exception) {
                    }

                    paint.SetXfermode(null);

                    if (recycleInputBitmap)
                    {
                        bitmap.Recycle();
                    }
                    return circularBitmap;
                } catch(Java.Lang.OutOfMemoryError) {
                    // On out-of-memory, a collection is requested and null is returned; the input
                    // bitmap has not been recycled at that point.
                    System.GC.Collect();
                    return null;
                }
            }

            return null;
        }
    }
}
