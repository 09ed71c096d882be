/*
 * Extends the ICS factory so that a new-message notification lists recent incoming messages in
 * inbox style, and the contact-appears notification gains a start-chat action. Message
 * notifications fetch at most MaxInboxLines messages for the chat, drop those sent by the owner,
 * and turn the rest into lines for PrepareInboxNotification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Support.V4.App;
using Com.Evmetia.Ims.Screens.Util;
using Java.Lang;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Models;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using String = System.String;

namespace Com.Evmetia.Ims.Notifications
{
    class JellyBeanNotificationFactory : ICSNotificationFactory
    {
        private const int MaxInboxLines = 10;

        public JellyBeanNotificationFactory(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Returns null when there are no contacts or when no incoming messages remain after
        /// filtering, so callers must handle a missing builder.
        /// </summary>
        public override NotificationCompat.Builder CreateTextMessageNotification(Chat chat, Message message, List<Contact> contacts, int numberOfUnreadMessages, long time)
        {
            if (contacts.Count == 0)
            {
                return null;
            }

            bool isGroup = chat.Type == ChatType.GroupChat;

            Bitmap largeIcon = isGroup ? _defaultBitmapGroup : EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contacts[0].UserId, contacts[0].IconNameID).DownloadFromRemote(false).Build());

            string tickerText = numberOfUnreadMessages == 1 ? message.Msg : _context.GetString(Resource.String.chats_new_messages);

            // The fetch count is capped at MaxInboxLines, so 15 unread fetches 10 and 3 unread
            // fetches 3. The Where is deferred, so every later Count() and ElementAt filters the
            // fetched list again.
            var messages = EvmeTiaApplication.App.Core.Message.GetMessages(chat.ID, numberOfUnreadMessages > MaxInboxLines ? MaxInboxLines : numberOfUnreadMessages).Where(msg => msg.From != SpecialIds.OwnerId);
            if (messages.Count() == 0)
            {
                return null;
            }

            var messageStrings = new string[messages.Count()];

            if (messages.Count() != 0)
            {
                // Fills the array in reverse: with filtered messages m0, m1 and m2, slot 0 gets m2
                // and slot 2 gets m0. Group lines carry the sender's name, or chats_some_contact
                // when the sender isn't in contacts.
                for (var i = messages.Count() - 1; i >= 0; i--)
                {
                    var sender = "";
                    if (isGroup)
                    {
                        var contact = contacts.Find(item => item.ID == messages.ElementAt(i).From);
                        sender = contact != null ? contact.Name : _context.GetString(Resource.String.chats_some_contact);

                        messageStrings[messages.Count() - 1 - i] = String.Format(_context.GetString(Resource.String.chats_new_message_text), sender, messages.ElementAt(i).Msg);
                    }
                    else
                    {
                        messageStrings[messages.Count() - 1 - i] = messages.ElementAt(i).Msg;
                    }
                }

            }

            // The summary is messageStrings[0]; in a group it already has its sender, and in a
            // one-to-one chat it is formatted with contacts[0].Name.
            return PrepareInboxNotification(tickerText, isGroup ? chat.Name : contacts[0].Name, Resource.Drawable.red_button_icon, isGroup ? messageStrings[0] : String.Format(_context.GetString(Resource.String.chats_new_message_text), contacts[0].Name, messageStrings[0]), "" + numberOfUnreadMessages, _context.GetString(Resource.String.all_open_app), time, largeIcon, messageStrings, CreateChatContentIntent(chat.ID));
        }

        public override NotificationCompat.Builder CreateContactAppearsNotification(Contact contact)
        {
            // Adds a start-chat action built from contact.ID to the base notification.
            return base.CreateContactAppearsNotification(contact).AddAction(Resource.Drawable.red_button_icon, _context.GetString(Resource.String.notification_start_chat_action),
                CreateChatContentIntent(contact.ID, false)).SetAutoCancel(true);
        }
    }
}
