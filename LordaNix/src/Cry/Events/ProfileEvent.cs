/*
 * Sends a converted profile to the server and reports the boolean reply or an error through the
 * two given callbacks.
 */
using System;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
	class ProfileEvent : GeneralEventDouble<ProfileTO,bool> 
	{
	    public ProfileEvent(ClientNode client, String name) : base(client, name, true)
	    {
	    }

        public void UpdateProfile(ProfileTO profile,  Action<bool> onSuccess, Action<Exception> onError)
        {
            Client.SendRpcToServer(MethodName, GetCallback(onSuccess, onError), GetParams(ConvertTo(profile)));
        }
	}
}
