namespace Mono.EvmeTia.Core.BL.Models
{
    /// <summary>
    /// Unread summary of one single chat: the chat, its contact and the number of unread messages.
    /// Filled by a query, not a table.
    /// </summary>
    public class GenericEntity
    {
        public int ChatId { get; set; }
        public int ContactId { get; set; }
        public int Count { get; set; }
    }
}
