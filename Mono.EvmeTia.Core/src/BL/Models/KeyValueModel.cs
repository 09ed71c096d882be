/*
 * SQLite key-value row. The Unique attribute allows one row per key in the table.
 */
using SQLite;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class KeyValueModel : BusinessEntityBase
    {
        [Unique]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
