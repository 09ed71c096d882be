using System;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chat.Adapters;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Com.Evmetia.Ims.Screens.Widget.ListViewBinders;
using Com.Evmetia.Ims.Utilities.PhotoUtils;
using LordaNix.Cry.Events;

namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
	/// <summary>
	/// Shared part of a message row: the day header, the sender's photo and name, the balloon
	/// placed left for received and right for own messages, and the time with the delivery state.
	/// Subclasses fill the balloon content.
	/// </summary>
	public abstract class BalloonViewBinder : BaseViewBinderItem<ChatBinderElement, ChatBinderSettings>
	{
		protected readonly ChatMessagesAdapter _adapter;
		protected readonly View _balloonContent;

		private readonly LinearLayout _balloonRow;
		private readonly AvatarView _photoView;
		private readonly TextView _senderNameView;
		private readonly TextView _statusView;

		protected BalloonViewBinder(View view, ChatMessagesAdapter adapter) : base(view)
		{
			_adapter = adapter;
			childBindersItems.Add(new HeaderViewBinder(view));
			_balloonRow = view.FindViewById<LinearLayout>(Resource.Id.view_chat_balloon_row);
			_balloonContent = view.FindViewById(Resource.Id.view_chat_balloon_content);
			_photoView = view.FindViewById<AvatarView>(Resource.Id.view_chat_photo);
			_senderNameView = view.FindViewById<TextView>(Resource.Id.view_chat_sender_name);
			_statusView = view.FindViewById<TextView>(Resource.Id.view_chat_status);
		}

		protected abstract BalloonType Type { get; }

		public override int ViewType
		{
			get { return (int)Type; }
		}

		public override void Bind(ChatBinderElement binderElement, ChatBinderSettings settings)
		{
			// The item base binds the header only; the element is kept here for the click
			// handlers of the subclasses.
			base.Bind(binderElement, settings);
			_currentElement = binderElement;

			bool isMy = binderElement.IsCurrentMessageMy;
			_balloonRow.SetGravity(isMy ? GravityFlags.Right : GravityFlags.Left);

			// A run of messages from one sender shows the photo and name on its first message
			// only; the photo's place is kept so the balloons line up.
			if (isMy)
			{
				_photoView.Visibility = ViewStates.Gone;
			}
			else if (binderElement.IsAgregatedMessage)
			{
				_photoView.Visibility = ViewStates.Invisible;
			}
			else
			{
				_photoView.Visibility = ViewStates.Visible;
				_adapter.SetPhoto(binderElement.CurrentUserId, binderElement.CurrenImageId, _photoView);
			}

			if (!isMy && binderElement.IsGroupMessage && !binderElement.IsAgregatedMessage)
			{
				_senderNameView.Visibility = ViewStates.Visible;
				_senderNameView.Text = binderElement.SenderName;
				_senderNameView.SetTextColor(settings.GetMessageSenderTextColor(false));
			}
			else
			{
				_senderNameView.Visibility = ViewStates.Gone;
			}

			// File previews draw their own frame (the subclass cleared the background).
			if (Type == BalloonType.Message)
			{
				_balloonContent.SetBackgroundColor(_view.Resources.GetColor(isMy ? Resource.Color.pad_light_green : Resource.Color.pad_light_gray));
			}
			// The message being edited in the composer stays marked.
			_balloonContent.Activated = binderElement.ID == settings.EditedMessageId;

			string time = binderElement.CurrentMessage.Time.ToLocalTime().ToString("HH:mm");
			_statusView.Text = isMy ? time + " " + GetDeliveryState(binderElement, settings) : time;
		}

		private static string GetDeliveryState(ChatBinderElement binderElement, ChatBinderSettings settings)
		{
			switch (binderElement.CurrentMessage.MessageStatus)
			{
				case MessageStatusType.NotDelivered:
				case MessageStatusType.DeliveredFailed:
					return settings.ErrorPrefix;
				case MessageStatusType.Delivered:
				case MessageStatusType.Received:
				case MessageStatusType.Read:
					return settings.DeliveredPrefix;
				default:
					// Sent has the value of Default: handed to the transport, not yet confirmed.
					return settings.SentPrefix;
			}
		}
	}
}
