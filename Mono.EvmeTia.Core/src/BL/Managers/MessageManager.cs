/*
 * Manages chat messages, both incoming from the transport client and as stored records the caller
 * can read, edit, delete or mark. An incoming packet is resolved to a contact and a chat, turned
 * into a Message by the factory, and passed to either the file core or the event core. Status
 * changes are saved through the DAO and published on EventBus. When the peer needs to be told, a
 * send is queued as a P2P action on the secure transport queue rather than sent directly. Read
 * acknowledgements travel both ways, keyed by the message hash code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.EvmeTia.Core.BL.Factory;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using LordaNix.Dto.Sync;
using LordaNix.Dto;

namespace Mono.EvmeTia.Core.BL.Managers
{
    class MessageManager : IMessagesCore, IMessagesPublicCore, ITransportCore, IDisposable
    {
        private ICore _core;
        private Dao _dao;
        /// <summary>
        /// Set by RegisterTransport and cleared by UnregisterTransport.
        /// </summary>
        private CryTransport _transport;
        private readonly IMessageFactory _incomingMessageFactory;

        public MessageManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
            _incomingMessageFactory = new IncomingMessageFactory();
        }

        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
            _transport.Client.OnMessage += ClientOnOnMessage;
            transport.Client.OnMessageRead += OnMessageReadStatus;
        }

        public void UnregisterTransport()
        {
            _transport.Client.OnMessage -= ClientOnOnMessage;
            _transport.Client.OnMessageRead -= OnMessageReadStatus;
            _transport = null;
        }

        /// <summary>
        /// A packet whose sender is the local user is our own message from another source, so the
        /// contact is its recipient. A foreign packet from an unknown contact is dropped, while an
        /// own message to an unknown contact creates that contact. If a ChatGuid names a chat that
        /// cannot be found, chat details are requested and the message is not processed here.
        /// </summary>
        private void ClientOnOnMessage(TransMsg<ChatPacket> transMsg)
        {
            var chatPacket = transMsg.WrapMessage;

            bool myMessage = false;
            var contactId = chatPacket.From;

            if (chatPacket.From == _transport.Client.LocalUser.UserId)
            {
                myMessage = true;
                contactId = chatPacket.To;
            }
            
            var contact = _core.ContactCore.GetContactByUserId(contactId);

            if (contact == null)
            {
                if (!myMessage)
                    return;

                // The name comes from the packet's Name, falling back to the recipient's user id
                // as text.
                contact = new Contact
                {
                    Name = myMessage ? (!String.IsNullOrEmpty(chatPacket.Name) ? chatPacket.Name : chatPacket.To.ToString()) : chatPacket.From.ToString(),
                    Subscription = (int)SubscriptionType.None,
                    UserId = contactId
                };
                _core.ContactCore.AddContact(contact);
            }

            //find target chat
            var chat = chatPacket.ChatGuid != null ? 
                _core.ChatCore.FindChatByGuid(chatPacket.ChatGuid.ToString()) : 
                _core.ChatCore.GetOrCreateChatByContactId(contact.ID);

            var unknownChat = false;
            if (chat == null)
            {
                _core.SyncChatCore.GetChatsDetails(transMsg, new List<string>{chatPacket.ChatGuid.ToString()});
                return;
            }

            //receive message
            var receivedMessage = _incomingMessageFactory.CreateP2PMessage(chatPacket.Body,
                myMessage ? MessageDataType.Me : contact.ID, false,
                chat.ID, chatPacket.Time);
            // The sender's message id is kept as the hash code, which later read acks are matched
            // against.
            receivedMessage.MsgHashCode = chatPacket.MessageId;
            if (_transport != null)
                _transport.QueueManager.OnMessageReceived(receivedMessage.ChatId);

            if (chatPacket.ContentType == ContentType.File)
            {
                receivedMessage.Type = chatPacket.ContentType;
                _core.FileCore.OnFileMessageArrive(receivedMessage, chatPacket.FileSize, chat, unknownChat);
            }
            else
                _core.EventCore.OnMessage(receivedMessage, contact, chat, unknownChat);
        }

        /// <summary>
        /// The DAO picks the page by count and skip; the reversal only reorders that page.
        /// </summary>
        public IEnumerable<Message> GetMessages(int chatId, int count = Chat.DefaultMessageCountToLoad, int skip = 0)
        {
            var messageList = _dao.Message.GetChatMessages(chatId, count, skip);
            return messageList.Reverse();
        }

        public IEnumerable<Message> GetExtendedMessages(int chatId, int count = Chat.DefaultMessageCountToLoad, int skip = 0)
        {
            var messageList = _dao.Message.GetExtendedChatMessages(chatId, count, skip);
            return messageList.Reverse();
        }

        public IEnumerable<Message> GetExtendedMessagesCursor(Func<Message, bool> query)
        {
            return _dao.Message.GetExternalChatMessagesCursor(query);
        }

        public Message GetMessage(int msgID)
        {
            return _dao.Message.Get(entity => entity.ID == msgID);
        }

        public Message FindMessageByHashCode(int hashcode)
        {
            return _dao.Message.Get(item => item.MsgHashCode == hashcode);
        }

        /// <summary>
        /// A message not yet Read is set to Received and acked to its sender. A message that is
        /// already Read is saved unchanged and not acked again, but the event is still published
        /// with ReadByMe.
        /// </summary>
        public void SetReadMessageStatus(int msgId)
        {
            var msg = _dao.Message.Get(entity => entity.ID == msgId);
            if (msg == null)
                return;

            if (msg.MessageStatus != MessageStatusType.Read)
                msg.MessageStatus = MessageStatusType.Received;

            _dao.Message.Save(msg);

            if (msg.MessageStatus != MessageStatusType.Read)
            {
                var msgSender = _dao.Contact.Get(entity => entity.ID == msg.From);                    

                _core.SecureTransportQueue.QueueP2PAction(
                    tr => tr.SendMessageReadAck(msg.MsgHashCode, msgSender),
                    "SendReadMessageStatus");
            }

            EventBus.Publish<MessageReadEvent, MessageReadEventArgs>(new MessageReadEventArgs { Message = msg, ReadByMe = true });
        }

        /// <summary>
        /// Only moves a message to Undelivered from statuses other than Delivered, Received or
        /// Read; for example, Sent becomes Undelivered, while a Read message is left as it is.
        /// </summary>
        public void SetUndeliveredMessageStatus(int msgId)
        {
            var message = _dao.Message.Get(entity => entity.ID == msgId);
            if (message == null || 
                MessageStatusType.Delivered == message.MessageStatus ||
                MessageStatusType.Received == message.MessageStatus ||
                MessageStatusType.Read == message.MessageStatus)
                return;

            message.MessageStatus = MessageStatusType.Undelivered;
            _dao.Message.Save(message);
        }

        /// <summary>
        /// Handles a read ack from a peer; the payload is the message hash code. The delivery is
        /// reported to the queue manager under the group's ChatGuid, or, for other chat types,
        /// under the first participant's user id.
        /// </summary>
        public void OnMessageReadStatus(TransMsg<int> msg)
        {
            var message = _dao.Message.Get(item => item.MsgHashCode == msg.WrapMessage);
            if (message == null)
                return;

            _dao.Message.UpdateMessage(message, m => m.MessageStatus = MessageStatusType.Received);

            var chat = _dao.Chat.GetChatById(message.ChatId, true);
            if (chat != null)
            {
                var targetUid = chat.Type == LordaNix.Dto.Sync.ChatType.Group ? chat.ChatGuid : chat.Participants.First().Contact.UserId.ToString();
                _transport.QueueManager.ProcessDeliveryMsg(targetUid, msg.WrapMessage);
            }

            EventBus.Publish<MessageReadEvent, MessageReadEventArgs>(new MessageReadEventArgs { Message = message });
        }

        /// <summary>
        /// The unread counter is zeroed and saved before the messages are checked, so it resets
        /// even when there is nothing to ack.
        /// </summary>
        public void MarkAllChatMessagesAsRead(int chatId)
        {
            var chat = _dao.Chat.GetChatById(chatId, false);
            if (chat == null)
                return;

            chat.UnreadMessagesCount = 0;
            _dao.Chat.Save(chat);

            var unreadMessages = _dao.Message.GetAllUnreadMessages(chatId);
            if (unreadMessages == null || !unreadMessages.Any())
                return;

            // Caches senders by contact ID, so each sender is loaded at most once per call.
            var contactList = new Dictionary<int, Contact>();
            foreach (var message in unreadMessages)
            { 
                _dao.Message.UpdateMessage(message, m => m.MessageStatus = MessageStatusType.Received);
                EventBus.Publish<MessageReadEvent, MessageReadEventArgs>(new MessageReadEventArgs { Message = message });

                Contact sender;
                if (contactList.TryGetValue(message.From, out sender) == false)
                {
                    sender = _dao.Contact.Get(entity => entity.ID == message.From);
                    // A missing sender skips only the ack; the message status and event are
                    // already done.
                    if (sender == null)
                        continue;
                    contactList.Add(sender.ID, sender);
                }

                // Copied to a local so that each queued lambda sends its own message's hash.
                var msgHash = message.MsgHashCode;
                _core.SecureTransportQueue.QueueP2PAction(
                    tr => tr.SendMessageReadAck(msgHash, sender), "MarkAllMessagesAsRead");
            }
            
            // Reached only when there were unread messages.
            EventBus.Publish<ChatUpdateEvent, ChatUpdateEventArgs>(new ChatUpdateEventArgs { Chat = chat, Type = ChatUpdateEventArgs.ChatUpdateType.UpdateChat});
        }

        /// <summary>
        /// Own messages are never acked; `from` is copied so the DAO query lambda captures a plain
        /// local.
        /// </summary>
        public void SendDeliveredStatus(Message msg)
        {
            if (msg.From == MessageDataType.Me)
                return;

            var from = msg.From;
            var sender = _dao.Contact.Get(entity => entity.ID == from);
            if (sender == null)
                return;

            _core.SecureTransportQueue.QueueP2PAction(
                tr => tr.SendMessageDeliveredStatus(sender, msg), "SendDeliveredStatus");
        }

        public int GetUnreadMessagesCount()
        {
            return _dao.Message.GetUnreadMessagesCount();
        }
        
        /// <summary>
        /// Runs in one transaction and returns the count set inside it. A missing chat throws out
        /// of the transaction delegate.
        /// </summary>
        public int RemoveChatHistory(int chatId, DateTime beforeDate)
        {
            int deletedMessages = 0;
            _dao.Message.RunInTransaction(() =>
            {
                var chat = _dao.Chat.GetChatById(chatId, false);
                if (chat == null)
                    throw new Exception(String.Format("Chat not found with id = {0}!", chatId));

                // Only moves the join time forward: a join time before beforeDate becomes
                // beforeDate, and a later one is kept.
                if (chat.JoinToTheChatTime < beforeDate)
                {
                   chat.JoinToTheChatTime = beforeDate;
                    _dao.Chat.UpdateChatJoinTime(chat.ID, chat.JoinToTheChatTime);
                }

                deletedMessages = _dao.Message.RemoveMessages(chat.ID, beforeDate);

                // The history-deleted event is published only when at least one message was
                // removed.
                if (deletedMessages > 0)
                    EventBus.Publish<ChatUpdateEvent, ChatUpdateEventArgs>(new ChatUpdateEventArgs
                    {
                        Chat = chat,
                        Type = ChatUpdateEventArgs.ChatUpdateType.ChatHistoryDeleted
                    });
            });
            return deletedMessages;
        }

        /// <summary>
        /// Calls the per-chat overload for every chat inside an outer transaction, so each inner
        /// call opens its own transaction within it.
        /// </summary>
        public void RemoveChatHistory(DateTime beforeDate)
        {
            _dao.Chat.RunInTransaction(() =>
            {
                var chatList = _dao.Chat.GetChats(false);
                foreach (var chat in chatList)
                {
                    RemoveChatHistory(chat.ID, beforeDate);
                }
            });
        }

        public void RemoveMessages(int chatId, IEnumerable<int> msgIds)
        {
            _dao.Message.RunInTransaction(() =>
            {
                var chat = _dao.Chat.GetChatById(chatId);

                if (chat == null)
                    throw new Exception(String.Format("Chat not found with id = {0}!", chatId));

                // Full-mode chats soft-delete each message by status, publish an event and send
                // the message in its Deleted state to the chat. Other modes hard-delete the
                // messages with no event and nothing sent. Ids with no stored message are skipped.
                if (chat.ChatMode == ChatMode.Full)
                {
                    foreach (var msg in
                        msgIds.Select(id => _dao.Message.Get(entity => entity.ID == id))
                            .Where(msg => msg != null))
                    {
                        msg.MessageStatus = MessageStatusType.Deleted;
                        _dao.Message.Save(msg);

                        EventBus.Publish<MessageModificationEvent, MessageModificationEventArgs>(new MessageModificationEventArgs
                        {
                            Action = MessageModificationEventArgs.MessageAction.Deleted,
                            ModifiedByMe = true,
                            Message = msg,
                            Chat = chat
                        });
                        var chatH = chat;
                        _core.SecureTransportQueue.QueueP2PAction(
                            tr => tr.SendMessage(msg, chatH),
                            "RemoveMessages");
                    }
                }
                else
                {
                    _dao.Message.RemoveMessages(msgIds);
                }
            });
        }

        /// <summary>
        /// Returns null when the message is missing but throws when its chat is missing. The
        /// version goes up by one per edit, for example 0 to 1. The edited message is then sent to
        /// the chat.
        /// </summary>
        public Message EditMessage(int msgId, string text)
        {
            var message = _dao.Message.Get(entity => entity.ID == msgId);
            if (message == null)
                return null;

            var chat = _dao.Chat.GetChatById(message.ChatId, true);
            if (chat == null)
                throw new Exception(String.Format("Chat not found with id = {0}!", message.ChatId));

            message.Msg = text;
            message.MessageVersion += 1;
            _dao.Message.Save(message);

            EventBus.Publish<MessageModificationEvent, MessageModificationEventArgs>(new MessageModificationEventArgs
            {
                Action = MessageModificationEventArgs.MessageAction.Edited,
                ModifiedByMe = true,
                Message = message,
                Chat = chat
            });

            var chatH = chat;
            var splitMsg = message;
            _core.SecureTransportQueue.QueueP2PAction(
                tr => tr.SendMessage(splitMsg, chatH),
                "SendEditedMessage");

            return message;
        }

        /// <summary>
        /// Acts only when the contact is Online or Invisible and has a single chat. It looks for
        /// messages in that chat that are still Sent or Undelivered and no older than
        /// SyncChatCore.SyncPeriod from now.
        /// </summary>
        public void CheckUndeliveredMessages(ShowTypes oldSt, Contact contact)
        {
            if (contact.Status != ShowTypes.Online && contact.Status != ShowTypes.Invisible)
                return;

            var chat = _dao.Chat.GetSingleChatByParticipantId(contact.ID);
            if (chat == null)
                return;

            var dateToStartSync = DateTime.UtcNow.Subtract(_core.SyncChatCore.SyncPeriod);

            var undeliveredMessages = _dao.Message.GetMany(m =>
                                m.ChatId == chat.ID
                                && (m.MessageStatus == MessageStatusType.Undelivered || m.MessageStatus == MessageStatusType.Sent)
                                && m.Time >= dateToStartSync).ToList();

            if (!undeliveredMessages.Any())
                return;

            // Only wakes the contact's client up; no message is resent from here.
            _core.SecureTransportQueue.QueueP2PAction(
                t => t.Client.SendWakeUpNotification(contact.UserId),
                "Wake up user to send undelivered messages", false);
        }


        public void Dispose()
        {

        }
    }
}
