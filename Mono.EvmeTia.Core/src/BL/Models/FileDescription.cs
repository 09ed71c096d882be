/*
 * SQLite row holding a file path, its length and an integer preview id.
 */
using SQLite;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class FileDescription : BusinessEntityBase
    {
        public string Path { get; set; }
        public long Length { get; set; }
        public int PreviewId { get; set; }
    }
}
