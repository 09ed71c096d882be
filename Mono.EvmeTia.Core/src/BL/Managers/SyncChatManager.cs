/*
 * Keeps group-chat metadata consistent between peers over a peer-to-peer transport. SyncChats
 * periodically sends each active contact the GUIDs and hashes of the group chats shared with them.
 * The peer answers in OnSyncChatsRequest by pulling unknown chats, pushing its own details for
 * chats whose data hash differs, and listing the rest as missed, participant-different or OK.
 * OnSyncChatsResponse and OnChatDetailsArrive then fetch, merge or create chats and hand off to
 * participant or message sync. Every outgoing message goes through the core's secure transport
 * queue, and transport events reach this class only between RegisterTransport and
 * UnregisterTransport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static LordaNix.CryLog;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using Brunet.Util;
using LordaNix.Communication;

namespace Mono.EvmeTia.Core.BL.Managers
{
    public partial class SyncChatManager : ISyncChatCore, ITransportCore, IDisposable
    {
        /// <summary>
        /// Supplies the secure transport queue used for every send and the message-sync core that
        /// is started once chat metadata agrees.
        /// </summary>
        private readonly ICore _core;
        private readonly Dao _dao;
        /// <summary>
        /// Set by RegisterTransport and cleared by UnregisterTransport; holds the client whose
        /// events feed the handlers below.
        /// </summary>
        private CryTransport _transport;
        /// <summary>
        /// Ten-minute age a contact's LastSyncTime must exceed before SyncChats contacts it again.
        /// </summary>
        private readonly TimeSpan _defaultSyncTime = new TimeSpan(0, 10, 0);
        /// <summary>
        /// Read from configuration as whole hours, so a configured 6 becomes a six-hour span.
        /// </summary>
        public TimeSpan SyncPeriod { get; set; }
        public SyncChatManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
            int passSyncPeriod;
            CryCoreConfig.Instanse.TryGetValue("Config.SyncChatMessagePeriodInHours", out passSyncPeriod);
            SyncPeriod = TimeSpan.FromHours(passSyncPeriod);
        }

        #region Implementation of ITransportCore
        /// <summary>
        /// Subscribes the five sync handlers to the client's events. UnregisterTransport must be
        /// called before registering again, or each event fires its handler twice.
        /// </summary>
        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
            _transport.Client.OnBaseSyncRequest += OnSyncChatsRequest;
            _transport.Client.OnBaseSyncResponse += OnSyncChatsResponse;
            _transport.Client.OnGetChatDetails += OnFullChatDetail;
            _transport.Client.OnFullChatDetails += OnChatDetailsArrive;
            _transport.Client.OnParticipantsSync += OnSyncParticipants;
        }

        /// <summary>
        /// Removes exactly the handlers added in RegisterTransport, so it expects a transport to be
        /// registered.
        /// </summary>
        public void UnregisterTransport()
        {
            _transport.Client.OnBaseSyncRequest -= OnSyncChatsRequest;
            _transport.Client.OnBaseSyncResponse -= OnSyncChatsResponse;
            _transport.Client.OnGetChatDetails -= OnFullChatDetail;
            _transport.Client.OnFullChatDetails -= OnChatDetailsArrive;
            _transport.Client.OnParticipantsSync -= OnSyncParticipants;
            _transport = null;
        }
        #endregion

        #region Implementation of ISyncChatCore
        /// <summary>
        /// Picks contacts with Status 1 whose last sync is older than ten minutes. For example, at
        /// 12:00 only contacts last synced before 11:50 qualify. Each one is then passed to the
        /// per-contact overload.
        /// </summary>
        public void SyncChats()
        {
            var date = DateTime.UtcNow.Subtract(_defaultSyncTime);
            // The as-cast yields null when the DAO result is not a List<Contact>, and the next
            // line treats that the same as no contacts.
            var contacts = _dao.Contact.GetMany(contact => (int)contact.Status == 1 && contact.LastSyncTime < date) as List<Contact>;
            if (contacts == null || !contacts.Any()) return;
            contacts.ForEach(SyncChats);
        }

        public void SyncChats(Contact contact)
        {
            // Only group chats take part in this protocol.
            var localChats = _dao.Chat.GetChatsByParticipantId(contact.ID, groupChatOnly: true);
            if (localChats == null) return;
            // The list is sent even when it is empty, so the peer can still reply with every
            // shared chat this side lacks.
            var syncList = localChats.Select(chat => new SyncChat
            {
                ChatGuid = Guid.Parse(chat.ChatGuid),
                ChatDataHash = chat.CurrentHash,
                ParticipantsHash = chat.ParticipantsHash
            }).ToList();
            var queued = _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendBaseSyncRequest(contact.UserId, syncList), "SyncChats");
            // The sync date is stamped only when queuing succeeds, so a contact whose request
            // failed to queue qualifies again on the next pass.
            if (queued)
            {
                _dao.Contact.UpdateSyncDate(contact.ID, DateTime.UtcNow);
            }
        }

        public void OnSyncChatsRequest(TransMsg<SyncRequest> transMsg)
        {
            var request = transMsg.WrapMessage;
            Log("OnSyncChatsRequest", request);
            bool w;
            // When the feature flag is off, the request is dropped and no response is sent.
            CryCoreConfig.Instanse.TryGetValue("Config.SyncChatMessageEnable", out w);
            if (!w) return;
            var req = _dao.Contact.Get(c => c.UserId == request.RequestorUserId);
            // Requests from users not in the contact table are ignored.
            if (req == null) return;
            // Stamping the requestor as synced keeps this side from starting its own sync with the
            // same contact within the next ten minutes.
            _dao.Contact.UpdateSyncDate(req.ID, DateTime.UtcNow);
            var syncChatToRestore = request.ChatTimeStamps;
            var chatIds = syncChatToRestore.Select(chat => chat.ChatGuid.ToString()).ToList();
            var ok = new List<Guid>();
            var participantDifs = new List<Guid>();
            if (chatIds.Any())
            {
                var chats = _dao.Chat.GetMany(ch => chatIds.Contains(ch.ChatGuid));
                // GUIDs the requestor has but this side lacks are asked back from the requestor
                // before comparing the rest.
                var notExist = chatIds.Except(chats.Select(c => c.ChatGuid)).ToList();
                GetChatsDetails(transMsg, notExist);
                // Matches local chats to the request entries by the string form of the GUID.
                var compare = chats.Join(syncChatToRestore, chat => chat.ChatGuid, chat => chat.ChatGuid.ToString(),
                    (chat, syncChat) => new Tuple<Chat, SyncChat>(chat, syncChat));
                var diffs = new List<Chat>();
                foreach (var pair in compare)
                {
                    // A data-hash mismatch takes precedence, so such a chat is answered with full
                    // details and is never also listed under participant differences.
                    if (pair.Item1.CurrentHash != pair.Item2.ChatDataHash)
                    {
                        if (SyncLog.Enabled)
                        {
                            Log("Chat with hash Diffs", string.Format("Chat [guid:{0}] hashs: {1} != {2} [guid:{3}]", pair.Item1.ChatGuid, pair.Item1.CurrentHash, pair.Item2.ChatDataHash, pair.Item2.ChatGuid));
                        }
                        diffs.Add(pair.Item1);
                    }
                    else if (pair.Item1.ParticipantsHash != pair.Item2.ParticipantsHash)
                    {
                        if (SyncLog.Enabled)
                        {
                            Log("Chat with particip hash", string.Format("Chat [guid:{0}] participants hash: {1} != {2} [guid:{3}]", pair.Item1.ChatGuid, pair.Item1.ParticipantsHash, pair.Item2.ParticipantsHash, pair.Item2.ChatGuid));
                        }
                        participantDifs.Add(Guid.Parse(pair.Item1.ChatGuid));
                    }
                    else
                    {
                        ok.Add(Guid.Parse(pair.Item1.ChatGuid));
                    }
                }
                // Pushes this side's details for each differing chat; the requestor settles which
                // version wins in ProcessChatDiff.
                SendChatInfo(transMsg, diffs);
            }
            // Computed from the requestor's full GUID list, including chats unknown here, so only
            // chats the requestor did not mention are offered.
            var chatMissed = CanISendNewChats(request.RequestorUserId, chatIds);
            _core.SecureTransportQueue.QueueP2PAction(
                tr => tr.SendBaseSyncResponse(transMsg.NodeAddress, chatMissed, participantDifs, ok),
                "SendBaseSyncResponse");
        }

        /// <summary>
        /// Handles the peer's answer. Missed chats still absent locally are requested, chats with
        /// participant differences go to participant sync, and OK chats start message sync.
        /// </summary>
        public void OnSyncChatsResponse(TransMsg<SyncResponse> transMsg)
        {
            var response = transMsg.WrapMessage;
            Log("OnSyncChatsResponse", response);
            var missedChats = response.ChatMissed;
            if(missedChats != null && missedChats.Any())
            {
                var missed = missedChats.Select(g => g.ToString()).ToList();
                var chats = _dao.Chat.GetMany(ch => missed.Contains(ch.ChatGuid));
                // Re-checks local storage so that only chats still absent are requested, with one
                // request per chat GUID.
                foreach (var id in missed.Where(id => !chats.Any(c => c.ChatGuid == id)))
                {
                    GetChatsDetails(transMsg, new List<string> { id });
                }
            }
            foreach (var id in response.ChatWithDiffs)
            {
                SendSyncChatParticipants(transMsg, id.ToString());
            }
            _core.SyncMessageCore.StartSyncMessages(response.ChatOk.Select(g => g.ToString()).ToList());
        }

        /// <summary>
        /// Returns the GUIDs of group chats in which the requestor is a participant but which the
        /// requestor did not list. Returns null when the requestor is not a known contact.
        /// </summary>
        private List<Guid> CanISendNewChats(long requestorUserId, List<string> chatIds)
        {
            var me = _dao.Contact.Get(c => c.UserId == requestorUserId);
            if (me == null) return null;
            var chatsByContact = _dao.Chat.GetChatsByParticipantId(me.ID, groupChatOnly: true);

            // With no listed IDs, every shared group chat is returned as missed.
            if (chatIds != null && chatIds.Any())
                chatsByContact = chatsByContact.Where(c => !chatIds.Contains(c.ChatGuid)).ToList();

            return chatsByContact.Select(c => Guid.Parse(c.ChatGuid)).ToList();

        }

        /// <summary>
        /// Queues one SendChatDetails message per chat to the node that sent msg; only the Chat
        /// part of the transfer object is filled.
        /// </summary>
        private void SendChatInfo<T>(TransMsg<T> msg, ICollection<Chat> diffs)
        {
            if (diffs == null || !diffs.Any())
                return;
            var chats = diffs.Select(GenerateChatDetails).ToList();
            chats.ForEach(c =>
                               _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendChatDetails(msg.NodeAddress, new SyncChatDetailsTO
                                                                                                                       {
                                                                                                                           Chat = c
                                                                                                                       }), "SendChatInfo"));
        }

        /// <summary>
        /// Copies the stored chat fields into the transfer object, parsing the stored GUID string
        /// back into a Guid.
        /// </summary>
        private ChatTO GenerateChatDetails(Chat chat)
        {
            return new ChatTO
                       {
                           CreationTime = chat.CreationTime,
                           CreatorUserId = chat.Creator,
                           Guid = Guid.Parse(chat.ChatGuid),
                           ImageId = chat.ImageId,
                           Name = chat.Name,
                           CurrentHash = chat.CurrentHash,
                           ParticipantsHash = chat.ParticipantsHash,
                           ChatType = chat.Type,
                           ModifiedTime = chat.ModifiedTime
                       };
        }

        /// <summary>
        /// Answers a peer's request for chats by GUID. GUIDs with no local chat are silently
        /// skipped, and nothing is sent when none match.
        /// </summary>
        public void OnFullChatDetail(TransMsg<List<Guid>> transMsg)
        {
            var msg = transMsg.WrapMessage;
            Log("OnFullChatDetail", msg);
            if(msg == null || !msg.Any())
                return;
            var guids = msg.Select(g => g.ToString()).ToList();
            var chats = _dao.Chat.GetMany(ch => guids.Contains(ch.ChatGuid));
            if (chats == null || !chats.Any())
                return;
            SendFullChatData(transMsg, chats);
        }

        /// <summary>
        /// Merges details for a chat already stored, or creates the chat from the details if it is
        /// unknown locally.
        /// </summary>
        public void OnChatDetailsArrive(TransMsg<SyncChatDetailsTO> transMsg)
        {
            var syncChat = transMsg.WrapMessage;
            Log("OnChatDetailsArrive", syncChat);
            var chatGuid = syncChat.Chat.Guid.ToString();
            var chat = _dao.Chat.Get(ch => ch.ChatGuid == chatGuid);
            //basic case - I have a chat in my list and have only some differences
            if (chat != null)
            {
                ProcessChatDiff(transMsg, chat, syncChat);
            }
            else
            {
                //the chat doesn't match for any reason we should create a chat and appropriate participant list if membership has not been corrupted
                if (syncChat.Participants != null && syncChat.Participants.Any())
                {
                    var newChat = new Chat
                    {
                        Name = syncChat.Chat.Name,
                        ChatGuid = syncChat.Chat.Guid.ToString(),
                        CreationTime = syncChat.Chat.CreationTime,
                        ModifiedTime = syncChat.Chat.ModifiedTime,
                        Creator = syncChat.Chat.CreatorUserId,
                        CurrentHash = syncChat.Chat.CurrentHash,
                        ImageId = syncChat.Chat.ImageId,
                        ParticipantsHash = syncChat.Chat.ParticipantsHash,
                        Type = ChatType.GroupChat
                    };
                    var me = _dao.KeyValue.GetProfile();
                    var userIds = syncChat.Participants.Select(r => r.UserId).ToList();
                    var contacts = _dao.Contact.GetMany(contact => userIds.Contains(contact.UserId)).ToList();
                    var diff = new List<ChatsToContactsRelation>();
                    foreach (var r in syncChat.Participants)
                    {
                        // The local user's own entry sets the chat's join time and MyAction
                        // instead of producing a contact relation.
                        if (r.UserId == me.UserId)
                        {
                            newChat.JoinToTheChatTime = r.AddedDate;
                            newChat.MyAction = r.Action;
                            continue;
                        }
                        var contact = contacts.FirstOrDefault(c => r.UserId == c.UserId);
                        // Participants missing from the contact table are saved as new contacts
                        // with OwnerId and Subscription set to 0, and added to the cached list for
                        // later lookups.
                        if (contact == null)
                        {
                            contact = new Contact
                            {
                                IconNameID = r.PhotoId,
                                Name = r.Name,
                                UserId = r.UserId,
                                OwnerId = 0,
                                Subscription = 0
                            };
                            _dao.Contact.Save(contact);
                            contacts.Add(contact);
                        }
                        var relation = new ChatsToContactsRelation
                        {
                            Aciton = r.Action,
                            ChatType = newChat.Type,
                            ContactId = contact.ID,
                            JoinTime = r.AddedDate
                        };
                        diff.Add(relation);
                    }
                    // The chat is saved before the relations, because each relation takes its
                    // ChatId from newChat.ID.
                    _dao.Chat.Save(newChat);
                    diff.ForEach(r =>
                                     {
                                         r.ChatId = newChat.ID;
                                         _dao.ChatContactRelation.Save(r);
                                     });
                    // Message sync for the new chat starts only after the chat and its relations
                    // are stored.
                    _core.SyncMessageCore.SyncChatMessages(newChat.ChatGuid);
                }
            }
        }

        /// <summary>
        /// Resolves a data-hash conflict: the newer ModifiedTime wins, and on equal times the
        /// larger hash wins, so both peers settle on the same version. For example, at equal times
        /// a local hash of 5 against a remote 9 adopts the remote data. If the local side wins, its
        /// details are sent back to the peer instead.
        /// </summary>
        private void ProcessChatDiff<T>(TransMsg<T> msg, Chat chat, SyncChatDetailsTO details)
        {
            Log("ProcessChatDiff", "chatguid = "+chat.ChatGuid);
            if (chat.CurrentHash == details.Chat.CurrentHash)
                return;
            if (chat.ModifiedTime < details.Chat.ModifiedTime ||
                (chat.ModifiedTime == details.Chat.ModifiedTime &&
                 chat.CurrentHash < details.Chat.CurrentHash))
            {
                chat.Name = details.Chat.Name;
                chat.ImageId = details.Chat.ImageId;
                chat.ModifiedTime = details.Chat.ModifiedTime;
                chat.CurrentHash = details.Chat.CurrentHash;
                _dao.Chat.Save(chat);
                //send participants equivalent
                if (chat.ParticipantsHash != details.Chat.ParticipantsHash)
                {
                    SendSyncChatParticipants(msg, chat.ChatGuid.ToString());
                }
                else
                {
                    _core.SyncMessageCore.SyncChatMessages(chat.ChatGuid);
                }
            }
            else
            {
                // This side's version wins, so its details are returned to the sender, which will
                // then adopt them through the same comparison.
                SendChatInfo(msg, new[] { chat });
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Builds a participant entry from a stored contact and its chat relation.
        /// </summary>
        private ParticipantTO GenerateParticipantTO(Contact contact, ChatsToContactsRelation relation)
        {
            return new ParticipantTO
            {
                AddedDate = relation.JoinTime,
                Name = contact.Name,
                PhotoId = contact.IconNameID,
                UserId = contact.UserId,
                Action = relation.Aciton
            };
        }

        /// <summary>
        /// Builds the local user's participant entry from the join time and action stored on the
        /// chat itself; no name or photo is included.
        /// </summary>
        private ParticipantTO GenerateMyself(long userId, Chat chat)
        {
            return new ParticipantTO
                                 {
                                     AddedDate = chat.JoinToTheChatTime,
                                     UserId = userId,
                                     Action = chat.MyAction
                                 };
        }
        #endregion

        /// <summary>
        /// Asks the node that sent msg for full details of the given chat GUIDs, converting the
        /// stored strings back to Guid; does nothing for an empty or null list.
        /// </summary>
        public void GetChatsDetails<T>(TransMsg<T> msg, List<string> chatsToDownload)
        {
            if (chatsToDownload == null || !chatsToDownload.Any())
                return;
            _core.SecureTransportQueue.QueueP2PAction(tr => tr.GetChatDetails(msg.NodeAddress, chatsToDownload.Select(Guid.Parse).ToList()), "GetChatsDetails", true);
        }

        /// <summary>
        /// Writes to the sync protocol log only when it is enabled, with the method name
        /// right-aligned in a 25-character column.
        /// </summary>
        public static void Log(string method, object arg)
        {
            if (SyncLog.Enabled)
            {
                ProtocolLog.Write(SyncLog, string.Format("{0, 25} : {1}", method, arg));
            }
        }

        /// <summary>
        /// Holds no resources; event handlers are detached only through UnregisterTransport.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
