using System.Collections.Generic;
using System.Linq;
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
			Assert.True(CoreStand.WaitFor(() => bob.Core.Message.GetUnreadMessagesCount() == 1), "bob got nothing");

			var second = _stand.Connect(_stand.SecondDevice(ann));

			Assert.True(CoreStand.WaitFor(() => second.Core.Chat.GetRecentChats(new HashSet<int>())
				.Any(c => second.Core.Message.GetMessages(c.ID).Any(m => m.Msg == "said before" && m.From == 0))),
				"the second device has no history");
		}
	}
}
