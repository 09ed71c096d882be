// Part of the stand-in of Mono.Android (host): Android.Net (Uri, ConnectivityManager). The host
// machine counts as connected over one "WIFI" network.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
	public class Uri : Java.Lang.Object, Android.OS.IParcelable
	{
		readonly string text;

		Uri(string text)
		{
			// In this stub a null string becomes an empty Uri, unlike Android, where
			// Uri.parse(null) throws a NullPointerException.
			this.text = text ?? "";
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public static Uri FromFile(Java.IO.File file)
		{
			return new Uri("file://" + file.AbsolutePath);
		}

		public static readonly Uri Empty = new Uri("");

		int SchemeEnd { get { int i = text.IndexOf(':'); int s = text.IndexOf('/'); return i > 0 && (s < 0 || i < s) ? i : -1; } }

		public string Scheme { get { int i = SchemeEnd; return i < 0 ? null : text.Substring(0, i); } }

		string Rest { get { int i = SchemeEnd; return i < 0 ? text : text.Substring(i + 1); } }

		string WithoutQuery { get { var r = Rest; int q = r.IndexOfAny(new[] { '?', '#' }); return q < 0 ? r : r.Substring(0, q); } }

		public string Authority {
			get {
				var r = WithoutQuery;
				if (!r.StartsWith("//"))
					return null;
				int s = r.IndexOf('/', 2);
				return s < 0 ? r.Substring(2) : r.Substring(2, s - 2);
			}
		}

		public string Host {
			get {
				var a = Authority;
				if (a == null)
					return null;
				int at = a.LastIndexOf('@');
				if (at >= 0)
					a = a.Substring(at + 1);
				int c = a.LastIndexOf(':');
				return c >= 0 ? a.Substring(0, c) : a;
			}
		}

		public string Path {
			get {
				var r = WithoutQuery;
				if (!r.StartsWith("//"))
					return Scheme == null || r.StartsWith("/") ? Unescape(r) : null;
				int s = r.IndexOf('/', 2);
				return s < 0 ? "" : Unescape(r.Substring(s));
			}
		}

		public IList<string> PathSegments {
			get { return (Path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
		}

		public string LastPathSegment { get { return PathSegments.LastOrDefault(); } }

		public string Query {
			get {
				var r = Rest;
				int q = r.IndexOf('?');
				if (q < 0)
					return null;
				int h = r.IndexOf('#', q);
				return Unescape(h < 0 ? r.Substring(q + 1) : r.Substring(q + 1, h - q - 1));
			}
		}

		static string Unescape(string s)
		{
			return System.Uri.UnescapeDataString(s);
		}

		public Builder BuildUpon()
		{
			return new Builder(text);
		}

		public override string ToString()
		{
			return text;
		}

		public override bool Equals(object obj)
		{
			var u = obj as Uri;
			return u != null && u.text == text;
		}

		public override int GetHashCode()
		{
			return text.GetHashCode();
		}

		public sealed class Builder : Java.Lang.Object
		{
			string head;
			readonly List<string> query = new List<string>();
			string fragment;

			public Builder()
			{
				head = "";
			}

			internal Builder(string text)
			{
				int h = text.IndexOf('#');
				if (h >= 0) {
					fragment = text.Substring(h + 1);
					text = text.Substring(0, h);
				}
				int q = text.IndexOf('?');
				if (q >= 0) {
					query.AddRange(text.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries));
					text = text.Substring(0, q);
				}
				head = text;
			}

			public Builder Scheme(string scheme)
			{
				// This stub prepends the scheme instead of replacing it, so a builder that already
				// holds a scheme (as one from BuildUpon does) ends up with two. Android's
				// Builder.scheme replaces the scheme.
				head = scheme + ":" + head;
				return this;
			}

			public Builder AppendEncodedPath(string segment)
			{
				head = head.TrimEnd('/') + "/" + segment.TrimStart('/');
				return this;
			}

			public Builder AppendQueryParameter(string key, string value)
			{
				query.Add(System.Uri.EscapeDataString(key) + "=" + System.Uri.EscapeDataString(value ?? ""));
				return this;
			}

			public Uri Build()
			{
				var s = head;
				if (query.Count > 0)
					s += "?" + string.Join("&", query);
				if (fragment != null)
					s += "#" + fragment;
				return new Uri(s);
			}
		}
	}

	public enum ConnectivityType
	{
		Mobile = 0,
		Wifi = 1,
		Ethernet = 9,
	}

	public class NetworkInfo : Java.Lang.Object
	{
		internal NetworkInfo()
		{
		}

		public ConnectivityType Type { get { return ConnectivityType.Wifi; } }
		public string TypeName { get { return "WIFI"; } }
		public ConnectivityType Subtype { get { return 0; } }
		public string SubtypeName { get { return ""; } }

		public override string ToString()
		{
			return "NetworkInfo: type: WIFI, state: CONNECTED";
		}
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
		public const string ExtraNoConnectivity = "noConnectivity";

		internal ConnectivityManager()
		{
		}

		public NetworkInfo ActiveNetworkInfo { get { return new NetworkInfo(); } }

	}
}
