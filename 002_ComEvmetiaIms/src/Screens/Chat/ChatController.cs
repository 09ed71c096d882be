/*
 * Runs a chat screen. It owns two Android support loaders, one for the chat entity and one for a
 * page of that chat's messages, and passes their results to a ChatControllerCallback. Event-bus
 * handlers drop events for other chats, then either patch the cached MessagesLoader and re-deliver
 * it through InitLoader, or schedule a delayed loader restart on the UI handler. Opening by
 * contact id first runs the chat loader in lazy mode, whose result supplies the chat id that
 * SetChatID then loads. Send, edit, remove, read and file actions are posted to the transport or
 * db handlers taken from HandlerPool.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Dto;
using Java.Lang;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;
using System;
using System.Linq;
using Uri = Android.Net.Uri;
using Message = Mono.EvmeTia.Core.BL.Models.Message;

namespace Com.Evmetia.Ims.Screens.Chat
{
    public class ChatController: Java.Lang.Object, Android.Support.V4.App.LoaderManager.ILoaderCallbacks
    {
        /// <summary>
        /// Page size for message loading: the starting window on a chat change and the step added
        /// by each loadMore call.
        /// </summary>
        private const int MessageCountPerPage = 20;
        private const int ChatLoaderId = ChatLoader.ID;
        private const int MessageLoaderId = MessagesLoader.ID;

        private Context _context;
        private Android.Support.V4.App.LoaderManager _loaderManager;
        private ChatControllerCallback _callback;
        private int _chatID;
        private int _contactID;
        /// <summary>
        /// Number of messages the next MessagesLoader is asked for. It grows by one page per
        /// loadMore and by one per arrival or send. It resets on a chat change or is raised to the
        /// unread count, e.g. 35 unread gives 35, then loadMore gives 55.
        /// </summary>
        private int _messageCountToLoad = MessageCountPerPage;
        private MessagesLoader _messageLoader;
        private ChatLoader _chatLoader;
        /// <summary>
        /// Set by SetContactId so that the next ChatLoader result is used only to learn the chat
        /// id, not shown.
        /// </summary>
        private bool _isLazyMode;
        /// <summary>
        /// Passed to the callback so the first delivery after a chat change can be told apart from
        /// refreshes. Both flags are reset whenever the chat or contact changes.
        /// </summary>
        private bool _isChatFirstLoaded = true;
        private bool _isMessagesFirstLoaded = true;
        /// <summary>
        /// Kept as fields so the same delegate instance can be posted and later removed from the UI
        /// handler, since RemoveCallbacks matches the exact Runnable/Action.
        /// </summary>
        private Action _restartMessageLoaderAction;
        private Action _restartChatLoaderAction;
        /// <summary>
        /// File path held by SendFile while the chat id is not yet known. It is sent and cleared
        /// when the chat loader next finishes outside lazy mode.
        /// </summary>
        private string _pendingFilePathToSend;

        // handlers
        private Handler _uiHandler;
        private Handler _messagesHandler;
        private Handler _dbHandler;

        private EvmeTiaLogger _logger;

        public ChatController(Context context, ChatControllerCallback callback, Android.Support.V4.App.LoaderManager loaderManager)
        {
            _context = context;
            _loaderManager = loaderManager;
            _callback = callback;

            // Restarts run after a delay, so each checks that the fragment is still added before
            // touching the LoaderManager.
            _restartMessageLoaderAction = () =>
                {
                    if (_callback.IsFragmentAdded())
                    {
                        _loaderManager.RestartLoader(MessageLoaderId, null, this);
                    }
                };

            _restartChatLoaderAction = () =>
                {
                    if (_callback.IsFragmentAdded())
                    {
                        _loaderManager.RestartLoader(ChatLoaderId, null, this);
                    }
                };

            _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);
            _messagesHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport);
            _dbHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
            _logger = EvmetiaLoggerFactory.CreateLogger("ChatController");
        }

        /// <summary>
        /// No-op when the id is unchanged. _chatID of 0 means no chat was ever set, so loaders are
        /// created with InitLoader. Any other previous value, including the -1 left by
        /// SetContactId, takes RestartLoader so that OnCreateLoader builds new loaders with the new
        /// id.
        /// </summary>
        public void SetChatID(int chatID, int unreadMessagesCount)
        {
            if (_chatID != chatID)
            {
                _messageCountToLoad = MessageCountPerPage;
                bool isInitialLoad = 0 == _chatID;
                _chatID = chatID;

                // Widens the first window so all unread messages are loaded, e.g. 35 unread with a
                // page of 20 loads 35.
                if (unreadMessagesCount > _messageCountToLoad)
                {
                    _messageCountToLoad = unreadMessagesCount;
                }

                SubscribeHandlers();

                _isChatFirstLoaded = true;
                _isMessagesFirstLoaded = true;

                if (isInitialLoad)
                {
                    _loaderManager.InitLoader(ChatLoaderId, null, this);
                    _loaderManager.InitLoader(MessageLoaderId, null, this);
                }
                else
                {
                    _loaderManager.RestartLoader(ChatLoaderId, null, this);
                    _loaderManager.RestartLoader(MessageLoaderId, null, this);
                }
            }
        }

        /// <summary>
        /// -1 marks the chat as pending: OnCreateLoader sees a non-positive id and builds the
        /// ChatLoader from the contact id instead. DestroyLoader comes first because InitLoader
        /// would otherwise reuse an existing chat loader and its old data.
        /// </summary>
        public void SetContactId(int contactId)
        {
            _chatID = -1; //wait for chat creating from loader
            _contactID = contactId;
            _isChatFirstLoaded = true;
            _isMessagesFirstLoaded = true;
            _isLazyMode = true;
            _loaderManager.DestroyLoader(ChatLoaderId);
            _loaderManager.InitLoader(ChatLoaderId, null, this);
        }

        #region Loader Members

        /// <summary>
        /// Each call widens the window by one page; the restart goes through the delayed,
        /// de-duplicated RestartLoader helper.
        /// </summary>
        public void loadMore()
        {
            _messageCountToLoad += MessageCountPerPage;

            RestartLoader(_restartMessageLoaderAction);
        }

        #endregion

        #region HandlerPool Members

        public void SubscribeHandlers()
        {
            EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            EventBusSubscriber.Subscribe<MessageAriveEvent, MessageArivedEventArgs>(OnMessageArrived);
            EventBusSubscriber.Subscribe<MessageDeliveredEvent, MessageDeliveredEventArgs>(OnMessageDelivered);
            EventBusSubscriber.Subscribe<MessageDeliveredFailedEvent, MessageDeliveredFailedEventArgs>(OnMessageDeliveredFailed);
            EventBusSubscriber.Subscribe<MessagePreSendEvent, MessagePreSendEventArgs>(OnMessagePreSend);
            EventBusSubscriber.Subscribe<MessageModificationEvent, MessageModificationEventArgs>(OnMessageModified);
            EventBusSubscriber.Subscribe<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs>(OnMessageFileStatusChanged);
            EventBusSubscriber.Subscribe<MessageReadEvent, MessageReadEventArgs>(OnMessageRead);
            EventBusSubscriber.Subscribe<MessageModificationEvent, MessageModificationEventArgs>(OnMessageModified);
            EventBusSubscriber.Subscribe<ChatTypingEvent, ChatTypingEventArgs>(OnChatTypingNotification);
            EventBusSubscriber.Subscribe<ChatUpdateEvent, ChatUpdateEventArgs>(OnChatUpdated);
        }

        public void UnSubscribeHandlers()
        {
            EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            EventBusSubscriber.UnSubscribe<MessageAriveEvent, MessageArivedEventArgs>(OnMessageArrived);
            EventBusSubscriber.UnSubscribe<MessageDeliveredEvent, MessageDeliveredEventArgs>(OnMessageDelivered);
            EventBusSubscriber.UnSubscribe<MessageDeliveredFailedEvent, MessageDeliveredFailedEventArgs>(OnMessageDeliveredFailed);
            EventBusSubscriber.UnSubscribe<MessagePreSendEvent, MessagePreSendEventArgs>(OnMessagePreSend);
            EventBusSubscriber.UnSubscribe<MessageModificationEvent, MessageModificationEventArgs>(OnMessageModified);
            EventBusSubscriber.UnSubscribe<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs>(OnMessageFileStatusChanged);
            EventBusSubscriber.UnSubscribe<MessageReadEvent, MessageReadEventArgs>(OnMessageRead);
            EventBusSubscriber.UnSubscribe<MessageModificationEvent, MessageModificationEventArgs>(OnMessageModified);
            EventBusSubscriber.UnSubscribe<ChatTypingEvent, ChatTypingEventArgs>(OnChatTypingNotification);
            EventBusSubscriber.UnSubscribe<ChatUpdateEvent, ChatUpdateEventArgs>(OnChatUpdated);

            // Drops restarts still queued on the UI handler, so none fire after the handlers are
            // removed.
            _uiHandler.RemoveCallbacks(_restartMessageLoaderAction);
            _uiHandler.RemoveCallbacks(_restartChatLoaderAction);
        }


        /// <summary>
        /// True for any non-zero id, including the pending value -1 set by SetContactId.
        /// </summary>
        private bool EnsureChatInitialized
        {
            get { return 0 != _chatID; }
        }

        /// <summary>
        /// Accepts an event only when a chat has been set and the event's chat is non-null with the
        /// same ID as _chatID.
        /// </summary>
        private bool ProcessChat(Mono.EvmeTia.Core.BL.Models.Chat chat)
        {
            return EnsureChatInitialized && null != chat && _chatID == chat.ID;
        }

        private void OnContactStatusChange(ContactStatusEventArgs args)
        {
            // Ignored unless the chat loader holds a chat with a participant whose contact ID
            // matches; All returns true when no participant matches.
            if (!EnsureChatInitialized || null == _chatLoader || null == _chatLoader.GetEntity(0) || _chatLoader.GetEntity(0).Participants.All(p => p.Contact.ID != args.Contact.ID))
            {
                return;
            }

            _logger.D("OnContactStatusChange: args.Contact.ID=" + args.Contact.ID);
            _callback.OnContactStatusChanged(args);
        }

        private void OnMessageArrived(MessageArivedEventArgs args)
        {
            _logger.D("OnMessageArrived: args.Message.ID=" + args.Message.ID + " args.Message.From=" + args.Message.From + " messageStatus=" + args.Message.MessageStatus);
            if (ProcessChat(args.Chat))
            {
                // The window grows by one on the UI thread before the restart, so the new message
                // is added without dropping the oldest shown one, e.g. 20 becomes 21.
                _callback.SafeCallOnUI(() =>
                    {
                        _messageCountToLoad++;
                        RestartLoader(_restartMessageLoaderAction);
                    });
                _callback.OnMessageArrived(args);
            }
        }

        private void OnMessageDelivered(MessageDeliveredEventArgs args)
        {
            _logger.D("OnMessageDelivered: args.Message.ID=" + args.Message.ID);
            // UpdateMessage patches the loader's data in place. InitLoader with an existing id
            // reuses that loader and re-delivers its data to OnLoadFinished instead of running a
            // new query.
            if (ProcessChat(args.Chat) && null != _messageLoader)
            {
                _callback.SafeCallOnUI(() =>
                    {
                        _messageLoader.UpdateMessage(args.Message);
                        _loaderManager.InitLoader(MessageLoaderId, null, this);
                    });
            }
        }

        private void OnMessageDeliveredFailed(MessageDeliveredFailedEventArgs args)
        {
            _logger.D("OnMessageDeliveredFailed: args.Message.ID=" + args.Message.ID);
            if (ProcessChat(args.Chat) && null != _messageLoader)
            {
                _callback.SafeCallOnUI(() =>
                    {
                        _messageLoader.UpdateMessage(args.Message);
                        _loaderManager.InitLoader(MessageLoaderId, null, this);
                    });
            }
        }

        private void OnMessagePreSend(MessagePreSendEventArgs args)
        {
            _logger.D("OnMessagePreSend: args.Message.ID=" + args.Message.ID);
            if (ProcessChat(args.Chat))
            {
                RestartLoader(_restartMessageLoaderAction);
            }
        }

        private void OnMessageFileStatusChanged(MessageFileStatusChangedEventArgs args)
        {

            // Returns when args is null or the event belongs to another chat. While _chatID is 0,
            // events from any chat pass this check.
            if (null == args || (EnsureChatInitialized && args.ChatID != _chatID))
            {
                _logger.D("OnMessageFileStatusChanged: args is null");
                return;
            }

            _logger.D("OnMessageFileStatusChanged: args.MessageHash=" + args.MessageHash + " args.Progress=" + args.Progress + " args.Status=" + args.Status);

            // Any status other than Processing triggers a full, delayed reload. Progress updates
            // are patched into the loader in place, so progress ticks do not each cause a query.
            if (FileStatusType.Processing != args.Status)
            {
                RestartLoader(_restartMessageLoaderAction);
                return;
            }

            _callback.SafeCallOnUI(() =>
                {
                    // Checked inside the UI callback because the messages loader may not have
                    // delivered yet when the event arrives.
                    if (null == _messageLoader)
                    {
                        return;
                    }

                    _messageLoader.ProcessFile(args);
                    _loaderManager.InitLoader(MessageLoaderId, null, this);
                });
        }



        private void OnMessageRead(MessageReadEventArgs args)
        {
            _logger.D("OnMessageRead: args=" + args);
            // Reacts only to reads by the other side, and only for messages the current loader
            // holds, matched by message hash.
            if (EnsureChatInitialized && _messageLoader != null && !args.ReadByMe && _messageLoader.HasMessage(args.Message.MsgHashCode))
            {
                _callback.SafeCallOnUI(() =>
                    {
                        _messageLoader.UpdateMessage(args.Message);
                        _loaderManager.InitLoader(MessageLoaderId, null, this);
                    });
            }
        }

        private void OnMessageModified(MessageModificationEventArgs args)
        {
            _logger.D("OnMessageModified: " + args.Message.MessageVersion + " Type : " + args.Message.MessageStatus + " Action : " + args.Action);

            if (!ProcessChat(args.Chat) || null == _messageLoader)
            {
                return;
            }

            //ensure our modification event related to our own chat
            _callback.SafeCallOnUI(() =>
                {
                    _messageLoader.UpdateMessage(args.Message);
                    _loaderManager.InitLoader(MessageLoaderId, null, this);
                });
        }

        private void OnChatTypingNotification(ChatTypingEventArgs args)
        {
            _logger.D("OnChatTypingNotification: args=" + args);
            if (_chatID == args.ChatId)
            {
                // Typing notifications reach the callback only for a loaded one-to-one chat; group
                // chats are skipped.
                var chat = null != _chatLoader ? _chatLoader.GetEntity(0) : null;
                if (null != chat && !chat.IsGroup)
                    _callback.OnChatTypingNotification(args);
            }
        }

        private void OnChatUpdated(ChatUpdateEventArgs args)
        {
            _logger.D("OnChatUpdated: args=" + args);
            if (ProcessChat(args.Chat))
            {
                // Changes to the message list or a cleared chat reload the messages. Every other
                // update type reloads the chat entity.
                if (ChatUpdateEventArgs.ChatUpdateType.ChangedChatMessages == args.Type || ChatUpdateEventArgs.ChatUpdateType.ClearedChat == args.Type)
                {
                    RestartLoader(_restartMessageLoaderAction);
                }
                else
                {
                    RestartLoader(_restartChatLoaderAction);
                }
            }
        }

        #endregion

        #region ILoaderCallbacks implementation

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            if (ChatLoaderId == id)
            {
                // Ids of 0 or -1 both fall back to the contact id, and the false flag tells
                // ChatLoader which kind of id it received.
                bool chatIDExist = _chatID > 0;
                return new ChatLoader(_context, chatIDExist ? _chatID : _contactID, chatIDExist);
            }

            if (MessageLoaderId == id)
            {
                return new MessagesLoader(_context, _chatID, _messageCountToLoad);
            }

            // Unknown loader ids get no loader.
            return null;
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            if (loader is ChatLoader)
            {
                // In lazy mode the contact-based ChatLoader is destroyed and its chat's id is
                // passed to SetChatID. Because _chatID is -1 at this point, that call restarts
                // both loaders with the real id. The early return keeps this result from reaching
                // the callback.
                if (_isLazyMode)
                {
                    _isLazyMode = false;
                    var chat = ((ChatLoader)loader).GetEntity(0);
                    _loaderManager.DestroyLoader(ChatLoaderId);
                    SetChatID(chat.ID, chat.UnreadMessagesCount);
                    return;
                }

                // A file requested before the chat was known is sent here. By now SetChatID has
                // stored the real id, so SendFile posts it instead of deferring again.
                if (!string.IsNullOrEmpty(_pendingFilePathToSend))
                {
                    SendFile(_pendingFilePathToSend);
                    _pendingFilePathToSend = null;
                }

                _chatLoader = (ChatLoader)loader;
                _callback.OnChatLoaded(_chatLoader, _isChatFirstLoaded);
                _isChatFirstLoaded = false;
                return;
            }

            if (loader is MessagesLoader)
            {
                _messageLoader = (MessagesLoader)loader;
                // The last argument is true when the loader returned exactly as many messages as
                // requested, meaning older ones may exist. For example, asking for 40 and getting
                // 40 gives true; getting 33 gives false.
                _callback.OnMessagesLoaded(_messageLoader, _isMessagesFirstLoaded, _messageLoader.Count == _messageCountToLoad);
                _isMessagesFirstLoaded = false;
            }
        }
        #endregion

        #region ChatRequests implementation

        /// <summary>
        /// Removing before posting collapses bursts of events within 100 ms into a single restart
        /// of the given loader.
        /// </summary>
        private void RestartLoader(Action action)
        {
            _uiHandler.RemoveCallbacks(action);
            _uiHandler.PostDelayed(action, 100);
        }

        /// <summary>
        /// Marks the chat active and cancels its notification only when active is true and a chat
        /// is loaded. Every other case, including active with no chat loaded yet, closes the active
        /// chat.
        /// </summary>
        public void SetChatActiveState(bool active)
        {
            if (null != _chatLoader && null != _chatLoader.GetEntity(0))
            {
                if (active)
                {
                    EvmeTiaApplication.App.Core.Chat.SetActiveChat(_chatLoader.GetEntity(0).ID);
                    EvmeTiaApplication.App.NotificationManager.CancelChatMessageNotification(_chatLoader.GetEntity(0).ID);
                    return;
                }
            }

            EvmeTiaApplication.App.Core.Chat.CloseActiveChat();
        }

        public void SendMessage(string message)
        {
            _logger.D("SendMessage request: message=" + message);

            if (string.IsNullOrEmpty(message) || null == _chatLoader || null == _chatLoader.GetEntity(0))
            {
                return;
            }

            // The window grows before sending so that the next message load includes the outgoing
            // message alongside the messages already shown.
            _messageCountToLoad++;

            // The chat is read from the loader when the posted action runs on the transport
            // handler, not when SendMessage is called.
            _messagesHandler.Post(() =>
                {
                    _logger.D("SendMessage process: message=" + message);
                    EvmeTiaApplication.App.Core.Event.SendMessage(message, _chatLoader.GetEntity(0).ID);
                });
        }

        public void SendTypingNotification(TypingMessage.IsTypingType typingType)
        {
            // Typing notifications are not sent for group chats or before the chat is loaded.
            if (null == _chatLoader || null == _chatLoader.GetEntity(0) || _chatLoader.GetEntity(0).IsGroup)
                return;

            _messagesHandler.Post(() =>
                {
                    EvmeTiaApplication.App.Core.Event.SendTypingNotification(_chatLoader.GetEntity(0).ID, typingType);
                });
        }

        public void SendFile(string path)
        {
            // Deferred while _chatID is 0 or the pending -1. Only the latest path is kept, so a
            // second call before the chat loads replaces the first.
            if (!EnsureChatInitialized || _chatID < 0)
            {
                _pendingFilePathToSend = path;
                return;
            }

            _messagesHandler.Post(() =>
                {
                    EvmeTiaApplication.App.Core.File.SendFile(path, _chatID);
                });
        }

        public void EditMessage(int msgId, string text)
        {
            _dbHandler.Post(() =>
                {
                    EvmeTiaApplication.App.Core.Message.EditMessage(msgId, text);
                });
        }

        public void RemoveMessage(Message message)
        {
            _dbHandler.Post(() =>
                {
                    // Removes a single message by wrapping its ID in a one-item list for the
                    // chat-wide removal call.
                    EvmeTiaApplication.App.Core.Message.RemoveMessages(_chatID, new System.Collections.Generic.List<int> { message.ID });
                });
        }

        public void SetReadMessageStatus(Message msg)
        {
            // The read status is written on the db handler first. The UI-side loader patch and
            // re-delivery follow only after that write.
            _dbHandler.Post(() =>
                {
                    EvmeTiaApplication.App.Core.Message.SetReadMessageStatus(msg.ID);
                    _callback.SafeCallOnUI(() =>
                        {
                            _messageLoader.UpdateMessage(msg);
                            _loaderManager.InitLoader(MessageLoaderId, null, this);
                        });
                });
        }

        #endregion

        #region FileController implementation
        public void ConfirmDownloadFile(int messageId, int messageInfId)
        {

            _messagesHandler.Post(() =>
                {
                    // File details are looked up by messageInfId on the transport handler. The
                    // destination URI is built from the file's name inside FileUtils.FileDir.
                    File fileInfo = EvmeTiaApplication.App.Core.File.GetFile(messageInfId);
                    Uri uri = FileUtils.CreateFileUri(FileUtils.FileDir, fileInfo.Name, true);
                    // The download starts only when external storage is usable and has more free
                    // space than the file length; otherwise a toast names the reason. When free
                    // space equals the length exactly, neither later branch matches and no toast
                    // is shown.
                    if (FileUtils.CheckExternalStorageState() && FileUtils.GetExternalStorageAvailableSpace() > fileInfo.Length)
                    {
                        try
                        {
                            EvmeTiaApplication.App.Core.File.DownloadFile(messageId, uri.Path);
                        }
                        catch (ServiceException ex)
                        {
                            // An already-existing file gets a fixed message. Any other service
                            // error shows the exception's own message.
                            if (ex.Code == ServiceException.ErrorCodes.FileAlreadyExsist)
                            {
                                Android.Widget.Toast.MakeText(_context, "File already exist.", Android.Widget.ToastLength.Short).Show();
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(_context, ex.Message, Android.Widget.ToastLength.Short).Show();
                            }
                        }
                    }
                    else if (!FileUtils.CheckExternalStorageState())
                    {
                        Android.Widget.Toast.MakeText(_context, "Can't write file to SDCard", Android.Widget.ToastLength.Short).Show();
                    }
                    else if (FileUtils.GetExternalStorageAvailableSpace() < fileInfo.Length)
                    {
                        Android.Widget.Toast.MakeText(_context, "Not enough space on SDCard", Android.Widget.ToastLength.Short).Show();
                    }
                });
        }

        public void DeclineDownloadFile(int messageId, int contactId)
        {

            _messagesHandler.Post(() =>
                {
                    EvmeTiaApplication.App.Core.File.CancelFileDownload(messageId, contactId);
                });
        }

        /// <summary>
        /// Uses the same CancelFileDownload call as DeclineDownloadFile, with the same message and
        /// contact ids.
        /// </summary>
        public void DeclineSendFile(int messageId, int contactId)
        {
            _messagesHandler.Post(() =>
                {
                    EvmeTiaApplication.App.Core.File.CancelFileDownload(messageId, contactId);
                });
        }

        #endregion
    }
}
