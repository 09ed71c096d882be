// Part of the stand-in of Mono.Android (views): Android.Graphics. Bitmaps hold real pixels, handed
// on to SkiaSharp: BitmapFactory decodes, Bitmap crops, scales and compresses, and a canvas on a
// bitmap draws bitmaps, circles and rounded rectangles on it; other drawing calls draw nothing.
// Paints, paths, matrices, shaders and filters keep what they are given.
using System;
using System.IO;
using Android.Content.Res;
using Android.Runtime;
using SkiaSharp;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int _argb;

		public Color(int argb) { _argb = argb; }

		public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }

		public Color(byte r, byte g, byte b, byte a) { _argb = (a << 24) | (r << 16) | (g << 8) | b; }

		public byte A { get { return (byte)(_argb >> 24); } }

		public byte R { get { return (byte)(_argb >> 16); } }

		public byte G { get { return (byte)(_argb >> 8); } }

		public byte B { get { return (byte)_argb; } }

		public int ToArgb() { return _argb; }

		public static implicit operator int(Color color) { return color._argb; }

		public static Color Argb(int alpha, int red, int green, int blue) { return new Color((byte)red, (byte)green, (byte)blue, (byte)alpha); }

		public static int GetAlphaComponent(int color) { return (color >> 24) & 0xff; }

		public static int GetRedComponent(int color) { return (color >> 16) & 0xff; }

		public static int GetGreenComponent(int color) { return (color >> 8) & 0xff; }

		public static int GetBlueComponent(int color) { return color & 0xff; }

		public static readonly Color Black = new Color(unchecked((int)0xff000000));
		public static readonly Color White = new Color(unchecked((int)0xffffffff));
		public static readonly Color Gray = new Color(unchecked((int)0xff888888));
		public static readonly Color Transparent = new Color(0);

		public override string ToString() { return "#" + _argb.ToString("x8"); }
	}

	public enum Format
	{
		Unknown = 0,
		Opaque = -1,
		Transparent = -2,
		Translucent = -3
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		FilterBitmap = 2,
		Dither = 4
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3
	}

	public class Rect : Java.Lang.Object
	{
		public Rect() { }

		public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }

		public Rect(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }

		public int Left { get; set; }

		public int Top { get; set; }

		public int Right { get; set; }

		public int Bottom { get; set; }

		public int Width() { return Right - Left; }

		public int Height() { return Bottom - Top; }

		public int CenterX() { return (Left + Right) / 2; }

		public int CenterY() { return (Top + Bottom) / 2; }

		public bool IsEmpty { get { return Left >= Right || Top >= Bottom; } }

		public void Set(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public void Set(Rect src) { Set(src.Left, src.Top, src.Right, src.Bottom); }

		public bool Contains(int x, int y) { return Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom; }

		public void Offset(int dx, int dy) { Set(Left + dx, Top + dy, Right + dx, Bottom + dy); }

		public override string ToString() { return "Rect(" + Left + ", " + Top + " - " + Right + ", " + Bottom + ")"; }
	}

	public class RectF : Java.Lang.Object
	{
		public RectF() { }

		public RectF(float left, float top, float right, float bottom) { Set(left, top, right, bottom); }

		public RectF(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }

		public float Left { get; set; }

		public float Top { get; set; }

		public float Right { get; set; }

		public float Bottom { get; set; }

		public float Width() { return Right - Left; }

		public float Height() { return Bottom - Top; }

		public float CenterX() { return (Left + Right) / 2; }

		public float CenterY() { return (Top + Bottom) / 2; }

		public void Set(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public void Set(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }
	}

	/// <summary>A 3x3 affine matrix (the last row stays 0 0 1).</summary>
	public class Matrix : Java.Lang.Object
	{
		// scaleX skewX transX / skewY scaleY transY
		float _a = 1, _b, _c, _d, _e = 1, _f;

		public Matrix() { }

		public Matrix(Matrix src)
		{
			if (src != null)
				Set(src);
		}

		public void Set(Matrix m)
		{
			_a = m._a; _b = m._b; _c = m._c; _d = m._d; _e = m._e; _f = m._f;
		}

		public void Reset() { _a = 1; _b = 0; _c = 0; _d = 0; _e = 1; _f = 0; }

		internal SKMatrix ToSkia() { return new SKMatrix(_a, _b, _c, _d, _e, _f, 0, 0, 1); }

		public bool IsIdentity { get { return _a == 1 && _b == 0 && _c == 0 && _d == 0 && _e == 1 && _f == 0; } }

		void SetValues(float a, float b, float c, float d, float e, float f)
		{
			_a = a; _b = b; _c = c; _d = d; _e = e; _f = f;
		}

		// this = this * m
		void Pre(float a, float b, float c, float d, float e, float f)
		{
			SetValues(_a * a + _b * d, _a * b + _b * e, _a * c + _b * f + _c,
				_d * a + _e * d, _d * b + _e * e, _d * c + _e * f + _f);
		}

		// this = m * this
		void Post(float a, float b, float c, float d, float e, float f)
		{
			SetValues(a * _a + b * _d, a * _b + b * _e, a * _c + b * _f + c,
				d * _a + e * _d, d * _b + e * _e, d * _c + e * _f + f);
		}

		static void Rotation(float degrees, float px, float py, out float a, out float b, out float c, out float d, out float e, out float f)
		{
			double r = degrees * Math.PI / 180;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			a = cos; b = -sin; d = sin; e = cos;
			c = px - cos * px + sin * py;
			f = py - sin * px - cos * py;
		}

		public void SetTranslate(float dx, float dy) { SetValues(1, 0, dx, 0, 1, dy); }

		public void SetScale(float sx, float sy) { SetValues(sx, 0, 0, 0, sy, 0); }

		public void SetScale(float sx, float sy, float px, float py) { SetValues(sx, 0, px - sx * px, 0, sy, py - sy * py); }

		public void SetRotate(float degrees) { SetRotate(degrees, 0, 0); }

		public void SetRotate(float degrees, float px, float py)
		{
			float a, b, c, d, e, f;
			Rotation(degrees, px, py, out a, out b, out c, out d, out e, out f);
			SetValues(a, b, c, d, e, f);
		}

		public bool PreTranslate(float dx, float dy) { Pre(1, 0, dx, 0, 1, dy); return true; }

		public bool PostTranslate(float dx, float dy) { Post(1, 0, dx, 0, 1, dy); return true; }

		public bool PostScale(float sx, float sy) { Post(sx, 0, 0, 0, sy, 0); return true; }

		public bool PostScale(float sx, float sy, float px, float py) { Post(sx, 0, px - sx * px, 0, sy, py - sy * py); return true; }

		public bool PreRotate(float degrees) { return PreRotate(degrees, 0, 0); }

		public bool PreRotate(float degrees, float px, float py)
		{
			float a, b, c, d, e, f;
			Rotation(degrees, px, py, out a, out b, out c, out d, out e, out f);
			Pre(a, b, c, d, e, f);
			return true;
		}

		public bool PostRotate(float degrees) { return PostRotate(degrees, 0, 0); }

		public bool PostRotate(float degrees, float px, float py)
		{
			float a, b, c, d, e, f;
			Rotation(degrees, px, py, out a, out b, out c, out d, out e, out f);
			Post(a, b, c, d, e, f);
			return true;
		}

		public void MapPoints(float[] pts)
		{
			for (int i = 0; i + 1 < pts.Length; i += 2)
			{
				float x = pts[i], y = pts[i + 1];
				pts[i] = _a * x + _b * y + _c;
				pts[i + 1] = _d * x + _e * y + _f;
			}
		}

		/// <summary>Maps the rectangle and sets it to the bounds of the result; true if it stays a rectangle.</summary>
		public bool MapRect(RectF rect)
		{
			var pts = new[] { rect.Left, rect.Top, rect.Right, rect.Top, rect.Left, rect.Bottom, rect.Right, rect.Bottom };
			MapPoints(pts);
			rect.Set(Math.Min(Math.Min(pts[0], pts[2]), Math.Min(pts[4], pts[6])), Math.Min(Math.Min(pts[1], pts[3]), Math.Min(pts[5], pts[7])),
				Math.Max(Math.Max(pts[0], pts[2]), Math.Max(pts[4], pts[6])), Math.Max(Math.Max(pts[1], pts[3]), Math.Max(pts[5], pts[7])));
			return _b == 0 && _d == 0 || _a == 0 && _e == 0;
		}
	}

	public class Path : Java.Lang.Object
	{
		public Path() { }

		public bool IsEmpty { get; private set; } = true;

		/// <summary>
		/// Only marks the path as not empty: no points are kept, unlike Android's path, which
		/// stores its geometry.
		/// </summary>
		public void MoveTo(float x, float y) { IsEmpty = false; }

		public void LineTo(float x, float y) { IsEmpty = false; }

		public void Reset() { IsEmpty = true; }
	}

	public class PathEffect : Java.Lang.Object
	{
	}

	public class DashPathEffect : PathEffect
	{
		public DashPathEffect(float[] intervals, float phase)
		{
			Intervals = intervals;
			Phase = phase;
		}

		public float[] Intervals { get; private set; }

		public float Phase { get; private set; }
	}

	public class Shader : Java.Lang.Object
	{
		public sealed class TileMode : Java.Lang.Enum
		{
			public static readonly TileMode Clamp = new TileMode();
			public static readonly TileMode Repeat = new TileMode();
			public static readonly TileMode Mirror = new TileMode();

			TileMode() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
		}

		public Matrix LocalMatrix { get; private set; } = new Matrix();

		public void SetLocalMatrix(Matrix localM) { LocalMatrix = new Matrix(localM); }
	}

	public class BitmapShader : Shader
	{
		/// <summary>
		/// The tile modes are ignored; Android's shader keeps them for drawing outside the bitmap.
		/// </summary>
		public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; private set; }
	}

	public class RadialGradient : Shader
	{
		/// <summary>
		/// Every argument is dropped, so this shader carries no centre, radius or colours, unlike
		/// Android's gradient.
		/// </summary>
		public RadialGradient(float x, float y, float radius, int[] colors, float[] positions, TileMode tile) { }
	}

	public class Xfermode : Java.Lang.Object
	{
	}

	public class ColorFilter : Java.Lang.Object
	{
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Enum
		{
			public static readonly Mode Clear = new Mode("CLEAR");
			public static readonly Mode Src = new Mode("SRC");
			public static readonly Mode Dst = new Mode("DST");
			public static readonly Mode SrcOver = new Mode("SRC_OVER");
			public static readonly Mode SrcIn = new Mode("SRC_IN");
			public static readonly Mode SrcAtop = new Mode("SRC_ATOP");
			public static readonly Mode DstIn = new Mode("DST_IN");
			public static readonly Mode Multiply = new Mode("MULTIPLY");

			readonly string _name;

			Mode(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { _name = name; }

			public override string ToString() { return _name; }
		}
	}

	public class PorterDuffXfermode : Xfermode
	{
		public PorterDuffXfermode(PorterDuff.Mode mode) { Mode = mode; }

		public PorterDuff.Mode Mode { get; private set; }
	}

	public class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
		{
			Color = color;
			Mode = mode;
		}

		public Color Color { get; private set; }

		public PorterDuff.Mode Mode { get; private set; }
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface(string family, TypefaceStyle style)
		{
			Family = family;
			Style = style;
		}

		public string Family { get; private set; }

		public TypefaceStyle Style { get; private set; }

		public bool IsBold { get { return (Style & TypefaceStyle.Bold) != 0; } }

		public static readonly Typeface Default = new Typeface("sans-serif", TypefaceStyle.Normal);
		public static readonly Typeface DefaultBold = new Typeface("sans-serif", TypefaceStyle.Bold);
		public static readonly Typeface SansSerif = Default;
		public static readonly Typeface Serif = new Typeface("serif", TypefaceStyle.Normal);
		public static readonly Typeface Monospace = new Typeface("monospace", TypefaceStyle.Normal);

		public static Typeface Create(string familyName, TypefaceStyle style) { return new Typeface(familyName ?? "sans-serif", style); }

		public static Typeface Create(Typeface family, TypefaceStyle style) { return new Typeface(family == null ? "sans-serif" : family.Family, style); }

	}

	public class Paint : Java.Lang.Object
	{
		public sealed class Style : Java.Lang.Enum
		{
			public static readonly Style Fill = new Style();
			public static readonly Style Stroke = new Style();
			public static readonly Style FillAndStroke = new Style();

			Style() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
		}

		public Paint() { TextSize = 12f; }

		public Paint(PaintFlags flags) : this() { Flags = flags; }

		public Paint(Paint paint) : this()
		{
			if (paint == null)
				return;
			// Only flags, colour, stroke width, text size, typeface and style are copied; shader,
			// colour filter, path effect and xfermode stay unset, whereas Android's copy
			// constructor takes them too.
			Flags = paint.Flags;
			Color = paint.Color;
			StrokeWidth = paint.StrokeWidth;
			TextSize = paint.TextSize;
			Typeface = paint.Typeface;
			PaintStyle = paint.PaintStyle;
		}

		public PaintFlags Flags { get; set; }

		bool Flag(PaintFlags f) { return (Flags & f) != 0; }

		void Flag(PaintFlags f, bool on) { Flags = on ? Flags | f : Flags & ~f; }

		public bool AntiAlias { get { return Flag(PaintFlags.AntiAlias); } set { Flag(PaintFlags.AntiAlias, value); } }

		public bool Dither { get { return Flag(PaintFlags.Dither); } set { Flag(PaintFlags.Dither, value); } }

		public bool FilterBitmap { get { return Flag(PaintFlags.FilterBitmap); } set { Flag(PaintFlags.FilterBitmap, value); } }

		public Color Color { get; set; } = Color.Black;

		/// <summary>The alpha of the colour.</summary>
		public int Alpha
		{
			get { return Color.A; }
			set { Color = Color.Argb(value, Color.R, Color.G, Color.B); }
		}

		public float StrokeWidth { get; set; }

		public float TextSize { get; set; }

		public Typeface Typeface { get; private set; }

		public Style PaintStyle { get; private set; } = Style.Fill;

		public Shader Shader { get; private set; }

		public ColorFilter ColorFilter { get; private set; }

		public PathEffect PathEffect { get; private set; }

		public Xfermode Xfermode { get; private set; }

		public void SetStyle(Style style) { PaintStyle = style; }

		public Typeface SetTypeface(Typeface typeface) { return Typeface = typeface; }

		public Shader SetShader(Shader shader) { return Shader = shader; }

		public ColorFilter SetColorFilter(ColorFilter filter) { return ColorFilter = filter; }

		public PathEffect SetPathEffect(PathEffect effect) { return PathEffect = effect; }

		public Xfermode SetXfermode(Xfermode xfermode) { return Xfermode = xfermode; }

		/// <summary>Text is measured as if every character were 0.55 of the text size wide.</summary>
		public float MeasureText(string text) { return text == null ? 0 : text.Length * TextSize * 0.55f; }

		/// <summary>
		/// The text is ignored here; only end - start counts, so every character is the same
		/// estimated width.
		/// </summary>
		public float MeasureText(string text, int start, int end) { return (end - start) * TextSize * 0.55f; }

		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			// Built from the same width estimate, not from glyphs as on Android: left at 0, top at
			// 0.75 and bottom at 0.25 of the text size. With TextSize 20 and four characters this
			// gives (0, -15, 44, 5), since 4 * 20 * 0.55 is 44.
			bounds.Set(0, (int)-Math.Ceiling(TextSize * 0.75f), (int)Math.Ceiling(MeasureText(text, start, end)), (int)Math.Ceiling(TextSize * 0.25f));
		}
	}

	/// <summary>A picture in memory: SkiaSharp holds its pixels.</summary>
	public sealed class Bitmap : Java.Lang.Object
	{
		public sealed class Config : Java.Lang.Enum
		{
			public static readonly Config Argb8888 = new Config();

			Config() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
		}

		public sealed class CompressFormat : Java.Lang.Enum
		{
			public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
			public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);

			internal readonly SKEncodedImageFormat Format;

			CompressFormat(SKEncodedImageFormat format) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { Format = format; }
		}

		internal readonly SKBitmap Pixels;
		readonly bool _mutable;

		internal Bitmap(SKBitmap pixels, bool mutable)
		{
			Pixels = pixels;
			_mutable = mutable;
		}

		public int Width { get { return Pixels.Width; } }

		public int Height { get { return Pixels.Height; } }

		/// <summary>
		/// A fixed 160, where Android gives a new bitmap the screen's density.
		/// </summary>
		public int Density { get; set; } = 160;

		public bool IsRecycled { get; private set; }

		public int ByteCount { get { return Pixels.ByteCount; } }

		/// <summary>
		/// Only sets the flag: the pixels stay and can still be drawn here, while Android frees
		/// them and throws when a recycled bitmap is drawn.
		/// </summary>
		public void Recycle() { IsRecycled = true; }

		public int GetScaledWidth(int targetDensity) { return Density == 0 ? Width : (Width * targetDensity + Density / 2) / Density; }

		public int GetScaledHeight(int targetDensity) { return Density == 0 ? Height : (Height * targetDensity + Density / 2) / Density; }

		/// <summary>A new transparent bitmap that a canvas can draw on.</summary>
		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			// A width or height below 1 becomes 1 and the config is ignored, whereas Android
			// throws IllegalArgumentException for a size that is not positive.
			var pixels = new SKBitmap(Math.Max(1, width), Math.Max(1, height));
			pixels.Erase(SKColors.Transparent);
			return new Bitmap(pixels, true);
		}

		/// <summary>The part of the source drawn through the matrix: its size is the bounds of the mapped part.
		/// The whole of an immutable source with no matrix is the source itself.</summary>
		public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			if (x < 0 || y < 0 || x + width > source.Width || y + height > source.Height)
				throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width() and y + height must be <= bitmap.height()");
			bool identity = m == null || m.IsIdentity;
			if (identity && !source._mutable && x == 0 && y == 0 && width == source.Width && height == source.Height)
				return source;
			var bounds = new RectF(0, 0, width, height);
			if (!identity)
				m.MapRect(bounds);
			var bitmap = CreateBitmap((int)Math.Round(bounds.Width()), (int)Math.Round(bounds.Height()), Config.Argb8888);
			var part = new SKBitmap();
			source.Pixels.ExtractSubset(part, SKRectI.Create(x, y, width, height));
			using (var canvas = new SKCanvas(bitmap.Pixels))
			{
				canvas.Translate(-bounds.Left, -bounds.Top);
				if (!identity)
					canvas.Concat(m.ToSkia());
				canvas.DrawBitmap(part, SKRect.Create(width, height), new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest), null);
			}
			return bitmap;
		}

		/// <summary>Encodes the pixels into the stream in the format asked and flushes it.</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			if (IsRecycled)
				throw new InvalidOperationException("Can't compress a recycled bitmap");
			bool done = Pixels.Encode(stream, format.Format, quality);
			stream.Flush();
			return done;
		}
	}

	public class BitmapFactory : Java.Lang.Object
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }

			public int InSampleSize { get; set; }

			public bool InDither { get; set; }

			public bool InPurgeable { get; set; }

			public bool InInputShareable { get; set; }

			public Bitmap.Config InPreferredConfig { get; set; }

			public int OutWidth { get; set; }

			public int OutHeight { get; set; }
		}

		/// <summary>Decodes a whole PNG, JPEG, GIF, WebP or BMP; null when the data is none of these.</summary>
		internal static SKBitmap DecodeAll(Stream stream)
		{
			var data = new MemoryStream();
			stream.CopyTo(data);
			using (var codec = SKCodec.Create(new SKMemoryStream(data.ToArray())))
				return codec == null ? null : SKBitmap.Decode(codec);
		}

		/// <summary>Sampling keeps every InSampleSize-th pixel of each side, as Android's decoders do.</summary>
		internal static Bitmap Sample(SKBitmap pixels, Options opts)
		{
			int sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
			if (pixels == null)
			{
				if (opts != null)
					opts.OutWidth = opts.OutHeight = -1;
				return null;
			}
			if (sample > 1)
				pixels = pixels.Resize(new SKSizeI(Math.Max(1, pixels.Width / sample), Math.Max(1, pixels.Height / sample)), new SKSamplingOptions(SKFilterMode.Linear));
			if (opts != null)
			{
				opts.OutWidth = pixels.Width;
				opts.OutHeight = pixels.Height;
				if (opts.InJustDecodeBounds)
					return null;
			}
			return new Bitmap(pixels, false);
		}

		public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts) { return stream == null ? null : Sample(DecodeAll(stream), opts); }

		public static Bitmap DecodeFile(string pathName) { return DecodeFile(pathName, null); }

		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			if (!File.Exists(pathName))
				return null;
			using (var s = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				return DecodeStream(s, null, opts);
		}

		public static Bitmap DecodeFileDescriptor(Java.IO.FileDescriptor fd, Rect outPadding, Options opts)
		{
			return fd == null ? null : DecodeFile(fd.Path, opts);
		}

		/// <summary>The drawable's file (res/drawable*/NAME.png); null for an XML drawable, as on Android.</summary>
		public static Bitmap DecodeResource(Resources res, int id)
		{
			// The resources are ignored: the file is decoded at its own size, with no scaling to
			// the screen density as Android's resource decoding does.
			string name = Android.Views.AppResources.NameOf("Drawable", id);
			string path = name == null ? null : Android.Views.AppResources.FindFile("drawable", name);
			return path != null && !path.EndsWith(".xml") ? DecodeFile(path) : null;
		}
	}

	public sealed class BitmapRegionDecoder : Java.Lang.Object
	{
		readonly SKBitmap _pixels;

		BitmapRegionDecoder(SKBitmap pixels)
		{
			_pixels = pixels;
		}

		public static BitmapRegionDecoder NewInstance(Java.IO.FileDescriptor fd, bool isShareable)
		{
			// The whole picture is decoded at once and isShareable is ignored, whereas Android
			// decodes only the regions asked for.
			using (var stream = new FileStream(fd.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
			{
				var pixels = BitmapFactory.DecodeAll(stream);
				if (pixels == null)
					throw new Java.IO.IOException("Image format not supported");
				return new BitmapRegionDecoder(pixels);
			}
		}

		/// <summary>The rectangle of the picture, sampled; what lies outside the picture stays transparent.</summary>
		public Bitmap DecodeRegion(Rect rect, BitmapFactory.Options options)
		{
			if (rect.Right <= 0 || rect.Bottom <= 0 || rect.Left >= _pixels.Width || rect.Top >= _pixels.Height)
				throw new Java.Lang.IllegalArgumentException("rectangle is outside the image");
			var region = Bitmap.CreateBitmap(rect.Width(), rect.Height(), Bitmap.Config.Argb8888);
			using (var canvas = new SKCanvas(region.Pixels))
				canvas.DrawBitmap(_pixels, -rect.Left, -rect.Top);
			return BitmapFactory.Sample(region.Pixels, options);
		}
	}

	/// <summary>Draws on a bitmap (through SkiaSharp) bitmaps, circles and rounded rectangles; the save stack is kept.</summary>
	public class Canvas : Java.Lang.Object
	{
		int _saveCount = 1;
		SKCanvas _pixels;

		public Canvas() { }

		public Canvas(Bitmap bitmap) { _pixels = new SKCanvas(bitmap.Pixels); }

		/// <summary>The paint's colour, antialiasing, style and PorterDuff transfer mode.</summary>
		static SKPaint Skia(Paint paint)
		{
			if (paint == null)
				return null;
			// Shader, colour filter, path effect and typeface are not passed on, so a bitmap
			// shader or colour filter set on the paint changes nothing drawn here.
			var p = new SKPaint { Color = new SKColor((uint)paint.Color.ToArgb()), IsAntialias = paint.AntiAlias, StrokeWidth = paint.StrokeWidth,
				Style = paint.PaintStyle == Paint.Style.Stroke ? SKPaintStyle.Stroke : paint.PaintStyle == Paint.Style.FillAndStroke ? SKPaintStyle.StrokeAndFill : SKPaintStyle.Fill };
			var mode = paint.Xfermode as PorterDuffXfermode;
			if (mode != null)
				p.BlendMode = (SKBlendMode)Enum.Parse(typeof(SKBlendMode), mode.Mode.ToString().Replace("_", ""), true);
			return p;
		}

		static SKSamplingOptions Sampling(Paint paint)
		{
			return new SKSamplingOptions(paint != null && paint.FilterBitmap ? SKFilterMode.Linear : SKFilterMode.Nearest);
		}

		public int SaveCount { get { return _saveCount; } }

		public int Save()
		{
			_origins.Add((float[])_origins[_origins.Count - 1].Clone());
			return _saveCount++;
		}

		public void Restore()
		{
			if (_saveCount <= 1)
				throw new InvalidOperationException("Underflow in restore");
			_saveCount--;
			_origins.RemoveAt(_saveCount);
		}

		public void RestoreToCount(int saveCount)
		{
			if (saveCount < 1)
				throw new ArgumentException("Underflow in restoreToCount");
			if (saveCount < _saveCount)
				_origins.RemoveRange(_saveCount = saveCount, _origins.Count - saveCount);
		}

		/// <summary>
		/// Moves only the origin kept for Drawn; what a bitmap canvas draws into its pixels is not
		/// shifted, unlike Android, and Save and Restore likewise never reach the SKCanvas.
		/// </summary>
		public void Translate(float dx, float dy)
		{
			_origins[_origins.Count - 1][0] += dx;
			_origins[_origins.Count - 1][1] += dy;
		}

		/// <summary>
		/// Does nothing: neither the drawing nor the recorded areas are scaled.
		/// </summary>
		public void Scale(float sx, float sy) { }

		public void DrawARGB(int a, int r, int g, int b)
		{
			if (_pixels != null)
				_pixels.DrawColor(new SKColor((byte)r, (byte)g, (byte)b, (byte)a));
		}

		public void DrawPaint(Paint paint) { }

		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
		{
			Record("image", left, top, bitmap.Width, bitmap.Height);
			if (_pixels != null)
				_pixels.DrawBitmap(bitmap.Pixels, left, top, Sampling(paint), Skia(paint));
		}

		public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
		{
			if (_pixels == null)
				return;
			_pixels.Save();
			_pixels.Concat(matrix.ToSkia());
			_pixels.DrawBitmap(bitmap.Pixels, 0, 0, Sampling(paint), Skia(paint));
			_pixels.Restore();
		}

		/// <summary>The source rectangle (the whole bitmap when null) scaled into the destination.</summary>
		public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
		{
			if (_pixels != null)
				_pixels.DrawBitmap(bitmap.Pixels, src == null ? SKRect.Create(bitmap.Width, bitmap.Height) : new SKRect(src.Left, src.Top, src.Right, src.Bottom),
					new SKRect(dst.Left, dst.Top, dst.Right, dst.Bottom), Sampling(paint), Skia(paint));
		}

		public void DrawCircle(float cx, float cy, float radius, Paint paint)
		{
			if (_pixels != null)
				_pixels.DrawCircle(cx, cy, radius, Skia(paint));
		}

		public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }

		public void DrawPath(Path path, Paint paint) { }

		public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }

		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
		{
			if (_pixels != null)
				_pixels.DrawRoundRect(new SKRect(rect.Left, rect.Top, rect.Right, rect.Bottom), rx, ry, Skia(paint));
		}

		public void DrawText(string text, float x, float y, Paint paint) { Record(text, x, y - paint.TextSize, paint.MeasureText(text), paint.TextSize); }

		// The host's record of what is drawn, for its console: texts, and "image" for a bitmap, each
		// with its area (translations kept per saved level).
		internal readonly System.Collections.Generic.List<Tuple<string, RectF>> Drawn = new System.Collections.Generic.List<Tuple<string, RectF>>();
		readonly System.Collections.Generic.List<float[]> _origins = new System.Collections.Generic.List<float[]> { new float[2] };

		void Record(string what, float left, float top, float width, float height)
		{
			var o = _origins[_origins.Count - 1];
			Drawn.Add(Tuple.Create(what, new RectF(o[0] + left, o[1] + top, o[0] + left + width, o[1] + top + height)));
		}
	}
}
