/*
 * Builds presence messages from the local user and sends them both to the server and to the user's
 * own other nodes. Subscription requests and replies go through SendPresence, while a status
 * change goes only to the server through SendPresenceToServer.
 */
using System;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Communication;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
	class PresenceEvent : GeneralEvent<Presence>
	{
	    public PresenceEvent(ClientNode client, String name) : base(client, name)
	    {
	    }
        public void SendSubscriptionRequestSync(long userId, String message)
		{
            var sub = new Presence(Client._localUser.UserId)
		    {
                To = userId,
                Message = message,
                Type = Presence.Types.Subscribe
		    };
		    SendPresence(sub);
		}

        /// <summary>
        /// Used by the two unsubscribe methods, whose presences carry no message or show value.
        /// </summary>
        private void SendPresence(long userId, Presence.Types type)
		{
            var sub = new Presence(Client._localUser.UserId)
		    {
                To = userId,
                Type = type
		    };
		    SendPresence(sub);
		}

	    protected void SendPresence(Presence p)
	    {
            // Set here, after the caller has built the presence, so every presence sent this way
            // carries this node's address.
            p.Address = Client.AppNode.Node.Address.ToString();
            // Sent with a null callback, so no reply from the server is handled here.
            Client.SendRpcToServer(MethodName, null, p.ToDictionary());
            // Also sent to the local user's own id under the "Cryid." prefix, with that id passed
            // ahead of the payload.
            Client.SendRpc(Client._localUser.UserId, "Cryid." + MethodName, Client._localUser.UserId, p.ToDictionary());
	    }

        public void SendSubscribedRequestSync(long userId)
		{
            var sub = new Presence(Client._localUser.UserId)
		    {
                To = userId,
                Type = Presence.Types.Subscribed,
                Show = Client._localUser.Status
		    };
		    SendPresence(sub);
		}

        public void SendUnsubscribeRequestSync(long userId)
		{
            SendPresence(userId, Presence.Types.Unsubscribe);
		}

        public void SendUnsubscribedRequestSync(long userId)
		{
            SendPresence(userId, Presence.Types.Unsubscribed);
		}

        public void ChangeStatus(ShowTypes show)
        {
            // Stored before sending, so later Subscribed replies from SendSubscribedRequestSync
            // carry the new status as their Show.
            Client._localUser.Status = show;
            var sub = new Presence(Client._localUser.UserId)
            {
                Type = Presence.Types.Available,
                Show = show,
                Address = Client.AppNode.Node.Address.ToString()
            };
            
            // No To is set, and unlike SendPresence this is not copied to the user's own id.
            Client.SendPresenceToServer(sub);
        }
	}
}
