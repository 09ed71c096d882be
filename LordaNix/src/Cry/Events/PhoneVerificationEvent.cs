/*
 * RPC event carrying a PhoneVerificationTO, with sending and conversion from GeneralEvent.
 */
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class PhoneVerificationEvent : GeneralEvent<PhoneVerificationTO>
    {
        public PhoneVerificationEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
