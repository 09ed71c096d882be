/*
 * Asks the server for a long value without parameters and returns it through success or error
 * callbacks.
 */
using LordaNix.Cry.Senders.Converters;
using System;
using Brunet.Messaging;

namespace LordaNix.Cry.Events
{
	class TimeEvent : GeneralEventDouble<int, long> 
	{
	    public TimeEvent(ClientNode client, string methodName) : 
	        base(client, methodName, false)
	    {
	    }
        public void SendRpcToServerWithResponse(Action<long> onSuccess, Action<Exception> onError)
        {
            // No parameters are sent, so null is passed to GetParams.
            Client.SendRpcToServer(MethodName, GetCallback(onSuccess, onError), GetParams(null));
        }
	}
}
