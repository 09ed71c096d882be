/*
 * RPC event with an int payload, passed unconverted through GeneralEvent.
 */
using LordaNix.Cry.Senders.Converters;

namespace LordaNix.Cry.Events
{
    class MsgDeliveredEvent : GeneralEvent<int>
    {
        public MsgDeliveredEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
