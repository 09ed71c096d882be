/*
 * Event whose received payload is a long; it adds no sending logic.
 */
namespace LordaNix.Cry.Events
{
	class PushAwakeEvent : GeneralEvent<long> 
	{
	    public PushAwakeEvent(ClientNode client, string methodName) : 
	        base(client, methodName)
	    {
	    }
	}
}
