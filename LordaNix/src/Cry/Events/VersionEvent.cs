/*
 * Sends the app version and device type to the server and, on success, passes the reply to this
 * event's handler.
 */
using System;
using Brunet.Util;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;
using Brunet.Messaging;

namespace LordaNix.Cry.Events
{
	class VersionEvent : GeneralEvent<VersionTO>
    {
        public VersionEvent(ClientNode client, String methodName) : base(client, methodName)
	    {
	    }

        public void SendVersion(String currentAppVersion, int deviceType)
        {
            SendCallback callback = (success, result, exception) =>
            {
                // Failed calls are dropped without reporting an error.
                if (!success) return;
                // The reply goes in as a one-element array with no caller.
                Handler.Handle(this, null, new object[]{result});
            };
            Client.SendRpcToServer(MethodName, callback, GetParams(currentAppVersion, deviceType));
        }
	}
}
