/*
 * RPC event with an int payload. It sets both flags: PreSend wakes push-mode recipients, and
 * callbacks are accepted without the warning.
 */
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class GetFileEvent : GeneralEvent<int>
    {
        public GetFileEvent(ClientNode node, string name)
            : base(node, name)
        {
            SendPushMsg = true;
            ResponedToRequest = true;
        }
    }
}
