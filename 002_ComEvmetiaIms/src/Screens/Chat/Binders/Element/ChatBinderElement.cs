/*
 * Carries everything one chat list row needs: the message, the message before it, its position,
 * the sender name and the day offsets of it and its neighbours. From these it works out layout
 * decisions. Values arrive through the constructor or Bind, and Bind overwrites every field, so
 * one instance can be refilled for another row. Binders such as HeaderViewBinder read the derived
 * flags to decide whether a date header is shown and whether a message joins the group of the one
 * above.
 */
using System;
using Com.Evmetia.Ims.Screens.Widget.ListViewBinders;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Android.Util;
using Com.Evmetia.Ims.Screens.Util;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.Screens.Chat.Binders.Element
{
	public class ChatBinderElement :  Java.Lang.Object, IViewBinderElement
	{
		private Message currentMessage;
		private Message previousMessage;
		private int position;
		private String senderName;
		private bool isSingleMessage;
		private bool isLastMessage;
		private int currentDeltaDays;
		private int previousDeltaDays;
		private int nextDeltaDays;
		private bool isNextMessageFromOtherSender;
		private bool isGroupMessage;
		private long currentUserId;
		private string currenImageId;

		/// <summary>
		/// Leaves every field at its default, so Bind must run before ID, IsCurrentMessageMy or the
		/// grouping flags are read, because they dereference the messages.
		/// </summary>
		public ChatBinderElement(){}

		public ChatBinderElement (Message message, Message prevMessage, int position, String senderName, bool isSingleMessage, int currentDeltaDays, int previousDeltaDays, int nextDeltaDays, bool isLastMessage, bool isNextMessageFromOtherSender, bool isGroupMessage, long currentUserId, string currenImageId)
		{
			Bind(message, prevMessage, position, senderName, isSingleMessage, currentDeltaDays, previousDeltaDays, nextDeltaDays, isLastMessage, isNextMessageFromOtherSender, isGroupMessage, currentUserId, currenImageId);
		}

		public void Bind(Message message, Message prevMessage, int position, String senderName, bool isSingleMessage, int currentDeltaDays, int previousDeltaDays, int nextDeltaDays, bool isLastMessage, bool isNextMessageFromOtherSender, bool isGroupMessage, long currentUserId, string currenImageId)
		{
			this.currentMessage = message;
			this.previousMessage = prevMessage;
			this.position = position;
			this.senderName = senderName;
			this.isSingleMessage = isSingleMessage;
			this.currentDeltaDays = currentDeltaDays;
			this.previousDeltaDays = previousDeltaDays;
			this.nextDeltaDays = nextDeltaDays;
			this.isLastMessage = isLastMessage;
			this.isNextMessageFromOtherSender = isNextMessageFromOtherSender;
			this.isGroupMessage = isGroupMessage;
			this.currentUserId = currentUserId;
			this.currenImageId = currenImageId;
		}

		public int ID{
			get {
				return currentMessage.ID;
			}
		}

		public Message CurrentMessage{
			get {
				return currentMessage;
			}
		}

		public Message PreviousMessage{
			get {
				return previousMessage;
			}
		}
		
		public bool IsFirst {
			get {
				return position == 0;
			}
		}

		public int Position{
			get {
				return position;
			}
		}

		/// <summary>
		/// Compares the sender id with SpecialIds.OwnerId, not with currentUserId.
		/// </summary>
		public bool IsCurrentMessageMy
		{
			get{
				return currentMessage.From == SpecialIds.OwnerId;
			}
		}

		public String SenderName {
			get {
				return senderName;
			}
		}

		public bool IsAgregatedMessage {

			get{ 
				// A message is grouped only when the row is not marked single, is not the first
				// row, starts no new day and has the same sender as the previous message. For
				// example, two same-day messages from one sender at positions 3 and 4 give true
				// for position 4.
				return !isSingleMessage && Position != 0 && !IsHeaderVisible && previousMessage.From.Equals(currentMessage.From);
			}
		}

		public bool IsHeaderVisible{
			get{
				// A new day section starts at the first row or wherever the day offset differs
				// from the previous row's; for example, current 0 and previous 1 gives true.
				return IsFirst || !(currentDeltaDays == previousDeltaDays);
			}
		}

		public bool IsNextHeaderVisible{
			get{
				// The last row never has a header below it; otherwise a header follows when the
				// next row's day offset differs.
				return !isLastMessage ? currentDeltaDays != nextDeltaDays : false;
			}
		}

		public bool IsLastMessage {
			get {
				return isLastMessage;
			}
		}

		public bool IsNextMessageFromOtherSender {
			get {
				return isNextMessageFromOtherSender;
			}
		}

		public bool IsGroupMessage {
			get {
				return isGroupMessage;
			}
		}

		public long CurrentUserId {
			get {
				return currentUserId;
			}
		}

		public string CurrenImageId {
			get {
				return currenImageId;
			}
		}


	}
}
