/*
 * Applies a roster response. Items of an Update are raised one by one on RosterEvent, the stored
 * roster version advances only if every item was handled, and contact presences are requested when
 * any mutual subscription arrived. Every response except Failed then signals the end of the
 * roster.
 */
using Brunet.Messaging;
using Brunet.Util;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using LordaNix.Dto;
using System;
using System.Collections;

namespace LordaNix.Cry.Handlers
{
	class RosterHandler : GeneralEventHandler<RosterResponse> 
    {
        /// <summary>
        /// Unlike the base, the whole argument list is the payload; no user id is read or removed
        /// and no acknowledgement is sent.
        /// </summary>
        public override void Handle(GeneralEvent<RosterResponse> curEvent, ISender caller, IList args)
        {
            var trans = new TransMsg<RosterResponse>()
                {
                    WrapMessage = curEvent.ConvertFrom(args),
                    NodeAddress = GetAddressAsString(caller),
                };
            trans.IsMyOtherNode = trans.UserId == curEvent.Client._localUser.UserId; 

            PostHandler(curEvent, trans);
        }

	    protected override void PostHandler(GeneralEvent<RosterResponse> curEvent, TransMsg<RosterResponse> trans)
	    {
            var response = trans.WrapMessage;
            if (response.Status == RosterResponse.Types.Update)
            {
                var rosterError = false;
                var rosterEvent = curEvent.Client.HandlerMgr.GetEvent<RosterEvent>();
                if (rosterEvent != null)
                {
                    var needUpdatePresence = false;
                    foreach (var roster in response.Items)
                    {
                        // A failing item is logged and flagged, and the loop continues with the
                        // rest.
                        try
                        {
                            if (roster.Subscription == SubscriptionType.Both)
                            {
                                needUpdatePresence = true;
                            }
                            rosterEvent.OnItemArrive(roster);
                        }
                        catch (Exception ex)
                        {
                            ProtocolLog.WriteIf(CryLog.ExceptionLog, String.Format("Failed to handle roster item [userId = {0}, name = {1}] : Error : {2}", roster.UserId, roster.Name, ex.Message));
                            rosterError = true;
                        }
                    }

                    // Presences are requested only when connected, and only if at least one item
                    // has Both subscription.
                    if (needUpdatePresence && curEvent.Client.IsConnected()) 
                    {
                        curEvent.Client.HandlerMgr.GetEvent<ContactPresencesEvent>().SendRPCToServer(null);
                    }
                    
                }
                // Keeps the old version after any item failure, so the next SyncRosterSync() asks
                // from that version again; for three items with the second failing, RosterVersion
                // stays as it was.
                if (!rosterError)
                {
                    curEvent.Client._localUser.RosterVersion = response.Version;
                }
			}

            // Fires for Update and for any other status except Failed, so listeners get RosterEnd
            // even when no items arrived.
            if (response.Status != RosterResponse.Types.Failed)
            {
                var rosterEvent = curEvent.Client.HandlerMgr.GetEvent<RosterEvent>();
                rosterEvent.OnRosterEnd();
            }
	    }
	}
}
