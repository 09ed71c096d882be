/*
 * RPC event carrying a PhonebookRequest; all behavior comes from GeneralEvent.
 */
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class PhonebookEvent : GeneralEvent<PhonebookRequest>
    {
        public PhonebookEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
