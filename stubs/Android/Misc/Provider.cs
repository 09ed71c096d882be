// Part of the stand-in of Mono.Android (host): Android.Provider (contacts contract uris, media
// columns, Settings.Secure with an Android id kept in the data folder).
using System;
using System.IO;
using Android.Content;

namespace Android.Provider
{
	public static class ContactsContract
	{
		public const string Authority = "com.android.contacts";

		public static class RawContacts
		{
			public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://" + Authority + "/raw_contacts");
		}

		public static class Data
		{
			public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://" + Authority + "/data");
		}
	}

	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";

		public static class MediaColumns
		{
			public const string Data = "_data";
			public const string MimeType = "mime_type";
			public const string Size = "_size";
		}
	}

	public static class Settings
	{

		public static class Secure
		{
			public const string AndroidId = "android_id";

			/// <summary>
			/// Only the Android id is known: made once for the data folder (the "device") and kept
			/// in a file there.
			/// </summary>
			public static string GetString(ContentResolver resolver, string name)
			{
				if (name != AndroidId)
					return null;
				var path = Path.Combine(Host.AppHost.Folder(""), "android_id");
				lock (typeof(Secure)) {
					if (!File.Exists(path))
						File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
					return File.ReadAllText(path).Trim();
				}
			}
		}
	}
}
