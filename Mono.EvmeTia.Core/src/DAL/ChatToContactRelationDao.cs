/*
 * Serves the rows that link chats to contacts, using the database handle held by the base class.
 * It finds them by chat id, by contact id, by contact id limited to contact-type chats, or by a
 * list of contact ids. It deletes every link of one chat with a parameterized SQL statement.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.DL;
using SQLite;

namespace Mono.EvmeTia.Core.DAL
{
    public class ChatToContactRelationDao : BaseDao<ChatsToContactsRelation>, IChatsToContactDao
    {
        public ChatToContactRelationDao(Dao dao)
            : base(dao)
        {
        }

        public IEnumerable<ChatsToContactsRelation> GetRelationByChatId(int chatId)
        {
            return Db.FindAll<ChatsToContactsRelation>(relation=> relation.ChatId == chatId);
        }

        public ChatsToContactsRelation GetSingleRelationByContactId (int contactId)
        {
            // The stored ChatType is cast to ChatTypes before the comparison, so links from the
            // same contact to chats of any other type are skipped.
            return Db.Find<ChatsToContactsRelation>(relation => relation.ContactId == contactId &&
            (ChatsToContactsRelation.ChatTypes)relation.ChatType == ChatsToContactsRelation.ChatTypes.Contact);
        }

        public IEnumerable<ChatsToContactsRelation> GetRelationsByContactId (int contactId)
        {
            return Db.FindAll<ChatsToContactsRelation>(relation => relation.ContactId == contactId);
        }

        public IEnumerable<ChatsToContactsRelation> FindAllChatsByContactIds(IList<int> ids)
        {
            // The predicate is a membership test on ids, so an empty list matches no row.
            return Db.FindAll<ChatsToContactsRelation>(relation => ids.Contains(relation.ContactId));
        }

        public int RemoveAll(int chatId)
        {
            // chatId is bound to the ? placeholder rather than pasted into the SQL text.
            return Db.Execute("DELETE FROM ChatsToContactsRelation WHERE ChatId = ?",chatId);
        }
    }
}
