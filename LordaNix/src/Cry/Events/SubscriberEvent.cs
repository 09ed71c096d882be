/*
 * Event whose received payload is a nullable byte; it adds no sending logic.
 */
namespace LordaNix.Cry.Events
{
	class SubscriberEvent : GeneralEvent<byte?> 
	{
	    public SubscriberEvent(ClientNode client, string methodName) : base(client, methodName)
	    {
	    }
	}
}
