/*
 * Two DataLoader subclasses feed the participant-selection screen. ChatLoader fetches one chat by
 * id as a one-element list. ParticipantsLoader fetches the contacts not in a given chat and can
 * report whether a contact is among its loaded results.
 */
using System.Collections.Generic;
using Android.Content;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;
using System.Linq;

namespace Com.Evmetia.Ims.Screens.Compose
{
    using Chat = Mono.EvmeTia.Core.BL.Models.Chat;

    public class ChatLoader : DataLoader<Chat>
    {
        public const int ID = 1750;
        public const string Tag = "ChatLoader";

        private int _chatId = -1;

        public ChatLoader(Context context, int chatId) : base(context)
        {
            _chatId = chatId;
        }

        protected override IEnumerable<Chat> LoadQueryableInBackground()
        {
            Chat chat = EvmeTiaApplication.App.Core.Chat.FindChatById(_chatId);
            // The list always has exactly one element, which is why callers read the chat with
            // GetEntity(0).
            List<Chat> ret = new List<Chat>(1);
            ret.Add(chat);
            return ret;
        }
    }


    public class ParticipantsLoader : DataLoader<Contact>
    {
        public const int ID = 1774;
        public const string Tag = "ParticipantsLoader";

        /// <summary>
        /// Whether a chat is being created or participants are being added
        /// </summary>
        private int _chatId = -1;

        public ParticipantsLoader(Context context, int chatId) : base(context)
        {
            _chatId = chatId;
        }

        public bool HasContact(Contact contact)
        {
            // Matches on UserId, so a different Contact instance with the same UserId counts as
            // present in the base class's _data.
            return _data.Where(c => c.UserId == contact.UserId).Count() > 0;
        }



        protected override IEnumerable<Contact> LoadQueryableInBackground()
        {
            // The chat id is passed unchanged, including -1 when no chat was supplied.
            return EvmeTiaApplication.App.Core.Chat.GetNotInChatContacts(_chatId);
        }
    }
}
