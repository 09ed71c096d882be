/*
 * Static helpers decide where the app keeps files and turn what callers hand in into real file
 * paths. CreateFileUri is the common path builder: it checks that external storage is mounted,
 * picks either the public external folder or the app's own external files folder, creates that
 * directory and returns a file URI without creating the file. GetFilePath turns picked content
 * into a path, copying media-provider content into EvmeTia/Files through CreateFileUri and
 * CopyStream. The crypto container and its config live instead under the private Personal folder.
 * FileConstants supplies the separator used when building folders.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.IO;

using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Webkit;

using Com.Evmetia.Ims.Utilities.LoggerUtils;

using Uri = Android.Net.Uri;

namespace Com.Evmetia.Ims.Utilities.FileUtilities
{
    public class FileUtils
    {
        private const string Tag = "FileUtils";
        public const string FileScheme = "file";
        public const string ContentScheme = "content";

        //Common paths for save/load uploadable images 
        public static readonly string FileDir       = Path.Combine(EvmetiaDir, "Files");
        public static readonly string ThumbDir      = Path.Combine(EvmetiaDir, "Thumb");
        public static readonly string LogDir        = Path.Combine(EvmetiaDir, ".logs");
        /// <summary>
        /// A const, so FileDir, ThumbDir and LogDir above get "EvmeTia" even though they are
        /// declared before it; their values are relative paths such as "EvmeTia/Files".
        /// </summary>
        public const string EvmetiaDir                = "EvmeTia";

        //Other entities
        public const string CryptoFileName          = "crypto";
        public const string CryptoConfigName        = "config";
        public const string TempDir                 = "tmp";
        public const string UserDir                 = "user";
        public const string DbDir                   = "database";
        public const string TempPicFileName         = "file.jpg";
        public const string TempFileName            = "file";
        public const string PicasaImageName         = "image";
        public const string PicasaVideoName         = "video";
        public const string PicasaUnknownName       = "file";
        public const string PictureFileName         = "picture";
        public const string CacheDir                = "cache";

        private static EvmeTiaLogger _logger = EvmetiaLoggerFactory.CreateLogger("SQLHelper");

        //The minimum disk space must be available
        private const long MinStorageScape = 10485760L;
        /// <summary>
        /// Matched with Contains against the lowercased URI host in GetFilePath, so any host that
        /// merely includes one of these strings counts.
        /// </summary>
        private const string PicasaHost = "com.google.android";
        private const string MediaDocsHost = "com.android.providers";
        private const string Gallery3DHost = "gallery3d";

        /// <summary>
        /// A failed lookup returns -1, which is below the limit, so errors read as not enough
        /// space; exactly 10 MiB free also returns false.
        /// </summary>
        public static bool IsEnoughStorageSpace()
        {
            if (GetExternalStorageAvailableSpace() > MinStorageScape)
                return true;
            else
                return false;
        }

        public static long GetExternalStorageAvailableSpace()
        {
            long availableSpace = -1L;
            try
            {
                StatFs stat = new StatFs(Android.OS.Environment.ExternalStorageDirectory.Path);
                stat.Restat(Android.OS.Environment.ExternalStorageDirectory.Path);
                // Both factors are widened before multiplying, so for example 3,000,000 blocks of
                // 4096 bytes give 12,288,000,000 instead of overflowing int.
                availableSpace = (long)stat.AvailableBlocks * (long)stat.BlockSize;
            }
            catch (Java.Lang.Exception ex)
            {
                _logger.D(ex.StackTrace);
            }

            return availableSpace;
        }

        /// <summary>
        /// Only the fully mounted state returns true; read-only media and every other state return
        /// false, so callers treat read-only storage as unavailable.
        /// </summary>
        public static bool CheckExternalStorageState()
        {
            // check if external storage media is mounted
            string state = Android.OS.Environment.ExternalStorageState;
            if (Android.OS.Environment.MediaMounted.Equals(state))
            {
                // We can read and write the media
                return true;
            }
            else if (Android.OS.Environment.MediaMountedReadOnly.Equals(state))
            {
                // We can only read the media 
                return false && true;
            }
            else
                return false;
        }

        /// <summary>
        /// Ticks in the name keep repeated captures from colliding, giving for example
        /// "picture_636…123.jpg" under the public EvmeTia/Files folder.
        /// </summary>
        public static Uri CreatePictureUri()
        {
            string fullname = PictureFileName + "_" + DateTime.Now.Ticks + ".jpg";
            return CreateFileUri(FileDir, fullname, true);
        }

        /// <summary>
        /// Create Uri to save file
        /// </summary>
        /// <param name="subfolder">Save path from root</param>
        /// <param name="fullname">File Full name</param>
        /// <param name="useExternalStorage">Should use external storage</param>
        /// <returns></returns>
        public static Uri CreateFileUri(string subfolder, string fullName, bool useExternalStorage = false)
        {
            // Returns null when storage is not mounted or one of the two caught exceptions occurs;
            // other exceptions reach the caller.
            try
            {
                // check mount but ignore read/write mode
                if (CheckExternalStorageState())
                {
                    // With useExternalStorage true, subfolder is resolved under the public
                    // external root, so FileDir gives <root>/EvmeTia/Files; otherwise it goes
                    // under the app's external files folder, and a null from GetFilesDirectory
                    // makes AbsolutePath throw NullReferenceException, which the catch below turns
                    // into a null result.
                    string storageData = !useExternalStorage ?
                        GetFilesDirectory(subfolder).AbsolutePath :
                        Android.OS.Environment.GetExternalStoragePublicDirectory(subfolder).AbsolutePath;

                    Java.IO.File dir = new Java.IO.File(storageData + FileConstants.FILE_SEPARATOR);
                    // The folder is made through Java first and, if .NET still cannot see it,
                    // again through Directory.CreateDirectory; neither result is checked.
                    if (!dir.Exists())
                    {
                        dir.Mkdirs();
                    }
                    if (!Directory.Exists(dir.AbsolutePath))
                        Directory.CreateDirectory(dir.AbsolutePath);

                    // Only the URI is built; the file itself is written later by whoever opens the
                    // URI.
                    string filePath = Path.Combine(storageData, fullName);
                    Java.IO.File file = new Java.IO.File(filePath);
                    return Android.Net.Uri.FromFile(file);
                }
            }
            catch (FileNotFoundException)
            {
                _logger.D("CreateFileUri: No such file " + fullName + "in " + subfolder);
            }
            catch (NullReferenceException)
            {
                _logger.D("CreateFileUri: sd not found error");
            }
            return null;
        }

        /// <summary>
        /// Returns path to save files
        /// </summary>
        /// <param name="folderName">Name of file containing folders</param>
        /// <returns></returns>
        public static Java.IO.File GetFilesDirectory(string folderName)
        {
            // GetExternalFilesDir yields null when the app's external storage is not available,
            // and that null is passed on to the caller.
            Java.IO.File baseDir = EvmeTiaApplication.App.GetExternalFilesDir(null);
            if (baseDir == null)
                return null;
            return new Java.IO.File(Path.Combine(baseDir.AbsolutePath, folderName));
        }

        /// <summary>
        /// For user 42 this resolves to &lt;app external files&gt;/cache/42; null comes back when
        /// storage is not mounted or no external files folder exists. The folder is not created
        /// here.
        /// </summary>
        public static Java.IO.File GetUserFilesDirectory(long userid)
        {
            Java.IO.File dir;
            if (CheckExternalStorageState())
            {
                try
                {
                    dir = GetFilesDirectory(Path.Combine(CacheDir, userid.ToString()));
                }
                catch (NullReferenceException)
                {
                    dir = null;
                }
            }
            else
                return null;
            return dir;
        }

        /// <summary>
        /// Get file from directory with the given name
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Java.IO.File GetFileIfExist(Java.IO.File dir, string filename)
        {
            // Returns the file only if it already exists; a null folder or a missing file both
            // give null.
            if (dir == null)
                return null;

            string dirPath = dir.AbsolutePath;

            string fullPath = Path.Combine(dirPath, filename);

            Java.IO.File file = new Java.IO.File(fullPath);
            if (file.Exists())
                return file;

            return null;
        }

        /// <summary>
        /// Does nothing when the path does not exist; the result of Delete is not checked.
        /// </summary>
        public static void RemoveFile(string path)
        {
            Java.IO.File file = new Java.IO.File(path);
            if (file.Exists())
                file.Delete();
        }

        /// <summary>
        /// Remove all files and folders in cache dir
        /// </summary>
        public static void RemoveCache()
        {
            // Image-loader previews are purged before the cache folder is emptied, and any
            // exception from either step is logged and swallowed.
            try
            {
                EvmeTiaApplication.App.ImageLoader.PurgePreviewCache();
                Java.IO.File cacheDir = GetFilesDirectory(CacheDir);
                DoRemove(cacheDir, false);
            }
            catch (Exception e)
            {
                _logger.D(e.StackTrace);
            }
        }

        /// <summary>
        /// Remove function
        /// </summary>
        /// <param name="file"></param>
        /// <param name="deleteDir"></param>
        public static void DoRemove(Java.IO.File file, bool deleteDir)
        {
            // Nothing is done unless storage is mounted and the entry exists; ListFiles is null
            // for a plain file or on an I/O error, which also ends the call. Files are deleted at
            // every depth while the folders themselves are left in place.
            if (CheckExternalStorageState())
            {
                if (file.Exists())
                {
                    Java.IO.File[] entries = file.ListFiles();
                    if (entries == null)
                        return;
                    for (int i = 0; i < entries.Length; i++)
                    {
                        if (entries[i].IsDirectory)
                        {
                            DoRemove(entries[i], deleteDir);
                        }
                        else
                            entries[i].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// True only when the query result has the Data column at an index above 0; the row reached
        /// by MoveToFirst is not read.
        /// </summary>
        public static bool HasRealPath(Context context, Uri uri)
        {
            ContentResolver cr = context.ContentResolver;
            ICursor cursor = cr.Query(uri, null, null, null, null);
            cursor.MoveToFirst();
            return ((cursor.GetColumnIndex(MediaStore.MediaColumns.Data) > 0));
        }

        /// <summary>
        /// Returns the Data column of the first row of the content query for the URI.
        /// </summary>
        public static string GetRealPathFromURI(Context context, Uri uri)
        {
            ContentResolver cr = context.ContentResolver;
            ICursor cursor = cr.Query(uri, null, null, null, null);
            cursor.MoveToFirst();
            int column_index = cursor.GetColumnIndex(MediaStore.MediaColumns.Data);
            return cursor.GetString(column_index);
        }

        /// <summary>
        /// Three cases, tested in order: media-provider hosts, other content URIs, then file URIs.
        /// Provider content is copied to a fresh file in EvmeTia/Files and that copy's path is
        /// returned; other content URIs are looked up in the Data column; file URIs already hold a
        /// path. Anything else returns null.
        /// </summary>
        public static string GetFilePath(Context context, Uri uri)
        {
            Uri result;
            string scheme = uri.Scheme.ToLower();
            // A URI without a host gives an empty string, so the Contains checks below simply fail
            // instead of throwing.
            string host = (uri.Host ?? "").ToLower();
            bool isPicasa = host.Contains(PicasaHost) || host.Contains(Gallery3DHost) || host.Contains(MediaDocsHost);
            if (isPicasa)
            {
                Stream inputStream = null, outputStream = null;
                try
                {
                    // Video is tested before image, so a path like /document/video:7 yields
                    // video_<ticks>.mp4, /document/image:12 yields image_<ticks>.png, and anything
                    // else gets a name with no extension.
                    if (uri.Path.ToLower().Contains(FileUtils.PicasaVideoName))
                        result = FileUtils.CreateFileUri(FileUtils.FileDir, FileUtils.PicasaVideoName + "_" + System.DateTime.Now.Ticks + ".mp4", true);
                    else if (uri.Path.ToLower().Contains(FileUtils.PicasaImageName))
                        result = FileUtils.CreateFileUri(FileUtils.FileDir, FileUtils.PicasaImageName + "_" + System.DateTime.Now.Ticks + ".png", true);
                    else
                        result = FileUtils.CreateFileUri(FileUtils.FileDir, FileUtils.PicasaUnknownName + "_" + System.DateTime.Now.Ticks, true);
                    inputStream = context.ContentResolver.OpenInputStream(uri);
                    outputStream = context.ContentResolver.OpenOutputStream(result);
                    CopyStream(inputStream, outputStream);
                    // The return happens only after the full copy, so the returned path names a
                    // complete file.
                    return result.Path;
                }
                catch (FileNotFoundException)
                {
                    _logger.D("Can't find picasa media file");
                    return null;
                }
                finally
                {
                    // Streams are closed whether the copy succeeds or throws; exceptions other
                    // than FileNotFoundException still propagate after this runs.
                    if (inputStream != null)
                        inputStream.Close();
                    if (outputStream != null)
                        outputStream.Close();
                }
            }
            else if (ContentScheme.Equals(scheme) && !isPicasa)
            {
                return FileUtils.GetRealPathFromURI(context, uri);
            }
            else if (FileScheme.Equals(scheme) || PicasaHost.Equals(host))
            {
                return uri.Path;
            }

            return null;
        }

        /// <summary>
        /// Copies in chunks of up to 1 MiB until Read returns 0, so a 2.5 MiB source takes at least
        /// three writes; neither stream is flushed or closed here, which is left to the caller.
        /// </summary>
        public static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[1048576];
            int bytesRead;
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// The container lives under the app's private Personal folder, at
        /// EvmeTia/&lt;userSubfolder&gt;/crypto, not on external storage.
        /// </summary>
        public static FileInfo GetContainerInfo(string userSubfolder)
        {
            // FileInfo only describes the path; nothing is created, so callers check Exists
            // themselves. userSubfolder keeps one container per user.
            string rootPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), FileUtils.EvmetiaDir, userSubfolder);
            string containerPath = Path.Combine(rootPath, FileUtils.CryptoFileName);

            return new FileInfo(containerPath);
        }

        public static FileInfo GetContainerConfigInfo()
        {
            // Unlike the container, the config sits directly under EvmeTia and is shared by every
            // user subfolder.
            string configPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), FileUtils.EvmetiaDir, FileUtils.CryptoConfigName);

            return new FileInfo(configPath);
        }

        public static void RemoveContainerConfigInfo()
        {
            // Builds the same path as GetContainerConfigInfo and deletes it only if present.
            string configPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), FileUtils.EvmetiaDir, FileUtils.CryptoConfigName);

            RemoveFile(configPath);
        }

        public static string BytesToHumanReadableFormat(long byteCount)
        {
            string[] sizeSuffixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            // Zero is handled first because Math.Log of 0 is negative infinity, which could not
            // serve as a suffix index.
            if (byteCount == 0)
                return "0" + sizeSuffixes[0];
            long bytes = Math.Abs(byteCount);
            // The base-1024 logarithm picks the suffix: 1536 gives log 1.06, floor 1, then 1536 /
            // 1024 = 1.5, so "1.5KB"; -2048 gives "-2KB". Long values stay within EB, index 6.
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            // ToString uses the current culture, so the decimal separator can be a comma.
            return (Math.Sign(byteCount) * num).ToString() + sizeSuffixes[place];
        }

        /// <summary>
        /// Gets string with mime type
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <returns></returns>
        public static string GetMimeType(string path)
        {
            if (path == null)
                return "";
            string extension = GetFileExtension(path);
            string type = null;
            if (extension != null)
            {
                MimeTypeMap mimeTypeMap = MimeTypeMap.Singleton;
                type = mimeTypeMap.GetMimeTypeFromExtension(extension.ToLower());
            }
            if (path.ToLower().Contains(PicasaVideoName))
                type = "video/*";
            return type ?? "*/*";
        }

        /// <summary>
        /// Get file extention
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileExtension(string path)
        {
            // Splitting on both '.' and '/' returns the last piece: "photo.JPG" gives "JPG",
            // "a.dir/readme" gives "readme", and a trailing dot gives an empty string.
            if (path == null)
                return null;
            char [] separatingChars = { '.', '/' };
            string[] parts = path.Split(separatingChars);
            return parts[parts.Length - 1];
        }

        /// <summary>
        /// Create valid name for save file in local directory
        /// </summary>
        /// <param name="fileName">Suggested name</param>
        /// <returns></returns>
        public static string GetValidFileNameForSave(string fileName)
        {
            // If the suggested name is free in EvmeTia/Files it is returned unchanged; otherwise
            // numbers are tried from 1 upward.
            Uri filePath = CreateFileUri(FileUtils.FileDir, fileName, true);
            if (!File.Exists(filePath.Path))
                return fileName;
            string fileExtension = GetFileExtension(fileName);
            // A name with no dot makes GetFileExtension return the whole name, so the extension is
            // reset to empty here and "notes" becomes "notes(1)".
            if (fileExtension == null || fileName.IndexOf('.') < 0)
                fileExtension = "";
            // Strips the extension and its dot: "report.pdf" gives "report", so the loop tries
            // "report(1).pdf", then "report(2).pdf" and so on until one is not found.
            string baseFileName = fileName.Substring(0, fileName.Length - (string.IsNullOrEmpty(fileExtension) ? 0 : fileExtension.Length + 1));
            int copyNumber = 1;
            string validFileName = "";
            do
            {
                validFileName = baseFileName + "(" + (copyNumber++) + ")" + (fileExtension.Length == 0 ? "" : "." + fileExtension);
            } while (File.Exists(CreateFileUri(FileUtils.FileDir, validFileName, true).Path));
            return validFileName;
        }
    }

    /// <summary>
    /// Path pieces for the app's folder on external storage.
    /// </summary>
    public class FileConstants
    {
        public const string FILE_PATH_PREFIX = "file://";
        public const string EVMETIA_FOLDER_NAME = "evmetia";
        /// <summary>
        /// Taken from Java's File.Separator, the platform path separator, which CreateFileUri also
        /// appends when building directories.
        /// </summary>
        public static readonly string FILE_SEPARATOR = Java.IO.File.Separator;

        /// <summary>
        /// Evaluated once on first use of FileConstants; it yields &lt;external root&gt;/evmetia/
        /// with a trailing separator.
        /// </summary>
        public static readonly string SDCARD_EVMETIA_ABS_PATH = string.Concat(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath,
                                                                             FileConstants.FILE_SEPARATOR,
                                                                             FileConstants.EVMETIA_FOLDER_NAME,
                                                                             FileConstants.FILE_SEPARATOR);

    }
}
