/*
 * Checks that a second device of a user, added after messages were sent, gets that history and
 * later changes. Each test first waits until the friend has the message. It then adds a second
 * device for the sender through the stand and polls that device's recent chats. The deletion test
 * calls SyncChatMessages directly rather than waiting for a timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Models;
using Xunit;

namespace EvmeTia.Tests.Core
{
	[Collection("Core")]
	public class SyncTests
	{
		private readonly CoreStand _stand;

		public SyncTests(CoreStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void HistoryReachesOwnSecondDevice()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;
			var chat = ann.Core.Chat.GetOrCreateChatByContactId(ann.Core.Contact.GetContactByUserId(bob.UserId).ID);
			ann.Core.Event.SendMessage("said before", chat.ID);
			// Waiting for bob's unread count ensures the message was delivered before the second
			// device exists.
			Assert.True(CoreStand.WaitFor(() => bob.Core.Message.GetUnreadMessagesCount() == 1), "bob got nothing");

			var second = _stand.Connect(_stand.SecondDevice(ann));

			// The sender's own messages must come back with From set to OwnerId on the second
			// device too.
			Assert.True(CoreStand.WaitFor(() => second.Core.Chat.GetRecentChats(new HashSet<int>())
				.Any(c => second.Core.Message.GetMessages(c.ID).Any(m => m.Msg == "said before" && m.From == SpecialIds.OwnerId))),
				"the second device has no history");
		}

		[Fact]
		public void DeletionAfterEditReachesOwnSecondDevice()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;
			var chat = ann.Core.Chat.GetOrCreateChatByContactId(ann.Core.Contact.GetContactByUserId(bob.UserId).ID);
			var sent = ann.Core.Event.SendMessage("said then taken back", chat.ID);
			Assert.True(CoreStand.WaitFor(() => bob.Core.Message.GetUnreadMessagesCount() == 1), "bob got nothing");
			var second = _stand.Connect(_stand.SecondDevice(ann));
			Assert.True(CoreStand.WaitFor(() => second.Core.Chat.GetRecentChats(new HashSet<int>())
				.Any(c => second.Core.Message.GetMessages(c.ID).Any(m => m.Msg == "said then taken back"))), "the second device has no history");
			// Single: the second device has only this one chat.
			var copy = second.Core.Chat.GetRecentChats(new HashSet<int>()).Single();

			ann.Core.Message.EditMessage(sent.ID, "edited");
			// The edit and the removal follow each other at once; the test expects the deletion to
			// be the final state.
			ann.Core.Message.RemoveMessages(chat.ID, new List<int> { sent.ID });
			var bobChat = bob.Core.Chat.GetOrCreateChatByContactId(bob.Core.Contact.GetContactByUserId(ann.UserId).ID);
			// Bob's chat holds only this message, so Single finds it.
			Assert.True(CoreStand.WaitFor(() => bob.Core.Message.GetMessages(bobChat.ID).Single().MessageStatus == MessageStatusType.Deleted), "bob's copy not deleted");

			// The second device syncs its history again, as its sync timer does.
			second.Core.SyncMessageCore.SyncChatMessages(copy);

			Func<MessageStatusType> status = () => second.Core.Message.GetMessages(copy.ID).Single().MessageStatus;
			Assert.True(CoreStand.WaitFor(() => status() == MessageStatusType.Deleted), "the second device still has: " + status());
			// A deleted message keeps its row with status Deleted, but its text is null.
			Assert.Null(second.Core.Message.GetMessages(copy.ID).Single().Msg);
		}
	}
}
