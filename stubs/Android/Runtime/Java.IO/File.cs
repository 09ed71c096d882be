// Part of the stand-in of Mono.Android: Java.IO.File, a path on the local disk, answered
// through System.IO as java.io.File answers it (no exceptions: false, 0 or null on failure).
using System;
using System.IO;
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public partial class File : Java.Lang.Object
	{
		public static readonly string Separator = System.IO.Path.DirectorySeparatorChar.ToString ();

		readonly string path;

		public File (string pathname)
		{
			if (pathname == null)
				throw new Java.Lang.NullPointerException ();
			path = Normalize (pathname);
		}

		protected File (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
			path = "";
		}

		// As java.io.File: no repeated separators and no trailing one.
		static string Normalize (string pathname)
		{
			char sep = System.IO.Path.DirectorySeparatorChar;
			var result = new System.Text.StringBuilder (pathname.Length);
			foreach (char c in pathname) {
				if (c == sep && result.Length > 0 && result [result.Length - 1] == sep)
					continue;
				result.Append (c);
			}
			if (result.Length > 1 && result [result.Length - 1] == sep)
				result.Length--;
			return result.ToString ();
		}

		public string Path {
			get { return path; }
		}

		public string AbsolutePath {
			get { return System.IO.Path.IsPathRooted (path) ? path : System.IO.Path.Combine (Directory.GetCurrentDirectory (), path); }
		}

		public bool IsDirectory {
			get { return Directory.Exists (path); }
		}

		public bool Exists ()
		{
			return System.IO.File.Exists (path) || Directory.Exists (path);
		}

		public long Length ()
		{
			try {
				var info = new FileInfo (path);
				return info.Exists ? info.Length : 0;
			} catch (System.Exception) {
				return 0;
			}
		}

		/// <summary>
		/// Deletes the file or the empty directory.
		/// </summary>
		public bool Delete ()
		{
			try {
				if (System.IO.File.Exists (path)) {
					System.IO.File.Delete (path);
					return true;
				}
				if (Directory.Exists (path)) {
					Directory.Delete (path, false);
					return true;
				}
			} catch (System.Exception) {
			}
			return false;
		}

		/// <summary>
		/// Creates the directory and its missing parents; false if it already exists or fails.
		/// </summary>
		public bool Mkdirs ()
		{
			if (Exists ())
				return false;
			try {
				Directory.CreateDirectory (path);
				return true;
			} catch (System.Exception) {
				return false;
			}
		}

		/// <summary>
		/// The entries of the directory, or null when this is not a readable directory.
		/// </summary>
		public File[] ListFiles ()
		{
			try {
				if (!Directory.Exists (path))
					return null;
				string[] entries = Directory.GetFileSystemEntries (path);
				var files = new File [entries.Length];
				for (int i = 0; i < entries.Length; i++)
					files [i] = new File (entries [i]);
				return files;
			} catch (System.Exception) {
				return null;
			}
		}

		public override string ToString ()
		{
			return path;
		}
	}
}
