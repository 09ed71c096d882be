/*
 * RPC event carrying a GetFullMessagesRequest; everything else comes from GeneralEvent.
 */
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    class GetFullMessageEvent : GeneralEvent<GetFullMessagesRequest>
    {
        public GetFullMessageEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
        }
    }
}
