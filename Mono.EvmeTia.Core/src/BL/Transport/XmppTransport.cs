/*
 * Exposes an XMPP account through the ITransport contract as events and read-only state only.
 * Every event starts with an empty handler. Messaging and file calls throw NotSupportedException,
 * so callers can subscribe and read Status, but cannot move data through it.
 */
using System;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Transport
{
    public class XmppTransport : ITransport
    {
        /// <summary>
        /// Each event is seeded with an empty handler, so raising it never needs a null check, even
        /// when nothing has subscribed.
        /// </summary>
        public event Action OnRosterStart = () => { };
        public event Action OnRosterEnd = () => { };
        public event Action<Contact> OnRosterItem = _ => { };
        public event Action OnClose = () => { };
        public event Action<XmppStatus> OnStatusChange = _ => { };
        public event Action<string> OnAuthError = _ => { };
        public event Action<string> OnError = _ => { };
        public event Action<string> OnBindError = _ => { };
        public event Action<Contact, Chat> OnWriteNotification = (_, __) => { };

        /// <summary>
        /// Status starts as None, the first member of XmppStatus, until this class assigns it.
        /// </summary>
        public XmppStatus Status { get; private set; }

        public TransportType Type { get; private set; }

        public string Id { get; private set; }

        /// <summary>
        /// An XMPP account has no P2P client, and this transport neither sends nor receives yet.
        /// </summary>
        public P2PClient Client { get { return null; } }

        public void SendMessage(Message msg, Chat chat)
        {
            throw new NotSupportedException();
        }

        public void OnMessage(Message msg, Contact from, Chat chat)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The offset parameter is ignored, because every call throws before using any argument.
        /// </summary>
        public void SendFile(System.IO.FileStream stream, long requestor, string address, int fileHash, int uniqueId, long offset = 0)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These are the values Status can report; AuthError is a state of its own, separate from
        /// the OnAuthError event.
        /// </summary>
        public enum XmppStatus
        {
            None,
            Connecting,
            Connected,
            Disconnecting,
            AuthError
        }
    }
}
