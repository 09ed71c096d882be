using LordaNix.Dto;
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Full chat details for sync.
    /// </summary>
    class FullChatDetailsEvent : GeneralEvent<SyncChatDetailsTO>
    {
        public FullChatDetailsEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
