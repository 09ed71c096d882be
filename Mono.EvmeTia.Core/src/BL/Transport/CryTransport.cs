/*
 * Adapts the LordaNix.Cry P2PClient to the ITransport interface. The constructor sets the protocol
 * and Cry log switches, then creates the client and a QueueManager, and most methods pass their
 * arguments straight to the client. Sync methods log through SyncLog before sending, and several
 * first write the local user id into the request as its requestor or sender. Chat and file
 * messages are not sent directly: each builds a delegate that loops over the participants marked
 * Add and hands it to the QueueManager. That delegate is keyed by the group chat guid, or by the
 * first participant's user id for other chats. Stop halts the queue manager before the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brunet.Util;
using LordaNix;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;
using Mono.EvmeTia.Core.BL.Queue;
using TypingNotification = LordaNix.Dto.TypingMessage;
using File = Mono.EvmeTia.Core.BL.Models.File;

namespace Mono.EvmeTia.Core.BL.Transport
{
    public class CryTransport : ITransport
    {
        #region base class
        /// <summary>
        /// Read through _client, which the constructor assigns, so this is the user id of the
        /// CryUser passed in.
        /// </summary>
        public string Id { get { return _client.LocalUser.UserId.ToString(); } }
        public TransportType Type { get { return TransportType.P2P; } }
        public QueueManager QueueManager { get; private set; }
        private readonly LordaNix.Cry.P2PClient _client;
        /// <summary>
        /// Starts as false in the constructor; callers may change it through the setter.
        /// </summary>
        public bool AllowMessageFromUnknowContct { get; set; }
        public bool ContactsLoaded { get; set; }
        public LordaNix.Cry.P2PClient Client { get { return _client; } }

        /// <summary>
        /// The switches live on static log classes, so every new instance resets them for all code
        /// that shares those logs, not just for this transport.
        /// </summary>
        public CryTransport(CryUser user)
        {
            ((BooleanSwitch)ProtocolLog.Monitor).Enabled = false;
            ((BooleanSwitch)ProtocolLog.LinkDebug).Enabled = true;
            ((BooleanSwitch)ProtocolLog.Connections).Enabled = true;
            ((BooleanSwitch)ProtocolLog.Pathing).Enabled = false;
            ((BooleanSwitch)ProtocolLog.UdpEdge).Enabled = true;
            ((BooleanSwitch)ProtocolLog.NatHandler).Enabled = true;
            ((BooleanSwitch)ProtocolLog.NodeLog).Enabled = false;
            ((BooleanSwitch)ProtocolLog.SCO).Enabled = false;
            ((BooleanSwitch)ProtocolLog.PolicyBasedCO).Enabled = true;
            ((BooleanSwitch)ProtocolLog.Security).Enabled = false;
            ((BooleanSwitch)ProtocolLog.SecurityExceptions).Enabled = true;

            CryLog.BaseLog.Enabled = true;
            CryLog.DhtLog.Enabled = true;
            CryLog.DhtStorageLog.Enabled = true;
            CryLog.ResolverLog.Enabled = true;
            CryLog.ExceptionLog.Enabled = true;
            CryLog.PacketLog.Enabled = true;
            CryLog.RosterLog.Enabled = true;
            CryLog.ConnectionLog.Enabled = true;
            // Sync logging starts off, so the SyncLog helper and the guarded blocks in the sync
            // methods write nothing unless the switch is turned on again.
            CryLog.SyncLog.Enabled = false;
            CryLog.UiEventLog.Enabled = true;
            CryLog.QueueManagerLog.Enabled = true;
            
            // The client gets both the user's NodeConfig and the user object itself; every later
            // call in this class goes through this one client.
            _client = new P2PClient(user.NodeConfig, user);
            QueueManager = new QueueManager();
            AllowMessageFromUnknowContct = false;
        }

        public void Connect()
        {
            _client.Run();
        }

        public void Stop()
        {
            // The queue manager is stopped first, before the client that its queued delegates send
            // through.
            QueueManager.Stop();
            _client.Stop();
        }

        public bool IsConnected()
        {
            return _client.IsConnected();
        }

        public void SendPushRegId(string regId, int deviceType, Action<bool> onSuccess, Action<Exception> onError)
        {
            _client.SendPushRegId(regId, deviceType, onSuccess, onError);
        }

        public void SendWakeUpNotification(long userId)
        {
            _client.SendWakeUpNotification(userId);
        }

        public void SendPushToSleep(string regId, int deviceType, Action<bool> onSuccess, Action<Exception> onError)
        {
            _client.SendPushToSleep(regId, deviceType, onSuccess, onError);
        }

        public void EnableSleepMode()
        {
            _client.Sleep();
        }

        public void UpdateCertificate(byte[] privateKey, byte[] data)
        {
            _client.UpdateCertificate(privateKey, data);
        }

        public void SendFile(FileStream stream, long requestor, string address, int fileHash, int uniqueId = 0, long offset = 0)
        {
            // A null stream returns quietly: nothing is sent and the caller gets no error.
            if (stream == null)
                return;
            _client.SendFile(stream, requestor, address, fileHash, uniqueId, offset);
        }

        public void GetChatDetails(string nodeAddress, List<Guid> chatIds)
        {
            // The count is built into the string before SyncLog checks its switch, so a null
            // chatIds throws here even while sync logging is off.
            SyncLog("GetChatDetails", "chatguidCount = " + chatIds.Count);
            _client.GetChatDetails(nodeAddress, chatIds);
        }

        public void SendChatDetails(string nodeAddress, SyncChatDetailsTO details)
        {
            SyncLog("SendChatDetails", details);
            _client.SendChatDetails(nodeAddress, details);
        }

        public void SendBaseSyncRequest(long userId, IList<SyncChat> syncChats)
        {
            // The count is read before the call, so a null syncChats throws even when logging is
            // disabled.
            SyncLog("SendBaseSyncRequest", syncChats.Count);
            _client.SendBaseSync(userId, syncChats);
        }

        public void SendBaseSyncResponse(string nodeAddress, List<Guid> missed, List<Guid> diffs, List<Guid> ok)
        {
            // This check skips building the formatted string when logging is off. SyncLog repeats
            // the same check.
            if (CryLog.SyncLog.Enabled)
            {
                SyncLog("SendBaseSyncResponse",
                    string.Format("missed = {0}, diffs = {1}, ok = {2}", missed.Count, diffs.Count, ok.Count));
            }
            _client.SendBaseSyncResponse(nodeAddress, missed, diffs, ok);
        }

        public void SendSyncParticipantsRequest(string nodeAddress, Guid chatId, IList<ParticipantTO> participants)
        {
            SyncLog("SendSyncParticipantsRequest", "chatguid = " + chatId);
            _client.SendSyncParticipantsRequest(nodeAddress, chatId, participants);
        }

        public void SendSyncMessages(long userId, Guid? chatGuid, ChatType type, DateTime start, DateTime end, IList<SyncPeriodByDate> periods)
        {
            if (CryLog.SyncLog.Enabled)
            {
                SyncLog("SendSyncMessages", "chatguid = " + chatGuid + ", periodsCount = " + periods.Count);
            }
            // Packs the chat guid (null for non-group chats), the periods and the start and end
            // dates and chat type into one request to the user.
            var syncAllMsg = new SyncAllMessages(chatGuid, periods)
            {
                StartDateTime = start,
                EndDateTime = end,
                ChatType = type,
            };
            _client.SendSyncMessages(userId, syncAllMsg);
        }

        public void SendFullDetailedPeriod(string nodeAddress, FullDetailedPeriod period)
        {
            SyncLog("SendFullDetailedPeriod", period);
            // From is set after logging, so the log shows whatever value the caller left in From.
            // SendDetailedPeriod does the reverse order.
            period.From = _client.LocalUser.UserId;
            _client.SendFullDetailedPeriod(nodeAddress, period);
        }

        public void SendDetailedPeriod(string nodeAddress, DetailedPeriod period)
        {
            period.Requestor = _client.LocalUser.UserId;
            SyncLog("SendDetailedPeriod", period);
            _client.SendDetailedPeriod(nodeAddress, period);
        }

        public void SendGetDetailedPeriodRequest(string nodeAddress, GetFullDetailedPeriod periods)
        {
            SyncLog("SendGetDetailedPeriodRequest", periods);
            // As in SendFullDetailedPeriod, the logged object still carries the caller's Requestor
            // value, because it is overwritten only after logging.
            periods.Requestor = _client.LocalUser.UserId;
            _client.SendGetFullDetailedPeriod(nodeAddress, periods);
        }

        public void SendGetFullMessagesRequest(string nodeAddress, GetFullMessagesRequest request)
        {
            request.Requestor = _client.LocalUser.UserId;
            SyncLog("SendGetFullMessagesRequest", request);
            _client.SendGetFullMessagesRequest(nodeAddress, request);
        }

        public void SendTypingNotification(TypingNotification.IsTypingType typingType, Chat chat)
        {
            // Only group chats carry a chat guid, parsed from the ChatGuid string; new Guid throws
            // FormatException if that string is malformed. Other chats pass null.
            var guid = chat.Type == ChatType.Group
                ? new Guid(chat.ChatGuid)
                : (Guid?)null;
            // Typing notices go to every participant whatever their ActionType, unlike SendMessage
            // and SendFileMessage, which only use participants marked Add.
            foreach (var item in chat.Participants)
            {
                _client.SendTypingNotification(item.Contact.UserId, typingType, guid);
            }
        }

        /// <summary>
        /// Builds a per-participant send action and a delegate that runs it for every participant
        /// marked Add. Computes a queue key and enqueues the delegate with the message hash and
        /// chat id; nothing is sent inside this method.
        /// </summary>
        public void SendMessage(Message msg, Chat chat)
        {
            Action<SendCallback> sendToAll;
            string operatingUserId;
            {
                Action<ParticipantExtraItem, SendCallback> act;
                var guid = chat.Type == ChatType.Group
                    ? new Guid(chat.ChatGuid)
                    : (Guid?)null;
                // A message is sent as a modification when flagged Modified or Deleted or when its
                // version is non-zero (an edit).
                if (msg.MessageStatus == MessageStatusType.Modified ||
                    msg.MessageStatus == MessageStatusType.Deleted ||
                    msg.MessageVersion != 0)
                {
                    // Edits and deletions send the hash, version and status so the receiver can
                    // match an existing message; no chat name or timestamp is included.
                    act = (participant, sc) =>
                        _client.SendModifiedMessage(participant.Contact.UserId, msg.MsgHashCode,
                            guid, msg.Msg, msg.MessageVersion, msg.MessageStatus, sc);
                }
                else
                {
                    // The chat name is copied now, so a later rename does not change this message.
                    // The participant list, however, is read only when the queued delegate runs.
                    var chatName = chat.Name;
                    act = (participant, sc) =>
                        _client.SendChatMessage(participant.Contact.UserId, msg.Msg, chatName, msg.MsgHashCode,
                            guid, msg.Time, 1, sc);
                }
                // One callback instance is shared by every participant send made in a single run
                // of this delegate.
                sendToAll = (s) =>
                {
                    foreach (var participant in chat.Participants.Where(p => p.ActionType == ChatParticipantActionType.Add))
                    {
                        act(participant, s);
                    }
                };
                // Key example: a group chat uses its guid string, while a direct chat with one
                // participant uses that contact's user id. First() throws
                // InvalidOperationException if the chat has no participants.
                operatingUserId = guid.HasValue
                    ? guid.Value.ToString()
                    : chat.Participants.First().Contact.UserId.ToString();
            }
            this.QueueManager.Enqueue(operatingUserId, sendToAll, msg.MsgHashCode, chat.ID);
        }

        public void SendFileMessage(Message msg, File file, Chat chat)
        {
            var guid = chat.Type == ChatType.Group
                    ? new Guid(chat.ChatGuid)
                    : (Guid?)null;
            var operatingUserId = guid.HasValue
                    ? guid.Value.ToString()
                    : chat.Participants.First().Contact.UserId.ToString();
            // Sends only the file's name and length as a message to each participant marked Add;
            // the file data moves later through SendFile and DownloadFile.
            Action<SendCallback> act = (sc) =>
                {
                    foreach (var participant in chat.Participants.Where(p => p.ActionType == ChatParticipantActionType.Add))
                    {
                        _client.SendFileMessage(participant.Contact.UserId, file.Name, file.Length, msg.MsgHashCode, guid, msg.Time, sc);
                    }
                };
            // Enqueued with the same key rules as SendMessage: group guid, else first
            // participant's user id.
            this.QueueManager.Enqueue(operatingUserId, act, msg.MsgHashCode, chat.ID);
        }

        public void DownloadFile(Message msg, Contact sender, long fileLength, FileStream outputStream)
        {
            _client.DownloadFile(sender.UserId, msg.MsgHashCode, fileLength, outputStream);
        }

        public void CancelFileDownload(Message msg, Contact contact, Chat chat)
        {
            // With a known contact only that peer's download is cancelled. With a null contact the
            // cancel goes to every participant in the chat, whatever their ActionType.
            if (contact != null)
            {
                _client.CancelFileDownload(contact.UserId, msg.MsgHashCode);
                return;
            }
            foreach (var participant in chat.Participants)
            {
                _client.CancelFileDownload(participant.Contact.UserId, msg.MsgHashCode);
            }
        }

        /// <summary>
        /// Writes only a console line; the message, sender and chat are not used.
        /// </summary>
        public void OnMessage(Message msg, Contact from, Chat chat)
        {
            Console.WriteLine("OnMessage");
        }

        public IList<LordaNix.Dto.RosterItemTO> Find(string findString)
        {
            // Writes the client's transfer statistics to the console on every search before
            // sending the find request.
            Console.WriteLine(_client.GetTransferStatistic());
            return _client.SendFindRequest(findString);
        }

        public void Subscribe(long userId, string message)
        {
            _client.SendSubscriptionRequestSync(userId, message);
        }

        public void Subscribed(long userId)
        {
            _client.SendSubscribedRequestSync(userId);
        }

        public void Unsubscribe(long userId)
        {

            _client.SendUnsubscribeRequestSync(userId);
        }

        public void Unsubscribed(long userId)
        {
            _client.SendUnsubscribedRequestSync(userId);
        }

        public void ChangeStatus(LordaNix.Communication.ShowTypes type)
        {
            _client.ChangeStatus(type);
        }

        public void SendMessageReadAck(int messageHash, Contact contact)
        {
            _client.SendMessageRead(messageHash, contact.UserId);
        }

        public string UpdateUserImage(byte[] data)
        {
            return _client.UpdateImage(data);
        }

        public Tuple<string, byte[]> GetUserImage(long userId, string curentImageId)
        {
            return _client.GetUserImage(userId, curentImageId);
        }

        public void SendMessageDeliveredStatus(Contact contact, Message msg)
        {
            _client.SendMessageDeliveredStatus(contact.UserId, msg.MsgHashCode);
        }

        public bool UpdateHint(int pin2, string hint)
        {
            return _client.UpdateHint(pin2, hint);
        }

        public void SendConfirmationPhoneCodeToMe(string phoneNumber)
        {
            _client.SendConfirmationPhoneCodeToMe(phoneNumber);
        }

        public void SendConfirmationPhoneCode(string phoneNumber, string smsCode)
        {
            _client.SendConfirmationPhoneCode(phoneNumber, smsCode);
        }

        public void SendPhoneBook(IList<string> phonesToAdd, IList<string> phonesToRemove)
        {
            _client.SendPhoneBook(phonesToAdd, phonesToRemove);
        }

        public void UpdatePin(int newPin)
        {
            _client.UpdatePin(newPin);
        }

        private void AddDebug(string text)
        {
            Console.WriteLine("CryID.{0} : {1}", "P2P", text);
        }

        /// <summary>
        /// The {0, 25} format right-aligns the method name in 25 characters. For example
        /// "SendChatDetails" (15 characters) gets 10 leading spaces, so the arguments line up in
        /// the sync log.
        /// </summary>
        private static void SyncLog(string method, object arg)
        {
            if (CryLog.SyncLog.Enabled)
            {
                ProtocolLog.Write(CryLog.SyncLog, String.Format("{0, 25} : {1}", method, arg));
            }
        }
        #endregion
    }
}
