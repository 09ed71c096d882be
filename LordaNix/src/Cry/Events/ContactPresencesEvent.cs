/*
 * RPC event with a nullable byte payload, passed through without conversion.
 */
namespace LordaNix.Cry.Events
{
    class ContactPresencesEvent : GeneralEvent<byte?>
    {
        public ContactPresencesEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
        }
    }
}
