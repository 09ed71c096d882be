/*
 * RPC event for a MessageModificationTo. ResponedToRequest is set, so sends with a callback print
 * no warning.
 */
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class MsgModificationEvent : GeneralEvent<MessageModificationTo>
    {
        public MsgModificationEvent(ClientNode client, string methodName) : base(client, methodName)
        {
            ResponedToRequest = true;
        }
    }
}
