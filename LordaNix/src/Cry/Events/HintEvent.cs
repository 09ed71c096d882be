/*
 * RPC event carrying HintEventArgs, sent and decoded by GeneralEvent's default converters.
 */
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class HintEvent : GeneralEvent<HintEventArgs>
    {
        public HintEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
        }
    }
}
