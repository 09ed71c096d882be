/*
 * Splits chat management into two interfaces. IChatsPublicCore is the one IPublicCore exposes.
 * IChatsCore, exposed by ICore, adds lookup by GUID and by user id, removal by chat or contact,
 * and participant-hash updates. Both inherit ITransportCore and IDisposable, so a chat core
 * receives a CryTransport through RegisterTransport and is released through Dispose.
 */
using System.Collections.Generic;
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core
{
    using BL.Queue;
    using BL.Transport;
    public interface IChatsCore : IChatsPublicCore, ITransportCore, System.IDisposable
    {
        Chat                    FindChatByGuid              (string chatGuid);
        void                    RemoveChatByContact         (int contactId);
        /// <summary>
        /// Takes a long user id, unlike GetOrCreateChatByContactId, which takes an int contact id.
        /// </summary>
        Chat                    GetOrCreateChatByUserId     (long userId);
        /// <summary>
        /// Takes only the chat id, whereas IChatsDao.UpdateChatParticipantHash also takes newHash.
        /// </summary>
        void                    UpdateChatParticipantHash   (int chatId);
        void                    RemoveChat                  (Chat chat);
    }

    public interface IChatsPublicCore : ITransportCore, System.IDisposable
    {
        /// <summary>
        /// Unlike IChatsDao.GetRecentChats, this has no count parameter, and withParticipants
        /// defaults to true.
        /// </summary>
        IEnumerable<Chat>               GetRecentChats                  (HashSet<int> openedChatsIds, bool withParticipants = true);
        IEnumerable<Chat>               GetChatsWithUnreadMessages      (bool withParticipants = true);
        IEnumerable<GenericEntity>      GetSingleChatsUnreadInfo        ();
        /// <summary>
        /// CloseActiveChat, SetActiveChat and IsCurrentChatActive share active-chat state held by
        /// the implementation.
        /// </summary>
        void                            CloseActiveChat                 ();
        void                            SetActiveChat                   (int chatId);
        bool                            IsCurrentChatActive             (int chatId);
        Chat                            FindChatById                    (int chatId);
        Chat                            GetOrCreateChatByContactId      (int contactId);
        Chat                            GetChatByContactIdIfExist       (int contactId);
        /// <summary>
        /// The four CreateGroupChat overloads take participants either as Contact objects or as int
        /// ids, each with or without a name.
        /// </summary>
        Chat                            CreateGroupChat                 (string name, IEnumerable<Contact> participants);
        Chat                            CreateGroupChat                 (IEnumerable<Contact> participants);
        Chat                            CreateGroupChat                 (IEnumerable<int> participantsIds);
        Chat                            CreateGroupChat                 (string name, IEnumerable<int> participantsIds);

        IEnumerable<Contact>            GetChatParticipants             (int chatId);
        IEnumerable<Contact>            GetNotInChatContacts            (int chatId);

        int                             GetUnreadChatsCount             ();
        int                             GetChatUnreadMessagesCount      (int chatId);
        /// <summary>
        /// Participants are added from any IEnumerable of ids, but RemoveParticipantsFromChat needs
        /// an ICollection.
        /// </summary>
        void                            AddParticipantsToChat           (int chatId, IEnumerable<int> contactIds);
        void                            UpdateChat                      (Chat chat);
        void                            RenameGroupChat                 (int chatId, string newGroupChatName);
        void                            RemoveParticipantsFromChat      (int chatId, ICollection<int> contactsIds);
    }
}
