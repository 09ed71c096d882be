/*
 * Exercises one-to-one chats between the stand's two friends. Send subscribes to the receiver's
 * MessageAriveEvent, sends through the sender's event core and waits for the matching arrival. It
 * unsubscribes in finally so no stale handler outlives the call. The returned tuple pairs the
 * sender's stored message with the receiver's event, whose chat and message IDs are the receiver's
 * own. The tests then poll status, edits and downloads on each side.
 */
using System;
using System.IO;
using System.Linq;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Xunit;
using File = System.IO.File;

namespace EvmeTia.Tests.Core
{
	/// <summary>One-to-one chats between two contacts, each on its own Core.</summary>
	[Collection("Core")]
	public class MessageTests
	{
		private readonly CoreStand _stand;

		public MessageTests(CoreStand stand)
		{
			_stand = stand;
		}

		/// <summary>Sends text from one to the other and waits for its arrival; returns both copies.</summary>
		private static Tuple<Message, MessageArivedEventArgs> Send(Device from, Device to, string text)
		{
			MessageArivedEventArgs arrived = null;
			Action<MessageArivedEventArgs> onArrive = e =>
			{
				// Skips the receiver's own messages (From is OwnerId) and other texts, so only the
				// incoming copy is captured.
				if (e.Message != null && e.Message.Msg == text && e.Message.From != SpecialIds.OwnerId)
					arrived = e;
			};
			// Subscribing before sending means a fast arrival cannot be missed.
			to.Core.Subscribe<MessageAriveEvent, MessageArivedEventArgs>(onArrive);
			try
			{
				var chat = from.Core.Chat.GetOrCreateChatByContactId(from.Core.Contact.GetContactByUserId(to.UserId).ID);
				var sent = from.Core.Event.SendMessage(text, chat.ID);
				Assert.True(CoreStand.WaitFor(() => arrived != null), "the message did not arrive");
				return Tuple.Create(sent, arrived);
			}
			finally
			{
				to.Core.UnSubscribe<MessageAriveEvent, MessageArivedEventArgs>(onArrive);
			}
		}

		[Fact]
		public void MessageIsStoredForBothAndArrivesUnread()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;

			var result = Send(ann, bob, "hello bob");
			var sent = result.Item1;
			var arrived = result.Item2;

			// On the receiver, From holds its local contact ID for the sender; on the sender it is
			// OwnerId.
			Assert.Equal(bob.Core.Contact.GetContactByUserId(ann.UserId).ID, arrived.Message.From);
			Assert.Contains(ann.Core.Message.GetMessages(sent.ChatId), m => m.Msg == "hello bob" && m.From == SpecialIds.OwnerId);
			Assert.Contains(bob.Core.Message.GetMessages(arrived.Chat.ID), m => m.Msg == "hello bob");
			// One unread for the receiver and none for the sender: a sent message never counts as
			// unread for its author.
			Assert.Equal(1, bob.Core.Chat.GetChatUnreadMessagesCount(arrived.Chat.ID));
			Assert.Equal(0, ann.Core.Chat.GetChatUnreadMessagesCount(sent.ChatId));
		}

		[Fact]
		public void DeliveredThenReadStatusReachesSender()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;

			var result = Send(ann, bob, "read me");
			// The status is re-read on every call, so WaitFor sees each change.
			Func<MessageStatusType> status = () => ann.Core.Message.GetMessages(result.Item1.ChatId).Single(m => m.ID == result.Item1.ID).MessageStatus;
			Assert.True(CoreStand.WaitFor(() => status() == MessageStatusType.Delivered), "not delivered: " + status());

			bob.Core.Message.MarkAllChatMessagesAsRead(result.Item2.Chat.ID);

			// The core marks a message read by its receiver as Received, on both sides.
			Assert.True(CoreStand.WaitFor(() => status() == MessageStatusType.Received), "not read: " + status());
			Assert.Equal(0, bob.Core.Chat.GetChatUnreadMessagesCount(result.Item2.Chat.ID));
		}

		[Fact]
		public void EditedMessageChangesForReceiver()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;
			var result = Send(ann, bob, "first text");

			ann.Core.Message.EditMessage(result.Item1.ID, "second text");

			// The message is looked up by the receiver's own ID, taken from the arrival event.
			Func<string> text = () => bob.Core.Message.GetMessages(result.Item2.Chat.ID).Single(m => m.ID == result.Item2.Message.ID).Msg;
			Assert.True(CoreStand.WaitFor(() => text() == "second text"), "receiver still has: " + text());
			Assert.Equal("second text", ann.Core.Message.GetMessages(result.Item1.ChatId).Single(m => m.ID == result.Item1.ID).Msg);
		}

		[Fact]
		public void FileIsSentAndDownloaded()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;
			// 100000 bytes from a fixed seed of 7, so the content is the same on every run.
			var content = new byte[100000];
			new Random(7).NextBytes(content);
			var source = Path.Combine(ann.Dir, "photo.bin");
			File.WriteAllBytes(source, content);

			MessageArivedEventArgs arrived = null;
			Action<MessageArivedEventArgs> onArrive = e =>
			{
				// The file message is recognised by its type, since it has no known text.
				if (e.Message != null && e.Message.From != SpecialIds.OwnerId && e.Message.Type == MessageTypeConst.MESSAGE_TYPE_FILE)
					arrived = e;
			};
			bob.Core.Subscribe<MessageAriveEvent, MessageArivedEventArgs>(onArrive);
			try
			{
				var chat = ann.Core.Chat.GetOrCreateChatByContactId(ann.Core.Contact.GetContactByUserId(bob.UserId).ID);
				ann.Core.File.SendFile(source, chat.ID);
				Assert.True(CoreStand.WaitFor(() => arrived != null), "no file message arrived");
			}
			finally
			{
				bob.Core.UnSubscribe<MessageAriveEvent, MessageArivedEventArgs>(onArrive);
			}

			var target = Path.Combine(bob.Dir, "downloaded.bin");
			// The download is started by message ID, while its status is read below by
			// MessageInfId.
			bob.Core.File.DownloadFile(arrived.Message.ID, target);

			Func<FileStatusType> status = () => bob.Core.File.GetFile(arrived.Message.MessageInfId).DownloadStatus;
			// Finish alone is not enough: Read returns null while the file is still open, so both
			// conditions are polled.
			Assert.True(CoreStand.WaitFor(() => status() == FileStatusType.Finish && Read(target) != null), "download status " + status());
			Assert.Equal(content, Read(target));
		}

		/// <summary>The file's bytes; null while the download still holds it open.</summary>
		private static byte[] Read(string path)
		{
			try
			{
				return File.ReadAllBytes(path);
			}
			catch (IOException)
			{
				return null;
			}
		}
	}
}
