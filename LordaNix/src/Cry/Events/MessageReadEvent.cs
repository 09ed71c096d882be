/*
 * RPC event with a plain int payload, sent as is through GeneralEvent.
 */
using LordaNix.Cry.Senders.Converters;

namespace LordaNix.Cry.Events
{
    class MessageReadEvent : GeneralEvent<int>
    {
        public MessageReadEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }        
    }
}
