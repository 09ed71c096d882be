using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chat.Binders;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.PhotoUtils;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;

namespace Com.Evmetia.Ims.Screens.Chat.Adapters
{
	/// <summary>
	/// Rows of a conversation: the loaded messages, oldest first, each bound by a balloon binder
	/// (text or file preview), and one last row for the typing notice, which keeps its place while
	/// nobody types. File actions of the rows go to the chat controller.
	/// </summary>
	public class ChatMessagesAdapter : BaseAdapter
	{
		private const int TypingViewType = 2;

		private readonly Context _context;
		private readonly ChatController _controller;
		private readonly Action<View> _registerForContextMenu;
		private readonly ChatBinderSettings _settings;
		private MessagesLoader _loader;
		private Mono.EvmeTia.Core.BL.Models.Chat _chat;
		private Contact _typingContact;

		/// <summary>
		/// Last known progress of the file messages on screen, by message id; a transfer that
		/// reached a final state is dropped by its binder.
		/// </summary>
		public Dictionary<int, int> MessageFileProgresses { get; private set; }

		public ChatMessagesAdapter(Context context, ChatController controller, Action<View> registerForContextMenu)
		{
			_context = context;
			_controller = controller;
			_registerForContextMenu = registerForContextMenu;
			_settings = new ChatBinderSettings(context);
			MessageFileProgresses = new Dictionary<int, int>();
		}

		public ChatBinderSettings Settings
		{
			get { return _settings; }
		}

		public bool ShowTyping
		{
			get { return _typingContact != null; }
		}

		/// <summary>
		/// Shows the typing notice with the contact's photo; null hides it. The caller redraws.
		/// </summary>
		public void SetTyping(Contact contact)
		{
			_typingContact = contact;
		}

		public void SetChat(Mono.EvmeTia.Core.BL.Models.Chat chat)
		{
			_chat = chat;
		}

		/// <summary>
		/// Takes the loader's current messages; null clears the list. The caller redraws.
		/// </summary>
		public void SetData(MessagesLoader loader)
		{
			_loader = loader;
		}

		public int MessagesCount
		{
			get { return _loader == null ? 0 : _loader.Count; }
		}

		public Message GetMessage(int position)
		{
			return _loader.GetEntity(position);
		}

		public override int Count
		{
			get { return _loader == null ? 0 : MessagesCount + 1; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position < MessagesCount ? GetMessage(position).ID : -1;
		}

		public override int ViewTypeCount
		{
			get { return 3; }
		}

		public override int GetItemViewType(int position)
		{
			if (position >= MessagesCount)
			{
				return TypingViewType;
			}
			var message = GetMessage(position);
			return (int)(message.IsFileMessage && message is MessageExtaItem ? BalloonType.FilePreview : BalloonType.Message);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			int viewType = GetItemViewType(position);
			if (viewType == TypingViewType)
			{
				if (convertView == null)
				{
					convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.layout_chat_typing_item, parent, false);
					convertView.Tag = new TypingViewBinderItem(this, convertView);
				}
				((TypingViewBinderItem)convertView.Tag).Bind(CreateTypingElement(position), _settings);
				return convertView;
			}

			if (convertView == null)
			{
				convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.layout_chat_message_item, parent, false);
				convertView.Tag = viewType == (int)BalloonType.FilePreview
					? (BalloonViewBinder)new BalloonPreviewViewBinder(convertView, this)
					: new BalloonMessageViewBinder(convertView, this);
				_registerForContextMenu(convertView);
			}
			var message = GetMessage(position);
			var file = message as MessageExtaItem;
			if (message.IsFileMessage && file != null && file.File != null)
			{
				MessageFileProgresses[message.ID] = file.File.Progress;
			}
			((BalloonViewBinder)convertView.Tag).Bind(CreateElement(position, message), _settings);
			return convertView;
		}

		/// <summary>
		/// Photo of a user in a row, loaded in the background into the view.
		/// </summary>
		public void SetPhoto(long userId, string imageId, AvatarView photoView)
		{
			EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.SmallThumbnailRequest(userId, imageId).Build(), photoView);
		}

		public void OnConfirmDownloadFile(int messageId, int messageInfId)
		{
			_controller.ConfirmDownloadFile(messageId, messageInfId);
		}

		public void OnDeclineDownloadFile(int messageId, int contactId)
		{
			_controller.DeclineDownloadFile(messageId, contactId);
		}

		/// <summary>
		/// Contact 0 cancels the send to every participant.
		/// </summary>
		public void OnDeclineSendFile(int messageId)
		{
			_controller.DeclineSendFile(messageId, 0);
		}

		private ChatBinderElement CreateElement(int position, Message message)
		{
			var previous = position > 0 ? GetMessage(position - 1) : null;
			bool isLast = position == MessagesCount - 1;
			var next = isLast ? null : GetMessage(position + 1);
			// From is 0 for own messages, else the sender's contact id.
			var sender = message.From == SpecialIds.OwnerId ? null : FindParticipant(message.From);
			string name = message.From == SpecialIds.OwnerId ? _settings.MyName : (sender != null ? sender.Name : "");
			long userId = message.From == SpecialIds.OwnerId ? _settings.MyUserId : (sender != null ? sender.UserId : 0);
			string imageId = message.From == SpecialIds.OwnerId ? _settings.MyIconId : (sender != null ? sender.IconNameID : null);

			return new ChatBinderElement(message, previous, position, name,
				message.IsFileMessage || message.IsNotificationMessage,
				_settings.GetDeltaDays(message.Time),
				previous != null ? _settings.GetDeltaDays(previous.Time) : 0,
				next != null ? _settings.GetDeltaDays(next.Time) : 0,
				isLast,
				next != null && next.From != message.From,
				_chat != null && _chat.IsGroup,
				userId, imageId);
		}

		private ChatBinderElement CreateTypingElement(int position)
		{
			return new ChatBinderElement(null, null, position,
				_typingContact != null ? _typingContact.Name : "", true, 0, 0, 0, true, false,
				_chat != null && _chat.IsGroup,
				_typingContact != null ? _typingContact.UserId : 0,
				_typingContact != null ? _typingContact.IconNameID : null);
		}

		private Contact FindParticipant(int contactId)
		{
			if (_chat == null)
			{
				return null;
			}
			var participant = _chat.Participants.FirstOrDefault(p => p.Contact != null && p.Contact.ID == contactId);
			return participant != null ? participant.Contact : null;
		}
	}
}
