/*
 * Event for RestoreFileTO payloads whose incoming requests are acknowledged.
 */
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
	class RestoreFileTransferEvent : GeneralEvent<RestoreFileTO> 
	{
	    public RestoreFileTransferEvent(ClientNode client, string methodName) : 
	        base(client, methodName)
	    {
	        // Makes GeneralEventHandler send an empty result back to the caller before subscribers
	        // are notified.
	        ResponedToRequest = true;
	    }
	}
}
