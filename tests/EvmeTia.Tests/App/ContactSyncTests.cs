using System;
using System.IO;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>
	/// The sync account and the phone's address book, each app run by examples/Start (the Android
	/// stand-in host) against the server stand-in: the account of signing up, the roster's raw
	/// contacts and the contacts app's actions on them, and the phone-book upload.
	/// </summary>
	[Collection("App")]
	public sealed class ContactSyncTests
	{
		private readonly AppStand _stand;

		public ContactSyncTests(AppStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void SignUpAddsTheAccountOfTheDeclaredAuthenticator()
		{
			string data = _stand.NewDataFolder();
			using (var app = new AppProcess(data, _stand.AppFolder))
			{
				AuthorizationTests.SignUp(app);
				app.WaitFor("activity: FirstLaunchActivity");
				Assert.Contains("type=\"com.evmetia.ims.account\"", File.ReadAllText(Path.Combine(data, "accounts.xml")));
			}
		}

		/// <summary>An accepted contact is one raw contact carrying its user id; a new name and a new
		/// photo of the contact reach it.</summary>
		[Fact]
		public void AnAcceptedContactIsARawContactWithItsNameAndPhoto()
		{
			string picture = Path.Combine(Path.GetTempPath(), "picture" + Guid.NewGuid().ToString("N") + ".png");
			using (var bitmap = new SKBitmap(100, 100))
				File.WriteAllBytes(picture, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
			using (var writer = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var reader = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				ChatMenuTests.OpenChat(writer, reader);
				writer.Run("wait 2000");
				string book = writer.WaitForScreen("vnd.cryidsyncadapter.profile", "contact");
				Assert.Single(Regex.Matches(book, "vnd.android.cursor.item/name "));
				Assert.Matches("vnd.cryidsyncadapter.message \\d+", book);
				string name = Regex.Match(book, "vnd.android.cursor.item/name (\\w+)").Groups[1].Value;

				reader.Run("back");
				reader.WaitForScreen("[sliding_menu_list]");
				reader.Run("item sliding_menu_list 0");
				reader.WaitFor("activity: ProfileActivity");
				reader.Run("menu profile_view_menu_setting");
				reader.Run("tap adb_setting_value");
				reader.WaitForScreen("[btn_ok]");
				reader.Run("type " + name + " Renamed");
				reader.Run("tap btn_ok");
				reader.Run("menu profile_settings_menu_done");
				writer.WaitForScreen("vnd.android.cursor.item/name Renamed", "contact");

				reader.Run("tap profile_view_contact_photo");
				reader.WaitForScreen("Choose a photo");
				reader.Run("dialog item 1");
				reader.WaitFor("GET_CONTENT");
				reader.Run("pick " + picture);
				writer.WaitForScreen("vnd.android.cursor.item/photo", "contact");
			}
		}

		/// <summary>The contacts app's "Send message" and "View profile" on a contact's raw contact open
		/// the chat and the profile.</summary>
		[Fact]
		public void TheContactsAppsActionsOpenTheChatAndTheProfile()
		{
			using (var writer = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var reader = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				ChatMenuTests.OpenChat(writer, reader);
				string book = reader.WaitForScreen("vnd.cryidsyncadapter.profile", "contact");
				foreach (var (kind, activity) in new[] { ("message", "activity: ChatActivity"), ("profile", "activity: ProfileActivity") })
				{
					string type = "vnd.android.cursor.item/vnd.cryidsyncadapter." + kind;
					string id = Regex.Match(book, "contact data (\\d+): raw contact \\d+ " + type).Groups[1].Value;
					reader.Run("start -a android.intent.action.VIEW -d content://com.android.contacts/data/" + id + " -t " + type);
					reader.WaitFor(activity);
				}
			}
		}

		/// <summary>Switching contact sync on once signed in and connected sends the phone book.</summary>
		[Fact]
		public void SwitchingContactSyncOnSendsThePhoneBook()
		{
			using (var app = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				AuthorizationTests.SignUp(app);
				app.WaitFor("newNodeStatus= Connected");
				app.Run("contact Carol Smith +15551234567");
				app.Run("tap window_first_launch_sms_next");
				app.WaitForScreen("Sync my contacts");
				app.Run("tap window_first_launch_check_contacts");
				_stand.WaitForServer("phone book: 1 numbers");
			}
		}
	}
}
