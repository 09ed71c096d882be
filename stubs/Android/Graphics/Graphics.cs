// Part of the stand-in of Mono.Android (views): Android.Graphics. Bitmaps keep their size but no
// pixels; a canvas accepts every drawing call and draws nothing; paints, paths, matrices, shaders
// and filters keep what they are given. BitmapFactory reads only the size from a PNG or JPEG
// header (1x1 when there is none); Bitmap.Compress writes a blank PNG of the bitmap's size.
using System;
using System.IO;
using System.IO.Compression;
using Android.Content.Res;
using Android.Runtime;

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
		public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; private set; }
	}

	public class RadialGradient : Shader
	{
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

		public float MeasureText(string text, int start, int end) { return (end - start) * TextSize * 0.55f; }

		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			bounds.Set(0, (int)-Math.Ceiling(TextSize * 0.75f), (int)Math.Ceiling(MeasureText(text, start, end)), (int)Math.Ceiling(TextSize * 0.25f));
		}
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		public sealed class Config : Java.Lang.Enum
		{
			public static readonly Config Alpha8 = new Config();
			public static readonly Config Rgb565 = new Config();
			public static readonly Config Argb4444 = new Config();
			public static readonly Config Argb8888 = new Config();

			Config() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
		}

		public sealed class CompressFormat : Java.Lang.Enum
		{
			public static readonly CompressFormat Jpeg = new CompressFormat();
			public static readonly CompressFormat Png = new CompressFormat();
			public static readonly CompressFormat Webp = new CompressFormat();

			CompressFormat() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { }
		}

		Bitmap(int width, int height, Config config)
		{
			Width = Math.Max(1, width);
			Height = Math.Max(1, height);
			GetConfig = config ?? Config.Argb8888;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public Config GetConfig { get; private set; }

		public int Density { get; set; } = 160;

		public bool IsRecycled { get; private set; }

		public bool HasAlpha { get { return true; } }

		public int ByteCount { get { return Width * Height * 4; } }

		public int RowBytes { get { return Width * 4; } }

		public void Recycle() { IsRecycled = true; }

		public int GetScaledWidth(int targetDensity) { return Density == 0 ? Width : (Width * targetDensity + Density / 2) / Density; }

		public int GetScaledHeight(int targetDensity) { return Density == 0 ? Height : (Height * targetDensity + Density / 2) / Density; }

		public int GetScaledWidth(Canvas canvas) { return Width; }

		public int GetScaledHeight(Canvas canvas) { return Height; }

		public static Bitmap CreateBitmap(int width, int height, Config config) { return new Bitmap(width, height, config); }

		/// <summary>The part of the source, transformed by the matrix: its size is the bounds of the mapped part.</summary>
		public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			if (x < 0 || y < 0 || x + width > source.Width || y + height > source.Height)
				throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width() and y + height must be <= bitmap.height()");
			if (m == null || m.IsIdentity)
				return new Bitmap(width, height, source.GetConfig);
			var r = new RectF(0, 0, width, height);
			m.MapRect(r);
			return new Bitmap((int)Math.Round(r.Width()), (int)Math.Round(r.Height()), source.GetConfig);
		}

		/// <summary>Writes a PNG of this size with blank (transparent) pixels, whatever the format asked.</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			if (IsRecycled)
				throw new InvalidOperationException("Can't compress a recycled bitmap");
			WriteBlankPng(stream, Width, Height);
			return true;
		}

		internal static void WriteBlankPng(Stream stream, int width, int height)
		{
			var w = new BinaryWriter(stream);
			w.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new MemoryStream();
			WriteBE(ihdr, width);
			WriteBE(ihdr, height);
			ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			WriteChunk(stream, "IHDR", ihdr.ToArray());
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++)
					z.Write(row, 0, row.Length);
			}
			WriteChunk(stream, "IDAT", data.ToArray());
			WriteChunk(stream, "IEND", new byte[0]);
		}

		static void WriteBE(Stream s, int v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			WriteBE(s, data.Length);
			var typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = Crc(Crc(0xffffffff, typeBytes), data) ^ 0xffffffff;
			WriteBE(s, unchecked((int)crc));
		}

		static uint[] _crcTable;

		static uint Crc(uint crc, byte[] bytes)
		{
			if (_crcTable == null)
			{
				var table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				_crcTable = table;
			}
			foreach (var b in bytes)
				crc = _crcTable[(crc ^ b) & 0xff] ^ (crc >> 8);
			return crc;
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

			public bool InMutable { get; set; }

			public Bitmap.Config InPreferredConfig { get; set; }

			public int OutWidth { get; set; }

			public int OutHeight { get; set; }

			public string OutMimeType { get; set; }
		}

		/// <summary>The size in a PNG, JPEG or GIF header; false when the data is none of these.</summary>
		internal static bool ReadSize(Stream stream, out int width, out int height, out string mime)
		{
			width = height = 0;
			mime = null;
			var head = new byte[26];
			int n = ReadFully(stream, head, 0, head.Length);
			if (n >= 24 && head[0] == 137 && head[1] == 80 && head[2] == 78 && head[3] == 71)
			{
				width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
				height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
				mime = "image/png";
				return true;
			}
			if (n >= 10 && head[0] == 'G' && head[1] == 'I' && head[2] == 'F')
			{
				width = head[6] | (head[7] << 8);
				height = head[8] | (head[9] << 8);
				mime = "image/gif";
				return true;
			}
			if (n >= 4 && head[0] == 0xff && head[1] == 0xd8)
			{
				// Walk the JPEG segments up to a start-of-frame marker.
				var rest = new MemoryStream();
				rest.Write(head, 2, n - 2);
				stream.CopyTo(rest);
				var b = rest.ToArray();
				int i = 0;
				while (i + 9 < b.Length)
				{
					if (b[i] != 0xff)
					{
						i++;
						continue;
					}
					int marker = b[i + 1];
					if (marker == 0xff)
					{
						i++;
						continue;
					}
					int len = (b[i + 2] << 8) | b[i + 3];
					if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
					{
						height = (b[i + 5] << 8) | b[i + 6];
						width = (b[i + 7] << 8) | b[i + 8];
						mime = "image/jpeg";
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		static int ReadFully(Stream s, byte[] buffer, int offset, int count)
		{
			int total = 0;
			while (total < count)
			{
				int r = s.Read(buffer, offset + total, count - total);
				if (r <= 0)
					break;
				total += r;
			}
			return total;
		}

		static Bitmap Decode(Stream stream, Options opts)
		{
			if (stream == null)
				return null;
			int w, h;
			string mime;
			if (!ReadSize(stream, out w, out h, out mime))
				w = h = 1;
			int sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
			w = Math.Max(1, w / sample);
			h = Math.Max(1, h / sample);
			if (opts != null)
			{
				opts.OutWidth = w;
				opts.OutHeight = h;
				opts.OutMimeType = mime;
				if (opts.InJustDecodeBounds)
					return null;
			}
			return Bitmap.CreateBitmap(w, h, opts != null ? opts.InPreferredConfig : null);
		}

		public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts) { return Decode(stream, opts); }

		public static Bitmap DecodeFile(string pathName) { return DecodeFile(pathName, null); }

		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			if (!File.Exists(pathName))
				return null;
			using (var s = File.OpenRead(pathName))
				return Decode(s, opts);
		}

		public static Bitmap DecodeFileDescriptor(Java.IO.FileDescriptor fd, Rect outPadding, Options opts)
		{
			return fd == null ? null : DecodeFile(fd.Path, opts);
		}

		/// <summary>The drawable's file (res/drawable*/NAME.png) when there is one, else a 1x1 bitmap.</summary>
		public static Bitmap DecodeResource(Resources res, int id) { return DecodeResource(res, id, null); }

		public static Bitmap DecodeResource(Resources res, int id, Options opts)
		{
			string name = Android.Views.AppResources.NameOf("Drawable", id);
			string path = name == null ? null : Android.Views.AppResources.FindFile("drawable", name);
			if (path != null && !path.EndsWith(".xml"))
				return DecodeFile(path, opts);
			return Decode(new MemoryStream(new byte[0]), opts);
		}
	}

	public sealed class BitmapRegionDecoder : Java.Lang.Object
	{
		BitmapRegionDecoder(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public static BitmapRegionDecoder NewInstance(Java.IO.FileDescriptor fd, bool isShareable)
		{
			return NewInstance(File.OpenRead(fd.Path), isShareable);
		}

		public static BitmapRegionDecoder NewInstance(Stream stream, bool isShareable)
		{
			using (stream)
			{
				int w, h;
				string mime;
				if (!BitmapFactory.ReadSize(stream, out w, out h, out mime))
					throw new Java.IO.IOException("Image format not supported");
				return new BitmapRegionDecoder(w, h);
			}
		}

		public Bitmap DecodeRegion(Rect rect, BitmapFactory.Options options)
		{
			int sample = options != null && options.InSampleSize > 1 ? options.InSampleSize : 1;
			var bitmap = Bitmap.CreateBitmap(rect.Width() / sample, rect.Height() / sample, options != null ? options.InPreferredConfig : null);
			if (options != null)
			{
				options.OutWidth = bitmap.Width;
				options.OutHeight = bitmap.Height;
			}
			return bitmap;
		}

		public void Recycle() { }
	}

	/// <summary>Draws on a bitmap; nothing is kept but the save stack.</summary>
	public class Canvas : Java.Lang.Object
	{
		int _saveCount = 1;

		public Canvas() { }

		public Canvas(Bitmap bitmap) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; private set; }

		public void SetBitmap(Bitmap bitmap) { Bitmap = bitmap; }

		public int Width { get { return Bitmap == null ? 0 : Bitmap.Width; } }

		public int Height { get { return Bitmap == null ? 0 : Bitmap.Height; } }

		public int SaveCount { get { return _saveCount; } }

		public int Save() { return _saveCount++; }

		public void Restore()
		{
			if (_saveCount <= 1)
				throw new InvalidOperationException("Underflow in restore");
			_saveCount--;
		}

		public void RestoreToCount(int saveCount)
		{
			if (saveCount < 1)
				throw new ArgumentException("Underflow in restoreToCount");
			if (saveCount < _saveCount)
				_saveCount = saveCount;
		}

		public void Translate(float dx, float dy) { }

		public void Scale(float sx, float sy) { }

		public void DrawARGB(int a, int r, int g, int b) { }

		public void DrawPaint(Paint paint) { }

		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }

		public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }

		public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }

		public void DrawCircle(float cx, float cy, float radius, Paint paint) { }

		public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }

		public void DrawPath(Path path, Paint paint) { }

		public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }

		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }

		public void DrawText(string text, float x, float y, Paint paint) { }
	}
}
