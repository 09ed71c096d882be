/*
 * Event carrying SyncParticipant payloads; it adds no sending logic of its own.
 */
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
	class SyncParticipantsEvent : GeneralEvent<SyncParticipant> 
	{
        public SyncParticipantsEvent(ClientNode client, string methodName) : 
	        base(client, methodName)
	    {
	    }
	}
}
