/*
 * Creates a group chat on one Core and follows it on the members' Cores. The creator sends each
 * message. Receive polls a member's recent chats for the copy with the same ChatGuid that holds
 * the text. Members reads that member's sorted participant user ids. Adding and removing a
 * participant are checked from the receivers' side. The test ends with a forced chat sync on the
 * removed member.
 */
using System.Collections.Generic;
using System.Linq;
using LordaNix.Cry;
using Mono.EvmeTia.Core.BL.Models;
using Xunit;

namespace EvmeTia.Tests.Core
{
	[Collection("Core")]
	public class GroupChatTests
	{
		private readonly CoreStand _stand;

		public GroupChatTests(CoreStand stand)
		{
			_stand = stand;
		}

		/// <summary>The receiver's copy of the group, once it has it with the message text in it.</summary>
		private static Chat Receive(Device to, Chat group, string text)
		{
			// The group is matched by ChatGuid because each Core stores it under its own local ID.
			// The asserts after WaitFor report which member missed it.
			Chat chat = null;
			CoreStand.WaitFor(() =>
			{
				chat = to.Core.Chat.GetRecentChats(new HashSet<int>()).FirstOrDefault(c => c.ChatGuid == group.ChatGuid);
				return chat != null && to.Core.Message.GetMessages(chat.ID).Any(m => m.Msg == text);
			});
			Assert.True(chat != null, to.Login + " has no group chat");
			Assert.Contains(to.Core.Message.GetMessages(chat.ID), m => m.Msg == text);
			return chat;
		}

		private static long[] Members(Device device, Chat chat)
		{
			// Sorting lets the arrays be compared regardless of the order the Core returns
			// participants in.
			return device.Core.Chat.GetChatParticipants(chat.ID).Select(c => c.UserId).OrderBy(id => id).ToArray();
		}

		[Fact]
		public void GroupChatWithParticipantsAddedAndRemoved()
		{
			var friends = _stand.Friends();
			var ann = friends.Item1;
			var bob = friends.Item2;
			var cid = _stand.Connect(_stand.SignUp("cid"));
			CoreStand.MakeContacts(ann, cid);
			// Group calls take the creator's local contact IDs, not user IDs.
			var bobId = ann.Core.Contact.GetContactByUserId(bob.UserId).ID;
			var cidId = ann.Core.Contact.GetContactByUserId(cid.UserId).ID;

			var group = ann.Core.Chat.CreateGroupChat("team", new[] { bobId });
			ann.Core.Event.SendMessage("hello team", group.ID);
			var bobChat = Receive(bob, group, "hello team");
			// A member's participant list leaves out the member itself, so bob sees only ann.
			Assert.Equal(new[] { ann.UserId }, Members(bob, bobChat));

			ann.Core.Chat.AddParticipantsToChat(group.ID, new[] { cidId });
			ann.Core.Event.SendMessage("welcome cid", group.ID);
			Receive(bob, group, "welcome cid");
			var cidChat = Receive(cid, group, "welcome cid");
			Assert.Equal(new[] { ann.UserId, bob.UserId }, Members(cid, cidChat));

			ann.Core.Chat.RemoveParticipantsFromChat(group.ID, new[] { cidId });
			// After removal the creator's own list holds only bob.
			Assert.Equal(new[] { bob.UserId }, Members(ann, group));
			ann.Core.Event.SendMessage("cid left", group.ID);
			Receive(bob, group, "cid left");
			// Checked at once, so this only shows cid lacked the message at that moment; the sync
			// below checks over time.
			Assert.DoesNotContain(cid.Core.Message.GetMessages(cidChat.ID), m => m.Msg == "cid left");

			// The next chat sync tells the removed member, whose message sync then stops at the removal.
			cid.Core.SyncChatCore.SyncChats(cid.Core.Contact.GetContactByUserId(ann.UserId));
			Assert.True(CoreStand.WaitFor(() => cid.Core.ChatCore.FindChatByGuid(group.ChatGuid).MyAction == ChatParticipantActionType.Removed),
				"the removed member was not told");
			// This WaitFor is expected to time out. False means the message did not arrive within
			// 5000 of polling.
			Assert.False(CoreStand.WaitFor(() => cid.Core.Message.GetMessages(cidChat.ID).Any(m => m.Msg == "cid left"), 5000),
				"the removed member got a message written after the removal");
		}
	}
}
