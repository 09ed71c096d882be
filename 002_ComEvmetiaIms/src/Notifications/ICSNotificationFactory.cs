/*
 * Builds the Android notifications for new chat messages, contact join requests and a contact
 * appearing, using helpers inherited from NotificationFactory. Each public method gathers a text,
 * a title, an icon bitmap and an optional content intent, and hands them to
 * PrepareNormalNotification, which returns the builder. Text message notifications also go through
 * PrepareTicker to build a sender-and-chat line. JellyBeanNotificationFactory overrides two of
 * these methods and reaches the contact-appears one through base.
 */
using System;
using System.Collections.Generic;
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
using Process = Android.OS.Process;
using String = System.String;
using Android.App;

namespace Com.Evmetia.Ims.Notifications
{
    class ICSNotificationFactory : NotificationFactory
    {
        public ICSNotificationFactory(Context context) : base(context) { }

        /// <summary>
        /// A one-to-one chat takes its avatar, title and sender from contacts[0], so the list must
        /// not be empty. A group uses the chat name as title, and the sender is the contact whose
        /// ID matches chat.LastMessageSenderId, or empty when none matches. One unread message
        /// shows its own text, and more show a generic new-messages string.
        /// </summary>
        public override NotificationCompat.Builder CreateTextMessageNotification(Chat chat, Message message, List<Contact> contacts, int numberOfUnreadMessages, long time)
        {
            var isGroup = chat.Type == ChatType.GroupChat;

            var tickerText = numberOfUnreadMessages == 1 ? message.Msg : _context.GetString(Resource.String.chats_new_messages);
            tickerText = FormatMessageWithSenderIfNeaded(tickerText, numberOfUnreadMessages, chat, contacts);

            var largeIcon = isGroup ? _defaultBitmapGroup : EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contacts[0].UserId, contacts[0].IconNameID).DownloadFromRemote(false).Build());

            string title = "";
            string sender = "";
            if (isGroup)
            {
                var contact = contacts.Find(item => item.ID == chat.LastMessageSenderId);
                title = chat.Name;
                if (contact != null)
                {
                    sender = contact.Name;
                }
            }
            else
            {
                title = sender = contacts[0].Name;
            }

            var ticker = PrepareTicker(sender, chat);

            return PrepareNormalNotification(tickerText, title, Resource.Drawable.red_button_icon, ticker, "" + numberOfUnreadMessages, time, largeIcon, CreateChatContentIntent(chat.ID));
        }

        /// <summary>
        /// A group line is the sender followed by chats_notifications_to filled with the chat name,
        /// and a one-to-one line is just the sender. That line and chat.LastMessageText then fill
        /// chats_new_message_text. An unmatched group sender is empty, so the line starts with the
        /// to-part.
        /// </summary>
        private string PrepareTicker(string sender, Chat chat)
        {
            string ticker = "";
            if (chat.Type == ChatType.GroupChat)
            {
                ticker = sender + String.Format(_context.GetString(Resource.String.chats_notifications_to), chat.Name);
            }
            else
            {
                ticker = sender;
            }
            return String.Format(_context.GetString(Resource.String.chats_new_message_text), ticker, chat.LastMessageText);
        }

        public override NotificationCompat.Builder CreateContactJoinRequestNotification(Contact contact)
        {
            var intent = new Intent(_context, typeof(Screens.Chats.ChatsActivity));
            intent.PutExtra("contact_request_extra", true);

            // Using contact.ID as the request code keeps one pending intent per contact, and
            // UpdateCurrent refreshes that contact's existing one instead of adding another.
            var contentIntent = PendingIntent.GetActivity(_context,
                contact.ID, intent, PendingIntentFlags.UpdateCurrent);

            string title = contact.Name;
            string text = string.Format(_context.Resources.GetString(Resource.String.notofication_contact_inited_you_as_contact), contact.Name);

            Bitmap largeIcon = EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contact.UserId, contact.IconNameID).DownloadFromRemote(false).Build());

            return PrepareNormalNotification(text, title, Resource.Drawable.red_button_request_icon, text, "",
                TimeUtils.DateTimeToMilliseconds(System.DateTime.UtcNow), largeIcon, contentIntent).SetAutoCancel(true);
        }

        public override NotificationCompat.Builder CreateContactAppearsNotification(Contact contact)
        {
            string title = contact.Name;
            string text = _context.GetString(Resource.String.notification_contact_appears_text);
            Bitmap largeIcon = EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(contact.UserId, contact.IconNameID).DownloadFromRemote(false).Build());
            // The cast gives the null intent a type so the PendingIntent overload is chosen, and
            // tapping the notification launches nothing.
            return PrepareNormalNotification(text, title, Resource.Drawable.red_button_contact_icon, title + " " + text, "",
                TimeUtils.DateTimeToMilliseconds(System.DateTime.UtcNow), (PendingIntent) null).SetAutoCancel(true);
        }
    }
}
