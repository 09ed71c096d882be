/*
 * Keeps the address resolver in step with incoming presences and forwards presences from other
 * users to PresenceEvent subscribers. Unavailable presences remove the sender's address, and other
 * types that carry an address add it; subscription types also trigger a roster sync. When the
 * resolver reports a missing mapping, an Unavailable presence is built for that id and handled the
 * same way, except that the resolver is not updated.
 */
using System;
using Brunet;
using Brunet.Util;
using LordaNix.Communication;
using LordaNix.Cry.Events;

namespace LordaNix.Cry.Handlers
{
    class PresenceHandler : GeneralEventHandler<Presence> 
    {
        protected readonly ClientNode Node;
        protected readonly CryUser LocalUser;

        public PresenceHandler(ClientNode node) 
        {
            Node = node;
            LocalUser = node._localUser;
            // Stays subscribed for the life of the resolver; nothing here removes the handler.
            Node._address_resolver.MissingMapping += AddressResolverOnMissingMapping;
        }

        protected override void PostHandler(GeneralEvent<Presence> curEvent, TransMsg<Presence> trans)
        {
            Presence p = trans.WrapMessage;
            if (p.Type == Presence.Types.Unavailable)
            {
                // An empty or whitespace address skips removal, but the presence is still
                // processed.
                if (!String.IsNullOrWhiteSpace(p.Address))
                    Node._address_resolver.Remove(p.From, AddressParser.Parse(p.Address), p.InPushMode);
                // A user whose show is Off is dropped here, and subscribers hear nothing.
                if (p.Show == ShowTypes.Off)
                    return;
                // Any other show value is passed on to subscribers as an Available presence.
                p.Type = Presence.Types.Available;
            }
            else if (!String.IsNullOrWhiteSpace(p.Address))
            {
                Address address = AddressParser.Parse(p.Address);
                Node._address_resolver.Add(p.From, address, p.InPushMode);
            }

            HandlePresence(p);
        }

        public virtual void HandlePresence(Presence p)
        {
            PreHandlePresence(p);

            // Own presences stop here, after PreHandlePresence has already run for them.
            if (p.From == LocalUser.UserId)
                return;
            var presenceEvent = Node.HandlerMgr.GetEvent<PresenceEvent>();
            // Uses the base delivery, so subscribers receive the presence with the sender's
            // reported address as NodeAddress.
            base.PostHandler(presenceEvent, new TransMsg<Presence>
                {
                    NodeAddress = p.Address,
                    UserId = p.From,
                    WrapMessage = p,
                    IsMyOtherNode = p.From == Node._localUser.UserId,
                });
        }

        private void PreHandlePresence(Presence p)
        {
            switch (p.Type)
            {
                case Presence.Types.Subscribe:
                    // A subscribe from the local user came from another of its nodes, so the
                    // roster is refreshed without waiting.
                    if (p.From == LocalUser.UserId)
                    {
                        Node.HandlerMgr.GetEvent<RosterEvent>().SyncRosterAsync();
                    }
                    ProtocolLog.WriteIf(CryLog.RosterLog, String.Format("Receive subscribe request from {0}, name = {2} to {1}", p.From, p.To, p.Username));
                    break;
                case Presence.Types.Subscribed:
                    ProtocolLog.WriteIf(CryLog.RosterLog, String.Format("Receive subscribeD request from {0}, to {1}", p.From, p.To));
                    // Subscribed and Unsubscribe always refresh the roster; Unsubscribed only
                    // logs.
                    Node.HandlerMgr.GetEvent<RosterEvent>().SyncRosterAsync();
                    break;
                case Presence.Types.Unsubscribe:
                    ProtocolLog.WriteIf(CryLog.RosterLog, String.Format("Receive unsubscribe request from {0}, to {1}", p.From, p.To));
                    Node.HandlerMgr.GetEvent<RosterEvent>().SyncRosterAsync();
                    break;
                case Presence.Types.Unsubscribed:
                    ProtocolLog.WriteIf(CryLog.RosterLog, String.Format("Receive unsubscribeD request from {0}, to {1}", p.From, p.To));
                    break;
                default:
                    break;
            }
        }
        

        private void AddressResolverOnMissingMapping(long id, Address addr)
        {
            // Goes through HandlePresence, not PostHandler, so the resolver is not touched again.
            HandlePresence(new Presence(id)
                {
                    Type = Presence.Types.Unavailable
                });
        }
    }
}
