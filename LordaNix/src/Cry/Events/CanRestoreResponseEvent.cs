/*
 * RPC event carrying a CanRestoreResponse, relying wholly on GeneralEvent for sending and
 * conversion.
 */
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class CanRestoreResponseEvent : GeneralEvent<CanRestoreResponse>
    {
        public CanRestoreResponseEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
        }
    }
}
