using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;

namespace Mono.EvmeTia.Core.DAL
{
    public class MessageDao : BaseDao<Message>, IMessageDao
    {
        public MessageDao(Dao dao) : base(dao)
        {
        }

        /// <summary>
        /// Returns the newest messages first, so skip counts back from the latest message. A skip
        /// past the end yields an empty sequence.
        /// </summary>
        public IEnumerable<Message> GetChatMessages(int chatId, int count, int skip)
        {
            // Rows are read as MessageExtaItem so GetExtendedChatMessages can cast each result and
            // attach its file.
            var result = Db
                .ExecuteQuery<MessageExtaItem>(
                    "SELECT * " +
                    "FROM Message " +
                    "WHERE ChatId = ? " +
                    "ORDER BY Time DESC " +
                    "LIMIT ? " +
                    "OFFSET ?", chatId, count, skip);
            return result;
        }

        /// <summary>
        /// Moves every interrupted download back to waiting and returns the number of rows changed.
        /// Zero means nothing was in progress.
        /// </summary>
        public int ResetInProgressMessages()
        {
            return Db.Execute("UPDATE Message SET FileStatus = ? " +
                              "WHERE FileStatus = ?",
                              FileStatusType.WaitingForDownload,
                              FileStatusType.InProgressDownloading);
        }

        public IEnumerable<Message> GetExtendedChatMessages(int chatId, int count, int skip)
        {
            IEnumerable<Message> messages = null;
            // The message page and its file rows are read in one transaction so both come from the
            // same database state.
            RunInTransaction(() =>
            {
                {
                    messages = GetChatMessages(chatId, count, skip);
                    var files = new List<File>();
                    var filesIds = messages.Where(msg => msg.IsFileMessage)
                                           .Select(msg => msg.MessageInfId)
                                           .ToList();

                    // With no file messages on the page, the file table is not queried at all.
                    if (filesIds.Count != 0)
                        files = _dao.File.GetMany(entity => filesIds.Contains(entity.ID))
                                         .ToList();

                    foreach (var msg in messages)
                    {
                        // A file message whose file row is gone keeps a null File rather than
                        // failing.
                        var file = files.Find(f => f.ID == msg.MessageInfId);
                        if (file != null)
                            ((MessageExtaItem)msg).File = file;
                    }
                }
            });

            return messages;
        }

        public IEnumerable<Message> GetLatestChatsMessage()
        {
            // Left messages are skipped, and the query yields one row per chat.
            var result = Db.ExecuteQuery<Message>("SELECT * " +
                                                  "FROM Message " +
                                                  "WHERE MessageStatus <> ? " +
                                                  "GROUP BY ChatId " +
                                                  "ORDER BY Time DESC",
                                                  MessageStatusType.Left);
            return result;
        }

        public IList<Message> GetChatMessages(int chatId, DateTime start, DateTime end)
        {
            // Start is exclusive and end inclusive, so back-to-back ranges neither overlap nor
            // leave gaps.
            List<Message> msgs = Db.FindAll<Message>(message => message.ChatId == chatId &&
                                                     message.Time > start &&
                                                     message.Time <= end).ToList();

            // Sorted oldest first, the reverse of the paged query.
            msgs.Sort((message, message1) => message.Time.CompareTo(message1.Time));
            return msgs;
        }

        [Obsolete]
        public IEnumerable<Message> GetExternalChatMessagesCursor(Func<Message, bool> query)
        {
            var cursor = Db.Table<Message>().Deferred().Where(query);
            // Lazy: each file message triggers its own file lookup as the sequence is enumerated.
            return cursor.Select(m =>
                                 {
                                     if (!m.IsFileMessage)
                                         return m;
                                     return new MessageExtaItem(m, _dao.File.Get(entity => entity.ID == m.MessageInfId));
                                 });
        }

        public override void Save(Message message)
        {
            // A hash is set only while the field is zero, so a stored value is never replaced on
            // later saves.
            if (message.MsgHashCode == 0)
                message.MsgHashCode = message.GetHashCode();

            base.Save(message);
        }

        /// <summary>
        /// The action changes the message in memory and the whole row is then saved.
        /// </summary>
        public void UpdateMessage(Message msg, Action<Message> action)
        {
            action(msg);
            Save(msg);
        }

        public void UpdateMessage(Func<Message> getter, Action<Message> action)
        {
            UpdateMessage(getter(), action);
        }

        public int GetUnreadMessagesCount()
        {
            // From equal to zero marks messages this user sent, which never count as unread.
            var count = Db.FindAll<Message>(message => message.From != SpecialIds.OwnerId &&
                                            message.MessageStatus != MessageStatusType.Read &&
                                            message.MessageStatus != MessageStatusType.Left)
                          .Count();
            return count;
        }

        public int RemoveAllMessages(int chatId)
        {
            return Db.Execute("DELETE FROM Message WHERE ChatId = ?", chatId);
        }

        public int RemoveMessages(int chatId, DateTime toDate)
        {
            // Strictly earlier than toDate; a message timed exactly at toDate is kept.
            return Db.Execute("DELETE FROM Message WHERE ChatId = ? AND Time < ?", chatId, toDate);
        }

        public int RemoveMessages(IEnumerable<int> msgIds)
        {
            // One DELETE per id, as FileDao.RemoveFiles does; ids that match nothing add zero.
            return msgIds.Sum(msgId => Db.Execute("DELETE FROM Message WHERE ID = ?", msgId));
        }

        public IEnumerable<Message> GetAllUnreadMessages(int chatId)
        {
            // Only Delivered counts here, so the result can differ from the status rule in
            // GetUnreadMessagesCount.
            return Db.FindAll<Message>(m => m.ChatId == chatId && m.From != SpecialIds.OwnerId && m.MessageStatus == MessageStatusType.Delivered);
        }
    }
}
