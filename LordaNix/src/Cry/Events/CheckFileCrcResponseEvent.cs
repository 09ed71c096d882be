/*
 * RPC event carrying a CheckFileCrcResponseTO, with no behavior beyond the GeneralEvent base.
 */
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class CheckFileCrcResponseEvent : GeneralEvent<CheckFileCrcResponseTO>
    {
        public CheckFileCrcResponseEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
        }
    }
}
