/*
 * Defines the message synchronisation protocol. Send methods take an existing TransMsg<T>, which
 * is generic over its payload, plus a chat GUID and ChatType. On methods take the matching
 * incoming TransMsg payloads: GetFullDetailedPeriod, GetFullMessagesRequest, DetailedPeriod,
 * FullDetailedPeriod and SyncAllMessages. Sync can run for every chat from a time, or for one chat
 * by GUID, by Chat, or by Chat with a time window and a user id.
 */
using System;
using System.Collections.Generic;
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Models;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    public interface ISyncMessageCore : ITransportCore, IDisposable
    {
        void			StartSyncMessages			(IList<string> ok);
        void			SyncMessages				(DateTime time);
        void			SyncChatMessages			(string chatGuid);
        void			SyncChatMessages			(Chat chat);
        void			SyncChatMessages			(Chat chat, DateTime start, DateTime end, long userId);
        void			OnSyncMessages				(TransMsg<SyncAllMessages> transMsg);

        /// <summary>
        /// periods is a set of DateTime values sent alongside the start and end of the range.
        /// </summary>
        void			SendRequestFullPeriod		<T>(TransMsg<T> msg, string chatGuid, ChatType type, DateTime start, DateTime end, IEnumerable<DateTime> periods);
        void			OnRequestFullPeriod			(TransMsg<GetFullDetailedPeriod> transMsg);
        /// <summary>
        /// fullPeriod is the only bool flag among the Send methods.
        /// </summary>
        void			SendDetailedPeriod			<T>(TransMsg<T> msg, string chatGuid, ChatType type, DateTime start, DateTime end, IEnumerable<Message> messages, bool fullPeriod);
        /// <summary>
        /// Message hashes are ints, the same type that FindMessageByHashCode takes.
        /// </summary>
        void			SendGetFullMessagesRequest	<T>(TransMsg<T> transMsg, string chatGuid, ChatType type, IList<int> messageHashes);
        void			OnRequestFullMessages		(TransMsg<GetFullMessagesRequest> transMsg);
        void			SendFullDetailedPeriod		<T>(TransMsg<T> msg, string chatGuid, ChatType type, IEnumerable<Message> messages);
        void			OnDetailedPeriod			(TransMsg<DetailedPeriod> transMsg);
        void			OnFullDetailedPeriod		(TransMsg<FullDetailedPeriod> transMsg);
    }
}
