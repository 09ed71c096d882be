/*
 * Splits event handling into two interfaces. The internal one has handlers for arriving messages
 * and for changes to a message's status or file state. The public one covers typing notifications,
 * the history period, version updates, sending text and network-status notices.
 */
using Mono.EvmeTia.Core.BL.Models;
using static LordaNix.Dto.TypingMessage;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    public interface IEventCore : IEventPublicCore, ITransportCore, System.IDisposable
    {
        /// <summary>
        /// There are two OnMessage overloads, and only the second one takes the sending Contact.
        /// Both take isNewChat.
        /// </summary>
        void OnMessage                  (Message msg, Chat chat, bool isNewChat);
        void OnMessage                  (Message msg, Contact contact, Chat chat, bool isNewChat);
        void OnMessageStatusChange      (Message message, MessageStatusType messageStatus, Chat chat);
        void OnMessageFileChange        (Message message, FileStatusType fileStatus, Chat chat);
    }

    public interface IEventPublicCore : ITransportCore, System.IDisposable
    {
        void SendTypingNotification     (int chatId, IsTypingType typingType);
        void SetHistoryPeriod           (string historyPeriod);
        void VersionUpdate              (UpdateVersionInfo info);
        /// <summary>
        /// Returns the Message built from the text for the given chat id.
        /// </summary>
        Message SendMessage             (string text, int chatId);
        void NotifyNetworkStatusChange  ();
    }
}
