// Part of the stand-in of Mono.Android (views): Android.Util: the attribute set of an inflated
// view, the log (written to standard error), display metrics, typed values, dimension units, and
// SparseArray (a type the ACRA binding names).
using System;

namespace Android.Util
{
	/// <summary>The attributes of a view element of a layout (Android.Views.XmlAttributeSet implements it).</summary>
	public interface IAttributeSet
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string attribute);
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
		Pt = 3,
		In = 4,
		Mm = 5
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 1f;

		public int DensityDpi { get; set; } = 160;

		public float ScaledDensity { get; set; } = 1f;

		public int WidthPixels { get; set; }

		public int HeightPixels { get; set; }

		public float Xdpi { get; set; } = 160;

		public float Ydpi { get; set; } = 160;
	}

	public class TypedValue : Java.Lang.Object
	{
		public const int TypeNull = 0;
		public const int TypeReference = 1;
		public const int TypeString = 3;
		public const int TypeFloat = 4;
		public const int TypeDimension = 5;
		public const int TypeIntDec = 16;
		public const int TypeIntBoolean = 18;
		public const int TypeIntColorArgb8 = 28;

		public int Type { get; set; }

		public int Data { get; set; }

		public int ResourceId { get; set; }

		public string String { get; set; }

		/// <summary>The data read as a float.</summary>
		public float Float { get { return BitConverter.Int32BitsToSingle(Data); } }

		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip:
					return value * metrics.Density;
				case ComplexUnitType.Sp:
					return value * metrics.ScaledDensity;
				case ComplexUnitType.Pt:
					return value * metrics.Xdpi / 72f;
				case ComplexUnitType.In:
					return value * metrics.Xdpi;
				case ComplexUnitType.Mm:
					return value * metrics.Xdpi / 25.4f;
				default:
					return value;
			}
		}
	}

	/// <summary>Only named by the ACRA binding (001) as a parameter type.</summary>
	public class SparseArray : Java.Lang.Object
	{
	}

	public class AndroidException : Exception
	{
		public AndroidException() { }

		public AndroidException(string message) : base(message) { }

		public AndroidException(string message, Exception cause) : base(message, cause) { }
	}

	public enum LogPriority
	{
		Verbose = 2,
		Debug = 3,
		Info = 4,
		Warn = 5,
		Error = 6,
		Assert = 7
	}

	/// <summary>Writes "D/tag: message" lines to standard error at or above MinPriority (Info unless set).</summary>
	public sealed class Log : Java.Lang.Object
	{
		Log() { }

		public static LogPriority MinPriority { get; set; } = LogPriority.Info;

		public static int Println(LogPriority priority, string tag, string msg)
		{
			if (priority < MinPriority)
				return 0;
			string line = "VDIWEA"[Math.Max(0, (int)priority - 2)] + "/" + tag + ": " + msg;
			Console.Error.WriteLine(line);
			return line.Length;
		}

		public static int Verbose(string tag, string msg) { return Println(LogPriority.Verbose, tag, msg); }

		public static int Debug(string tag, string msg) { return Println(LogPriority.Debug, tag, msg); }

		public static int Info(string tag, string msg) { return Println(LogPriority.Info, tag, msg); }

		public static int Warn(string tag, string msg) { return Println(LogPriority.Warn, tag, msg); }

		public static int Error(string tag, string msg) { return Println(LogPriority.Error, tag, msg); }

		public static int Error(string tag, string msg, Exception e) { return Println(LogPriority.Error, tag, msg + "\n" + e); }
	}
}
