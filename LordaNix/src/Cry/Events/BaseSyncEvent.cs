/*
 * RPC event carrying a SyncRequest; all behavior comes from GeneralEvent.
 */
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    class BaseSyncEvent : GeneralEvent<SyncRequest>
    {
        public BaseSyncEvent(ClientNode client, string methodName) : base(client, methodName)
        {

        }
    }
}
