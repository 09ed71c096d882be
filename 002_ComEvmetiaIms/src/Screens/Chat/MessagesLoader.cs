/*
 * Loads a page of a chat's messages in the background and lets the chat screen query and edit the
 * loaded set in place: counting unread messages, finding by hash, updating, removing and listing
 * ids. File transfer updates arrive through ProcessFile and are cached by message hash. GetEntity
 * then overlays the cached status and progress onto file messages as rows are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models.Extras;

namespace Com.Evmetia.Ims.Screens.Chat
{
	public class MessagesLoader : DataLoader<Message>
	{
		public const string Tag = "MessagesLoader";
		public const int ID = 1262;
		/// <summary>
		/// File status events keyed by message hash; a newer event for the same hash replaces the
		/// older one.
		/// </summary>
		private readonly Dictionary<int, MessageFileStatusChangedEventArgs> _processedFiles = new Dictionary<int, MessageFileStatusChangedEventArgs>();

		private int _chatId;
		private int _count;
		private int _skip;

		public MessagesLoader(Context context, int chatId, int count) : base(context)
		{
			_chatId = chatId;
			_count = count;
		}

		protected override IEnumerable<Message> LoadQueryableInBackground()
		{
			return EvmeTiaApplication.App.Core.Message.GetExtendedMessages(_chatId, _count, _skip);
		}

		/// <summary>
		/// Counts messages that are not from the owner, not read and not deleted; for example, 3
		/// unread incoming messages plus 1 unread own message gives 3.
		/// </summary>
		public int UnreadMessagesCount
		{
			get { return _data.Count(msg => ((msg.From != SpecialIds.OwnerId) && (!msg.IsRead) && (!msg.IsDeleted))); }
		}

		public bool HasMessage(int messageHash)
		{
			return _data.Any(msg => msg.MsgHashCode == messageHash);
		}

		/// <summary>
		/// Copies the fields into the already loaded instance rather than replacing it. Returns
		/// false when no loaded message has that ID.
		/// </summary>
		public bool UpdateMessage(Message updatedMessage)
		{
			var message = _data.FirstOrDefault(msg => msg.ID == updatedMessage.ID);
			if (message != null)
			{
				message.CopyFrom(updatedMessage);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The Where is lazy and keeps a reference to messagesIds, so the filter is applied again
		/// each time _data is enumerated.
		/// </summary>
		public void RemoveMessages(List<int> messagesIds)
		{
			_data = _data.Where(msg => !messagesIds.Contains(msg.ID));
		}

		public void RemoveMessage(int messageId)
		{
			_data = _data.Where(msg => msg.ID != messageId);
		}
				
		public IEnumerable<int> GetMessagesIds()
		{
			return _data.Select(msg => msg.ID);
		}

		public void ProcessFile(MessageFileStatusChangedEventArgs args)
		{
			_processedFiles[args.MessageHash] = args;
		}

		public override Message GetEntity(int position)
		{
			var message = base.GetEntity(position);

			if (message.IsFileMessage)
			{
				// Cached progress is applied only while the message's own status is Failed,
				// Finnished or InProgress. Any other status drops the cached entry, and Remove
				// does nothing when there is none.
				if (_processedFiles.ContainsKey(message.MsgHashCode) && (LordaNix.Cry.Events.FileStatusType.Failed == message.FileStatus ||
																		 LordaNix.Cry.Events.FileStatusType.Finnished == message.FileStatus ||
																		 LordaNix.Cry.Events.FileStatusType.InProgress == message.FileStatus))
				{
					var args = _processedFiles[message.MsgHashCode];
					message.FileStatus = args.Status;
					// The cast requires a file message to be a MessageExtaItem.
					var file = ((MessageExtaItem)message).File;
					file.Progress = args.Progress;
					file.DownloadStatus = args.Status;
				}
				else
				{
					_processedFiles.Remove(message.MsgHashCode);
				}
			}
			
			return message;
		}
	}
}
