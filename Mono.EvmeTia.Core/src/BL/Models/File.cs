/*
 * SQLite model for a transferred file: name, path, size, download status, progress, direction and
 * a coarse mime category, Unknown by default.
 */
using SQLite;
using LordaNix.Cry.Events;
using System;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class File : BusinessEntityBase
    {
        public enum InternalMimeType
        {
            /// <summary>
            /// The values run from Image 0 to Unknown 6, then Pdf 7, Ppt 8 and Xls 9, so reordering
            /// them changes what stored numbers mean.
            /// </summary>
            Image,
            Video,
            Music,
            Doc,
            App,
            Archive,
            Unknown,
            // Added after the stored values; Audio is the app's name for Music.
            Pdf,
            Ppt,
            Xls,
            /// <summary>
            /// Shares Music's value 2, so a lookup by value may give either name.
            /// </summary>
            Audio = Music
        }

        public string Name { get; set; }
        public DateTime PauseTimeout { get; set; }
        public string Path { get; set; }
        public long Length { get; set; }
        public FileStatusType DownloadStatus { get; set; }
        public int Progress { get; set; }
        public bool IsSendByMe { get; set; }

        public InternalMimeType MimeType { get; set; }

        public File()
        {
            MimeType = InternalMimeType.Unknown;
        }
    }
}
