/*
 * RPC event carrying a SyncResponse; sending and decoding come entirely from GeneralEvent.
 */
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    class BaseSyncResponseEvent : GeneralEvent<SyncResponse>
    {
        public BaseSyncResponseEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
