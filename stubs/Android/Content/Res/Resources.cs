// Part of the stand-in of Mono.Android (host): Android.Content.Res. Ids are mapped to names through
// the app's generated Resource class (and Android.Resource for framework ids); values come from the
// app's Resources/values/*.xml, files from Resources/<type>/, assets from the app's Assets folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
	}

	[Flags]
	public enum ScreenLayout
	{
		SizeUndefined = 0,
		SizeSmall = 1,
		SizeNormal = 2,
		SizeLarge = 3,
		SizeXlarge = 4,
		SizeMask = 15,
	}

	public class Configuration : Java.Lang.Object
	{
		public Configuration()
		{
			Orientation = Orientation.Portrait;
			ScreenLayout = ScreenLayout.SizeNormal;
			FontScale = 1f;
		}

		public Orientation Orientation { get; set; }
		public ScreenLayout ScreenLayout { get; set; }
		public float FontScale { get; set; }
	}

	public class ColorStateList : Java.Lang.Object
	{
		readonly int[][] states;
		readonly int[] colors;

		public ColorStateList(int[][] states, int[] colors)
		{
			this.states = states;
			this.colors = colors;
		}

		public static ColorStateList ValueOf(Color color)
		{
			return new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
		}

		/// <summary>
		/// The last colour is returned whatever its states, whereas Android's getDefaultColor takes
		/// the last item with an empty state set, or else the first.
		/// </summary>
		public int DefaultColor { get { return colors.Length == 0 ? 0 : colors[colors.Length - 1]; } }
	}

	/// <summary>Files shipped in the app's Assets folder.</summary>
	public class AssetManager : Java.Lang.Object
	{
		readonly string dir;

		internal AssetManager(string dir)
		{
			this.dir = dir;
		}

		public Stream Open(string fileName)
		{
			var path = System.IO.Path.Combine(dir ?? "", fileName);
			if (dir == null || !File.Exists(path))
				throw new Java.IO.FileNotFoundException(fileName);
			return File.OpenRead(path);
		}

		public string[] List(string path)
		{
			var d = System.IO.Path.Combine(dir ?? "", path);
			return Directory.Exists(d) ? Directory.GetFileSystemEntries(d).Select(System.IO.Path.GetFileName).ToArray() : new string[0];
		}
	}

	public class Resources : Java.Lang.Object
	{
		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException()
			{
			}

			public NotFoundException(string name) : base(name)
			{
			}
		}

		readonly string resDir;
		readonly Dictionary<int, Tuple<string, string>> names = new Dictionary<int, Tuple<string, string>>();
		readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		readonly Dictionary<string, XElement> values = new Dictionary<string, XElement>();
		readonly Dictionary<string, Dictionary<string, string>> enums = new Dictionary<string, Dictionary<string, string>>();
		readonly DisplayMetrics metrics;

		internal Resources(Assembly app, string resDir, string assetsDir)
		{
			this.resDir = resDir;
			Assets = new AssetManager(assetsDir);
			// The configuration and display metrics are fixed values rather than read from a
			// device, so dimensions always scale by the same density.
			Configuration = new Configuration();
			metrics = new DisplayMetrics();
			metrics.Density = 1.5f;
			metrics.DensityDpi = 240;
			metrics.ScaledDensity = 1.5f;
			metrics.WidthPixels = 480;
			metrics.HeightPixels = 800;
			metrics.Xdpi = metrics.Ydpi = 240;
			AddIds(typeof(Android.Resource));
			var resource = app == null ? null : app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedType("String") != null);
			if (resource != null)
				AddIds(resource);
			LoadValues();
		}

		static string TypeName(string nested)
		{
			switch (nested) {
			case "Animation": return "anim";
			case "Animator": return "animator";
			case "Attribute": return "attr";
			case "Dimension": return "dimen";
			case "Boolean": return "bool";
			default: return nested.ToLowerInvariant();
			}
		}

		void AddIds(Type resource)
		{
			foreach (var nested in resource.GetNestedTypes()) {
				var type = TypeName(nested.Name);
				foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static)) {
					if (f.FieldType != typeof(int))
						continue;
					var id = (int)f.GetValue(null);
					if (type == "styleable")
						continue;
					if (!names.ContainsKey(id) || resource != typeof(Android.Resource))
						names[id] = Tuple.Create(type, f.Name);
					ids[type + "/" + f.Name] = id;
				}
			}
		}

		void LoadValues()
		{
			var dir = resDir == null ? null : System.IO.Path.Combine(resDir, "values");
			if (dir == null || !Directory.Exists(dir))
				return;
			foreach (var file in Directory.GetFiles(dir, "*.xml"))
				foreach (var e in XDocument.Load(file).Root.Elements()) {
					var name = (string)e.Attribute("name");
					if (name == null)
						continue;
					var kind = e.Name.LocalName;
					if (kind == "item")
						kind = (string)e.Attribute("type") ?? "item";
					else if (kind == "string-array" || kind == "integer-array")
						kind = "array";
					else if (kind == "declare-styleable") {
						foreach (var attr in e.Elements("attr"))
							if (attr.Elements().Any())
								enums[(string)attr.Attribute("name")] = attr.Elements().ToDictionary(x => (string)x.Attribute("name"), x => (string)x.Attribute("value"));
						continue;
					}
					values[kind + "/" + name.Replace('.', '_')] = e;
				}
		}

		public AssetManager Assets { get; private set; }
		public Configuration Configuration { get; private set; }
		public DisplayMetrics DisplayMetrics { get { return metrics; } }

		#region Names

		/// <summary>
		/// The defPackage argument is ignored, because app and framework names share one table, and
		/// a name present in both gives the app's id.
		/// </summary>
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			int slash = name.IndexOf('/');
			var type = slash < 0 ? defType : name.Substring(0, slash).TrimStart('@');
			if (type.Contains(':'))
				type = type.Substring(type.IndexOf(':') + 1);
			var entry = (slash < 0 ? name : name.Substring(slash + 1)).Replace('.', '_');
			int id;
			return ids.TryGetValue(type + "/" + entry, out id) ? id : 0;
		}

		Tuple<string, string> Name(int id)
		{
			Tuple<string, string> n;
			if (!names.TryGetValue(id, out n))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			return n;
		}

		internal bool TryName(int id, out string type, out string name)
		{
			Tuple<string, string> n;
			var found = names.TryGetValue(id, out n);
			type = found ? n.Item1 : null;
			name = found ? n.Item2 : null;
			return found;
		}

		/// <summary>The file of a file resource (layout, drawable, raw, menu, xml, anim), or null.</summary>
		internal string GetFilePath(int id)
		{
			string type, name;
			if (resDir == null || !TryName(id, out type, out name))
				return null;
			// Folders are not chosen by device configuration as on Android: folders with sw600dp,
			// land or large in their name are skipped, and the rest are searched shortest name
			// first, so res/drawable wins over res/drawable-hdpi.
			foreach (var dir in Directory.GetDirectories(resDir).Where(d => {
				var b = System.IO.Path.GetFileName(d);
				return b == type || b.StartsWith(type + "-", StringComparison.Ordinal) && !b.Contains("sw600dp") && !b.Contains("land") && !b.Contains("large");
			}).OrderBy(d => d.Length))
				foreach (var f in Directory.GetFiles(dir))
					if (string.Equals(System.IO.Path.GetFileNameWithoutExtension(f).Replace(".9", "").Replace('.', '_'), name, StringComparison.OrdinalIgnoreCase))
						return f;
			return null;
		}

		XElement Value(int id, string type)
		{
			var n = Name(id);
			XElement e;
			if (!values.TryGetValue((type ?? n.Item1) + "/" + n.Item2, out e))
				throw new NotFoundException(n.Item1 + "/" + n.Item2);
			return e;
		}

		/// <summary>Follows "@type/name" references to the final text.</summary>
		internal string Resolve(string text, int depth = 0)
		{
			if (text == null || !text.StartsWith("@") || text.StartsWith("@+") || depth > 8)
				return text;
			int id = GetIdentifier(text.Substring(1), null, null);
			if (id == 0)
				return text;
			XElement e;
			var n = Name(id);
			return values.TryGetValue(n.Item1 + "/" + n.Item2, out e) ? Resolve(e.Value.Trim(), depth + 1) : text;
		}

		/// <summary>An enum or flag name of a declared attribute becomes its number.</summary>
		internal string EnumValue(string attr, string text)
		{
			Dictionary<string, string> e;
			string v;
			if (text == null || !enums.TryGetValue(attr, out e))
				return text;
			if (e.TryGetValue(text, out v))
				return v;
			var parts = text.Split('|');
			if (parts.All(p => e.ContainsKey(p)))
				return parts.Aggregate(0, (acc, p) => acc | Convert.ToInt32(e[p], e[p].StartsWith("0x") ? 16 : 10)).ToString(CultureInfo.InvariantCulture);
			return text;
		}

		#endregion

		#region Values

		/// <summary>Quoted text is kept as written; otherwise whitespace runs become one space. Then escapes.</summary>
		static string Unescape(string s)
		{
			s = s.Trim();
			if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
				s = s.Substring(1, s.Length - 2);
			else
				s = Regex.Replace(s, @"\s+", " ");
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					var c = s[++i];
					sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
				} else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public string GetString(int id)
		{
			return Unescape(Resolve(Value(id, "string").Value));
		}

		/// <summary>Android format strings (%1$s, %d) are formatted by position.</summary>
		public string GetString(int id, params Java.Lang.Object[] formatArgs)
		{
			return Format(GetString(id), formatArgs);
		}

		internal static string Format(string format, object[] args)
		{
			int next = 0;
			// Only the argument position and, for f, the precision are honoured; width, flags and
			// the x, X, d and c conversions all print the argument's ToString, where Java's
			// String.format pads and writes hex.
			return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*\d*(?:\.\d+)?)([sdfxXc%])", m => {
				if (m.Groups[3].Value == "%")
					return "%";
				int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				var arg = args != null && index < args.Length ? args[index] : null;
				if (m.Groups[3].Value == "f") {
					double d;
					double.TryParse(Convert.ToString(arg, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d);
					var prec = m.Groups[2].Value.Contains('.') ? m.Groups[2].Value.Substring(m.Groups[2].Value.IndexOf('.') + 1) : "6";
					return d.ToString("F" + prec, CultureInfo.InvariantCulture);
				}
				return arg == null ? "null" : arg.ToString();
			});
		}

		public Java.Lang.ICharSequence GetText(int id)
		{
			return new Java.Lang.String(GetString(id));
		}

		public string[] GetStringArray(int id)
		{
			return Value(id, "array").Elements("item").Select(i => Unescape(Resolve(i.Value))).ToArray();
		}

		public int GetInteger(int id)
		{
			if (id == Android.Resource.Integer.ConfigShortAnimTime)
				return 200;
			return int.Parse(Resolve(Value(id, "integer").Value.Trim()), CultureInfo.InvariantCulture);
		}

		public bool GetBoolean(int id)
		{
			return bool.Parse(Resolve(Value(id, "bool").Value.Trim()));
		}

		internal static int ParseColor(string text)
		{
			var hex = text.Trim().TrimStart('#');
			if (hex.Length == 3 || hex.Length == 4)
				hex = string.Concat(hex.Select(c => new string(c, 2)));
			var v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			if (hex.Length == 6)
				v |= 0xFF000000;
			return unchecked((int)v);
		}

		public Color GetColor(int id)
		{
			var path = GetFilePath(id);
			if (path != null && path.EndsWith(".xml", StringComparison.Ordinal))
				return new Color(GetColorStateList(id).DefaultColor);
			return new Color(ParseColor(Resolve(Value(id, "color").Value)));
		}

		/// <summary>
		/// The theme is ignored, whereas on Android it resolves theme attributes inside colour
		/// state lists.
		/// </summary>
		public Color GetColor(int id, Theme theme)
		{
			return GetColor(id);
		}

		/// <summary>A colour, or a selector file in res/color (items with android:state_* and android:color).</summary>
		public ColorStateList GetColorStateList(int id)
		{
			var path = GetFilePath(id);
			if (path == null || !path.EndsWith(".xml", StringComparison.Ordinal))
				return ColorStateList.ValueOf(GetColor(id));
			XNamespace a = "http://schemas.android.com/apk/res/android";
			var items = XDocument.Load(path).Root.Elements("item").ToList();
			var states = items.Select(i => i.Attributes().Where(x => x.Name.LocalName.StartsWith("state_", StringComparison.Ordinal))
				.Select(x => (x.Value == "true" ? 1 : -1) * StateId(x.Name.LocalName)).ToArray()).ToArray();
			var colors = items.Select(i => ParseColor(Resolve((string)i.Attribute(a + "color")))).ToArray();
			return new ColorStateList(states, colors);
		}

		int StateId(string attr)
		{
			var f = typeof(Android.Resource.Attribute).GetField(string.Concat(attr.Split('_').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1))));
			return f == null ? 0 : (int)f.GetValue(null);
		}

		/// <summary>"12dp", "14sp", "3px" and plain numbers, in pixels.</summary>
		internal float ParseDimension(string text)
		{
			var m = Regex.Match(text.Trim(), @"^(-?[\d.]+)\s*(dp|dip|sp|px|pt|in|mm)?$");
			if (!m.Success)
				throw new NotFoundException("Not a dimension: " + text);
			var v = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
			switch (m.Groups[2].Value) {
			case "dp": case "dip": return v * metrics.Density;
			case "sp": return v * metrics.ScaledDensity;
			case "pt": return v * metrics.Xdpi / 72f;
			case "in": return v * metrics.Xdpi;
			case "mm": return v * metrics.Xdpi / 25.4f;
			default: return v;
			}
		}

		public float GetDimension(int id)
		{
			return ParseDimension(Resolve(Value(id, "dimen").Value));
		}

		public int GetDimensionPixelSize(int id)
		{
			var f = GetDimension(id);
			var px = (int)(f + 0.5f);
			return px != 0 || f == 0 ? px : (f > 0 ? 1 : -1);
		}

		/// <summary>Fills the value: floats and dimensions as Float, numbers and colours as Data.</summary>
		public void GetValue(int id, TypedValue outValue, bool resolveRefs)
		{
			// The resolveRefs argument is ignored and references are always followed; text that is
			// neither a colour, a number nor a dimension throws NotFoundException, where Android
			// fills in a string value.
			var n = Name(id);
			var text = Resolve(Value(id, null).Value.Trim());
			float f;
			if (n.Item1 == "color" || text.StartsWith("#")) {
				outValue.Type = TypedValue.TypeIntColorArgb8;
				outValue.Data = ParseColor(text);
			} else if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
				outValue.Type = TypedValue.TypeFloat;
				outValue.Data = BitConverter.SingleToInt32Bits(f);
			} else {
				outValue.Type = TypedValue.TypeFloat;
				outValue.Data = BitConverter.SingleToInt32Bits(ParseDimension(text));
			}
			outValue.ResourceId = id;
		}

		/// <summary>Colours become colour drawables, pictures bitmap drawables; drawable XML (shapes,
		/// selectors) is not drawn here and gives a transparent drawable.</summary>
		public Drawable GetDrawable(int id)
		{
			string type, name;
			if (!TryName(id, out type, out name))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			if (type == "color")
				return new ColorDrawable(GetColor(id));
			var path = GetFilePath(id);
			XElement value;
			if (path == null && values.TryGetValue("drawable/" + name, out value))
				return new ColorDrawable(new Color(ParseColor(Resolve(value.Value))));
			if (path == null)
				throw new NotFoundException(type + "/" + name);
			if (path.EndsWith(".xml", StringComparison.Ordinal))
				return new ColorDrawable(Color.Transparent);
			return new BitmapDrawable(this, BitmapFactory.DecodeFile(path));
		}

		/// <summary>
		/// The theme is ignored, unlike on Android, which uses it for theme attributes in drawable
		/// XML.
		/// </summary>
		public Drawable GetDrawable(int id, Theme theme)
		{
			return GetDrawable(id);
		}

		#endregion

		#region Styles

		internal XElement Style(string name)
		{
			if (name == null)
				return null;
			XElement e;
			return values.TryGetValue("style/" + name.Replace("@style/", "").Replace('.', '_'), out e) ? e : null;
		}

		public Theme NewTheme()
		{
			return new Theme(this, null);
		}

		internal Theme NewTheme(string style)
		{
			return new Theme(this, style);
		}

		/// <summary>A theme is a style of the app's styles.xml with its parents (explicit or by dotted name).</summary>
		public sealed class Theme : Java.Lang.Object
		{
			readonly Resources res;
			readonly string style;

			internal Theme(Resources res, string style)
			{
				this.res = res;
				this.style = style;
			}

			internal string StyleName { get { return style; } }

			internal string Lookup(string attr)
			{
				var name = style == null ? null : style.Replace("@style/", "");
				for (int guard = 0; name != null && guard < 16; guard++) {
					var e = res.Style(name);
					if (e != null) {
						var item = e.Elements("item").FirstOrDefault(i => {
							var n = (string)i.Attribute("name");
							return n == attr || n == "android:" + attr;
						});
						if (item != null)
							return res.Resolve(item.Value.Trim());
					}
					var parent = e == null ? null : (string)e.Attribute("parent");
					name = parent != null ? parent.Replace("@style/", "") : name.Contains('.') ? name.Substring(0, name.LastIndexOf('.')) : null;
				}
				return null;
			}

			public TypedArray ObtainStyledAttributes(int[] attrs)
			{
				return ObtainStyledAttributes(null, attrs, 0, 0);
			}

			/// <summary>
			/// The defStyleAttr and defStyleRes arguments are ignored, so values come only from the
			/// attribute set and the theme, not from a default style as on Android.
			/// </summary>
			public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
			{
				var vals = new string[attrs.Length];
				for (int i = 0; i < attrs.Length; i++) {
					string type, name;
					if (!res.TryName(attrs[i], out type, out name))
						continue;
					var names = attrs[i] >> 24 == 1 ? AndroidAttrNames(name) : new[] { name };
					if (set != null)
						for (int j = 0; j < set.AttributeCount; j++) {
							var an = set.GetAttributeName(j);
							an = an.Substring(an.IndexOf(':') + 1);
							if (names.Contains(an))
								vals[i] = res.EnumValue(an, res.Resolve(set.GetAttributeValue(j)));
						}
					foreach (var n in names)
						vals[i] = vals[i] ?? Lookup(n);
				}
				return new TypedArray(res, vals);
			}

			/// <summary>Framework attribute fields are PascalCase: "TextColor" is textColor, "StatePressed" state_pressed.</summary>
			static string[] AndroidAttrNames(string field)
			{
				var camel = char.ToLowerInvariant(field[0]) + field.Substring(1);
				var snake = char.ToLowerInvariant(field[0]) + Regex.Replace(field.Substring(1), "([A-Z])", m => "_" + m.Value.ToLowerInvariant());
				return new[] { camel, snake };
			}
		}

		#endregion
	}

	/// <summary>The attribute values read for one ObtainStyledAttributes call, by index.</summary>
	public class TypedArray : Java.Lang.Object
	{
		readonly Resources res;
		readonly string[] values;

		internal TypedArray(Resources res, string[] values)
		{
			this.res = res;
			this.values = values;
		}

		public int Length() { return values.Length; }
		public bool HasValue(int index) { return index < values.Length && values[index] != null; }
		public Resources Resources { get { return res; } }

		string V(int index) { return HasValue(index) ? values[index] : null; }

		public string GetString(int index) { return V(index); }
		public bool GetBoolean(int index, bool defValue) { var v = V(index); return v == null ? defValue : v == "true"; }
		public int GetInt(int index, int defValue) { var v = V(index); int i; return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defValue; }
		public int GetInteger(int index, int defValue) { return GetInt(index, defValue); }
		public float GetFloat(int index, float defValue) { var v = V(index); float f; return v != null && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defValue; }

		public Color GetColor(int index, int defValue)
		{
			var v = V(index);
			return new Color(v != null && v.StartsWith("#") ? Resources.ParseColor(v) : defValue);
		}

		public float GetDimension(int index, float defValue) { var v = V(index); return v == null ? defValue : res.ParseDimension(v); }
		/// <summary>
		/// The value is rounded by adding 0.5 with no minimum, whereas Android rounds negatives
		/// away from zero and turns a nonzero size that rounds to 0 into 1 or -1.
		/// </summary>
		public int GetDimensionPixelSize(int index, int defValue) { var v = V(index); return v == null ? defValue : (int)(res.ParseDimension(v) + 0.5f); }

		public int GetResourceId(int index, int defValue)
		{
			var v = V(index);
			if (v == null || !v.StartsWith("@"))
				return defValue;
			var id = res.GetIdentifier(v.Substring(1), null, null);
			return id == 0 ? defValue : id;
		}

		public Drawable GetDrawable(int index)
		{
			var v = V(index);
			if (v == null)
				return null;
			if (v.StartsWith("#"))
				return new ColorDrawable(new Color(Resources.ParseColor(v)));
			var id = GetResourceId(index, 0);
			return id == 0 ? null : res.GetDrawable(id);
		}

		/// <summary>
		/// This does nothing, so the array can still be read afterwards, whereas Android throws
		/// when a recycled TypedArray is used.
		/// </summary>
		public void Recycle()
		{
		}
	}
}
