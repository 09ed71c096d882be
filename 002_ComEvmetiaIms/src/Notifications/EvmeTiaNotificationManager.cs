/*
 * Turns core events into Android status-bar notifications and keeps them in step with the user's
 * notification preferences. The private constructor registers itself as the shared instance and
 * picks a notification factory by platform version. It then subscribes handlers for new messages,
 * contact subscribe requests, file status changes and contact status changes. Each handler does
 * its work on a pooled transport handler, builds a notification through the factory and posts it
 * with a tag and an integer ID. A later post with the same pair replaces it, and a cancel with
 * that pair removes it. Preference flags are loaded once the account settings report ready, then
 * updated from preference-change callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using JavaSystem = Java.Lang.Runnable;
using SystemHandler = Android.OS.Handler;
using Message = Mono.EvmeTia.Core.BL.Models.Message;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screens.Chats;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Android.Text.Format;

namespace Com.Evmetia.Ims.Notifications
{

public class EvmeTiaNotificationManager
{
	/// <summary>
	/// Java runnable wrapping one action. A single instance is kept and its Args are swapped before
	/// each post, so RemoveCallbacks can find the pending one.
	/// </summary>
	class NotificationWithSoundRunnable : Java.Lang.Object, Java.Lang.IRunnable
	{
		Action<MessageArivedEventArgs> _action;
		
		public MessageArivedEventArgs Args { get; set; }
		
		
		public NotificationWithSoundRunnable(Action<MessageArivedEventArgs> action)
		{
			_action = action;
		}
		
		public void Run()
		{
			_action(Args);
		}
	}

	/// <summary>
	/// Tag for contact join requests. RemoveContactJoinNotification cancels with the same string,
	/// so the two must stay equal.
	/// </summary>
	private const string ContactTag = "contact_tag";

	private const string MessageTag = "message_tag";

	private const string FileTag = "file_tag";

	/// <summary>
	/// Tag for chat message notifications. CancelChatMessageNotification cancels with the same
	/// string, so the two must stay equal.
	/// </summary>
	private const string ChatTag = "chat_tag";

	/// <summary>
	/// Time in milliseconds a contact-appear notification stays up; it matches the 3000 ms delay in
	/// OnContactStatusChange.
	/// </summary>
	private const int ContactApearNotificationShowingTime = 3000;

	private const int FileNotificationShowingTime = 5000;

	private readonly Context _context;

	private static EvmeTiaNotificationManager _instance;

	private readonly string _keyNotifyContactAppear;

	/// <summary>
	/// Defaults to false, so contact-appear notifications stay off until OnUserPrefsReady loads the
	/// setting.
	/// </summary>
	private bool _notifyAboutContactsAppearing;

	private readonly string _keyNewMessage;

	private readonly string _keyNetworkConnect;

	private bool _notifyAboutNetworkConnecting;

	private readonly string _keyPlaySound;

	private EvmeTiaNotificationManager.NotificationWithSoundRunnable _runnable;

	private readonly NotificationManager _notificationManager;

	private NotificationFactory _notificationFactory;

		/// <summary>
		/// The constructor stores itself in _instance, so only the first call creates an object and
		/// later calls return it.
		/// </summary>
		public static EvmeTiaNotificationManager GetInstance(Context appContext) {
			return EvmeTiaNotificationManager._instance ?? new EvmeTiaNotificationManager (appContext);
		}

		/// <summary>
		/// Every job posted below runs on this one pooled transport handler, so posts are processed
		/// in the order they are queued.
		/// </summary>
		private readonly SystemHandler messagesHandler = HandlerPool.Instance.GetHandler (HandlerPool.Type.Transport);
		
		/// <summary>
		/// Both flags start true and hold until preferences are loaded.
		/// </summary>
		private bool _notifyAboutNewMessage = true;
		
		private bool _shouldPlayNotificationSound = true;

		private EvmeTiaNotificationManager (Context appContext)
		{
			EvmeTiaNotificationManager._instance = this;
			this._context = appContext;
			this._notificationManager = (appContext.GetSystemService ("notification") as NotificationManager);
			this.InitNotificationFactory ();
			// The key fields read below must be set before OnUserPrefsReady hooks the change
			// event, because OnSharedPreferenceChange compares incoming keys against them.
			EvmeTiaApplication.App.Core.Subscribe<MessageAriveEvent, MessageArivedEventArgs> (new Action<MessageArivedEventArgs> (this.OnMessageArrived));
			EvmeTiaApplication.App.Core.Subscribe<ContactSubscribeEvent, ContactSubscribeEventArgs> (new Action<ContactSubscribeEventArgs> (this.OnSubscribeRequest));
			EvmeTiaApplication.App.Core.Subscribe<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs> (new Action<MessageFileStatusChangedEventArgs> (this.OnFileStatusChanged));
			EvmeTiaApplication.App.Core.Subscribe<ContactStatusEvent, ContactStatusEventArgs> (new Action<ContactStatusEventArgs> (this.OnContactStatusChange));
			this._keyNotifyContactAppear = this._context.GetString (Resource.String.pref_key_notify_about_contact_appear);
			this._keyNewMessage = this._context.GetString (Resource.String.pref_key_notify_about_new_message);
			this._keyPlaySound = this._context.GetString (Resource.String.pref_key_play_sound);
			EvmeTiaApplication.App.AccountSettings.AddUserPreferenceListener (new Action (this.OnUserPrefsReady));
		}

		public void UnSubscribeEvents ()
		{
			EvmeTiaApplication.App.Core.UnSubscribe<MessageAriveEvent, MessageArivedEventArgs> (new Action<MessageArivedEventArgs> (this.OnMessageArrived));
			EvmeTiaApplication.App.Core.UnSubscribe<ContactSubscribeEvent, ContactSubscribeEventArgs> (new Action<ContactSubscribeEventArgs> (this.OnSubscribeRequest));
			EvmeTiaApplication.App.Core.UnSubscribe<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs> (new Action<MessageFileStatusChangedEventArgs> (this.OnFileStatusChanged));
			EvmeTiaApplication.App.Core.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs> (new Action<ContactStatusEventArgs> (this.OnContactStatusChange));
		}
		
		/// <summary>
		/// Copies the three flags from settings and only then subscribes to changes, so later edits
		/// update them one key at a time.
		/// </summary>
		private void OnUserPrefsReady ()
		{		
			var settings = EvmeTiaApplication.App.AccountSettings;
			this._notifyAboutContactsAppearing = settings.NotifyAboutContactsAppearing;
			this._notifyAboutNewMessage = settings.NotifyAboutNewMessage;
			this._shouldPlayNotificationSound = settings.ShouldPlayNotificationSound;
			EvmeTiaApplication.App.AccountSettings.SharedPreferenceChange += new Action<string, Java.Lang.Object>(this.OnSharedPreferenceChange);
		}
		
		private void InitNotificationFactory()
		{
			// Chooses JellyBeanNotificationFactory for SDK levels above 14 and
			// ICSNotificationFactory otherwise.
			if ((int)Build.VERSION.SdkInt > 14)
				this._notificationFactory = new JellyBeanNotificationFactory(this._context);
			else
				this._notificationFactory = new ICSNotificationFactory(this._context);
		}
		
		private void ShowNotification(string tag, int id, Android.App.Notification notification)
		{
			// A null notification is skipped rather than passed to the system.
			if (notification != null)
			{
				this._notificationManager.Notify(tag, id, notification);
			}
		}
		
		public void CancelChatMessageNotification(int chatId)
		{
			Action action = null;
			
			// When new-message notifications are turned off, nothing is cancelled.
			if (!this._notifyAboutNewMessage)
			{
				return;
			}
			
			SystemHandler handler = this.messagesHandler;
			if (action == null)
			{
				action = delegate
				{
					this._notificationManager.Cancel("chat_tag", chatId);
				};
			}
			// Posted to the transport handler, so the cancel is queued after any notification
			// posts already waiting there.
			handler.Post(action);
		}
		
		public void CancelAllNotifications()
		{
			this._notificationManager.CancelAll();
		}
		
		private void OnMessageArrived(MessageArivedEventArgs args)
		{
			// No notification is shown while the user's status is NotVisible, for the owner's own
			// messages, or for messages already read.
			if (EvmeTiaApplication.App.AccountSettings.UserStatus == ShowTypes.NotVisible || args.Message.From == SpecialIds.OwnerId || args.Message.IsRead)
			{
				return;
			}
			
			if (this._runnable == null)
			{
				this._runnable = new NotificationWithSoundRunnable(this.ShowNotificationWithSound);
			}
			
			// Debounce: a pending post is removed and the delay restarted with the newest args.
			// Messages arriving less than 200 ms apart therefore produce one notification, for the
			// last of them.
			messagesHandler.RemoveCallbacks(_runnable);
			_runnable.Args = args;
			messagesHandler.PostDelayed(_runnable, 200L);
		}
	
		private void ShowNotificationWithSound(MessageArivedEventArgs args)
		{
			// Sound or vibration happens before the active-chat check, so it fires even when that
			// chat is on screen; only the notification itself is skipped then.
			Play();
			if (EvmeTiaApplication.App.Core.Chat.IsCurrentChatActive(args.Chat.ID))
			{
				return;
			}

			Android.App.Notification notification = null;
			List<Contact> contacts = EvmeTiaApplication.App.Core.Chat.GetChatParticipants(args.Chat.ID).ToList<Contact>();
			if (contacts == null)
			{
				return;
			}
			int numberOfUnreadMessages = EvmeTiaApplication.App.Core.Chat.GetChatUnreadMessagesCount(args.Chat.ID);
			// The unread count and the message time, converted to milliseconds, go to the factory.
			// The chat ID becomes the notification ID under ChatTag, so each chat has at most one
			// message notification and a new one replaces it.
			Android.Support.V4.App.NotificationCompat.Builder builder = this._notificationFactory.CreateTextMessageNotification(args.Chat, args.Message, contacts, numberOfUnreadMessages, TimeUtils.DateTimeToMilliseconds(args.Message.Time));
			if (builder != null)
			{
				notification = builder.Build();
			}
			if (notification != null)
			{
				ShowNotification(ChatTag, args.Chat.ID, notification);
			}
		}
		
		private void Play()
		{
			// Plays the new-message sound when enabled and vibrates otherwise, so one of the two
			// always happens.
			if (this._shouldPlayNotificationSound)
			{
				EvmeTiaApplication.App.SoundManager.PlayNewMessageSound(true);
				return;
			}
			EvmeTiaApplication.App.SoundManager.Vibrate();
		}
		
		private void OnSubscribeRequest(ContactSubscribeEventArgs contactSubscribeEventArgs)
		{
			this.messagesHandler.Post(new Action(()=> 
			{
				// Keyed by the contact's ID under ContactTag, which RemoveContactJoinNotification
				// uses to clear it.
				Android.App.Notification notification = this._notificationFactory.CreateContactJoinRequestNotification(contactSubscribeEventArgs.Obj).Build();
				this.ShowNotification(ContactTag, contactSubscribeEventArgs.Obj.ID, notification);
			}));
		}
		
		public void RemoveContactJoinNotification(int contactId)
		{
			this._notificationManager.Cancel("contact_tag", contactId);
		}
		
		private void OnFileStatusChanged(MessageFileStatusChangedEventArgs messageFileStatusChangedEventArgs)
		{
			this.messagesHandler.Post(new Action(delegate
			{
				// Only FileSend and FileFail produce a notification; other status changes are
				// ignored.
				if (messageFileStatusChangedEventArgs.Status != FileStatusType.FileSend && messageFileStatusChangedEventArgs.Status != FileStatusType.FileFail)
				{
					return;
				}
				
				Action item = null;
				Message message = EvmeTiaApplication.App.Core.Message.FindMessageByHashCode(messageFileStatusChangedEventArgs.MessageHash);
				if (message == null)
				{
					return;
				}
				// The message hash code serves as the notification ID. For example, hash 42 posts
				// file_tag/42, and the job queued below cancels file_tag/42 about 5000 ms later.
				ShowNotification(FileTag, message.MsgHashCode, this._notificationFactory.CreateFileNotification(message, messageFileStatusChangedEventArgs.Status).Build());
				SystemHandler handler = this.messagesHandler;
				if (item == null)
				{
					item = () => this.RemoveFileNotification(message.MsgHashCode);
				}
				// Scheduled 5000 ms ahead on the uptime clock, with the hash passed as the message
				// token.
				handler.PostAtTime(item, message.MsgHashCode, SystemClock.UptimeMillis() + 5000L);
			}));
		}
		
		private void OnContactStatusChange(ContactStatusEventArgs contactStatusEventArgs)
		{
			Action item = null;
			if (!this._notifyAboutContactsAppearing)
			{
				return;
			}
			SystemHandler handler = this.messagesHandler;
			if (item == null)
			{
				item = delegate()
				{
					// Only a change away from Offline counts as the contact appearing; other
					// transitions show nothing.
					if (contactStatusEventArgs.OldStatus != ShowTypes.Offline)
					{
						return;
					}
					int contactId = contactStatusEventArgs.Contact.ID;
					// Uses its own tag, contact_appear_tag, together with the contact ID, then
					// queues the notification's removal 3000 ms later.
					this._notificationManager.Notify("contact_appear_tag", contactId, this._notificationFactory.CreateContactAppearsNotification(contactStatusEventArgs.Contact).Build());
					this.messagesHandler.PostDelayed(()=> 
					{
						this.RemoveContactAppearNotification(contactId);
					}, (long)3000);
				};
			}
			handler.Post(item);
		}
		
		public void RemoveFileNotification(int messageHashCode)
		{
			this._notificationManager.Cancel("file_tag", messageHashCode);
		}
		
		private void RemoveContactAppearNotification(int contactId)
		{
			this._notificationManager.Cancel("contact_appear_tag", contactId);
		}
		
		public void ShowMustUpgradeNotification()
		{
			// Fixed tag and ID 0, so repeated calls replace one notification instead of stacking.
			this._notificationManager.Notify("must_upgrade", 0, this._notificationFactory.CreateMustUpgradeNotification().Build());
		}

		private void OnSharedPreferenceChange(string key, Java.Lang.Object obj)
		{
			var settings = EvmeTiaApplication.App.AccountSettings;
			// Refreshes only the flag whose key changed; any other key is ignored.
			if (key == this._keyNotifyContactAppear)
				this._notifyAboutContactsAppearing = settings.NotifyAboutContactsAppearing;
			else if (key == this._keyNewMessage)
				this._notifyAboutNewMessage = settings.NotifyAboutNewMessage;
			else if (key == this._keyPlaySound)
				this._shouldPlayNotificationSound = settings.ShouldPlayNotificationSound;
		}
	}
}
