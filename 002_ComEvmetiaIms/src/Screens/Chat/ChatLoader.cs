/*
 * Loads one chat in the background as a single-item list. It looks the chat up by chat id or, when
 * only a contact id is known, gets or creates that contact's chat.
 */
using System.Collections.Generic;
using Android.Content;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Events;

namespace Com.Evmetia.Ims.Screens.Chat
{
	public class ChatLoader : DataLoader<Mono.EvmeTia.Core.BL.Models.Chat>
	{
		public const string Tag = "ChatLoader";
		public const int ID = 1222;

		private int _chatId;
		private int _contactId;

		public ChatLoader(Context context, int chatOrContactId, bool loadByChatId) :base (context)
		{
			if (loadByChatId)
			{
				_chatId = chatOrContactId;
			}
			else
			{
				_contactId = chatOrContactId;
			}
		}

		protected override IEnumerable<Mono.EvmeTia.Core.BL.Models.Chat> LoadQueryableInBackground()
		{						
			Mono.EvmeTia.Core.BL.Models.Chat chat;
			// _chatId is 0 only when the loader was built from a contact id. Storing chat.ID here
			// makes every later reload look the chat up by id instead of going through the contact
			// again.
			if (_chatId == 0)
			{
				chat = EvmeTiaApplication.App.Core.Chat.GetOrCreateChatByContactId(_contactId);
				_chatId = chat.ID;
			}
			else
			{
				chat = EvmeTiaApplication.App.Core.Chat.FindChatById(_chatId);
			}

			var result = new List<Mono.EvmeTia.Core.BL.Models.Chat>(1);
			
			result.Add(chat);

			return result;
		}		
	}
}
