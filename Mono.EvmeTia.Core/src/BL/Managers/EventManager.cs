/*
 * Tracks the state of one messaging session and turns transport callbacks into events on EventBus.
 * RegisterTransport subscribes to the client and queue callbacks, and those handlers update
 * messages, chats and the profile through Dao before publishing the matching event. Outgoing
 * messages are saved, then queued, and each one arms a one-shot timer that marks it
 * DeliveredFailed unless a delivery acknowledgement cancels the timer first. Two one-second timers
 * expire typing states, one for typing that comes in and one for typing that goes out. A chained
 * one-shot timer prunes old chat history each hour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Dto;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;
using Mono.EvmeTia.Core.BL.Factory;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using System.IO;
using System.Threading;
using Timer = System.Timers.Timer;

namespace Mono.EvmeTia.Core.BL.Managers
{
    

	/// <summary>
	/// Implements several core interfaces with one instance; typing state, pending delivery timers
	/// and the history timer are shared across timer threads, the thread pool and transport
	/// callbacks, so each collection is guarded by its own lock object.
	/// </summary>
	internal class EventManager : IEventCore, IEventPublicCore, ITransportCore, IDisposable
	{
		//timeout for delivery ack
		private const int SendMessageTimeout = 25000;

		/// <summary>
		/// Typing notifications output thresholds
		/// </summary>
		private const int OutputTimeoutBetweenNotificationSend = 5000;

		/// <summary>
		/// Typing notifications input thresholds
		/// </summary>
		private const int InputTimeoutBetweenNotificationCome = 10000;

		/// <summary>
		/// Default period to check message history
		/// </summary>
		private const int MessagesHistoryCheckMinInterval = 3600000; // 1 hour

		/// <summary>
		/// Guards _states, the typing states that come in from contacts, keyed by chat and contact.
		/// </summary>
		private readonly object _syncEvent = new object();
		private readonly LinkedList<TypingState> _states = new LinkedList<TypingState>();
		private Timer _timer;

		/// <summary>
		/// Guards _notificationStates, at most one per chat, which throttle our own typing
		/// notifications.
		/// </summary>
		private readonly object _syncOutput = new object();
		private readonly LinkedList<TypingNotificationState> _notificationStates = new LinkedList<TypingNotificationState>();
		private Timer _outTimer;

		/// <summary>
		/// Maps a message ID to its pending failure timer; guarded by locking the dictionary
		/// itself.
		/// </summary>
		private readonly Dictionary<int, Timer> _pendingMessages = new Dictionary<int, Timer>();

		private Timer _messagesHistoryTimer;

		private IMessageFactory _outgoingMessageFactory;

		public event Action<int, int> OnNewEvent = delegate { };

		public event Action<Message, Chat> OnMessageReceive = delegate { };

		private ICore _core;
		private Dao _dao;

		private CryTransport _transport;

		/// <summary>
		/// Both typing timers tick every second but are only started once a state is added, and
		/// they stop themselves when their list empties.
		/// </summary>
		public EventManager(ICore core, Dao dao)
		{
			_core = core;
			_dao = dao;
			_timer = new Timer(1000);
			_timer.AutoReset = true;
			_timer.Elapsed += CheckTypedEvent;

			_outTimer = new Timer(1000);
			_outTimer.AutoReset = true;
			_outTimer.Elapsed += CheckOutputTyping;

		    _outgoingMessageFactory = new OutgoingMessageFactory();
		}

		/// <summary>
		/// Must be called before any member that dereferences _transport; it also starts the first
		/// history pruning pass.
		/// </summary>
		public void RegisterTransport(CryTransport transport)
		{
			_transport = transport;
			_transport.Client.OnRosterEnd += RosterLoaded;
			_transport.Client.OnNewVersion += OnVersionUpdate;
			_transport.Client.OnTypingNotification += OnTypingNotification;
            _transport.Client.OnMessageDelivered += OnMessageDelivered;
            _transport.Client.OnMessageModified += ClientOnMessageModified;
            _transport.Client.LocalUser.ImageChange += OnProfileImageChage;
            _transport.Client.OnPhoneVerification += OnPhoneVerification;
            _transport.Client.NodeStatusChange += OnNodeStatusChange;
            _transport.Client.OnFileStateChange += ClientOnOnFileStateChange;
            _transport.QueueManager.SubscribeOnSendSuccess(OnMessageDelivered);

            ProcessHistoryPeriodAsync(); //history timer
		}

		/// <summary>
		/// Detaches every handler attached in RegisterTransport, then clears _transport, so calling
		/// it twice or without a prior registration fails on the null reference.
		/// </summary>
		public void UnregisterTransport()
		{
			_transport.Client.OnRosterEnd -= RosterLoaded;
			_transport.Client.OnNewVersion -= OnVersionUpdate;
			_transport.Client.OnTypingNotification -= OnTypingNotification;
			_transport.Client.OnMessageDelivered -= OnMessageDelivered;
            _transport.Client.OnMessageModified -= ClientOnMessageModified;
            _transport.Client.LocalUser.ImageChange -= OnProfileImageChage;
            _transport.Client.OnPhoneVerification -= OnPhoneVerification;
            _transport.Client.NodeStatusChange -= OnNodeStatusChange;
            _transport.Client.OnFileStateChange -= ClientOnOnFileStateChange;
            _transport.QueueManager.UnSubscribeOnSendSuccess(OnMessageDelivered);
            _transport = null;
		}

        private void OnNodeStatusChange(object sender, NodeStatusChangeEventArgs args)
        {
            OnNodeStatusChange(args.OldStatus, args.NewStatus);
        }

        /// <summary>
        /// Opens the file behind the message hash and hands the stream to the transport;
        /// CreateOutputStream returns null when the message or its file record is missing.
        /// </summary>
        private void ClientOnOnFileStateChange(TransMsg<int> transMsg)
        {
            _transport.SendFile(CreateOutputStream(transMsg.WrapMessage, transMsg.UserId),transMsg.UserId, transMsg.NodeAddress, transMsg.WrapMessage, 0, 0);
        }

	    /// <summary>
	    /// Drops outgoing typing states older than 5 s so the next keystroke in that chat sends a
	    /// fresh notification, and stops the timer once none are left.
	    /// </summary>
	    private void CheckOutputTyping(object sender, ElapsedEventArgs e)
		{

			// SignalTime is local time, while states are stamped with DateTime.UtcNow, so it is
			// converted before comparing.
			DateTime now = e.SignalTime.ToUniversalTime();

			lock (_syncOutput)
			{
				var expired = _notificationStates.Where(s => s.Time < now.Subtract(TimeSpan.FromMilliseconds(OutputTimeoutBetweenNotificationSend))).ToList();

				foreach (TypingNotificationState time in expired)
				{
					_notificationStates.Remove(time);
					if (!_notificationStates.Any() && _outTimer.Enabled)
						_outTimer.Stop();
				}
			}
		}

		/// <summary>
		/// Finds incoming typing states with no refresh for 10 s. For example, a signal at 12:00:30
		/// UTC gives a cutoff of 12:00:20, so a state stamped 12:00:19 expires.
		/// </summary>
		private void CheckTypedEvent(object sender, ElapsedEventArgs e)
		{
			DateTime now = e.SignalTime.ToUniversalTime();

			List<TypingState> expired;

			// Only the snapshot is taken under the lock; removal and publishing happen in
			// StopTypingNotification, which looks the state up again and returns if an earlier
			// tick already removed it.
			lock (_syncEvent)
			{
				expired = _states.Where(s => s.Time < now.Subtract(TimeSpan.FromMilliseconds(InputTimeoutBetweenNotificationCome))).ToList();
			}

			foreach (TypingState state in expired)
			{
				var state1 = state;
                // Each expiry runs on the thread pool so the timer thread is not held while
                // subscribers handle the event; state1 pins the loop variable for the closure.
                ThreadPool.QueueUserWorkItem(_ => StopTypingNotification(state1.TypingEventArgs.ChatId,
					state1.TypingEventArgs.From.ID));
			}
		}

		public void OnMessageDelivered(TransMsg<int> msg)
		{
            OnMessageDelivered(msg.WrapMessage, true);
		}

	    /// <summary>
	    /// The chat ID is not used; the hash alone locates the message.
	    /// </summary>
	    private void OnMessageDelivered(int chatId, int messageHash)
	    {
            OnMessageDelivered(messageHash, false);
	    }

	    private void OnMessageDelivered(int obj)
        {
            OnMessageDelivered(obj, false);
        }

        /// <summary>
        /// Shared delivery path. It cancels the pending failure timer, marks the stored message
        /// Delivered and publishes MessageDeliveredEvent; notifyQueue additionally tells the queue
        /// manager which recipient acknowledged.
        /// </summary>
        public void OnMessageDelivered(int msgHashCode, bool notifyQueue)
        {
            // Looks the message up by hash across all chats, so the first match is used.
            Message msg = _dao.Message.Get(item => item.MsgHashCode == msgHashCode);
            if (msg == null)
            {
                Console.WriteLine("Message with HashCode = {0} not found.", msgHashCode);
                return;
            }

            Console.WriteLine("OnMessageDelivered msg:  {0}", msg);

            CancelDeliveredFailed(msg);

            // A message already Deleted keeps its status and gets no delivered event, but the
            // queue is still notified.
            bool msgRead = msg.MessageStatus == MessageStatusType.Deleted;
            var chat = _dao.Chat.GetChatById(msg.ChatId, true);

            if (chat == null)
            {
                Console.WriteLine("Chat with id = {0} not found.", msg.ChatId);
                return;
            }

            if (!msgRead)
            {
                msg.MessageStatus = MessageStatusType.Delivered;
                _dao.Message.Save(msg);
            }

            if (notifyQueue)
            {
                // Private groups are addressed by their GUID; any other chat by its first
                // participant's user ID as a string.
                var sendId = chat.Type == ChatType.PrivateGroup
                    ? chat.ChatGuid
                    : chat.Participants.First().Contact.UserId.ToString();
                _transport.QueueManager.ProcessDeliveryMsg(sendId, msg.MsgHashCode);
            }

            if (msgRead) return;

            EventBus.Publish<MessageDeliveredEvent, MessageDeliveredEventArgs>(new MessageDeliveredEventArgs
                                                                                   {
                                                                                       Message = msg,
                                                                                       Chat = chat
                                                                                   });
        }

		/// <summary>
		/// Saves the new status first, then publishes the event for Delivered, Read or Deleted; any
		/// other status is saved without an event.
		/// </summary>
		public void OnMessageStatusChange(Message message, MessageStatusType messageStatus, Chat chat)
		{
			message.MessageStatus = messageStatus;
			
			_dao.Message.Save(message);

		    switch (messageStatus)
		    {
                case MessageStatusType.Delivered:
		            EventBus.Publish<MessageDeliveredEvent, MessageDeliveredEventArgs>(new MessageDeliveredEventArgs()
		                                                                                  {
		                                                                                      Message = message,
		                                                                                      Chat = chat
		                                                                                  });
		            break;
                case MessageStatusType.Read:
		            EventBus.Publish<MessageReadEvent, MessageReadEventArgs>(new MessageReadEventArgs()
		                                                                        {
		                                                                            Message = message
		                                                                        });
		            break;
                case MessageStatusType.Deleted:
                    EventBus.Publish<MessageModificationEvent, MessageModificationEventArgs>(
                        new MessageModificationEventArgs
                        {
                            Message = message,
                            Chat = chat,
                            Action = MessageModificationEventArgs.MessageAction.Deleted
                        });
		            break;
		    }

		}

        public void OnMessageFileChange(Message message, FileStatusType fileStatus, Chat chat)
        {
        }

        /// <summary>
        /// Runs from the delivery timer; a message that has already reached Delivered, Read or
        /// Deleted is left alone.
        /// </summary>
        private void OnMessageDeliveredFailed(Message message)
        {
            Console.WriteLine("OnMessageDeliveredFailed msg:  {0}", message);

            CancelDeliveredFailed(message);

            if (MessageStatusType.Delivered == message.MessageStatus || MessageStatusType.Read == message.MessageStatus || MessageStatusType.Deleted == message.MessageStatus)
                return;

            // Reloads the stored copy by ID, so the saved and published message is the one in the
            // store, not the instance captured by the timer.
            Message failed = _dao.Message.Get(m => m.ID == message.ID);
            if(failed == null)
                return;

		    failed.MessageStatus = MessageStatusType.DeliveredFailed;
            _dao.Message.Save(failed);

            Chat chat = _dao.Chat.GetChatById(message.ChatId, true);
            if (chat == null) return;

            EventBus.Publish<MessageDeliveredFailedEvent, MessageDeliveredFailedEventArgs>(
                new MessageDeliveredFailedEventArgs {Message = failed, Chat = chat});
        }

	    /// <summary>
	    /// Same as the three-argument overload, then also hands the message to the transport
	    /// together with the contact.
	    /// </summary>
	    public void OnMessage(Message msg, Models.Contact contact, Chat chat, bool isNewChat)
	    {
            HandleNewMessage(msg, chat, isNewChat);
	        _transport.OnMessage(msg, contact, chat);
        }

		public void OnMessage(Message msg, Chat chat, bool isNewChat)
		{
		    HandleNewMessage(msg, chat, isNewChat);
		}

	    /// <summary>
	    /// Stores an incoming message, acknowledges it if needed, ends the sender's typing
	    /// indicator and publishes MessageAriveEvent.
	    /// </summary>
	    private void HandleNewMessage(Message msg, Chat chat, bool isNewChat)
	    {

	        Console.WriteLine("HandleNewMessage : {0}", isNewChat);

            //if msg already exist -skip it.

	        Message exist = _dao.Message.Get(item => item.ChatId == chat.ID && item.MsgHashCode == msg.MsgHashCode);
            // Only a match on chat, hash and time counts as a duplicate; the same hash with a
            // different time is processed again.
            if (exist != null)
            {
                if (exist.Time.Equals(msg.Time))
                {
                    Console.WriteLine("Message duplication!!! :  {0}", msg);
                    return;
                }
            }

            msg.ChatId = chat.ID;
            

	        //send ack
	        if (msg.From != SpecialIds.OwnerId)
	        {
	            // Incoming messages still marked Sent or DeliveredFailed trigger a delivered
	            // acknowledgement and are saved as Delivered; messages from the owner are never
	            // acknowledged.
	            if (msg.MessageStatus == MessageStatusType.Sent || msg.MessageStatus == MessageStatusType.DeliveredFailed)
	            {
	                _core.MessageCore.SendDeliveredStatus(msg);
	                msg.MessageStatus = MessageStatusType.Delivered;
	            }
	        }

	        _dao.Message.Save(msg);

	        // A message from a contact ends that contact's typing indicator; a chat ID of 0 is
	        // skipped.
	        if (msg.From != SpecialIds.OwnerId && chat.ID != 0)
	        {
	            StopTypingNotification(chat.ID, msg.From);
	        }
            
			EventBus.Publish<MessageAriveEvent, MessageArivedEventArgs>(new MessageArivedEventArgs{Message = msg, Chat = chat});
	    }

		/// <summary>
		/// Applies a remote delete or edit. Only the original sender can modify a message, and a
		/// message already deleted is never changed.
		/// </summary>
		public void ClientOnMessageModified(TransMsg<MessageModificationTo> transMsg)
		{
            MessageModificationTo msg = transMsg.WrapMessage;
            var sender = _dao.Contact.Get(c => c.UserId == transMsg.UserId);
            if (sender == null)
                return;

		    // Group modifications carry a chat GUID; without one, the chat is the sender's private
		    // chat, created if absent.
		    Chat chat = msg.ChatGuid != null
		                    ? _core.ChatCore.FindChatByGuid(msg.ChatGuid.ToString())
		                    : _core.ChatCore.GetOrCreateChatByContactId(sender.ID);

		    if (chat == null)
                return;

		    Message update = _dao.Message.Get(item => item.ChatId == chat.ID && item.MsgHashCode == msg.MessageHash);
            if (update == null || update.MessageStatus == MessageStatusType.Deleted)
                return;

            if (update.From != sender.ID)
                return;

            // A delete clears the text, saves the Deleted status and skips the version check.
            if (msg.ViewStatus == MessageStatusType.Deleted)
            {
                update.MessageStatus = msg.ViewStatus;
                update.Msg = null;
                _dao.Message.Save(update);
                EventBus.Publish<MessageModificationEvent, MessageModificationEventArgs>(
                    new MessageModificationEventArgs { Message = update, Chat = chat, Action = MessageModificationEventArgs.MessageAction.Deleted });
                return;
            }

            // Edits apply only with a strictly newer version: stored 2 and incoming 2 is ignored,
            // incoming 3 replaces the text and sets the version to 3.
            if (update.MessageVersion >= msg.TextVersion)
                return;

            update.Msg = msg.Text;
		    update.MessageVersion = msg.TextVersion;
            _dao.Message.Save(update);
            EventBus.Publish<MessageModificationEvent, MessageModificationEventArgs>(
                new MessageModificationEventArgs { Message = update, Chat = chat, Action = MessageModificationEventArgs.MessageAction.Edited });
        }

		/// <summary>
		/// Creates, saves and queues an outgoing text message, then starts the delivery timeout;
		/// the returned message is the saved instance.
		/// </summary>
		public Message SendMessage(string text, int chatId)
		{

            Chat chat = _dao.Chat.GetChatById(chatId, true);

			DateTime messageTime = _core.TimeCore.GetDateTime();
            Message msg = _outgoingMessageFactory.CreateP2PMessage(text, 0, false, chat.ID, messageTime);
			
			_dao.Message.Save(msg);

		    // MessagePreSendEvent is published after saving and before the message is queued for
		    // sending.
		    EventBus.Publish<MessagePreSendEvent, MessagePreSendEventArgs>(new MessagePreSendEventArgs()
		                                                                       {
		                                                                           Message = msg,
		                                                                           Chat = chat
		                                                                       });

            PostSendMessage(msg, chat);            

			MessageDeliveredFailedDelayed(msg);

		    return msg;
		}

		/// <summary>
		/// Arms a one-shot 25 s timer keyed by msg.ID; Dictionary.Add throws if a timer for that ID
		/// is already pending.
		/// </summary>
		public void MessageDeliveredFailedDelayed(Message msg)
		{
            Console.WriteLine("MessageDeliveredFailedDelayed msg:  {0}", msg);

            Action failed = () => OnMessageDeliveredFailed(msg);

			Timer timer = new Timer(SendMessageTimeout);
			lock (_pendingMessages)
			{
				_pendingMessages.Add(msg.ID, timer);
			}
			timer.AutoReset = false;
			timer.Elapsed += (sender, e) =>
				{
					// Stops the timer but does not remove it from _pendingMessages; the failure
					// handler removes it through CancelDeliveredFailed.
					Timer t = sender as Timer;
					if (t != null) t.Stop();

					failed();
				};
			timer.Start();
		}

        /// <summary>
        /// Removes, stops and disposes the pending timer if there is one; with no entry it only
        /// logs, and timer is null in that log.
        /// </summary>
        private void CancelDeliveredFailed(Message msg)
        {
            Timer timer;
            lock (_pendingMessages)
            {
                if (_pendingMessages.TryGetValue(msg.ID, out timer))
                {
                    _pendingMessages.Remove(msg.ID);
                    timer.Stop();
                    timer.Dispose();
                }

                Console.WriteLine("CancelDeliveredFailed msg:  {0}, time={1}, pendingMessages count={2}", msg, timer, _pendingMessages.Count);
            }
        }

	    /// <summary>
	    /// Clearing the chat's outgoing typing state means the next keystroke after sending
	    /// notifies again instead of waiting out the 5 s window.
	    /// </summary>
	    private void PostSendMessage(Message msg, Chat chat)
	    {
            RemoveNotificateionState(chat.ID);

			_core.SecureTransportQueue.QueueP2PAction(t => t.SendMessage(msg, chat), "PostSendMessage", true);

		}

	    /// <summary>
	    /// Returns a read-only stream with shared read access over the file attached to the
	    /// message, or null when the message is unknown or has MessageInfId 0; the caller owns the
	    /// stream.
	    /// </summary>
	    public FileStream CreateOutputStream(int fileMessageHash, long requestor)
	    {

	        var message = _dao.Message.Get(item => item.MsgHashCode == fileMessageHash);

            if (message == null || message.MessageInfId == 0)
                return null;

            var file = _dao.File.Get(entity => entity.ID == message.MessageInfId);

		    // Opens with a 262144-byte buffer.
		    var fs = new FileStream(file.Path, FileMode.Open, FileAccess.Read, FileShare.Read, 262144);

            // Both the message and the file record are marked Downloading as soon as the stream
            // opens.
            message.FileStatus = FileStatusType.Downloading;
            file.DownloadStatus = FileStatusType.Downloading;
            _dao.Message.Save(message);
            _dao.File.Save(file);

            Console.WriteLine("Create output stream : {0}", file.Path);

		    return fs;

		}

		public void OnNodeStatusChange(NodeStatus prevNodeStatus, NodeStatus newNodStatus)
		{
			Console.WriteLine("OnNodeStatusChange : prevNodeStatus = {0}, newNodeStatus= {1}", prevNodeStatus, newNodStatus);
            EventBus.Publish<ServiceStatusEvent, ServiceStatusEventArgs>(new ServiceStatusEventArgs()
                                                                                       {
                                                                                           OldStatus = prevNodeStatus,
                                                                                           NewStatus = newNodStatus
                                                                                       });
		}

	    /// <summary>
	    /// Converts a contact's typing message into an incoming typing state; notifications from
	    /// unknown contacts or for unknown chats are dropped.
	    /// </summary>
	    public void OnTypingNotification(TransMsg<TypingMessage> args)
		{

	        var from = _dao.Contact.Get(co => co.UserId == args.UserId);
			if (from == null)
			{
				return;
			}

            var msg = args.WrapMessage;

            // Without a chat GUID the notification belongs to the sender's private chat, which is
            // created if absent; with one, only an existing chat matches.
            var chat = !msg.ChatGuid.HasValue
                ? _core.ChatCore.GetOrCreateChatByContactId(from.ID)
                : _dao.Chat.Get(ch => (ch.ChatGuid == msg.ChatGuid.Value.ToString()));

			if (chat == null)
                return;

			var eventArgs = new ChatTypingEventArgs
			{
				ChatId = chat.ID,
				From = from,
                TypingType = msg.Type
			};

            switch (msg.Type)
            {
                case TypingMessage.IsTypingType.Typing:
					AddState(eventArgs);
					break;
                case TypingMessage.IsTypingType.Erase:
                case TypingMessage.IsTypingType.Clear:
					StopState(eventArgs);
					break;
            }
		}

		/// <summary>
		/// Removes the contact's typing state for the chat and publishes it as Erase; it does
		/// nothing when no state exists, so repeated calls are harmless.
		/// </summary>
		public void StopTypingNotification(int chatId, int contactId)
		{

			TypingState state;
			ChatTypingEventArgs args;

			lock (_syncEvent)
			{
                state = _states.FirstOrDefault(s => (s.TypingEventArgs.ChatId.Equals(chatId)) 
                    && s.TypingEventArgs.From.ID == contactId);

				if (state == null)
					return;

				_states.Remove(state);
				if (_states.Count == 0 && _timer.Enabled)
					_timer.Stop();

			}

			// The stored args object is mutated and republished, so it carries the Erase type from
			// then on.
			args = state.TypingEventArgs;
            args.TypingType = TypingMessage.IsTypingType.Erase;
			
			EventBus.Publish<ChatTypingEvent, ChatTypingEventArgs>(args);
		}

		/// <summary>
		/// Handles Erase or Clear from the network and publishes the received args unchanged;
		/// nothing is published if no state existed.
		/// </summary>
		private void StopState(ChatTypingEventArgs args)
		{
			TypingState state;

			lock (_syncEvent)
			{
				state = _states.FirstOrDefault(s => (s.TypingEventArgs.ChatId.Equals(args.ChatId)) && s.TypingEventArgs.From.ID == args.From.ID);

				if (state == null)
					return;

				_states.Remove(state);
				if (_states.Count == 0 && _timer.Enabled)
					_timer.Stop();

			}

			EventBus.Publish<ChatTypingEvent, ChatTypingEventArgs>(args);
		}

		/// <summary>
		/// The first Typing from a contact in a chat publishes an event; later ones only refresh
		/// the timestamp and args, extending the 10 s expiry without new events.
		/// </summary>
		public void AddState(ChatTypingEventArgs args)
		{
		    bool isNew = false;

			TypingState state;
			lock (_syncEvent)
			{
                state = _states.FirstOrDefault(s => (s.TypingEventArgs.ChatId.Equals(args.ChatId)) && s.TypingEventArgs.From.ID == args.From.ID);
				if (state == null)
				{
					state = new TypingState
					{
						Time = DateTime.UtcNow,
						TypingEventArgs = args
					};
					_states.AddLast(state);
					isNew = true;
				}
				else
				{

					state.Time = DateTime.UtcNow;
					state.TypingEventArgs = args;
				}
				if (!_timer.Enabled)
					_timer.Start();
			}

			if (isNew) EventBus.Publish<ChatTypingEvent, ChatTypingEventArgs>(args);
		}

		/// <summary>
		/// Sends our typing status only when it changes the local state: the first Typing per chat
		/// within the window, or an Erase or Clear while a state exists.
		/// </summary>
		public void SendTypingNotification(int chatId, TypingMessage.IsTypingType type)
		{

			bool sent = false;
            switch (type)
            {
                case TypingMessage.IsTypingType.Typing:
					sent = AddNotificationState(chatId,type);
					break;
                case TypingMessage.IsTypingType.Erase:
                case TypingMessage.IsTypingType.Clear:
					sent = RemoveNotificateionState(chatId);
					break;
            }

			// The state is still updated when no transport is registered; only the network send is
			// skipped.
			if (!sent || _transport == null) return;
		    Chat chat = _dao.Chat.GetChatById(chatId, true);
		    if (chat == null)
		        return;
		    _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendTypingNotification(type, chat), "SendTypingNotification", false);
		}

        /// <summary>
        /// Add new state into stack if no state for chat exist
        /// </summary>
        /// <param name="chatId">Chat Id</param>
        /// <param name="typingType">Activity type</param>
        /// <returns>True if was added</returns>
		public bool AddNotificationState(int chatId, TypingMessage.IsTypingType typingType)
		{
			lock (_syncOutput)
			{
                var state = _notificationStates.FirstOrDefault(s => s.ChatId.Equals(chatId));
				if (state != null)
					return false;
				state = new TypingNotificationState
				{
					ChatId = chatId,
					TypingType = typingType,
					Time = DateTime.UtcNow
				};
				_notificationStates.AddLast(state);
				if (_notificationStates.Count > 0 && !_outTimer.Enabled)
					_outTimer.Start();
			}
			return true;
		}

        /// <summary>
        /// Remove set value from stack
        /// </summary>
        /// <param name="chatId">Chat Id to remove</param>
        /// <returns>True if value was removed</returns>
		public bool RemoveNotificateionState(int chatId)
		{
			lock (_syncOutput)
			{
                var state = _notificationStates.FirstOrDefault(s => s.ChatId.Equals(chatId));
				if (state == null)
					return false;
				_notificationStates.Remove(state);
				if (!_notificationStates.Any() && _outTimer.Enabled)
					_outTimer.Stop();
			}
			return true;
		}

		/// <summary>
		/// Equality and hash use ChatId only, so two states for the same chat compare equal.
		/// </summary>
		private class TypingNotificationState
		{
			public DateTime Time { get; set; }

			public int ChatId { get; set; }
            public TypingMessage.IsTypingType TypingType { get; set; }

			protected bool Equals(TypingNotificationState other)
			{
				return ChatId == other.ChatId;
			}

			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj)) return false;
				if (ReferenceEquals(this, obj)) return true;
				if (obj.GetType() != GetType()) return false;
				return Equals((TypingNotificationState)obj);
			}

			public override int GetHashCode()
			{
				return ChatId;
			}
		}

		/// <summary>
		/// Equality combines the timestamp and the event args; LinkedList removal here passes the
		/// same instance that was found, so it is unaffected by this.
		/// </summary>
		private class TypingState
		{
			public DateTime Time { get; set; }

			public ChatTypingEventArgs TypingEventArgs { get; set; }

			protected bool Equals(TypingState other)
			{
				return Time.Equals(other.Time) && Equals(TypingEventArgs, other.TypingEventArgs);
			}

			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj)) return false;
				if (ReferenceEquals(this, obj)) return true;
				if (obj.GetType() != GetType()) return false;
				return Equals((TypingState)obj);
			}

			public override int GetHashCode()
			{
				return (Time.GetHashCode() * 397) ^ (TypingEventArgs != null ? TypingEventArgs.GetHashCode() : 0);
			}
		}

		#region events timer

        /// <summary>
        /// A ResponseOk that finds the profile already confirmed returns without publishing;
        /// otherwise the profile is marked confirmed before the result is mapped.
        /// </summary>
        public void OnPhoneVerification(TransMsg<PhoneVerificationTO> obj) {
            byte code = obj.WrapMessage.ResponseCode;

            if (code == PhoneVerificationTO.ResponseOk) {
                var profile = _dao.KeyValue.GetProfile();
                if (profile.PhoneConfirmed)
                    return;

                profile.PhoneConfirmed = true;
                _dao.KeyValue.Save(profile);
            }

            SmsResultEventArgs args = new SmsResultEventArgs();
            // Any response code other than the three known ones is reported as Error.
            if (code == PhoneVerificationTO.ResponseCodeError) {
                args.ResultStatus = SmsResultEventArgs.Result.CodeInvalid;
            } else if (code == PhoneVerificationTO.ResponseOk) {
                args.ResultStatus = SmsResultEventArgs.Result.PhoneConfirmed;
            } else if (code == PhoneVerificationTO.ResponseSmsSent) {
                args.ResultStatus = SmsResultEventArgs.Result.SmsSent;
            } else {
                args.ResultStatus = SmsResultEventArgs.Result.Error;
            }

            EventBus.Publish<SmsResultEvent, SmsResultEventArgs>(args);

        }

		public void OnProfileImageChage(bool success, string imageId, Exception exception)
		{
            EventBus.Publish<ChangeProfileImageStatusEvent, ChangeProfileImageStatusEventArgs>(new ChangeProfileImageStatusEventArgs
                                                                                                   {
                                                                                                       Status = success,
                                                                                                       ImageId = imageId
                                                                                                   });
		}

		/// <summary>
		/// Marks contacts as loaded on the transport before announcing it.
		/// </summary>
		public void RosterLoaded()
		{
			_transport.ContactsLoaded = true;
            EventBus.Publish<RosterLoadedEvent, EmptyEvent>(new EmptyEvent());
		}

		/// <summary>
		/// Saves the new period and runs a pruning pass straight away, which also replaces the
		/// hourly timer.
		/// </summary>
		public void SetHistoryPeriod(string historyPeriod)
		{
			_dao.KeyValue.SaveHistoyPeriod(historyPeriod);
			ProcessHistoryPeriodAsync();
		}

		/// <summary>
		/// Runs on the thread pool. The default parameters let it serve as the timer's Elapsed
		/// handler; each run disposes the previous timer and arms a new one-shot timer for an hour,
		/// so the passes chain.
		/// </summary>
		public void ProcessHistoryPeriodAsync(object sender = null, ElapsedEventArgs e = null)
		{
			ThreadPool.QueueUserWorkItem(_ =>
				{
					var historyPeriod = _dao.KeyValue.GetHistoyPeriod();
					Console.WriteLine("ProcessHistoryPeriodAsync: started historyPeriod={0}", historyPeriod);

					// With "always", the method returns before the timer is replaced, so no
					// further pass is scheduled from this run.
					if ("always".Equals(historyPeriod))
						return; //stored forever, nothing to do

					if (_messagesHistoryTimer != null)
					{
						_messagesHistoryTimer.Close();
						_messagesHistoryTimer.Dispose();
					}
						
					var latestMessages = _dao.Message.GetLatestChatsMessage();

					foreach (var message in latestMessages)
					{
						// The cutoff for each chat comes from the period and that chat's newest
						// message time in local time, not from the current clock.
						DateTime before = MessageHistoryHelper.GetBeforeDate(historyPeriod, message.Time.ToLocalTime());
						int count = _core.MessageCore.RemoveChatHistory(message.ChatId, before);
						Console.WriteLine("ProcessHistoryPeriodAsync: history removed for chatId={0}, deleted count={1}", message.ChatId, count);
					}

					//set timer to periodically remove old history
					_messagesHistoryTimer = new Timer(MessagesHistoryCheckMinInterval);
					_messagesHistoryTimer.AutoReset = false;
					_messagesHistoryTimer.Elapsed += ProcessHistoryPeriodAsync;
					_messagesHistoryTimer.Start();
				});
		}

		public void VersionUpdate(UpdateVersionInfo info)
		{
            EventBus.Publish<VersionUpdateEvent, VersionUpdateEventArgs>(new VersionUpdateEventArgs
                                                                             {
                                                                                 VersionInfo = info
                                                                             });
		}

		/// <summary>
		/// A null payload means the running version needs no update.
		/// </summary>
		public void OnVersionUpdate(TransMsg<VersionTO> obj)
		{
			if (obj.WrapMessage == null)
			{
				Console.WriteLine("Current version is valid.");
				return;
			}
			var info = obj.WrapMessage;
			var updateInfo = new UpdateVersionInfo
			{
				FileName = info.FileName,
				Name = info.Name,
				Updater = info.Updater,
				Version = info.Version,
                UpdateVersionType = (UpdateVersionInfo.UpdateVersionTypes)Enum.ToObject(typeof(UpdateVersionInfo.UpdateVersionTypes), (int)info.UpdateVersionType),
                Address = info.Location
			};
            EventBus.Publish<VersionUpdateEvent, VersionUpdateEventArgs>(new VersionUpdateEventArgs
                                                                             {
                                                                                 VersionInfo = updateInfo
                                                                             });
		}

		#endregion

		#region network status manager

        /// <summary>
        /// Notifies the network status change.
        /// </summary>
		public void NotifyNetworkStatusChange()
		{
			// Does nothing while no transport is registered.
			if (_transport == null) return;
			_transport.Client.NotifyNetworkChange();
		}


		#endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing the pending delivery timers means no DeliveredFailed status is applied to
        /// messages still awaiting acknowledgement.
        /// </summary>
        public void Dispose()
        {
			_timer.Close(); _timer.Dispose();
			_outTimer.Close(); _outTimer.Dispose();
			lock (_pendingMessages)
			{
				foreach (var item in _pendingMessages)
				{
					Timer t = item.Value;
					t.Stop();
					t.Dispose();
				}
				_pendingMessages.Clear();
			}

        }

        #endregion
	}
}
