/*
 * SQLite row linking a chat to a message by their ids, with a timestamp, and all three columns
 * indexed.
 */
using System;
using SQLite;

namespace Mono.EvmeTia
{
    [Preserve(AllMembers = true)]
    public class LastMessage : Mono.EvmeTia.Core.BL.Models.BusinessEntityBase
    {
        [Indexed]
        public int ChatId { get; set; }
        [Indexed]
        public DateTime Time { get; set; }
        [Indexed]
        public int MessageId { get; set; }
    }
}
