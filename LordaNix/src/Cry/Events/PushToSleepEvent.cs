/*
 * Sends the same id and device type as PushRegIdEvent to the server, reporting the boolean reply
 * or an error through callbacks.
 */
using System;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
	class PushToSleepEvent : GeneralEventDouble<PushToSleepRequest, bool>
	{
	    public PushToSleepEvent(ClientNode client, String methodName) :
	        base(client, methodName, false)
	    {
	    }

        public void SendRpcToServerWithResponse(String regId, int deviceType, Action<bool> onSuccess, Action<Exception> onError)
        {
            // Unlike PushRegIdEvent, the two values are wrapped in a PushToSleepRequest and
            // converted rather than sent as a raw list.
            Client.SendRpcToServer(MethodName, GetCallback(onSuccess, onError), GetParams(ConvertTo(new PushToSleepRequest{RegId = regId,DeviceType = deviceType})));
        }
	}
}
