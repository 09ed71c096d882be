/*
 * Sorts a file name into one of the InternalMimeType categories by its extension. The static
 * constructor fills a table from lower-case extension (dot included) to category, and this runs
 * once, before DetermineMimeType can read the table. The method takes the last extension of the
 * name, lower-cases it and looks it up. Anything not in the table yields Unknown, including a name
 * with no extension or one that makes extraction throw. Some extensions are written more than once
 * with different categories; the indexer overwrites, so the last write decides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static Mono.EvmeTia.Core.BL.Models.File;

namespace Mono.EvmeTia.Core.Utilities
{
    public static class FileUtils
    {
        /// <summary>
        /// Keys are compared by the default string comparer, which is case-sensitive. That is why
        /// every key here is lower-case and why lookups lower-case their input first. The 155 is
        /// only a starting capacity: the table grows if more entries are added, and a smaller table
        /// wastes nothing but the reserved slots.
        /// </summary>
        private static readonly Dictionary<string, InternalMimeType> ExtensionsToInternalMimeType = 
            new Dictionary<string, InternalMimeType>(155);

        /// <summary>
        /// Entries are set through the indexer, not Add. A repeated key therefore replaces the
        /// earlier value instead of throwing during type initialization. Reordering the lines below
        /// can change the category of any extension listed twice.
        /// </summary>
        static FileUtils()
        {
            // Image group. Every extension in this block stays Image except .fpx, which a later
            // line reassigns.
            ExtensionsToInternalMimeType[".tif"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".tiff"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".gif"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".jpeg"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".jpg"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".jif"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".jfif"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".jp2"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".jpx"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".j2k"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".j2c"] = InternalMimeType.Image;
            // .fpx is overwritten in the App group further down, so DetermineMimeType returns App
            // for it, not Image.
            ExtensionsToInternalMimeType[".fpx"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".pcd"] = InternalMimeType.Image;
            ExtensionsToInternalMimeType[".png"] = InternalMimeType.Image;
            // .webm is set again at the end of the Music group, so its final category is Music. A
            // file named "clip.webm" is reported as Music.
            ExtensionsToInternalMimeType[".webm"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mkv"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".flv"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".vob"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".ogv"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".drc"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mng"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".avi"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mov"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".qt"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".wmv"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".yuv"] = InternalMimeType.Video;
            // .rm is reassigned to Music further down, so its final category is Music.
            ExtensionsToInternalMimeType[".rm"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".rmvb"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".asf"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mp4"] = InternalMimeType.Video;
            // .m4p is reassigned to Music further down. Its neighbour .m4v stays Video, because
            // its second write below also sets Video.
            ExtensionsToInternalMimeType[".m4p"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".m4v"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mpg"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mp2"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mpeg"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mpe"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mpv"] = InternalMimeType.Video;
            // .mpg and .mpeg were already set to Video above. Writing the same value again changes
            // nothing.
            ExtensionsToInternalMimeType[".mpg"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mpeg"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".m2v"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".m4v"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".svi"] = InternalMimeType.Video;
            // .3gp is overwritten by the first line of the Music group, so it ends as Music. .3g2
            // on the next line but one has no second write and stays Video.
            ExtensionsToInternalMimeType[".3gp"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".3g2"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".mxf"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".roq"] = InternalMimeType.Video;
            ExtensionsToInternalMimeType[".nsv"] = InternalMimeType.Video;
            // The Music group starts here. Its writes to .3gp, .m4p, .rm and .webm replace the
            // Video values set above, so those four end as Music.
            ExtensionsToInternalMimeType[".3gp"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".act"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".aiff"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".aac"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".amr"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".ape"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".au"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".awb"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".dct"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".dss"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".dvf"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".flac"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".gsm"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".iklax"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".ivs"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".m4a"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".m4p"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".mmf"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".mp3"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".mpc"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".msv"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".ogg"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".oga"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".opus"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".ra"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".rm"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".raw"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".sln"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".tta"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".vox"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".wav"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".wma"] = InternalMimeType.Music;
            ExtensionsToInternalMimeType[".wv"] = InternalMimeType.Music;
            // This is the last write for .webm, so every later lookup of ".webm" returns Music.
            ExtensionsToInternalMimeType[".webm"] = InternalMimeType.Music;
            // Only the extensions listed here map to Doc. For example, .xlsx and .pptx have no
            // entry, so they come back Unknown.
            ExtensionsToInternalMimeType[".doc"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".docx"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".xls"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".ppt"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".docm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".dotm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".xlsm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".xltm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".xlam"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".pptm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".potm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".ppam"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".ppsm"] = InternalMimeType.Doc;
            ExtensionsToInternalMimeType[".sldm"] = InternalMimeType.Doc;
            // App group, used for executables and scripts as well as source files such as .c and
            // .cpp. Its .fpx line replaces the earlier Image value.
            ExtensionsToInternalMimeType[".jar"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".exe"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".xap"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".shs"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".lnk"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".dll"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".air"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".msi"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".fmx"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".pl"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".jse"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".dex"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".wiz"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".bas"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".js"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".tcp"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".appx"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".scr"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".bat"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".app"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".pif"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".oat"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".osx"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".cmd"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".cpl"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".vbs"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".apk"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".rpm"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".bin"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".g3a"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".dsp"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".pwz"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".jax"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".wsh"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".ime"] = InternalMimeType.App;
            // This second write for .fpx wins over the Image entry above, so ".fpx" resolves to
            // App.
            ExtensionsToInternalMimeType[".fpx"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".pgm"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".c"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".run"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".aex"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".exp"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".mex"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".cpp"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".gpu"] = InternalMimeType.App;
            ExtensionsToInternalMimeType[".acc"] = InternalMimeType.App;
            // Archive group. Only the final extension of a name is looked up, so "backup.tar.gz"
            // matches through ".gz", not ".tar".
            ExtensionsToInternalMimeType[".a"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".ar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".aar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".cpio"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".shar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".lbr"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".iso"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".mar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".tar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".gz"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".lz"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".7z"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".s7z"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".ace"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".afa"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".alz"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".arc"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".arj"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".ha"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".hki"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".ice"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".rar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".rk"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".sda"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".sfx"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".sit"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".sitx"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".sqx"] = InternalMimeType.Archive;
            // .tar and .gz were already added earlier in this group. Setting them again to Archive
            // leaves the table unchanged.
            ExtensionsToInternalMimeType[".tar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".gz"] = InternalMimeType.Archive;
            // .tgz has its own entry because GetExtension returns ".tgz" whole, so it cannot match
            // through .tar or .gz.
            ExtensionsToInternalMimeType[".tgz"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".war"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".wim"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".xar"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".xp3"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".zip"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".zipx"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".zoo"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".zpaq"] = InternalMimeType.Archive;
            ExtensionsToInternalMimeType[".zz"] = InternalMimeType.Archive;
        }

        /// <summary>
        /// Returns the category for the last extension of fileName, or Unknown when there is no
        /// extension, no table entry, or extraction throws. Example: "Photo.JPG" gives ".JPG",
        /// which becomes ".jpg" and returns Image. "notes" gives no extension and returns Unknown.
        /// </summary>
        public static InternalMimeType DetermineMimeType(string fileName)
        {
        	// Starts as empty so that, if GetExtension throws, the lookup below simply misses and
        	// the result is Unknown.
        	string extension = string.Empty;
            try{
                // GetExtension returns the text from the last dot, dot included, and returns null
                // for a null name. For "a.b.7z" it gives ".7z", which maps to Archive.
                extension = System.IO.Path.GetExtension(fileName);
                 // A null result, which comes from a null fileName, is turned into an empty
                 // string. The ContainsKey call below would throw on a null key.
                 if (extension != null)
                  extension = extension.ToLower();
                else
                    extension = string.Empty;
            } catch(ArgumentException e){
                System.Console.WriteLine("UpdateMimeType: exception={0}, Name={1}", e.Message, fileName);
            }

            // The extension is written to the console on every call, including calls that end as
            // Unknown.
            System.Console.WriteLine("UpdateMimeType: extension={0}", extension);
            // Checking ContainsKey first avoids the KeyNotFoundException that the indexer would
            // throw for a missing extension.
            if (ExtensionsToInternalMimeType.ContainsKey(extension))
            {
                return ExtensionsToInternalMimeType[extension];
            }
            else
            {
                // This is the fallback for every extension the static constructor did not add, for
                // example ".xyz".
                return InternalMimeType.Unknown;
            }
        }
    }
}
