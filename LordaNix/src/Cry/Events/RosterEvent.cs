/*
 * Requests roster synchronization from the server, either blocking or not, and relays roster items
 * and the end of the roster to subscribers through two events that RosterHandler raises. The
 * blocking path hands the reply straight to this event's handler; the async path only sends.
 */
using System;
using System.Collections;
using Brunet.Util;
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
	class RosterEvent : GeneralEvent<RosterResponse>
	{
        public event Action<RosterItemTO> ItemArrive;

        public event Action RosterEnd;

        /// <summary>
        /// The delegate is copied first so an unsubscribe between the null check and the call
        /// cannot leave a null to invoke.
        /// </summary>
        public void OnItemArrive(RosterItemTO obj)
        {
            var itemArrive = this.ItemArrive;
            if (itemArrive != null) 
                itemArrive(obj);
        }

        public void OnRosterEnd()
        {
            var rosterEnd = this.RosterEnd;
            if (rosterEnd != null)
                rosterEnd();
        }

	    public RosterEvent(ClientNode client, String methodName) : base(client,methodName)
	    {
	    }

        public void UpdateRoster()
        {
            // Asks from version 0 instead of the stored RosterVersion.
            SyncRosterSync(0);
        }

        public void SyncRosterSync()
        {
            SyncRosterSync(Client._localUser.RosterVersion);
        }

        public void SyncRosterSync(int rosterVersion)
        {
            var rosterReq = new RosterRequest(Client._localUser.UserId, rosterVersion, RosterRequest.Types.Sync);
            ProtocolLog.WriteIf(CryLog.RosterLog, String.Format("Send roster syncronization Sync request. Version = {0} ",rosterReq.Version));
            var res = Client.SendRpcToServerSync(new CrySenderConverter(Client.GetSender), MethodName, rosterReq.ToDictionary(), true);
            // The reply is passed as a one-element list with no caller, which RosterHandler.Handle
            // converts directly as the whole payload.
            Handler.Handle(this, null, new ArrayList { res });
        }

        public void SyncRosterAsync()
        {
            SyncRosterAsync(Client._localUser.RosterVersion);
        }

        public void SyncRosterAsync(int rosterVersion)
        {
            var rosterReq = new RosterRequest(Client._localUser.UserId, rosterVersion, RosterRequest.Types.Sync);
            ProtocolLog.WriteIf(CryLog.RosterLog, String.Format("Send roster syncronization Async request. Version = {0} ", rosterReq.Version));
            // No reply is awaited; nothing here processes a response.
            Client.SendToServer(MethodName, rosterReq.ToDictionary());
        }
	}
}
