/*
 * RPC event carrying a CanRestoreRequest. Because SendPushMsg is set, PreSend sends a
 * PushAwakeEvent to the server for push-mode recipients and returns false.
 */
using LordaNix.Cry.Handlers;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class CanRestoreEvent : GeneralEvent<CanRestoreRequest>
    {
        public CanRestoreEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
            SendPushMsg = true;
        }
    }
}
