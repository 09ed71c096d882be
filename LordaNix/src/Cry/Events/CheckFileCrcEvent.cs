/*
 * RPC event carrying a CheckCrcTO; GeneralEvent picks its conversion by whether that type is
 * ICrySerializable.
 */
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class CheckFileCrcEvent : GeneralEvent<CheckCrcTO>
    {
        public CheckFileCrcEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
