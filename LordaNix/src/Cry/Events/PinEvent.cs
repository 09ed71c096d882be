/*
 * RPC event with an int payload, which GeneralEvent sends without conversion.
 */
using LordaNix.Cry.Senders.Converters;

namespace LordaNix.Cry.Events
{
    class PinEvent : GeneralEvent<int>
    {
        public PinEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
