/*
 * Defines the data-access contracts for the local store. IBaseDao<T> gives predicate lookups,
 * saving, removal and transactions for any IBusinessEntity that has a parameterless constructor.
 * It also inherits SetDatabase from IDatabaseDao, which is how each DAO is given a Database. The
 * entity DAOs for contacts, files, key-value settings, messages, chats and chat-contact relations
 * extend it with their own queries and bulk operations. Several of the bulk removals and resets
 * return an int.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.DL;

namespace Mono.EvmeTia.Core.DAL
{
    /// <summary>
    /// The new() constraint lets implementations create T themselves, and the IBusinessEntity
    /// constraint gives every T an integer ID, which RemoveById addresses.
    /// </summary>
    public interface IBaseDao<T> : IDatabaseDao where T : IBusinessEntity, new()
    {
        /// <summary>
        /// Predicates are expression trees, not delegates, so an implementation can inspect or
        /// translate them instead of only invoking them.
        /// </summary>
        T                       Get             (Expression<Func<T, bool>> predicate);
        IEnumerable<T>          GetMany         (Expression<Func<T, bool>> predicate);
        void                    Save            (T t);
        void                    RemoveById      (int id);
        void                    Remove          (T t);

        /// <summary>
        /// The work is passed as an Action, so several Save or Remove calls can run inside one
        /// transaction.
        /// </summary>
        void                    RunInTransaction(Action action);
    }

    /// <summary>
    /// This interface is not generic, so a Database can be assigned to any DAO without naming its
    /// entity type.
    /// </summary>
    public interface IDatabaseDao
    {
        void                        SetDatabase             (Database database);
    }


    public interface IContactsDao : IBaseDao<Contact>{
        IEnumerable<Contact>        GetContacts             ();

        /// <summary>
        /// Updates the sync date of a single contact, found by its int id.
        /// </summary>
        void                        UpdateSyncDate          (int contactId, DateTime syncDate);

        /// <summary>
        /// This method and ResetAllContactStatuses take no contact id: one filters by a
        /// subscription type and the other takes only the target status.
        /// </summary>
        void                        DeleteContactsBySubscription  (LordaNix.Dto.SubscriptionType subscription);
        void                        ResetAllContactStatuses       (LordaNix.Communication.ShowTypes toStatus);

        /// <summary>
        /// favoriteStatus is stored as an int, not as a bool.
        /// </summary>
        void                        SetFavoriteStatus       (int contactId, int favoriteStatus);
    }

    public interface IFileDao : IBaseDao<File>
    {
        /// <summary>
        /// Takes a batch of file ids and returns an int.
        /// </summary>
        int                         RemoveFiles                     (IEnumerable<int> fileIds);
        /// <summary>
        /// Takes no arguments, so it applies to files in general rather than to particular ids.
        /// </summary>
        int                         ResetInProgressStatuses         ();
    }

    /// <summary>
    /// Settings are stored as KeyValueModel rows. The typed methods below cover the profile,
    /// private key, certificate, second PIN, history period and config XML.
    /// </summary>
    public interface IKeyValueDao : IBaseDao<KeyValueModel>
    {
        void                        Delete                  (string key);

        BL.Bean.Profile             GetProfile              ();
        /// <summary>
        /// This overload sits beside the inherited Save(KeyValueModel), and the argument type
        /// decides which one runs.
        /// </summary>
        void                        Save                    (BL.Bean.Profile profile);

        /// <summary>
        /// The private key and the certificate are raw byte arrays, and each has its own get, save
        /// and delete.
        /// </summary>
        byte[]                      GetPrivateKey           ();
        void                        SavePrivateKey          (byte[] value);
        void                        DeletePrivateKey        ();

        byte[]                      GetCertificate          ();
        void                        SaveCertificate         (byte[] data);
        void                        DeleteCertificate       ();

        void                        SavePin2                (int pin2);
        int                         GetPin2                 ();

        void                        SaveHistoyPeriod        (string historyPeriod);
        string                      GetHistoyPeriod         ();

        void                        SaveConfigXml           (string configXmlBase64);
        string                      GetConfigXml            ();
    }

    public interface IMessageDao : IBaseDao<Message>
    {
        /// <summary>
        /// count and skip page through one chat's messages, and GetExtendedChatMessages takes the
        /// same paging arguments.
        /// </summary>
        IEnumerable<Message>            GetChatMessages                 (int chatId, int count, int skip);
        IEnumerable<Message>            GetExtendedChatMessages         (int chatId, int count, int skip);
        IEnumerable<Message>            GetLatestChatsMessage           ();
        /// <summary>
        /// This overload selects by a start and end time instead of paging, and it returns an IList
        /// rather than an IEnumerable.
        /// </summary>
        IList<Message>                  GetChatMessages                 (int chatId, DateTime start, DateTime end);
        /// <summary>
        /// Marked Obsolete. Unlike Get and GetMany, its query is a plain delegate, not an
        /// expression tree.
        /// </summary>
        [Obsolete]
        IEnumerable<Message>            GetExternalChatMessagesCursor   (Func<Message, bool> query);

        /// <summary>
        /// The two overloads differ only in where the Message comes from: one is given it directly,
        /// the other obtains it through getter. The action then receives a Message.
        /// </summary>
        void                            UpdateMessage                   (Message msg, Action<Message> action);
        void                            UpdateMessage                   (Func<Message> getter, Action<Message> action);

        int                             GetUnreadMessagesCount          ();
        /// <summary>
        /// Removes by chat id alone, while the overload of RemoveMessages below also takes a toDate
        /// bound.
        /// </summary>
        int                             RemoveAllMessages               (int chatId);

        
        int                             RemoveMessages                  (int chatId, DateTime toDate);
        /// <summary>
        /// Deletes the messages with the given ids and returns how many were removed.
        /// </summary>
        int                             RemoveMessages                  (IEnumerable<int> msgIds);
        IEnumerable<Message>            GetAllUnreadMessages            (int chatId);

        /// <summary>
        /// Takes no arguments and returns an int.
        /// </summary>
        int                             ResetInProgressMessages         ();
    }


    public interface IChatsDao : IBaseDao<Chat>
    {
        int                             GetUnreadChatsCount             ();
        int                             GetChatUnreadMessagesCount      (int chatId);
        IEnumerable<Contact>            GetChatContacts                 (int chatId);
        IEnumerable<BL.Models.Extras.ParticipantExtraItem> GetChatParticipants  (int chatId);

        /// <summary>
        /// Filters a chat's participant ids by a ChatParticipantActionType.
        /// </summary>
        IEnumerable<int>                GetChatParticipantsIds          (int chatId, LordaNix.Cry.ChatParticipantActionType action);

        /// <summary>
        /// newHash is the new participant hash value.
        /// </summary>
        void                            UpdateChatParticipantHash       (int chatId, int newHash);
        IEnumerable<Contact>            GetNotInChatContacts            (int chatId);
        /// <summary>
        /// openedChatsIds is a HashSet, so membership checks on it are cheap. count is a separate
        /// limit argument.
        /// </summary>
        IEnumerable<Chat>               GetRecentChats                  (HashSet<int> openedChatsIds, int count);

        /// <summary>
        /// The withParticipants defaults differ: false for GetChats, but true for GetChatById and
        /// GetChatsWithUnreadMessages.
        /// </summary>
        IEnumerable<Chat>               GetChats                        (bool withParticipants = false);
        Chat                            GetChatById                     (int chatId, bool withParticipants = true);
        IEnumerable<Chat>               GetChatsWithUnreadMessages      (bool withParticipants = true);
        IEnumerable<GenericEntity>      GetSingleChatsUnreadInfo        ();

        /// <summary>
        /// groupChatOnly defaults to true. GetSingleChatByParticipantId returns a single Chat
        /// instead of a sequence.
        /// </summary>
        IEnumerable<Chat>               GetChatsByParticipantId         (int participantId, bool groupChatOnly = true);
        Chat                            GetSingleChatByParticipantId    (int participantId);

        void                            UpdateChatSyncTime              (int chatId, DateTime syncTime);
        void                            UpdateChatJoinTime              (int chatId, DateTime joinTime);
    }

    /// <summary>
    /// Stores the links between chats and contacts, which can be looked up by chat id, by contact
    /// id or by a list of contact ids.
    /// </summary>
    public interface IChatsToContactDao : IBaseDao<ChatsToContactsRelation>
    {
        IEnumerable<ChatsToContactsRelation> GetRelationByChatId                (int chatId);
        ChatsToContactsRelation GetSingleRelationByContactId    (int contactId);
        IEnumerable<ChatsToContactsRelation> GetRelationsByContactId            (int contactId);
        IEnumerable<ChatsToContactsRelation> FindAllChatsByContactIds           (IList<int> ids);

        /// <summary>
        /// Removes the relations of one chat and returns an int.
        /// </summary>
        int RemoveAll                           (int chatId);
    }
}
