/*
 * Checks that an accepted subscription between two users makes each show the other with state
 * Both.
 */
using Xunit;

namespace EvmeTia.Tests.Core
{
	[Collection("Core")]
	public class ContactTests
	{
		private readonly CoreStand _stand;

		public ContactTests(CoreStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void AcceptedSubscriptionMakesEachTheOthersContact()
		{
			var ann = _stand.Connect(_stand.SignUp("ann"));
			var bob = _stand.Connect(_stand.SignUp("bob"));

			CoreStand.MakeContacts(ann, bob);

			// Joining both directions in one string makes a failure show both states at once.
			Assert.Equal("Both/Both", CoreStand.State(ann, bob) + "/" + CoreStand.State(bob, ann));
		}
	}
}
