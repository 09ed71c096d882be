using System.Text.RegularExpressions;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>
	/// Contacts, chats and settings as two people use them: each user's app started by
	/// examples/Start and driven through its console, against the server stand-in.
	/// </summary>
	[Collection("App")]
	public sealed class ContactsAndSettingsTests
	{
		private readonly AppStand _stand;

		public ContactsAndSettingsTests(AppStand stand)
		{
			_stand = stand;
		}

		/// <summary>Alice finds Bob by his id (an empty search finds nothing), Bob accepts on her
		/// profile, opens her settings pane there and writes; Alice's message sound, shown on in
		/// Settings → Notifications, is switched off with one tap and stays off; Bob's chat is listed
		/// when he signs in on a new device.</summary>
		[Fact]
		public void AContactFoundAcceptedOnTheProfileAndTheirChat()
		{
			string alice, bob, pin;
			using (var a = AuthorizationTests.SignedIn(_stand, out alice, out pin))
			using (var b = AuthorizationTests.SignedIn(_stand, out bob, out pin))
			{
				b.Run("menu home");
				b.WaitForScreen("[user_id]");
				a.Run("tap recent_chats_actiion_button");
				a.Run("tap \"Find a contact\"");
				a.Run("tap search_button");
				a.WaitFor("toast: Nothing found.");
				a.Run("type search_uid " + b.Read("user_id"));
				a.Run("tap search_button");
				a.WaitForScreen("[participantAdd_nameLabel] TextView \"" + bob + "\"");
				a.Run("item recycler 0");

				b.WaitForScreen("[open_profile_btn]");
				b.Run("tap open_profile_btn");
				b.WaitForScreen("[profile_action_accept] Button \"Accept\" (tap)");
				b.Run("tap profile_action_accept");
				b.WaitForScreen("[profile_action_message] Button \"Message\" (tap)");
				b.Run("menu profile_view_menu_contact_settings");
				b.WaitForScreen("== ProfileActivity \"Contact\" ==");
				b.Run("menu profile_settings_menu_done");
				b.Run("tap profile_action_message");
				b.WaitFor("activity: ChatActivity");
				b.Run("type composerField first hello");
				b.Run("tap sendMessage");
				a.WaitFor("E/SOUND");
				a.WaitFor("first hello]");

				a.Run("menu home");
				a.Run("tap nav_settings_holder");
				a.Run("item recycler_view 0");
				a.WaitForScreen("[checkbox] SwitchCompat \"\" [x]");
				a.Run("item recycler_view 0");
				a.WaitForScreen("[checkbox] SwitchCompat \"\" [ ]");
				b.Run("type composerField second hello");
				b.Run("tap sendMessage");
				a.WaitFor("[second hello; first hello]");
				Assert.Single(Regex.Matches(a.Output, "E/SOUND: Stream.Alarm"));

				using (var newDevice = AuthorizationTests.SignedInOnANewDevice(_stand, bob, pin))
					newDevice.WaitForScreen("[chats_item_name] TextView \"" + alice + "\"");
			}
		}

		/// <summary>Show PIN checks the password against the account of the login signed in with,
		/// here the user name on a new device.</summary>
		[Fact]
		public void ShowPinAfterASignInByUserNameClosesThePasswordDialog()
		{
			string pin;
			string name = AuthorizationTests.SignedUp(_stand, _stand.NewDataFolder(), out pin);
			using (var app = AuthorizationTests.SignedInOnANewDevice(_stand, name, pin))
			{
				app.Run("menu home");
				app.Run("tap nav_settings_holder");
				app.Run("item recycler_view 3");
				app.Run("item recycler_view 8");
				app.WaitFor("dialog: AlertDialog");
				app.Run("type Password " + AuthorizationTests.Password);
				app.Run("tap btn_ok");
				app.WaitFor("dialog closed: AlertDialog");
				app.WaitFor("toast: Your PIN " + pin);
			}
		}
	}
}
