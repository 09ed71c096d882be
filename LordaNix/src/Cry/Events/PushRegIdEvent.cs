/*
 * Sends an id and a device type to the server and reports the boolean reply or an error through
 * the given callbacks.
 */
using System;
using System.Collections;
using LordaNix.Communication;

namespace LordaNix.Cry.Events
{
	class PushRegIdEvent : GeneralEventDouble<ArrayList,bool>
	{
	    public PushRegIdEvent(ClientNode client, String methodName) : base(client, methodName, false)
	    {
	    }

        public void SendRpcToServerWithResponse(String regId, int deviceType, Action<bool> onSuccess, Action<Exception> onError)
        {
            // The payload is a plain list with the id first and the device type second, not a
            // converted DTO.
            Client.SendRpcToServer(MethodName, GetCallback(onSuccess, onError), GetParams(new ArrayList { regId, deviceType }));
        }
	}
}
