// Part of the stand-in of Mono.Android (views): Android.Webkit.MimeTypeMap, the MIME types of the
// common file extensions.
using System;
using System.Collections.Generic;

namespace Android.Webkit
{
	/// <summary>
	/// Maps file extensions to MIME types through a fixed table that ignores case; an unlisted or
	/// null extension gives null, and the one shared instance comes from Singleton.
	/// </summary>
	public class MimeTypeMap : Java.Lang.Object
	{
		static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "txt", "text/plain" }, { "html", "text/html" }, { "htm", "text/html" }, { "xml", "text/xml" }, { "csv", "text/csv" },
			{ "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "png", "image/png" }, { "gif", "image/gif" }, { "bmp", "image/bmp" }, { "webp", "image/webp" },
			{ "mp3", "audio/mpeg" }, { "ogg", "audio/ogg" }, { "wav", "audio/x-wav" }, { "amr", "audio/amr" }, { "m4a", "audio/mp4" },
			{ "mp4", "video/mp4" }, { "3gp", "video/3gpp" }, { "avi", "video/avi" }, { "mkv", "video/x-matroska" },
			{ "pdf", "application/pdf" }, { "zip", "application/zip" }, { "apk", "application/vnd.android.package-archive" },
			{ "doc", "application/msword" }, { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
			{ "xls", "application/vnd.ms-excel" }, { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
			{ "ppt", "application/vnd.ms-powerpoint" }, { "pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" }
		};

		static readonly MimeTypeMap _singleton = new MimeTypeMap();

		MimeTypeMap() { }

		public static MimeTypeMap Singleton { get { return _singleton; } }

		public string GetMimeTypeFromExtension(string extension)
		{
			string type;
			return extension != null && Types.TryGetValue(extension, out type) ? type : null;
		}
	}
}
