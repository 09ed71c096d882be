/*
 * Event carrying SyncAllMessages payloads; it adds no sending logic of its own.
 */
using System;
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
	class SyncMessageEvent : GeneralEvent<SyncAllMessages>
	{
	    public SyncMessageEvent(ClientNode client,String methodName) : base(client,methodName)
	    {
	    }
	}
}
