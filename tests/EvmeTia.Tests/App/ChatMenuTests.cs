using System.Text.RegularExpressions;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>
	/// The context menus of a chat between two new users, each app run by examples/Start (the
	/// Android stand-in host) against the server stand-in: the chats list row menu and the
	/// message menu, reached by a long press.
	/// </summary>
	[Collection("App")]
	public sealed class ChatMenuTests
	{
		private readonly AppStand _stand;

		public ChatMenuTests(AppStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void AChatMarkedReadAndHiddenLeavesTheChatsList()
		{
			using (var writer = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var reader = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				OpenChat(writer, reader);
				writer.Run("type composerField hello");
				writer.Run("tap sendMessage");
				reader.Run("back");
				reader.WaitForScreen("[chats_item_unread] TextView \"1\"");
				reader.Run("press recent_chats_list_view 0");
				reader.Run("menu mark_as_read");
				reader.WaitForScreen("[chats_item_unread] TextView \"0\" (gone)");
				reader.Run("press recent_chats_list_view 0");
				reader.Run("menu hide_chat");
				reader.WaitForScreen("[recent_chats_list_view] ListView rows=0");
			}
		}

		[Fact]
		public void AnEditedAndADeletedMessageChangeOnTheOtherSide()
		{
			using (var writer = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var reader = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				OpenChat(writer, reader);
				writer.Run("type composerField one");
				writer.Run("tap sendMessage");
				writer.Run("type composerField two");
				writer.Run("tap sendMessage");
				reader.Run("back");
				reader.WaitForScreen("[chats_item_message] TextView \"two\"");
				reader.Run("item recent_chats_list_view 0");
				writer.Run("press chat_messages_list 0");
				writer.Run("menu chat_message_edit");
				writer.Run("type composerField one, edited");
				writer.Run("tap sendMessage");
				writer.Run("press chat_messages_list 1");
				writer.Run("menu chat_message_delete");
				reader.WaitForScreen("[view_chat_text_message] TextView \"one, edited\"");
				reader.WaitForScreen("[view_chat_text_message] TextView \"Message deleted\"");
				// Both chats rows then read the message before the deleted one.
				foreach (var app in new[] { writer, reader })
				{
					app.Run("back");
					app.WaitForScreen("[chats_item_message] TextView \"one, edited\"");
				}
			}
		}

		[Fact]
		public void TheChatPressedBeforeTheListReordersIsTheOneHidden()
		{
			using (var first = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var second = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var reader = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				OpenChat(first, reader);
				reader.Run("back");
				OpenChat(second, reader, true);
				reader.Run("back");
				first.Run("type composerField one");
				first.Run("tap sendMessage");
				reader.WaitForScreen("[chats_item_message] TextView \"one\"");
				second.Run("type composerField two");
				second.Run("tap sendMessage");
				reader.WaitForScreen("[chats_item_message] TextView \"two\"");
				// The first writer's chat is the lower row; his new message moves it to the top
				// while its menu is open.
				reader.Run("press recent_chats_list_view 1");
				first.Run("type composerField three");
				first.Run("tap sendMessage");
				reader.WaitForScreen("[chats_item_message] TextView \"three\"");
				reader.Run("menu hide_chat");
				string screen = reader.WaitForScreen("[recent_chats_list_view] ListView rows=1");
				Assert.Contains("[chats_item_message] TextView \"two\"", screen);
			}
		}

		/// <summary>Two new users: the reader finds the writer by id and adds him, the writer accepts
		/// and opens their chat; the reader is left with the sliding menu open. A reader already
		/// signed up (on the chats list) adds a second writer.</summary>
		internal static void OpenChat(AppProcess writer, AppProcess reader, bool readerSignedUp = false)
		{
			foreach (var app in readerSignedUp ? new[] { writer } : new[] { writer, reader })
			{
				AuthorizationTests.SignUp(app);
				app.WaitFor("activity: FirstLaunchActivity");
				app.Run("tap window_first_launch_sms_next");
				app.Run("tap window_first_launch_sms_next");
				app.Run("tap window_first_launch_navigation_next");
				app.WaitFor("activity: ChatsActivity");
			}
			writer.Run("menu home");
			string id = Regex.Match(writer.WaitForScreen("[user_id]"), "\\[user_id\\] TextView \"(\\d+)\"").Groups[1].Value;
			reader.Run("tap recent_chats_actiion_button");
			reader.Run("tap setttings_create_group");
			reader.Run("type search_uid " + id);
			reader.Run("tap search_button");
			reader.WaitForScreen("[participantAdd_idField] TextView \"" + id + "\"");
			reader.Run("item recycler 0");
			writer.WaitForScreen("[btn_accept]");
			writer.Run("tap btn_accept");
			writer.Run("back");
			writer.Run("tap recent_chats_actiion_button");
			writer.WaitForScreen("[participantAdd_nameLabel]");
			writer.Run("item recycler 0");
			writer.WaitFor("activity: ChatActivity");
		}
	}
}
