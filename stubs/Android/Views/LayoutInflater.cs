// Part of the stand-in of Mono.Android (views): Android.Views.LayoutInflater, which builds view
// objects from the app's layout XML files (Resources/layout/NAME.xml, NAME found from the id through
// the app's generated Resource class), and the attribute set handed to view constructors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Android.Content;
using Android.Util;

namespace Android.Views
{
	/// <summary>
	/// Inflation runs recursively over the layout XML. CreateView picks the view type by element
	/// name and calls its (Context, IAttributeSet) constructor, then ApplyAttributes sets a fixed
	/// list of common attributes directly. Children are added with include and merge expanded in
	/// place. AppResources maps ids, names and files by reflection on the generated Resource class
	/// and caches its lookups.
	/// </summary>
	public class LayoutInflater : Java.Lang.Object
	{
		internal const string AndroidNs = "http://schemas.android.com/apk/res/android";

		/// <summary>The app's assembly (holds the generated Resource class and the custom views). Set by the host.</summary>
		public static Assembly AppAssembly { get; set; }

		/// <summary>The app's Resources folder (with layout/, menu/, values/). Set by the host.</summary>
		public static string ResourcesDir { get; set; }

		/// <summary>
		/// Builds the view for a &lt;fragment&gt; element (context, class name, id, tag, parent); set by the
		/// host, which owns fragments. Unset, the element becomes an empty FrameLayout with the id.
		/// </summary>
		public static Func<Context, string, int, string, ViewGroup, View> FragmentViewFactory { get; set; }

		readonly Context _context;

		protected LayoutInflater(Context context) { _context = context; }

		public Context Context { get { return _context; } }

		public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var doc = LoadLayout(resource);
			var top = doc.DocumentElement;
			if (top.Name == "merge")
			{
				if (root == null || !attachToRoot)
					throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren(top, root);
				return root;
			}
			var view = CreateView(top, root);
			var group = view as ViewGroup;
			// Children written inside an AdapterView are skipped silently, while Android's
			// AdapterView throws when children are added this way.
			if (group != null && !(view is Android.Widget.AdapterView))
				InflateChildren(top, group);
			view.FinishInflate();
			if (root != null)
				view.LayoutParameters = root.AdaptLayoutParams(view.LayoutParameters);
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		static XmlDocument LoadLayout(int resource)
		{
			string name = AppResources.NameOf("Layout", resource);
			if (name == null)
				throw new InflateException("Resource ID #0x" + resource.ToString("x") + " is no layout");
			string path = AppResources.FindFile("layout", name);
			var doc = new XmlDocument();
			if (path == null)
			{
				string framework;
				if (!Android.Resource.FrameworkLayouts.TryGetValue(name, out framework))
					throw new InflateException("layout/" + name + ".xml not found in " + AppResources.ResourcesDir);
				doc.LoadXml(framework);
			}
			else
				doc.Load(path);
			return doc;
		}

		void InflateChildren(XmlElement parentElement, ViewGroup parent)
		{
			foreach (XmlNode node in parentElement.ChildNodes)
			{
				var element = node as XmlElement;
				// requestFocus and tag elements are dropped here, while Android focuses the parent
				// or sets a keyed tag from them.
				if (element == null || element.Name == "requestFocus" || element.Name == "tag")
					continue;
				if (element.Name == "include")
				{
					InflateInclude(element, parent);
					continue;
				}
				var view = CreateView(element, parent);
				var group = view as ViewGroup;
				if (group != null && !(view is Android.Widget.AdapterView))
					InflateChildren(element, group);
				view.FinishInflate();
				parent.AddView(view);
			}
		}

		void InflateInclude(XmlElement element, ViewGroup parent)
		{
			string layout = element.GetAttribute("layout");
			int resource = AppResources.Resolve(layout);
			if (resource == 0)
				throw new InflateException("<include> without a known layout: " + layout);
			var doc = LoadLayout(resource);
			if (doc.DocumentElement.Name == "merge")
			{
				InflateChildren(doc.DocumentElement, parent);
				return;
			}
			// Of the include element's own attributes only id and visibility are applied, while
			// Android also lets its layout_width and layout_height override the included root's
			// layout parameters.
			var view = Inflate(resource, parent, false);
			var attrs = new XmlAttributeSet(element);
			int id = attrs.GetIdAttribute();
			if (id != 0)
				view.Id = id;
			string visibility = attrs.GetAttributeValue(AndroidNs, "visibility");
			if (visibility != null)
				view.Visibility = ParseVisibility(visibility);
			parent.AddView(view);
		}

		View CreateView(XmlElement element, ViewGroup parent)
		{
			var attrs = new XmlAttributeSet(element);
			View view;
			if (element.Name == "fragment")
			{
				string className = attrs.GetAttributeValue(AndroidNs, "name") ?? attrs.GetAttributeValue(null, "class");
				var factory = FragmentViewFactory;
				view = factory != null ? factory(_context, className, attrs.GetIdAttribute(), attrs.GetAttributeValue(AndroidNs, "tag"), parent) : null;
				if (view == null)
					view = new Android.Widget.FrameLayout(_context, attrs);
			}
			else
			{
				string name = element.Name == "view" ? element.GetAttribute("class") : element.Name;
				var type = FindViewType(name);
				if (type == null)
					throw new InflateException("Binary XML file: Error inflating class " + name);
				try
				{
					view = (View)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { _context, attrs }, null);
				}
				catch (TargetInvocationException e)
				{
					throw new InflateException("Binary XML file: Error inflating class " + name, e.InnerException);
				}
			}
			ApplyAttributes(view, attrs);
			return view;
		}

		internal void ApplyAttributes(View view, XmlAttributeSet attrs)
		{
			int id = attrs.GetIdAttribute();
			if (id != 0)
				view.Id = id;
			string value = attrs.GetAttributeValue(AndroidNs, "visibility");
			if (value != null)
				view.Visibility = ParseVisibility(value);
			value = attrs.GetAttributeValue(AndroidNs, "enabled");
			if (value != null)
				view.Enabled = value == "true";
			value = attrs.GetAttributeValue(AndroidNs, "clickable");
			if (value != null)
				view.Clickable = value == "true";
			value = attrs.GetAttributeValue(AndroidNs, "focusable");
			if (value != null)
				view.Focusable = value == "true";
			value = attrs.GetAttributeValue(AndroidNs, "tag");
			if (value != null)
				view.Tag = new Java.Lang.String(ResolveText(value));
			// Every inflated view gets MarginLayoutParams without margins, weight or gravity, and
			// only the top view is then passed to the root's AdaptLayoutParams. Android has the
			// parent build its own kind from all layout_ attributes.
			view.LayoutParameters = new ViewGroup.MarginLayoutParams(
				ParseSize(attrs.GetAttributeValue(AndroidNs, "layout_width")),
				ParseSize(attrs.GetAttributeValue(AndroidNs, "layout_height")));

			var text = view as Android.Widget.TextView;
			if (text != null)
			{
				value = attrs.GetAttributeValue(AndroidNs, "text");
				if (value != null)
					text.SetTextSilently(ResolveText(value));
				value = attrs.GetAttributeValue(AndroidNs, "hint");
				if (value != null)
					text.Hint = ResolveText(value);
				value = attrs.GetAttributeValue(AndroidNs, "inputType");
				if (value != null)
					text.InputType = ParseInputType(value);
				int max;
				if (int.TryParse(attrs.GetAttributeValue(AndroidNs, "maxLength"), out max))
					text.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(max) });
				if (attrs.GetAttributeValue(AndroidNs, "singleLine") == "true")
					text.SetSingleLine(true);
			}
			var linear = view as Android.Widget.LinearLayout;
			if (linear != null && attrs.GetAttributeValue(AndroidNs, "orientation") == "vertical")
				linear.Orientation = Android.Widget.Orientation.Vertical;
			var compound = view as Android.Widget.CompoundButton;
			if (compound != null)
			{
				value = attrs.GetAttributeValue(AndroidNs, "checked");
				if (value != null)
					compound.SetCheckedSilently(value == "true");
			}
			var stub = view as ViewStub;
			if (stub != null)
			{
				value = attrs.GetAttributeValue(AndroidNs, "layout");
				if (value != null)
					stub.LayoutResource = AppResources.Resolve(value);
				stub.InflatedId = AppResources.Resolve(attrs.GetAttributeValue(AndroidNs, "inflatedId"));
			}
			// Only resource references set a background. A color literal such as #FF0000 resolves
			// to 0 and is ignored here, though Android accepts it.
			value = attrs.GetAttributeValue(AndroidNs, "background");
			if (value != null && AppResources.Resolve(value) != 0)
				view.Background = AppResources.GetDrawable(_context, AppResources.Resolve(value));
			var image = view as Android.Widget.ImageView;
			if (image != null)
			{
				value = attrs.GetAttributeValue(AndroidNs, "src");
				if (value != null && AppResources.Resolve(value) != 0)
					image.SetImageDrawable(AppResources.GetDrawable(_context, AppResources.Resolve(value)));
				if (value != null)
					image.SourceName = value;
			}
		}

		string ResolveText(string value)
		{
			if (value.StartsWith("@") && !value.StartsWith("@@"))
			{
				int id = AppResources.Resolve(value);
				if (id != 0 && _context != null && _context.Resources != null)
					return _context.Resources.GetString(id);
				return value;
			}
			if (value.StartsWith("\\@") || value.StartsWith("\\?"))
				return value.Substring(1);
			return value;
		}

		static Android.Text.InputTypes ParseInputType(string value)
		{
			Android.Text.InputTypes type = 0;
			foreach (var part in value.Split('|'))
				switch (part.Trim())
				{
					case "text": type |= Android.Text.InputTypes.ClassText; break;
					case "textPassword": type |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword; break;
					case "textVisiblePassword": type |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword; break;
					case "textEmailAddress": type |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress; break;
					case "textPersonName": type |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPersonName; break;
					case "textMultiLine": type |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagMultiLine; break;
					case "number": type |= Android.Text.InputTypes.ClassNumber; break;
					case "numberPassword": type |= Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberVariationPassword; break;
					case "phone": type |= Android.Text.InputTypes.ClassPhone; break;
				}
			return type;
		}

		internal static ViewStates ParseVisibility(string value)
		{
			switch (value)
			{
				case "gone":
					return ViewStates.Gone;
				case "invisible":
					return ViewStates.Invisible;
				default:
					return ViewStates.Visible;
			}
		}

		static int ParseSize(string value)
		{
			if (value == null || value == "wrap_content")
				return ViewGroup.LayoutParams.WrapContent;
			if (value == "match_parent" || value == "fill_parent")
				return ViewGroup.LayoutParams.MatchParent;
			int n;
			// Units are dropped, not converted: "48dp", "48sp" and "48px" all give 48 pixels, and
			// "1.5dp" gives 1, where Android scales dp and sp by the screen density.
			var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '-').ToArray());
			return int.TryParse(digits, out n) ? n : ViewGroup.LayoutParams.WrapContent;
		}

		static readonly Dictionary<string, Type> _viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

		static readonly string[] _frameworkPrefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

		internal static Type FindViewType(string name)
		{
			lock (_viewTypes)
			{
				Type type;
				if (_viewTypes.TryGetValue(name, out type))
					return type;
				var own = typeof(View).Assembly;
				if (name.IndexOf('.') < 0)
					foreach (var prefix in _frameworkPrefixes)
					{
						type = own.GetType(prefix + name);
						if (type != null)
							break;
					}
				if (type == null)
					type = own.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(t));
				if (type == null && AppResources.AppAssembly != null)
				{
					// Xamarin lets layouts name a custom view by its .NET name or by its Java name
					// (namespace lowercased); both match the full name ignoring case.
					type = AppResources.AppAssembly.GetTypes().FirstOrDefault(t => typeof(View).IsAssignableFrom(t)
						&& (string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase)
							|| string.Equals(t.FullName.Replace('+', '.'), name, StringComparison.OrdinalIgnoreCase)));
				}
				if (type != null)
					_viewTypes[name] = type;
				return type;
			}
		}
	}

	public class InflateException : Exception
	{
		public InflateException(string message) : base(message) { }

		public InflateException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>The attributes of one element of a layout file.</summary>
	public class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly XmlElement _element;

		public XmlAttributeSet(XmlElement element) { _element = element; }

		public string ElementName { get { return _element.Name; } }

		public int AttributeCount { get { return _element.Attributes.Count; } }

		public string GetAttributeName(int index) { return _element.Attributes[index].LocalName; }

		public string GetAttributeValue(int index) { return _element.Attributes[index].Value; }

		public string GetAttributeValue(string namespaceUri, string attribute)
		{
			// An attribute with no namespace matches any namespaceUri here, so layout_width and
			// android:layout_width both match, while Android's AttributeSet matches the namespace
			// exactly.
			foreach (XmlAttribute a in _element.Attributes)
				if (a.LocalName == attribute && (namespaceUri == null || a.NamespaceURI == namespaceUri || a.NamespaceURI == ""))
					return a.Value;
			return null;
		}

		public string IdAttribute { get { return GetAttributeValue(LayoutInflater.AndroidNs, "id"); } }

		public int GetIdAttribute() { return AppResources.Resolve(IdAttribute); }
	}

	/// <summary>Looks up the app's resource names and ids (its generated Resource class) and files.</summary>
	public static class AppResources
	{
		static Type _resourceClass;
		static readonly Dictionary<string, Dictionary<int, string>> _names = new Dictionary<string, Dictionary<int, string>>();

		// "@+id/x" kinds as they are named in the generated class.
		static readonly Dictionary<string, string> _kinds = new Dictionary<string, string>
		{
			{ "id", "Id" }, { "layout", "Layout" }, { "string", "String" }, { "menu", "Menu" },
			{ "drawable", "Drawable" }, { "mipmap", "Mipmap" }, { "color", "Color" }, { "dimen", "Dimension" },
			{ "attr", "Attribute" }, { "array", "Array" }, { "style", "Style" }, { "anim", "Animation" },
			{ "raw", "Raw" }, { "integer", "Integer" }, { "bool", "Boolean" }, { "xml", "Xml" }
		};

		public static Assembly AppAssembly
		{
			get
			{
				if (LayoutInflater.AppAssembly != null)
					return LayoutInflater.AppAssembly;
				var c = ResourceClass;
				return c != null ? c.Assembly : null;
			}
		}

		public static string ResourcesDir
		{
			get
			{
				if (LayoutInflater.ResourcesDir != null)
					return LayoutInflater.ResourcesDir;
				foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
					for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					{
						var candidate = Path.Combine(dir.FullName, "002_ComEvmetiaIms", "Resources");
						if (Directory.Exists(Path.Combine(candidate, "layout")))
							return LayoutInflater.ResourcesDir = candidate;
						candidate = Path.Combine(dir.FullName, "Resources");
						if (Directory.Exists(Path.Combine(candidate, "layout")))
							return LayoutInflater.ResourcesDir = candidate;
					}
				return null;
			}
		}

		static Type ResourceClass
		{
			get
			{
				if (_resourceClass != null)
					return _resourceClass;
				IEnumerable<Assembly> assemblies = LayoutInflater.AppAssembly != null
					? new[] { LayoutInflater.AppAssembly }
					: AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(View).Assembly && !a.IsDynamic);
				foreach (var a in assemblies)
				{
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					var found = types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null && t.GetNestedType("Id") != null);
					if (found != null)
						return _resourceClass = found;
				}
				return null;
			}
		}

		static Dictionary<int, string> Names(Type owner, string kind)
		{
			string key = owner.FullName + "." + kind;
			lock (_names)
			{
				Dictionary<int, string> map;
				if (_names.TryGetValue(key, out map))
					return map;
				map = new Dictionary<int, string>();
				var nested = owner.GetNestedType(kind);
				if (nested != null)
					foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
						if (f.FieldType == typeof(int))
						{
							int value = (int)f.GetValue(null);
							if (!map.ContainsKey(value))
								map[value] = f.Name;
						}
				_names[key] = map;
				return map;
			}
		}

		/// <summary>The name of the app resource (or framework resource, "android:NAME") of this kind and id.</summary>
		public static string NameOf(string kind, int id)
		{
			string name;
			var c = ResourceClass;
			if (c != null && Names(c, kind).TryGetValue(id, out name))
				return name;
			if (Names(typeof(Android.Resource), kind).TryGetValue(id, out name))
				return name;
			return null;
		}

		/// <summary>The id of the resource of this kind ("Id", "Layout", ...) and name, or 0.</summary>
		public static int IdOf(string kind, string name, bool framework = false)
		{
			var owner = framework ? typeof(Android.Resource) : ResourceClass;
			if (owner == null)
				return 0;
			var nested = owner.GetNestedType(kind);
			if (nested == null)
				return 0;
			var field = nested.GetField(name, BindingFlags.Public | BindingFlags.Static);
			if (field == null && framework)
				field = nested.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => string.Equals(f.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
			return field != null && field.FieldType == typeof(int) ? (int)field.GetValue(null) : 0;
		}

		/// <summary>Resolves a reference such as "@+id/name", "@string/x" or "@android:id/empty" to its id (0 if none).</summary>
		public static int Resolve(string reference)
		{
			if (string.IsNullOrEmpty(reference) || reference[0] != '@')
				return 0;
			string r = reference.Substring(1).TrimStart('+');
			bool framework = r.StartsWith("android:");
			if (framework)
				r = r.Substring("android:".Length);
			int slash = r.IndexOf('/');
			if (slash < 0)
				return 0;
			string kind;
			if (!_kinds.TryGetValue(r.Substring(0, slash), out kind))
				return 0;
			return IdOf(kind, r.Substring(slash + 1).Replace('.', '_'), framework);
		}

		/// <summary>
		/// The drawable of a resource id: an animation-list file becomes an AnimationDrawable of its
		/// frames, anything else comes from the host's Resources.GetDrawable; null if it can't be had.
		/// </summary>
		public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
		{
			string name = NameOf("Drawable", id);
			string path = name == null ? null : FindFile("drawable", name);
			// Any failure gives null here, where Android's Resources.GetDrawable throws a
			// not-found exception for a missing id.
			try
			{
				if (path != null && path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
				{
					var doc = new XmlDocument();
					doc.Load(path);
					if (doc.DocumentElement.Name == "animation-list")
					{
						var anim = new Android.Graphics.Drawables.AnimationDrawable();
						anim.OneShot = doc.DocumentElement.GetAttribute("oneshot", LayoutInflater.AndroidNs) == "true";
						foreach (XmlNode node in doc.DocumentElement.ChildNodes)
						{
							var e = node as XmlElement;
							if (e == null || e.Name != "item")
								continue;
							int frame = Resolve(e.GetAttribute("drawable", LayoutInflater.AndroidNs));
							int duration;
							int.TryParse(e.GetAttribute("duration", LayoutInflater.AndroidNs), out duration);
							var d = frame != 0 && frame != id ? GetDrawable(context, frame) : null;
							anim.AddFrame(d ?? new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent), duration);
						}
						return anim;
					}
				}
				return context != null && context.Resources != null ? context.Resources.GetDrawable(id) : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>The file res/FOLDER/NAME.xml (or with another extension), or null.</summary>
		public static string FindFile(string folder, string name)
		{
			var dir = ResourcesDir;
			if (dir == null)
				return null;
			// Only the plain folder is searched. Qualified folders such as drawable-hdpi or
			// layout-land, which Android chooses by device configuration, are never looked in.
			var path = Path.Combine(dir, folder, name + ".xml");
			if (File.Exists(path))
				return path;
			var sub = Path.Combine(dir, folder);
			if (!Directory.Exists(sub))
				return null;
			return Directory.GetFiles(sub).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
		}
	}
}
