/*
 * Exchanges the member lists of group chats between devices. SendSyncChatParticipants builds the
 * local list, including the local user with name and photo, and queues it on SecureTransportQueue
 * to the node a received message came from. OnSyncParticipants merges a received list in one
 * transaction, one entry per user by comparing dates, and creates contacts for unknown users. It
 * then updates the participant hash through ChatCore and publishes an update. If this side knows
 * something the sender lacked, it sends the merged list back, and message sync for the chat always
 * starts afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Managers
{
    /// <summary>
    /// Participant lists of group chats: sending them (with the local user as one of them) and
    /// merging a list that arrives. For each user the record with the later date wins.
    /// </summary>
    public partial class SyncChatManager
    {
        public void SendSyncChatParticipants<T>(TransMsg<T> msg, string chatGuid)
        {
            // An unknown guid is checked before Guid.Parse runs, so it returns quietly. A known
            // chat whose guid is not in Guid format would throw FormatException at the parse.
            var chat = _dao.Chat.Get(ch => ch.ChatGuid == chatGuid);
            if (chat == null)
                return;

            var participants = GenerateParticipants(chat);
            var guid = Guid.Parse(chatGuid);
            _core.SecureTransportQueue.QueueP2PAction(
                tr => tr.SendSyncParticipantsRequest(msg.NodeAddress, guid, participants),
                "SendSyncChatParticipants");
        }

        public void OnSyncParticipants(TransMsg<SyncParticipant> transMsg)
        {
            var request = transMsg.WrapMessage;
            Log("OnSyncParticipants", request);
            // A message without a participant list changes nothing and gets no reply.
            if (request == null || request.Participants == null)
                return;

            var chatGuid = request.ChatGuid.ToString();
            var chat = _dao.Chat.Get(ch => ch.ChatGuid == chatGuid);
            if (chat == null)
            {
                // An unknown chat is not created from the list; GetChatsDetails is called for its
                // guid and the list is dropped.
                GetChatsDetails(transMsg, new List<string> { chatGuid });
                return;
            }

            var me = _dao.KeyValue.GetProfile();
            var localNewer = false;
            // Every user id the sender listed, the local user included; it is used after the loop
            // to find members the sender left out.
            var received = new HashSet<long>();
            _dao.Chat.RunInTransaction(() =>
            {
                var relations = _dao.ChatContactRelation.GetRelationByChatId(chat.ID).ToList();
                var userIds = request.Participants.Select(p => p.UserId).ToList();
                var contactIds = relations.Select(rel => rel.ContactId).ToList();
                // One query loads both the contacts of the listed users and those of the existing
                // relations, so the loop needs no further lookups.
                var contacts = _dao.Contact.GetMany(c => userIds.Contains(c.UserId) || contactIds.Contains(c.ID)).ToList();
                foreach (var r in request.Participants)
                {
                    received.Add(r.UserId);
                    if (r.UserId == me.UserId)
                    {
                        // The local user's entry sets the chat's own join time and action, not a
                        // relation. Example: local 10:00, received 10:05 Removed: MyAction becomes
                        // Removed at 10:05. Equal times change nothing and do not trigger a reply.
                        if (chat.JoinToTheChatTime < r.AddedDate)
                        {
                            chat.JoinToTheChatTime = r.AddedDate;
                            chat.MyAction = r.Action;
                            _dao.Chat.Save(chat);
                        }
                        else if (chat.JoinToTheChatTime > r.AddedDate)
                            localNewer = true;
                        continue;
                    }

                    var contact = contacts.FirstOrDefault(c => c.UserId == r.UserId);
                    if (contact == null)
                    {
                        // A user unknown here becomes a contact built from the sent name and
                        // photo, with OwnerId and Subscription 0.
                        contact = new Contact
                        {
                            IconNameID = r.PhotoId,
                            Name = r.Name,
                            UserId = r.UserId,
                            OwnerId = 0,
                            Subscription = 0
                        };
                        _dao.Contact.Save(contact);
                        // Added to the list so that later lookups, including the missing-member
                        // check, see the new contact.
                        contacts.Add(contact);
                    }

                    var relation = relations.FirstOrDefault(rel => rel.ContactId == contact.ID);
                    if (relation == null)
                    {
                        // A relation new here takes the sender's action and date unchanged.
                        _dao.ChatContactRelation.Save(new ChatsToContactsRelation(chat.ID, contact.ID, chat.Type)
                        {
                            Aciton = r.Action,
                            JoinTime = r.AddedDate
                        });
                    }
                    else if (relation.JoinTime < r.AddedDate)
                    {
                        relation.Aciton = r.Action;
                        relation.JoinTime = r.AddedDate;
                        _dao.ChatContactRelation.Save(relation);
                    }
                    else if (relation.JoinTime > r.AddedDate)
                    {
                        // Equal dates neither update nor set localNewer.
                        localNewer = true;
                    }
                }

                // Members the sender did not list are news for the sender.
                var senderMissing = relations.Select(rel => contacts.FirstOrDefault(c => c.ID == rel.ContactId))
                                             .Any(c => c != null && !received.Contains(c.UserId));
                if (senderMissing || !received.Contains(me.UserId))
                    localNewer = true;
            });

            // Runs even when nothing changed, so the hash and the published chat always follow the
            // stored rows.
            _core.ChatCore.UpdateChatParticipantHash(chat.ID);
            EventBus.Publish<ChatUpdateEvent, ChatUpdateEventArgs>(new ChatUpdateEventArgs
            {
                Chat = _dao.Chat.GetChatById(chat.ID, true),
                Type = ChatUpdateEventArgs.ChatUpdateType.UpdateChat
            });

            // The sender lacks some of what is known here: answer with the merged list.
            if (localNewer)
                SendSyncChatParticipants(transMsg, chatGuid);

            _core.SyncMessageCore.SyncChatMessages(chatGuid);
        }

        private void SendFullChatData<T>(TransMsg<T> msg, IEnumerable<Chat> chats)
        {
            foreach (var chat in chats)
            {
                // details is declared inside the loop, so each queued action sends its own chat's
                // data. One transport action is queued per chat.
                var details = new SyncChatDetailsTO
                {
                    Chat = GenerateChatDetails(chat),
                    Participants = GenerateParticipants(chat)
                };
                _core.SecureTransportQueue.QueueP2PAction(
                    tr => tr.SendChatDetails(msg.NodeAddress, details),
                    "SendFullChatData");
            }
        }

        /// <summary>
        /// Every relation of the chat, whatever its action, followed by the local user.
        /// </summary>
        private IList<ParticipantTO> GenerateParticipants(Chat chat)
        {
            var relations = _dao.ChatContactRelation.GetRelationByChatId(chat.ID).ToList();
            var contactIds = relations.Select(r => r.ContactId).ToList();
            var contacts = _dao.Contact.GetMany(c => contactIds.Contains(c.ID)).ToList();

            var participants = relations
                .Select(r => new { Relation = r, Contact = contacts.FirstOrDefault(c => c.ID == r.ContactId) })
                .Where(pair => pair.Contact != null)
                .Select(pair => GenerateParticipantTO(pair.Contact, pair.Relation))
                .ToList();
            var me = _dao.KeyValue.GetProfile();
            var myself = GenerateMyself(me.UserId, chat);
            // Lets a member who does not know the local user yet store a named contact.
            myself.Name = me.Name;
            myself.PhotoId = me.ImageId;
            participants.Add(myself);
            return participants;
        }
    }
}
