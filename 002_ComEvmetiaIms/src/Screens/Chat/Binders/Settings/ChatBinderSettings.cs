/*
 * Gathers what chat row binders need for formatting: status prefix strings, colours, the signed-in
 * user's name, id and icon id, and paddings from ImageUtils.GetPixelsFromDips. All of these are
 * read once in the constructor, from resources and from the application's account settings. The
 * time helpers delegate to TimeUtils with the stored context. EditedMessageId and WindowHasFocus
 * are the only mutable members, and outside code sets them while the instance is in use.
 */
using System;
using Android.Content;
using Android.Graphics;
using Com.Evmetia.Ims.Screens.Widget.ListViewBinders;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;
using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Screens.Chat.Binders.Settings
{
	public class ChatBinderSettings : BaseBinderSettings
	{
		public const int NewMessageAnimatingTime = 3000;
		public const int MessageUndeliveredTimeout = 5000;
		private readonly String sendPrefix;
		private readonly String receivePrefix;
		private readonly String sendingPrefix;
		private readonly String receivingPrefix;
		private readonly String canceledReceivingPrefix;
		private readonly String canceledSendingPrefix;
		private readonly String sentPrefix;
		private readonly String deliveredPrefix;
		private readonly String errorPrefix;
		private readonly Color fileColor;
		private readonly Color notificationMessageBgColor;

		private readonly Color myNameColor;
		private readonly Color opponentNameColor;

		private readonly string _myName;
		private readonly long _myUserId;
		private readonly string _myIconId;

		private readonly int _chatContentTopBottomPaddings;

		private readonly int _typingBottomPadding;

		private readonly string _deletedMessageText;

		public ChatBinderSettings(Context context) : base(context)
		{
			// Every string and colour is resolved here, so a change of locale or theme is seen
			// only by a new instance.
			sendPrefix = context.GetString(Resource.String.signal_send_status);
			receivePrefix = context.GetString(Resource.String.signal_receive_status);
			sendingPrefix = context.GetString(Resource.String.sending_status);
			receivingPrefix = context.GetString(Resource.String.receiving_status);
			canceledReceivingPrefix = context.GetString(Resource.String.canceled_receiving_status);
			canceledSendingPrefix = context.GetString(Resource.String.canceled_sending_status);
			sentPrefix = context.GetString(Resource.String.sent_status);
			deliveredPrefix = context.GetString(Resource.String.delivered_status);
			errorPrefix = context.GetString(Resource.String.error_message_delivering_status);
			fileColor = context.Resources.GetColor(Resource.Color.link);
			notificationMessageBgColor = context.Resources.GetColor(Resource.Color.notifications_background);

			myNameColor = context.Resources.GetColor(Resource.Color.chat_my_name);
			opponentNameColor = context.Resources.GetColor(Resource.Color.chat_opponent_name);

			// Account values are a snapshot: a later change of user name, id or image is not
			// reflected until a new instance is built.
			_myName = EvmeTiaApplication.App.AccountSettings.UserName;
			_myUserId = EvmeTiaApplication.App.AccountSettings.UserId;
			_myIconId = EvmeTiaApplication.App.AccountSettings.ImageId;

			_chatContentTopBottomPaddings = ImageUtils.GetPixelsFromDips(10);
			// Tablets pass 40 instead of 30 to the conversion.
			_typingBottomPadding = ImageUtils.GetPixelsFromDips(EvmeTiaApplication.App.IsTablet ? 40 : 30);
			_deletedMessageText = context.Resources.GetString(Resource.String.chat_message_deleted);
		}

		#region get xml resources

		public Color FileColor {
			get{ return fileColor;}
		}

		public Color NotificationMessageBgColor {
			get{ return notificationMessageBgColor;}
		}

		public Color GetMessageSenderTextColor (bool isMyMessage)
		{
			// Own messages get the chat_my_name colour and all others get chat_opponent_name.
			return isMyMessage ? myNameColor : opponentNameColor;
		}

		public String MyName {
			get{ return _myName;}
		}

		public long MyUserId {
			get {
				return _myUserId;
			}
		}

		public string MyIconId {
			get {
				return _myIconId;
			}
		}

		#endregion

		#region time, date
		public int GetDeltaDays (DateTime time)
		{
			return TimeUtils.DeltaDays(time);
		}

		public String GetSymbolicData (DateTime time)
		{
			// Uses the context kept by BaseBinderSettings; HeaderViewBinder replaces a
			// TimeUtils.AllHeader result with a numeric date.
			return TimeUtils.GetSymbolicData (_context, time);
		}

		public int ChatContentTopBottomPaddings {
			get {
				return _chatContentTopBottomPaddings;
			}
		}

		public int TypingBottomPadding {
			get {
				return _typingBottomPadding;
			}
		}

		public string DeletedMessageText {
			get {
				return _deletedMessageText;
			}
		}

		public int EditedMessageId {
			// Plain auto-property that stays 0 until set; nothing in this class reads it.
			get;
			set;
		}

		public string SendPrefix {
			get{ return sendPrefix;}
		}

		public string ReceivePrefix {
			get{ return receivePrefix;}
		}

		public string SendingPrefix {
			get{ return sendingPrefix;}
		}

		public string ReceivingPrefix {
			get{ return receivingPrefix;}
		}

		public string CanceledReceivingPrefix {
			get{ return canceledReceivingPrefix;}
		}

		public string CanceledSendingPrefix {
			get{ return canceledSendingPrefix;}
		}

		public string SentPrefix {
			get{ return sentPrefix;}
		}

		public string DeliveredPrefix {
			get{ return deliveredPrefix;}
		}

		public string ErrorPrefix {
			get{ return errorPrefix;}
		}

		public bool WindowHasFocus {
			// False until set from outside; nothing here reads it.
			get;
			set;
		}

		#endregion


	}
}
