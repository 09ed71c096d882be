/*
 * Declares the chat-list sync contract between devices: SyncChats starts an exchange, and the On
 * handlers take each incoming request, response, chat detail and participant message as a TransMsg
 * carrying a typed payload.
 */
using System;
using System.Collections.Generic;
using LordaNix.Dto.Sync;
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Chat-list sync between devices, run periodically on SyncPeriod.
    /// </summary>
    public interface ISyncChatCore : ITransportCore, IDisposable
    {
        void				SyncChats						();
        void				SyncChats						(Contact contact);
        void				OnSyncChatsRequest				(TransMsg<SyncRequest> transMsg);
        void				OnSyncChatsResponse				(TransMsg<SyncResponse> transMsg);
        /// <summary>
        /// Lists chat guids whose full details are requested.
        /// </summary>
        void				OnFullChatDetail				(TransMsg<List<Guid>> transMsg);
        void				OnChatDetailsArrive				(TransMsg<SyncChatDetailsTO> transMsg);
        /// <summary>
        /// Generic in the payload type, so a TransMsg with any payload can be passed along with the
        /// chat guid.
        /// </summary>
        void				SendSyncChatParticipants		<T>(TransMsg<T> msg, string chatGuid);
        void				GetChatsDetails					<T>(TransMsg<T> msg, List<string> chatsToDownload);
        void				OnSyncParticipants				(TransMsg<SyncParticipant> transMsg);
        /// <summary>
        /// Has a setter, so the interval between syncs can be changed at run time.
        /// </summary>
        TimeSpan			SyncPeriod						{ get; set; }
    }
}
