/*
 * Custom chat view for one file transfer. It draws a rounded preview bitmap, a file-type icon, the
 * ellipsized file name, a status line, a cancel button and a progress line, each chosen by the
 * File's DownloadStatus. SetFile picks the icon through ControlImageRequest, SetImageBitmap
 * supplies the preview, and OnDraw runs DrawImage, DrawControls and DrawProgressLine in that
 * order. Taps pass through a GestureDetector to OnSingleTapUp, which changes the status and raises
 * CancelClickAction or ControlClickAction. Most paints, strings and coordinates are static,
 * computed by the first view that needs them and shared by all balloons, which OnMeasure's fixed
 * size keeps consistent.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Screens.Util;
using Android.Text;
using File = Mono.EvmeTia.Core.BL.Models.File;

namespace Com.Evmetia.Ims.Utilities.PhotoUtils
{
	public class BalloonView : View, IImageSetable, GestureDetector.IOnGestureListener
	{
		/// <summary>
		/// Both events start with empty delegates, so raising them with no subscribers does not
		/// throw.
		/// </summary>
		public event Action ControlClickAction = delegate { };
		public event Action CancelClickAction = delegate { };

		//Text constants
		private static string FileWaiting;
		private static string FileReceived;
		private static string FileSent;
		private static string FileStopped;
		private static string FileCanceled;
		private static string FilePaused;
		private static string FileError;
		private static float FileProgressX;
		private static float FileWaitingX;
		private static float FileReceivedX;
		private static float FileSentX;
		private static float FileStoppedX;
		private static float FileCanceledX;
		private static float FilePausedX;
		private static float FileErrorX;

		//Image constants
		private ShapeBitmapDrawable _drawable;

		//Control image constants
		private File _file;
		private ImageCache _controlsCache;
		private ControlImageRequest _imageRequest;
		/// <summary>
		/// Icon position is static and zero until the first DrawControls, which uses zero as its
		/// "not yet computed" marker.
		/// </summary>
		private static int _controlXCoordinate;
		private static int _controlYCoordinate;
		private static Paint _controlPaint;
		/// <summary>
		/// Tap area for the icon, read by OnSingleTapUp; it stays null until some balloon draws, so
		/// earlier taps never match it.
		/// </summary>
		private static Rect _controlRect;

		//Default image constants
		private ImageCache _defaultIconsCache;
		private DefaultImageRequest _defaultImageRequest;
		private static int _cancelXCoordinate;
		private static int _cancelYCoordinate;			
		/// <summary>
		/// Cancel tap area; null until some balloon draws in a waiting, progress or paused state.
		/// </summary>
		private static Rect _cancelRect;
		private PorterDuffColorFilter _colorFilter;

		//Progress constants
		private static Paint _progressPaint;
		/// <summary>
		/// Width / 100, computed once; a 300 px view gives 3 px per percent.
		/// </summary>
		private static float _pixelsPerPercent;

		//Text constants
		private static TextPaint _fileNamePaint;
		private static int _fileNameY;
		private static TextPaint _fileStatusPaint;
		private static int _fileStatusY;
		/// <summary>
		/// A single shared instance is rewritten by every GetFileStatusString call, so its values
		/// must be read before the next call.
		/// </summary>
		private static StatusTextInfo StatusInfo = new StatusTextInfo ();
		/// <summary>
		/// 10 dp in pixels, used as the spacing unit everywhere and as the progress line's stroke
		/// width.
		/// </summary>
		private static readonly int CloseBtnPadding = ImageUtils.GetPixelsFromDips (10);
		private static readonly int TextSize = ImageUtils.GetPixelsFromDips(15, ComplexUnitType.Sp);
		/// <summary>
		/// Balloon width minus four paddings; with a 400 px balloon and 30 px padding, 400 - 120 =
		/// 280 px for the ellipsized name.
		/// </summary>
		private static float TextMaxWidth;
		private static int TextHeight;
		private TextCache _textCache;

		//GestureDetector
		private GestureDetector _detector;

		/// <summary>
		/// This constructor skips Init, so a view created this way has no caches, requests or
		/// gesture detector.
		/// </summary>
		public BalloonView (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }
		public BalloonView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { Init (context, attrs); }
		public BalloonView (Context context, IAttributeSet attrs) : base (context, attrs) { Init (context, attrs); }

		/// <summary>
		/// Caches, request objects and the detector are created per view; static paints and text
		/// metrics are created only when still unset, so the first view's resources fix their
		/// colours and sizes.
		/// </summary>
		protected virtual void Init (Context context, IAttributeSet attrs) {
			this.DrawingCacheEnabled = false;

			//Control image constants initializations
			_controlsCache = EvmeTiaApplication.App.CacheManager.GetCache (CacheManager.Type.BalloonIcons) as ImageCache;
			_imageRequest = new ControlImageRequest ();

			if(_controlPaint == null)
				_controlPaint = new Paint ();
			
			//Default image constants initializations
			_defaultIconsCache = EvmeTiaApplication.App.CacheManager.GetCache (CacheManager.Type.DefaultIcons) as ImageCache;
			_defaultImageRequest = new DefaultImageRequest ();

			if(_colorFilter == null)
				_colorFilter = new PorterDuffColorFilter (Resources.GetColor(Resource.Color.chat_file_backgound), PorterDuff.Mode.SrcAtop);

			//Progress constants initializations
			if (_progressPaint == null) {
				_progressPaint = new Paint ();
				_progressPaint.Color = Resources.GetColor (Resource.Color.chat_pending_group_member_text);
				// The progress line's stroke is one padding unit thick.
				_progressPaint.StrokeWidth = CloseBtnPadding;
			}
									
			// The status paint is created in the same block, so both text paints are guarded only
			// by the name paint's null check.
			if (_fileNamePaint == null) {
				_fileNamePaint = new TextPaint ();
				_fileNamePaint.Color = Resources.GetColor (Resource.Color.chat_bubble_contact_primary_text);
				_fileNamePaint.TextSize = TextSize;

				_fileStatusPaint = new TextPaint ();
				_fileStatusPaint.Color = Resources.GetColor (Resource.Color.chat_pending_group_member_text);
				_fileStatusPaint.TextSize = TextSize;

				// The thin sans-serif typeface is applied only when IsKitkat is true; otherwise
				// the paints keep the default typeface.
				if (UIUtils.IsKitkat) {
					Typeface fileNamTypeface = Typeface.Create ("sans-serif-thin", TypefaceStyle.Normal);
					_fileNamePaint.SetTypeface (fileNamTypeface);
					_fileStatusPaint.SetTypeface (fileNamTypeface);
				}
			}

			// Zero means "not computed"; TextHeight is filled in the same step.
			if (0.0f == TextMaxWidth) {
				TextMaxWidth = EvmeTiaApplication.App.ChatBalloonMaxSize.Item1 - 4 * CloseBtnPadding;

				var r = new Rect ();
				// The height of "A" in the status paint serves as the line height that separates
				// the status baseline from the name baseline.
				_fileStatusPaint.GetTextBounds ("A", 0, 1, r);
				TextHeight = r.Height ();
			}
			_textCache = EvmeTiaApplication.App.CacheManager.GetCache (CacheManager.Type.BalloonTexts) as TextCache;
			_detector = new GestureDetector (context, this);
		}

		/// <summary>
		/// Ignores the parent's specs and always takes exactly ChatBalloonMaxSize, which lets every
		/// balloon share the static coordinates.
		/// </summary>
		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec) {
			int width = MeasureSpec.MakeMeasureSpec (EvmeTiaApplication.App.ChatBalloonMaxSize.Item1, MeasureSpecMode.Exactly);
			int height = MeasureSpec.MakeMeasureSpec (EvmeTiaApplication.App.ChatBalloonMaxSize.Item2, MeasureSpecMode.Exactly);
			base.OnMeasure (width, height);
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom) {
			base.OnLayout (changed, left, top, right, bottom);
			// The preview is stretched to the full view on every layout that changes the size.
			if (changed && _drawable != null) {
				_drawable.SetBounds (0, 0, right - left, bottom - top);
			}
		}

		/// <summary>
		/// SetImageBitmap registers this view as the drawable's callback, so the preview's
		/// invalidations arrive here and redraw the whole view.
		/// </summary>
		public override void InvalidateDrawable (Drawable drawable) {
			if (_drawable == drawable)
				Invalidate ();
			else 
				base.InvalidateDrawable (drawable);
		}
			
		/// <summary>
		/// The icon is chosen here only; status changes made by taps do not change the icon until
		/// SetFile is called again.
		/// </summary>
		public void SetFile(File file) {
			_file = file;
			_imageRequest.SetFile (_file);
		}

		/// <summary>
		/// The first bitmap creates the rounded drawable; later bitmaps are swapped in, and the
		/// view invalidates itself when SetBitmap returns false.
		/// </summary>
		public void SetImageBitmap (Bitmap bitmap) {
			if (_drawable == null) {
				_drawable = new ShapeBitmapDrawable(bitmap, Context.Resources);
				_drawable.SetShape (ShapeBitmapDrawable.Shape.RoundedRectangle);
			    _drawable.SetCallback(this);
			} else if (!_drawable.SetBitmap (bitmap)) {
				Invalidate();
			}
		}
			
		/// <summary>
		/// Drops the bitmap on detach but keeps the drawable, so a reattached view can receive a
		/// new bitmap through SetBitmap.
		/// </summary>
		protected override void OnDetachedFromWindow () {
			if (_drawable != null)
				_drawable.SetBitmap (null);
			base.OnDetachedFromWindow ();
		}			

		public View AsView () { return this; }

		/// <summary>
		/// In a finished state (received, stopped, error, cancelled) the touch is not consumed
		/// here; in any other state it feeds the detector and is always consumed.
		/// </summary>
		public override bool OnTouchEvent (MotionEvent e) {
			if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileReceived || 
				_file.DownloadStatus ==  LordaNix.Cry.Events.FileStatusType.FileStopped ||
				_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileError ||
				_file.DownloadStatus ==  LordaNix.Cry.Events.FileStatusType.FileCancelled) {
				return false;
			}
			_detector.OnTouchEvent (e);
			return true;
		}

		#region GestureDetector.IOnGestureListener
		/// <summary>
		/// Only single taps have an effect; the other gesture callbacks do nothing.
		/// </summary>
		public bool OnDown (MotionEvent e) { return true; }
		public bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) { return false; }
		public void OnLongPress (MotionEvent e) { }
		public bool OnScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) { return false; }
		public void OnShowPress (MotionEvent e) { }
		/// <summary>
		/// The cancel area is checked first: a tap there cancels a waiting, progressing or paused
		/// file; in any other state it returns false without checking the icon area. An icon tap
		/// starts only an incoming waiting file. The status changes and the view redraws before the
		/// event is raised.
		/// </summary>
		public bool OnSingleTapUp (MotionEvent e) {
			int x = (int) e.GetX ();
			int y = (int) e.GetY ();

			if (_cancelRect != null && _cancelRect.Contains (x, y)) {
				if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileWaiting || 
					_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileProgress || 
					_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FilePaused) {
					_file.DownloadStatus = LordaNix.Cry.Events.FileStatusType.FileCancelled;
					Invalidate ();
					CancelClickAction ();

					return true;
				} 
			} else if (_controlRect != null && _controlRect.Contains (x, y)) {			
				if (!_file.IsSendByMe && _file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileWaiting) {
					_file.DownloadStatus = LordaNix.Cry.Events.FileStatusType.FileProgress;
					Invalidate ();
					ControlClickAction ();

					return true;
				}
			}
			return false;
		}
		#endregion

		#region Drawing
		protected override void OnDraw (Canvas canvas) {
			base.OnDraw (canvas);
			if (_file == null)
				return;
			
			DrawImage (canvas);
			DrawControls (canvas);
			DrawProgressLine (canvas);
		}

		/// <summary>
		/// The colour filter tints own files still being sent (waiting, progress, paused) and
		/// videos that ended in error, stopped or cancelled; every other preview is drawn without a
		/// filter.
		/// </summary>
		private void DrawImage(Canvas canvas) {			
			if (_drawable == null)
				return;
			if (_file.IsSendByMe && (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FilePaused || 
				_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileProgress || _file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileWaiting) || 
				(_file.MimeType  == File.InternalMimeType.Video && (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileError || 
				_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileStopped || _file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileCancelled))) {

				_drawable.SetColorFilter (_colorFilter);
			} else {
				_drawable.SetColorFilter (null);
			}
			_drawable.Draw (canvas);
		}

		/// <summary>
		/// A received video shows only its preview, with no icon, name, status or cancel button.
		/// </summary>
		private void DrawControls(Canvas canvas) {
			if (_file.MimeType == File.InternalMimeType.Video && _file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileReceived) {
				return;
			}

			Bitmap bitmap = GetControlImage ();
			int saveCount = canvas.SaveCount;
			canvas.Save ();

			// Computed once with integer division; for a 400 x 300 view and a 96 px icon, X = 200
			// - 48 = 152, Y = 100 - 48 = 52, rect (152,52)-(248,148), and the name baseline is 148
			// + 3 paddings.
			if (_controlXCoordinate == 0) {
				_controlXCoordinate = Width / 2 - bitmap.Width / 2;
				_controlYCoordinate = Height / 3 - bitmap.Height / 2;
				_controlRect = new Rect (_controlXCoordinate, _controlYCoordinate, _controlXCoordinate + bitmap.Width, _controlYCoordinate + bitmap.Height);

				_fileNameY = _controlRect.Bottom + CloseBtnPadding * 3;
				_fileStatusY = _fileNameY + TextHeight + CloseBtnPadding;
			}

			// Save, translate and restore draw the icon at the offset without shifting later
			// drawing.
			canvas.Translate (_controlXCoordinate, _controlYCoordinate);
			canvas.DrawBitmap (bitmap, 0, 0, _controlPaint);
			canvas.RestoreToCount (saveCount);

			// The ellipsized name and its centred X are cached per file ID, so Ellipsize and
			// MeasureText run again only after a cache miss.
			var info = _textCache.GetTextInfo (_file.ID) as BalloonTextCacheInfo;
			if (info == null) {
				info = new BalloonTextCacheInfo ();
				// A null or empty name becomes "", which gives NameX = Width / 2; a null result
				// from Ellipsize falls back to the full name.
				string ellipsized = string.IsNullOrEmpty (_file.Name) ? "" : TextUtils.Ellipsize(_file.Name, _fileNamePaint, TextMaxWidth, TextUtils.TruncateAt.End);
				if (ellipsized == null) ellipsized = _file.Name;
				float textWidth = _fileNamePaint.MeasureText (ellipsized ?? "File");
				info.Text = ellipsized;
				info.NameX = Width / 2 - textWidth / 2;

				_textCache.Put(_file.ID, info);
			}
			canvas.DrawText (info.Text, info.NameX, _fileNameY, _fileNamePaint);

			StatusTextInfo statusInfo = GetFileStatusString ();
			canvas.DrawText (statusInfo.StatusText, statusInfo.StatusX, _fileStatusY, _fileStatusPaint);

			// The cancel button appears only in the same three states that OnSingleTapUp accepts
			// for cancelling.
			if (_file.DownloadStatus != LordaNix.Cry.Events.FileStatusType.FileWaiting && 
				_file.DownloadStatus != LordaNix.Cry.Events.FileStatusType.FileProgress && 
				_file.DownloadStatus != LordaNix.Cry.Events.FileStatusType.FilePaused) {
				return;
			}

			bitmap = GetCloseImage ();
			saveCount = canvas.SaveCount;
			canvas.Save ();

			if (_cancelXCoordinate == 0) {
				// Top-right corner, inset by one padding from the top and right edges.
				_cancelXCoordinate = Width - bitmap.Width - CloseBtnPadding;
				_cancelYCoordinate = CloseBtnPadding;
				_cancelRect = new Rect (_cancelXCoordinate, _cancelYCoordinate, _cancelXCoordinate + bitmap.Width, _cancelYCoordinate + bitmap.Height);
			}
				
			canvas.Translate (_cancelXCoordinate, _cancelYCoordinate);
			canvas.DrawBitmap (bitmap, 0, 0, _controlPaint);
			canvas.RestoreToCount (saveCount);
		}

		/// <summary>
		/// On a cache miss the icon resource is decoded and stored under the request's key, so each
		/// icon is decoded again only after eviction.
		/// </summary>
		private Bitmap GetControlImage()
		{			
			var bitmap = _controlsCache.GetImage (_imageRequest);

			if (bitmap == null) {				
				bitmap = BitmapFactory.DecodeResource (Resources, _imageRequest.DrawableId);				
				_controlsCache.Put (_imageRequest.GenerateCacheKey(), bitmap);
			}
			return bitmap;
		}

		/// <summary>
		/// Same lookup for the cancel button, which always uses DefaultImageRequest's fixed
		/// drawable.
		/// </summary>
		private Bitmap GetCloseImage( )
		{			
			var bitmap = _defaultIconsCache.GetImage (_defaultImageRequest);

			if (bitmap == null) {				
				bitmap = BitmapFactory.DecodeResource (Resources, _defaultImageRequest.DrawableId);				
				_defaultIconsCache.Put (_defaultImageRequest.GenerateCacheKey(), bitmap);
			}
			return bitmap;
		}

		/// <summary>
		/// Draws only in progress or paused states with nonzero progress. With width 300 and
		/// progress 40 the line is 120 px long: from 180 to 300 for own files, from 1 to 120 for
		/// incoming files, along the bottom edge.
		/// </summary>
		private void DrawProgressLine(Canvas canvas) {
			if (_file.DownloadStatus != LordaNix.Cry.Events.FileStatusType.FileProgress && 
				_file.DownloadStatus != LordaNix.Cry.Events.FileStatusType.FilePaused ||
				_file.Progress == 0) {
				return;
			}

			if (_pixelsPerPercent == 0) _pixelsPerPercent = Width / 100.0F;
			var progress = _pixelsPerPercent * _file.Progress;
			canvas.DrawLine (_file.IsSendByMe ? Width - progress : 1, Height, _file.IsSendByMe ? Width : progress, Height, _progressPaint);
		}

		private StatusTextInfo GetFileStatusString() {
			string statusText = "";
			float statusX = 0.0f;
			if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileProgress) {
				// Centred on the width of "50%" instead of the actual text, so "5%" and "100%"
				// share one X and are only roughly centred.
				if (0.0f == FileProgressX) {
					FileProgressX = Width / 2 - _fileStatusPaint.MeasureText ("50%") / 2;
				}
				statusText = _file.Progress + "%";
				statusX = FileProgressX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileWaiting) {
				if (FileWaiting == null) {
					FileWaiting = Resources.GetString (Resource.String.filetransfer_waiting);
					FileWaitingX = Width / 2 - _fileStatusPaint.MeasureText (FileWaiting) / 2;
				}
				statusText = FileWaiting;
				statusX = FileWaitingX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileReceived && !_file.IsSendByMe) {
				if (FileReceived == null) {
					FileReceived = Resources.GetString (Resource.String.filetransfer_received);
					FileReceivedX = Width / 2 - _fileStatusPaint.MeasureText (FileReceived) / 2;
				}
				statusText = FileReceived;
				statusX = FileReceivedX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileReceived && _file.IsSendByMe) {
				if (FileSent == null) {
					FileSent = Resources.GetString (Resource.String.filetransfer_sent);
					FileSentX = Width / 2 - _fileStatusPaint.MeasureText (FileSent) / 2;
				}
				statusText = FileSent;
				statusX = FileSentX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileStopped) {
				if (FileStopped == null) {
					FileStopped = Resources.GetString (Resource.String.filetransfer_stopped);
					FileStoppedX = Width / 2 - _fileStatusPaint.MeasureText (FileStopped) / 2;
				}
				statusText = FileStopped;
				statusX = FileStoppedX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileCancelled) {
				if (FileCanceled == null) {
					FileCanceled = Resources.GetString (Resource.String.filetransfer_canceled);
					FileCanceledX = Width / 2 - _fileStatusPaint.MeasureText (FileCanceled) / 2;
				}
				statusText = FileCanceled;
				statusX = FileCanceledX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FilePaused) {
				if (FilePaused == null) {
					FilePaused = Resources.GetString (Resource.String.filetransfer_paused);
					FilePausedX = Width / 2 - _fileStatusPaint.MeasureText (FilePaused) / 2;
				}
				statusText = FilePaused;
				statusX = FilePausedX;
			} else if (_file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileError) {
				if (FileError == null) {
					FileError = Resources.GetString (Resource.String.filetransfer_error);
					FileErrorX = Width / 2 - _fileStatusPaint.MeasureText (FileError) / 2;
				}
				statusText = FileError;
				statusX = FileErrorX;
			}

			// A status matching none of the branches leaves empty text at X 0.
			StatusInfo.StatusText = statusText;
			StatusInfo.StatusX = statusX;

			return StatusInfo;
		}
		#endregion

		#region Help classes

		/// <summary>
		/// Incoming waiting files get the waiting icon whatever their type; other files get an icon
		/// by MIME type, with Xls and Doc sharing the doc icon.
		/// </summary>
		public class ControlImageRequest : ICacheable {
			private File _file;
			private int _drawableId = Resource.Drawable.file_icon_default;

			public void SetFile(File file) {
				_file = file;
				if (!_file.IsSendByMe && _file.DownloadStatus == LordaNix.Cry.Events.FileStatusType.FileWaiting) {
					_drawableId = Resource.Drawable.file_icon_waiting;
					return;
				}
				// A type not listed here keeps the ID chosen for the previous file (at first the
				// default icon).
				if( _file.MimeType == File.InternalMimeType.Xls || _file.MimeType == File.InternalMimeType.Doc) {
					_drawableId = Resource.Drawable.file_icon_doc;
				} else if( _file.MimeType == File.InternalMimeType.Ppt) {
					_drawableId = Resource.Drawable.file_icon_ppt;
				} else if( _file.MimeType == File.InternalMimeType.Pdf) {
					_drawableId = Resource.Drawable.file_icon_pdf;
				} else if( _file.MimeType == File.InternalMimeType.Video) {
					_drawableId = Resource.Drawable.file_icon_video;
				} else if( _file.MimeType == File.InternalMimeType.Audio) {
					_drawableId = Resource.Drawable.file_icon_audio;
				} else if( _file.MimeType == File.InternalMimeType.Image) {
					_drawableId = Resource.Drawable.file_icon_image;
				}
			}

			public int DrawableId {
				get { return _drawableId; }
			}

			/// <summary>
			/// The key is only the drawable ID, so all files with the same icon share one cached
			/// bitmap.
			/// </summary>
			public string GenerateCacheKey()
			{
				return _drawableId.ToString();
			}
		}

		/// <summary>
		/// Request for the cancel button's image, always the same drawable and so always the same
		/// cache key.
		/// </summary>
		public class DefaultImageRequest : ICacheable {
			public readonly int DrawableId = Resource.Drawable.file_icon_default;

			public string GenerateCacheKey()
			{
				return DrawableId.ToString ();
			}
		}
		#endregion
	}

	public class StatusTextInfo {
		public string StatusText { get; set; }
		public float StatusX { get; set; }
	}

	/// <summary>
	/// Adds the centred X of the ellipsized name to the cached text, so DrawControls skips
	/// remeasuring.
	/// </summary>
	public class BalloonTextCacheInfo : TextCacheInfo {

		public float NameX { get; set; }
	}
}
