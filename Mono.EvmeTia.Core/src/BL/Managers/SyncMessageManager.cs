/*
 * Keeps each chat's message history in step with peers through a three-level exchange: per-day
 * digest hashes, then per-message summaries, then full message content. A sync starts from the
 * periodic timer, from a list of chat guids, or after the send queue reports a failure. It picks
 * one online contact of the chat and sends that contact a digest of its local days. The receiving
 * side compares days and answers with summaries, requests for missing days, or full content.
 * Summaries are compared message by message and lead to full-content pushes or to requests for
 * messages by hash. Incoming full content is merged into the local store through the core event
 * handlers, and every outgoing message is queued on the core's secure transport queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Brunet.Util;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Communication;
using LordaNix.Dto;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using ChatType = LordaNix.Dto.Sync.ChatType;
using MessageType = LordaNix.Cry.Events.MessageType;

namespace Mono.EvmeTia.Core.BL.Managers
{
    /// <summary>
    /// Transport handlers are attached only between RegisterTransport and UnregisterTransport;
    /// outside that span no incoming sync traffic reaches this class.
    /// </summary>
    public class SyncMessageManager : ISyncMessageCore, ITransportCore, IDisposable
    {
        /// <summary>
        /// 300000 ms is five minutes, the same length as _chatSyncPeriod, so the timer fires about
        /// once per staleness window.
        /// </summary>
        private const int PeriodMs = 300000;

        private ICore _core;
        private Mono.EvmeTia.Core.DAL.Dao _dao;

        /// <summary>
        /// SyncMessages treats a chat as stale when its SyncTime is older than now minus this span.
        /// </summary>
        private readonly TimeSpan _chatSyncPeriod = TimeSpan.FromSeconds(300.0);
        private CryTransport _transport;

        /// <summary>
        /// Handle of the recurring sync timer. It is null when the config flag was off at
        /// registration, and it is reset to null after UnregisterTransport.
        /// </summary>
        private FuzzyEvent _syncMessagesEvent;


        public SyncMessageManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;

        }

        /// <summary>
        /// Each call adds handlers to the transport's client events and to the queue's send-failed
        /// notification, so it must be paired with one UnregisterTransport call.
        /// </summary>
        public void RegisterTransport(CryTransport transport)
        {
            this._transport = transport;
            _transport.Client.OnFullDetailedPeriod += OnFullDetailedPeriod;
            _transport.Client.OnDetailedPeriod += OnDetailedPeriod;
            _transport.Client.OnGetFullDetailedPeriod += OnRequestFullPeriod;
            _transport.Client.OnGetFullMessages += OnRequestFullMessages;
            _transport.Client.OnSyncMessages += OnSyncMessages;
            _transport.QueueManager.SubscribeOnSendFailed(OnQueueManagerFailed);
            bool syncChatMsg;
            // The timer is started only when the flag reads true at registration time; later
            // changes to the flag are seen only by the per-call checks in SyncChatMessages and
            // OnSyncMessages.
            CryCoreConfig.Instanse.TryGetValue("Config.SyncChatMessageEnable", out syncChatMsg);
            if (syncChatMsg)
            {
                _syncMessagesEvent = FuzzyTimer.Instance.DoEvery((Action<DateTime>)SyncMessages, PeriodMs, 10000);
            }
        }

        /// <summary>
        /// Precondition: RegisterTransport must have run first, because every line here
        /// dereferences _transport.
        /// </summary>
        public void UnregisterTransport()
        {
            _transport.Client.OnFullDetailedPeriod -= OnFullDetailedPeriod;
            _transport.Client.OnDetailedPeriod -= OnDetailedPeriod;
            _transport.Client.OnGetFullDetailedPeriod -= OnRequestFullPeriod;
            _transport.Client.OnGetFullMessages -= OnRequestFullMessages;
            _transport.Client.OnSyncMessages -= OnSyncMessages;
            _transport.QueueManager.UnSubscribeOnSendFailed(OnQueueManagerFailed);

            if (_syncMessagesEvent != null)
            {
                // The timer is cancelled before _transport is cleared, so no further scheduled
                // SyncMessages calls are started after this point.
                _syncMessagesEvent.TryCancel();
                _syncMessagesEvent = null;
            }
            this._transport = null;
        }

        /// <summary>
        /// A failed send for any message in a chat triggers a resync of the whole chat; the message
        /// hash is not used.
        /// </summary>
        private void OnQueueManagerFailed(int chatId, int messageHash)
        {
            var chat = _dao.Chat.GetChatById(chatId, true);
            if (chat == null) return;
            this.SyncChatMessages(chat);
        }



        /// <summary>
        /// A null or empty list is a no-op. Otherwise each matching chat is synced on its own
        /// thread-pool work item, so this method returns before any network work is queued.
        /// </summary>
        public void StartSyncMessages(IList<string> chatGuids)
        {
            if ((chatGuids == null) || (!chatGuids.Any()))
                return;

            IEnumerable<Mono.EvmeTia.Core.BL.Models.Chat> chats = _dao.Chat.GetMany(ch => chatGuids.Contains(ch.ChatGuid));

            foreach (Mono.EvmeTia.Core.BL.Models.Chat chat1 in chats)
            {
                // chat1 is the foreach variable, which C# scopes per iteration, so each work item
                // captures its own chat.
                WaitCallback waitCallback = state => this.SyncChatMessages(chat1);
                ThreadPool.QueueUserWorkItem(waitCallback);
            }
        }

        /// <summary>
        /// Timer callback; the time argument is only logged.
        /// </summary>
        public void SyncMessages(DateTime time)
        {
            SyncChatManager.Log("Timer", time);
            // Example: at 12:00 UTC syncMsgDate is 11:55, so only chats last synced before 11:55
            // are queued. A successful sync stamps SyncTime with the current time, so that chat
            // drops out until five minutes later.
            var syncMsgDate = DateTime.UtcNow.Subtract(_chatSyncPeriod);
            var chats = _dao.Chat.GetMany(ch => ch.SyncTime < syncMsgDate);

            if (!chats.Any()) return;

            foreach (var chat in chats)
            {
                WaitCallback wc = new WaitCallback(state => this.SyncChatMessages(chat));
                ThreadPool.QueueUserWorkItem(wc);
            }
        }

        /// <summary>
        /// An unknown guid is a silent no-op.
        /// </summary>
        public void SyncChatMessages(string chatGuid)
        {
            Models.Chat chat = _dao.Chat.Get(ch => chatGuid.Equals(ch.ChatGuid));

            if (chat == null)
                return;

            SyncChatMessages(chat);
        }

        /// <summary>
        /// The config flag is checked here as well, because the failed-send and explicit-guid paths
        /// reach this method without passing the timer check.
        /// </summary>
        public void SyncChatMessages(Models.Chat chat)
        {
            bool syncChatMsg;
            CryCoreConfig.Instanse.TryGetValue("Config.SyncChatMessageEnable", out syncChatMsg);
            if (!syncChatMsg) return;


            IEnumerable<Models.Contact> contacts = _dao.Chat.GetChatContacts(chat.ID);
            List<Models.Contact> onlineContacts = contacts.Where(p => p.Status == ShowTypes.Online).ToList();

            // With no online contact there is nobody to ask, and SyncTime is left unchanged, so
            // the next timer tick retries.
            if (!onlineContacts.Any())
                return;

            // With exactly one online contact that contact is used directly; with more, an index
            // is drawn from Random.
            Models.Contact contact = onlineContacts.First();
            if (onlineContacts.Count > 1)
            {
                Random random = new Random();
                int index = random.Next(onlineContacts.Count - 1);
                contact = onlineContacts[index];
            }

            // The window runs back SyncPeriod from now. If the user joined later and has not
            // declined, the start moves to the join time. Example: a 7-day SyncPeriod with a join
            // 2 days ago gives start = join time.
            var start = DateTime.UtcNow.Subtract(_core.SyncChatCore.SyncPeriod);
            if (chat.JoinToTheChatTime > start && chat.MyAction != ChatParticipantActionType.ActionDeclined)
                start = chat.JoinToTheChatTime;

            DateTime end = DateTime.UtcNow;
            // For a declined chat the end is capped at JoinToTheChatTime, so messages after that
            // moment are not requested.
            if (chat.MyAction == ChatParticipantActionType.ActionDeclined && chat.JoinToTheChatTime < end)
                end = chat.JoinToTheChatTime;

            SyncChatMessages(chat, start, end, contact.UserId);
        }

        /// <summary>
        /// Builds the local per-day digest for the window and queues a SendSyncMessages to userId
        /// carrying the window and the digest.
        /// </summary>
        public void SyncChatMessages(Models.Chat chat, DateTime start, DateTime end, long userId)
        {
            IList<Models.Message> messages = _dao.Message.GetChatMessages(chat.ID, start, end);
            IList<SyncPeriodByDate> periods = ConvertToPeriodsByDate(messages);

            bool sentQ = _core.SecureTransportQueue.QueueP2PAction((il =>
            {
                il.SendSyncMessages(userId, new Guid?(Guid.Parse(chat.ChatGuid)), chat.Type, start, end, periods);
            }), "SyncChatMessages", false);

            // SyncTime is stamped only when queueing succeeded, so a refused queue leaves the chat
            // stale and eligible on the next tick.
            if (!sentQ)
                return;
            _dao.Chat.UpdateChatSyncTime(chat.ID, DateTime.UtcNow);
        }

        /// <summary>
        /// * binds tighter than ^, so this is h ^ (h*37*status) ^ (h*12*version) with h =
        /// MsgHashCode. A status change or an edit therefore changes the value while the message is
        /// still found by MsgHashCode. Overflow wraps in the default unchecked context.
        /// </summary>
        public static Int32 GenerateMessageHash(Models.Message message)
        {
            return message.MsgHashCode ^ message.MsgHashCode * 37 * message.MessageStatus.GetHashCode() ^ message.MsgHashCode * 12 * message.MessageVersion.GetHashCode();
        }

        /// <summary>
        /// Responder side of the digest exchange, run when a peer sends its per-day hashes for a
        /// window.
        /// </summary>
        public void OnSyncMessages(TransMsg<SyncAllMessages> transMsg)
        {
            bool syncChatMsg;
            CryCoreConfig.Instanse.TryGetValue("Config.SyncChatMessageEnable", out syncChatMsg);
            if (!syncChatMsg) return;

            SyncAllMessages request = transMsg.WrapMessage;
            SyncChatManager.Log("OnSyncMessages", request.ToString());
            Models.Chat chat = GetChat(request.ChatGuid.ToString(), request.ChatType, transMsg.UserId);
            // An unknown group chat cannot be compared, so chat details are requested and no sync
            // reply is sent. Single chats are resolved or created by GetChat and do not reach this
            // branch on a missing guid.
            if (chat == null)
            {
                if (request.ChatType == ChatType.Group)
                    _core.SyncChatCore.GetChatsDetails<SyncAllMessages>(transMsg, new List<string>()
        {
          request.ChatGuid.ToString()
        });
                return;
            }
            // The chat is marked synced on receipt, so this side's own timer will not start a
            // reverse sync for it right away.
            _dao.Chat.UpdateChatSyncTime(chat.ID, DateTime.UtcNow);
            DateTime start = request.StartDateTime;
            bool changePeriod = false;
            if (chat.JoinToTheChatTime > start && chat.MyAction != ChatParticipantActionType.ActionDeclined)
            {
                start = chat.JoinToTheChatTime;
                changePeriod = true;
            }
            DateTime end = request.EndDateTime;
            if (chat.MyAction == ChatParticipantActionType.ActionDeclined && chat.JoinToTheChatTime < end)
            {
                end = chat.JoinToTheChatTime;
                changePeriod = true;
            }
            // If the local window is narrower than the requested one, digests for the two windows
            // would not match. Instead this side sends its own digest for the narrowed window to
            // the requester, which starts the exchange again in the other direction.
            if (changePeriod)
            {
                this.SyncChatMessages(chat, start, end, transMsg.UserId);
            }
            else
            {
                IList<Models.Message> messages = this._dao.Message.GetChatMessages(chat.ID, start, end);
                IList<SyncPeriodByDate> existPeriods = ConvertToPeriodsByDate(messages);
                IList<SyncPeriodByDate> reqPeriods = request.Period;
                List<DateTime> daysNotProccess = new List<DateTime>();
                // For each day the requester listed: a day missing locally is collected for one
                // full-day request; a day whose hash differs gets per-message summaries marked as
                // full period; a matching day needs nothing.
                foreach (SyncPeriodByDate period in (IEnumerable<SyncPeriodByDate>)reqPeriods)
                {
                    SyncPeriodByDate periods0 = existPeriods.FirstOrDefault(p => p.Day == period.Day);
                    if (null == periods0)
                    {
                        daysNotProccess.Add(period.Day);
                    }
                    else
                    {
                        if (period.MessagesHash != periods0.MessagesHash)
                        {
                            // Day bounds are clipped to the requester's window, so the first and
                            // last days cover only their partial hours.
                            Tuple<DateTime, DateTime> dayPeriod = GetStartEndTimeByPeriod(request.StartDateTime, request.EndDateTime, period.Day);
                            this.SendDetailedPeriod<SyncAllMessages>(transMsg, chat.ChatGuid, chat.Type, dayPeriod.Item1, dayPeriod.Item2, FilterMessagesByTime(dayPeriod.Item1, dayPeriod.Item2, messages), true);
                        }
                    }
                }
                if (daysNotProccess.Any<DateTime>())
                    this.SendRequestFullPeriod<SyncAllMessages>(transMsg, chat.ChatGuid, chat.Type, request.StartDateTime, request.EndDateTime, (IEnumerable<DateTime>)daysNotProccess);
                // These are days this side has messages for that the requester did not list,
                // meaning the requester has none there, so their full content is pushed.
                List<DateTime> periodsKey = reqPeriods.Select(p => p.Day).ToList<DateTime>();
                List<SyncPeriodByDate> list = existPeriods.Where(p => !periodsKey.Contains(p.Day)).ToList<SyncPeriodByDate>();
                list.ForEach(p =>
                {
                    Tuple<DateTime, DateTime> dayPeriod = SyncMessageManager.GetStartEndTimeByPeriod(request.StartDateTime, request.EndDateTime, p.Day);
                    this.SendFullDetailedPeriod<SyncAllMessages>(transMsg, chat.ChatGuid, chat.Type, FilterMessagesByTime(dayPeriod.Item1, dayPeriod.Item2, messages));
                });
            }
        }

        /// <summary>
        /// DaysNumber holds each day's offset from start.Date as a byte. Example: start 10 Mar
        /// 15:00 and day 12 Mar give offset 2. Offsets must stay within 0..255 for the receiver to
        /// rebuild the same dates.
        /// </summary>
        public void SendRequestFullPeriod<T>(TransMsg<T> msg, string chatGuid, ChatType type, DateTime start, DateTime end, IEnumerable<DateTime> periods)
        {
            var fullDetailedPeriod = new GetFullDetailedPeriod()
                {
                    ChatGuid = Guid.Parse(chatGuid),
                    StartTime = start,
                    EndTime = end,
                    DaysNumber = periods.Select(p => (byte) ((p - start.Date).Days)).ToList(),
                    ChatType = type
                };

            _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendGetDetailedPeriodRequest(msg.NodeAddress, fullDetailedPeriod), "SendRequestFullPeriod", true);

        }

        /// <summary>
        /// Clips one calendar day (expected at midnight) to the window. Example: for the window 10
        /// Mar 15:00 to 12 Mar 09:00, day 10 Mar gives 15:00..23:59:59.999, day 11 Mar gives the
        /// whole day, and day 12 Mar gives 00:00..09:00.
        /// </summary>
        public static Tuple<DateTime, DateTime> GetStartEndTimeByPeriod(DateTime startTime, DateTime endTime, DateTime period)
        {
            var start = period > startTime ? period : startTime;
            var end = endTime.Date == period ? endTime : period.Add(TimeSpan.FromDays(1) - TimeSpan.FromMilliseconds(1));
            return Tuple.Create(start, end);
        }

        /// <summary>
        /// Rebuilds each requested date from its offset and pushes full content day by day. If the
        /// whole window holds no messages, nothing is sent back.
        /// </summary>
        public void OnRequestFullPeriod(TransMsg<GetFullDetailedPeriod> transMsg)
        {
            GetFullDetailedPeriod request = transMsg.WrapMessage;
            SyncChatManager.Log("OnRequestFullPeriod", request.ToString());
            Models.Chat chat = GetChat(request.ChatGuid.ToString(), request.ChatType, request.Requestor);
            if (chat == null) return;
            var messages = _dao.Message.GetChatMessages(chat.ID, request.StartTime, request.EndTime);
            if (!messages.Any()) return;
            foreach (var daysNumber in request.DaysNumber)
            {
                var date = request.StartTime.Date.AddDays(daysNumber);
                var period = GetStartEndTimeByPeriod(request.StartTime, request.EndTime, date);
                // Days with no messages in range are dropped inside SendFullDetailedPeriod, so the
                // requester receives one reply per non-empty day.
                SendFullDetailedPeriod(transMsg, chat.ChatGuid, chat.Type, FilterMessagesByTime(period.Item1, period.Item2, messages));
            }
        }

        /// <summary>
        /// Each summary carries only hash, status, version and file status. fullPeriod tells the
        /// receiver that the list covers every message in start..end, so it can also spot messages
        /// the sender lacks.
        /// </summary>
        public void SendDetailedPeriod<T>(TransMsg<T> msg, string chatGuid, ChatType type, DateTime start, DateTime end, IEnumerable<Models.Message> messages, bool fullPeriod)
        {
            IList<Models.Message> list = messages as IList<Models.Message> ?? messages.ToList<Models.Message>();
            List<SyncMessageShort> syncMes = Enumerable.ToList(Enumerable.Select(list, (item =>
            {
                return new SyncMessageShort()
                {
                    MessageHash = item.MsgHashCode,
                    MessageStatus = item.MessageStatus,
                    DataVersion = item.MessageVersion,
                    FileStatus = item.FileStatus
                };
            })));

            _core.SecureTransportQueue.QueueP2PAction((il =>
            {
                il.SendDetailedPeriod(msg.NodeAddress, new DetailedPeriod()
                {
                    ChatGuid = Guid.Parse(chatGuid),
                    ChatType = type,
                    SyncMessages = syncMes,
                    StartTime = start,
                    EndTime = end,
                    IsFullPeriod = fullPeriod
                });
            }), "SendDetailedPeriod", false);
        }

        /// <summary>
        /// Messages are grouped by the calendar date of Time, and each group's hashes are XORed
        /// onto a fixed seed. XOR ignores order, so the same set of messages yields the same digest
        /// whatever order the query returns. Each message is also logged along with its text.
        /// </summary>
        private static IList<SyncPeriodByDate> ConvertToPeriodsByDate(IEnumerable<Models.Message> messages)
        {
            ILookup<DateTime, Models.Message> groupMessageByDay = messages.ToLookup(message => message.Time.Date, message => message);
            List<SyncPeriodByDate> list = groupMessageByDay.Select(grouping => new SyncPeriodByDate(grouping.Key, grouping.Aggregate(876, (acc, message) =>
            {
                int value = GenerateMessageHash(message);
                SyncChatManager.Log("MessageHash", string.Format("text: {0}, status: {1}, vers: {2}, msghash: {3}, hashget: {4}", message.Msg, (int)message.MessageStatus, message.MessageVersion, message.MsgHashCode, value));
                return acc ^ value;
            }))).ToList<SyncPeriodByDate>();
            return list;
        }

        /// <summary>
        /// Asks the peer to send full content for messages this side knows only by hash.
        /// </summary>
        public void SendGetFullMessagesRequest<T>(TransMsg<T> transMsg, string chatGuid, ChatType type, IList<Int32> messageHashes)
        {
            GetFullMessagesRequest request = new GetFullMessagesRequest()
            {
                ChatGuid = Guid.Parse(chatGuid),
                MessageHashes = messageHashes,
                ChatType = type
            };

            _core.SecureTransportQueue.QueueP2PAction(
                il => il.SendGetFullMessagesRequest(transMsg.NodeAddress, request), "SendGetFullMessagesRequest", true
                );
        }

        public void OnRequestFullMessages(TransMsg<GetFullMessagesRequest> transMsg)
        {
            GetFullMessagesRequest req = transMsg.WrapMessage;
            SyncChatManager.Log("OnRequestFullMessages", req.ToString());
            Models.Chat chat = this.GetChat(req.ChatGuid.ToString(), req.ChatType, req.Requestor);

            if (chat == null)
                return;

            // Hashes that match no stored message are ignored; if none match,
            // SendFullDetailedPeriod sends nothing.
            IEnumerable<Models.Message> messages = _dao.Message.GetMany(item => item.ChatId == chat.ID && req.MessageHashes.Contains(item.MsgHashCode));

            SendFullDetailedPeriod<GetFullMessagesRequest>(transMsg, chat.ChatGuid, chat.Type, messages);
        }

        /// <summary>
        /// Author is the user id resolved by the caller. For a file message with a known file
        /// record, the file's length and download status replace the message's own FileStatus.
        /// </summary>
        private static SyncMessageFull ConvertMessage(Models.Message m, long userId, Models.File file)
        {
            SyncMessageFull syncMessageFull = new SyncMessageFull()
            {
                Author = userId,
                FileStatus = m.FileStatus,
                MessageHash = m.MsgHashCode,
                Text = m.Msg,
                TextVersion = m.MessageVersion,
                Time = m.Time,
                ViewStatus = m.MessageStatus,
                Type = m.Type
            };
            if (m.IsFileMessage && file != null)
            {
                syncMessageFull.FileLength = new Int64?(file.Length);
                syncMessageFull.FileStatus = file.DownloadStatus;
            }
            return syncMessageFull;
        }

        private static IEnumerable<Models.Message> FilterMessagesByTime(DateTime start, DateTime end, IEnumerable<Models.Message> messages)
        {
            // The start bound is exclusive and the end bound inclusive, so a message stamped
            // exactly at start is not included.
            Func<Models.Message, bool> _forSort = message => start < message.Time && end >= message.Time;
            return messages.Where(_forSort).ToList<Models.Message>();
        }

        /// <summary>
        /// An empty input sends nothing. A message whose From is 0 or not found among contacts is
        /// attributed to the local profile's user id.
        /// </summary>
        public void SendFullDetailedPeriod<T>(TransMsg<T> msg, string chatGuid, ChatType type, IEnumerable<Models.Message> messages)
        {
            IList<Models.Message> _this = messages as IList<Models.Message> ?? messages.ToList<Models.Message>();
            if (!_this.Any<Models.Message>())
                return;
            List<int> list = _this.Select(tup => tup.From).Distinct<int>().Where(id => id != 0).ToList<int>();
            IEnumerable<Models.Contact> source = Enumerable.Empty<Models.Contact>();
            if (list.Any<int>())
                source = _dao.Contact.GetMany(contact => list.Contains(contact.ID));

            var profile = _dao.KeyValue.GetProfile();

            // For file messages MessageInfId is matched against file IDs to attach the file
            // record.
            List<int> fileIdsList = _this.Where(m => m.IsFileMessage).Select(f => f.MessageInfId).ToList<int>(); // select files ids
            List<Models.File> fileList = new List<Models.File>();
            if (fileIdsList.Any<int>())
                fileList = _dao.File.GetMany(entity => fileIdsList.Contains(entity.ID)).ToList<Models.File>();

            List<SyncMessageFull> syncMsgs = _this.Select(msgs => new
            {
                msgs = msgs,
                contact = source.FirstOrDefault((Models.Contact c) => c.ID == msgs.From)
            }).Select(t => SyncMessageManager.ConvertMessage(t.msgs, (t.contact != null) ? t.contact.UserId : profile.UserId, (!t.msgs.IsFileMessage) ? null : fileList.FirstOrDefault(f => t.msgs.MessageInfId == f.ID))).ToList<SyncMessageFull>();

            _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendFullDetailedPeriod(msg.NodeAddress, new FullDetailedPeriod
            {
                ChatGuid = Guid.Parse(chatGuid),
                ChatType = type,
                SyncMessages = syncMsgs
            }), "SendFullDetailedPeriod", false);
        }

        /// <summary>
        /// A single chat is keyed by the peer's user id and the guid is ignored. A group chat is
        /// looked up by guid and may be null.
        /// </summary>
        private Models.Chat GetChat(string guid, ChatType type, long requestor)
        {
            return type == ChatType.Single
                ? this._core.ChatCore.GetOrCreateChatByUserId(requestor)
                : this._dao.Chat.Get(ch => guid == ch.ChatGuid);
        }

        /// <summary>
        /// Compares the peer's per-message summaries with local messages and decides, for each one,
        /// whether to adopt, push or request.
        /// </summary>
        public void OnDetailedPeriod(TransMsg<DetailedPeriod> transMsg)
        {
            DetailedPeriod request = transMsg.WrapMessage;
            SyncChatManager.Log("OnDetailedPeriod", request);
            IList<SyncMessageShort> syncMessages = request.SyncMessages;
            string guid = request.ChatGuid.ToString();
            long @from = request.Requestor;
            ChatType type = request.ChatType;

            Models.Chat chat = this.GetChat(guid, type, @from);
            if (chat == null)
            {
                if (type == ChatType.Group)
                    _core.SyncChatCore.GetChatsDetails<DetailedPeriod>(transMsg, new List<string>()
        {
          guid
        });

                return;
            }

            var hashes = syncMessages.Select(m => m.MessageHash).ToList<int>();
            IEnumerable<Models.Message> storedMessages;

            // Without IsFullPeriod only messages named in the summary are loaded. With it, every
            // local message in the window is loaded, so local messages the peer did not list are
            // picked up further down.
            if (!request.IsFullPeriod)
                storedMessages = _dao.Message.GetMany(item => item.ChatId == chat.ID && hashes.Contains(item.MsgHashCode));
            else
                storedMessages = _dao.Message.GetChatMessages(chat.ID, request.StartTime, request.EndTime);

            List<Int32> messageHashesForDel = new List<Int32>();

            List<Models.Message> messagesForUpd = new List<Models.Message>();
            List<Models.Message> messagesForSendFull = new List<Models.Message>();
            foreach (SyncMessageShort syncMessage in (IEnumerable<SyncMessageShort>)syncMessages)
            {
                Models.Message storedMessage = storedMessages.FirstOrDefault(msg => msg.MsgHashCode == syncMessage.MessageHash);
                // A hash unknown here, or a newer version held by the peer, means this side's copy
                // is missing or stale, so full content is requested.
                if (storedMessage == null)
                {
                    messageHashesForDel.Add(syncMessage.MessageHash);
                }
                else if (syncMessage.DataVersion > storedMessage.MessageVersion)
                {
                    messageHashesForDel.Add(syncMessage.MessageHash);
                }
                else if (syncMessage.DataVersion < storedMessage.MessageVersion)
                {
                    messagesForUpd.Add(storedMessage);
                }
                else
                {
                    // At equal versions a higher status from the peer is adopted locally, while a
                    // lower one is answered with a summary so the peer can adopt ours. File status
                    // follows the same rule, and a message is added only once.
                    if (syncMessage.MessageStatus > storedMessage.MessageStatus)
                        this._core.EventCore.OnMessageStatusChange(storedMessage, syncMessage.MessageStatus, chat);
                    else if (syncMessage.MessageStatus < storedMessage.MessageStatus)
                        messagesForSendFull.Add(storedMessage);
                    if (syncMessage.FileStatus > storedMessage.FileStatus)
                        _core.EventCore.OnMessageFileChange(storedMessage, syncMessage.FileStatus, chat);
                    else if (syncMessage.FileStatus < storedMessage.FileStatus && !messagesForSendFull.Exists(m => m.ID == storedMessage.ID))
                        messagesForSendFull.Add(storedMessage);
                }
            }
            // In full-period mode this adds local messages the peer did not list; in the other
            // mode every loaded message was already listed, so nothing is added.
            messagesForUpd.AddRange(storedMessages.Where(m => !hashes.Contains(m.MsgHashCode)));
            if (messagesForUpd.Any<Models.Message>())
                SendFullDetailedPeriod<DetailedPeriod>(transMsg, chat.ChatGuid, chat.Type, messagesForUpd);

            // Status-only differences are answered with a non-full summary, and only when the
            // incoming summary was not a full period; otherwise the collected messages are not
            // sent.
            if ((messagesForSendFull.Any<Models.Message>() && !request.IsFullPeriod))
                SendDetailedPeriod(transMsg, chat.ChatGuid, chat.Type, request.StartTime, request.EndTime, messagesForSendFull.ToList<Models.Message>(), false);
            if (messageHashesForDel.Any<Int32>())
                SendGetFullMessagesRequest<DetailedPeriod>(transMsg, chat.ChatGuid, chat.Type, messageHashesForDel);
        }

        /// <summary>
        /// Merges full message content from a peer: unknown messages are delivered as new, and
        /// known ones are updated by version, status and file status.
        /// </summary>
        public void OnFullDetailedPeriod(TransMsg<FullDetailedPeriod> transMsg)
        {
            SyncChatManager.Log("OnFullDetailedPeriod", transMsg.WrapMessage.ToString());
            FullDetailedPeriod request = transMsg.WrapMessage;
            IList<SyncMessageFull> syncMessages = request.SyncMessages;
            string str = request.ChatGuid.ToString();
            Models.Chat chat = this.GetChat(str, request.ChatType, request.From);
            if (chat == null)
                return;
            // Authors arrive as user ids and are mapped to local contact IDs; an author with no
            // local contact gets From = 0.
            var contactUserIds = syncMessages.Select(msg => msg.Author).Distinct().ToList<long>();
            var contacts = _dao.Contact.GetMany(c => contactUserIds.Contains(c.UserId));
            var hashes = syncMessages.Select(m => m.MessageHash).ToList<int>();
            var storedMessages = _dao.Message.GetMany(item => item.ChatId == chat.ID && hashes.Contains(item.MsgHashCode));

            var list = Enumerable.ToList(Enumerable.Select(Enumerable.Select(syncMessages, message => 
                new { message = message, contact = contacts.FirstOrDefault((Models.Contact c) => c.UserId == message.Author) }), tup => 
                new { msg = new Models.Message()
            {
                ChatId = chat.ID,
                AccountId = 0,
                CanEdit = false,
                FileStatus = tup.message.FileStatus,
                From = tup.contact == null ? 0 : tup.contact.ID,
                MessageStatus = tup.message.ViewStatus,
                MessageVersion = tup.message.TextVersion,
                Msg = tup.message.Text,
                Time = tup.message.Time,
                MsgHashCode = tup.message.MessageHash,
                Type = tup.message.Type
            }, tup = tup }));

            list.ForEach(msgObj =>
            {
                Models.Message msg = msgObj.msg;
                Models.Message mMessage = storedMessages.FirstOrDefault((Models.Message m) => m.MsgHashCode == msg.MsgHashCode);
                // A message not stored here, or stored with a different Time, is treated as a new
                // arrival. fromMe is true when the sender is the owner or the status is anything
                // other than Delivered.
                if (null == mMessage || mMessage.Time != msg.Time)
                {
                    var fromMe = msg.From == Models.SpecialIds.OwnerId || msg.MessageStatus != MessageStatusType.Delivered;
                    // if there is no such message, then message never have been received
                    if (!msg.IsFileMessage)
                    {
                        _core.EventCore.OnMessage(msg, chat, fromMe);
                    }
                    else
                    {
                        var length = msgObj.tup.message.FileLength;
                        // An incoming Failed file status becomes ConfirmRequested before the
                        // arrival is handed on, and a missing FileLength is passed as 0.
                        if (msg.FileStatus == FileStatusType.Failed)
                            msg.FileStatus = FileStatusType.ConfirmRequested;
                        _core.FileCore.OnFileMessageArrive(msg, length ?? 0, chat, fromMe);
                    }
                    return;
                }

                // edited decides whether mMessage is saved at the end. A status change clears it,
                // so the save is skipped unless a later file-status change sets it again.
                bool edited = false;
                if (msg.MessageVersion > mMessage.MessageVersion)
                {
                    // A newer version replaces the text, or clears it for a deleted message. The
                    // edit event is published only for messages that are not deleted.
                    mMessage.Msg = (msg.MessageStatus == MessageStatusType.Deleted) ? null : msg.Msg;
                    mMessage.MessageVersion = msg.MessageVersion;
                    edited = true;

                    if (msg.MessageStatus != MessageStatusType.Deleted)
                    {
                        EventBus.Publish<MessageModificationEvent, MessageModificationEventArgs>(new MessageModificationEventArgs
                        {
                            Message = mMessage,
                            Chat = chat,
                            Action = MessageModificationEventArgs.MessageAction.Edited
                        });
                    }
                }

                if (msg.MessageStatus.CompareTo(mMessage.MessageStatus) > 0)
                {
                    if (msg.MessageStatus == MessageStatusType.Deleted)
                        mMessage.Msg = null;
                    _core.EventCore.OnMessageStatusChange(mMessage, msg.MessageStatus, chat);
                    edited = false;
                }

                if (msg.FileStatus.CompareTo(mMessage.FileStatus) > 0)
                {
                    _core.EventCore.OnMessageFileChange(mMessage, msg.FileStatus, chat);
                    edited = true;
                }

                if (!edited)
                    return;
                _dao.Message.Save(mMessage);
            });
        }

        /// <summary>
        /// Has nothing to release; detaching from the transport is done by UnregisterTransport.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
