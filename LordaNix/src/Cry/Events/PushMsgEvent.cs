/*
 * Event whose received payload is a nullable byte; it adds no sending logic.
 */
namespace LordaNix.Cry.Events
{
	class PushMsgEvent : GeneralEvent<byte?>
	{
	    public PushMsgEvent(ClientNode client, string methodName) : base(client, methodName)
	    {
	    }
	}
}
