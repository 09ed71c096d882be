/*
 * Exposes one peer-to-peer node to the rest of the application as a flat facade over a single node
 * object, picked by node type when constructed. Nearly every send method fetches a typed event
 * object from the node's HandlerMgr and passes its arguments on, sometimes after wrapping them in
 * a transfer object stamped with the local user's id. Nearly every event forwards add and remove
 * to HandlerMgr, to the node's FileManager, or to the node itself, so the subscribers live there
 * and not here. Apart from OnClose and OnError, the node reference is the only state this class
 * holds. The file download and restore sends register an output state in FileManager before
 * sending, and pass that state's callback with the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brunet.Applications;
using Brunet.Security.PeerSec.Symphony;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using LordaNix.Cry.Senders;
using LordaNix.Dto;
using LordaNix.Dto.Sync;
using Mono.Security.X509;

namespace LordaNix.Cry
{
    public class P2PClient
    {
        /// <summary>
        /// Assigned once in the constructor, either a SmartNode for NodeType.Limited or a
        /// ClientNode otherwise, and never replaced. Every forwarding member goes through it, so
        /// the rest of the class doesn't depend on which node type was chosen.
        /// </summary>
        private readonly ClientNode _client;
        /// <summary>
        /// Forwards to the node's ReInitHandlers. Handlers added through the HandlerMgr-backed
        /// events below are stored in that manager, not in this class, so this call acts on the
        /// manager's copy.
        /// </summary>
        public void ClearAllHandlers()
        {
            _client.ReInitHandlers();
        }
        public bool IsConnected()
        {
            return _client.IsConnected();
        }
        /// <summary>
        /// Forwards to NotifyNetworkChage on the node, spelled as it stands there.
        /// </summary>
        public void NotifyNetworkChange()
        {
            _client.NotifyNetworkChage();
        }
        /// <summary>
        /// Reads the node's _localUser field directly. Its UserId is the same value this class
        /// writes into profiles, sync requests and sync responses, and its DeviceType is sent with
        /// version checks.
        /// </summary>
        public CryUser LocalUser
        {
            get { return _client._localUser; }
        }
        /// <summary>
        /// If the node has no SymphonySecurityOverlord, the method returns and the certificate is
        /// dropped without an error. Otherwise the raw bytes are parsed as an X509 certificate and
        /// passed to the certificate handler as a CA.
        /// </summary>
        public void AddCACertificate(byte[] data)
        {
            var sec = _client.AppNode.SymphonySecurityOverlord;
            if (sec == null)
                return;
            sec.CertificateHandler.AddCACertificate(new X509Certificate(data));
        }
        /// <summary>
        /// Forwards subscriptions straight to FileManager.StateAdded. FileStateRemoved below does
        /// the same with StateRemoved, so handlers attach to the manager's own events.
        /// </summary>
        public event EventHandler<TransmitionFileStateArgs> FileStateAdded
        {
            add { _client.FileManager.StateAdded += value; }
            remove { _client.FileManager.StateAdded -= value; }
        }
        public event EventHandler<TransmitionFileStateArgs> FileStateRemoved
        {
            add { _client.FileManager.StateRemoved += value; }
            remove { _client.FileManager.StateRemoved -= value; }
        }
        /// <summary>
        /// Forwards to the node's own event. UpdateCertificate below is the member of this class
        /// that hands the node a new private key and certificate, and it passes both byte arrays on
        /// unchanged.
        /// </summary>
        public event EventHandler CertificateExpired
        {
            add { _client.CertificateExpired += value; }
            remove { _client.CertificateExpired -= value; }
        }
        public void UpdateCertificate(byte[] privateKey, byte[] certificateData)
        {
            _client.UpdateCertificate(privateKey, certificateData);
        }

        /// <summary>
        /// Subscribes with an int payload to GetFileEvent, the same event type DownloadFile uses to
        /// send its file request.
        /// </summary>
        public event Action<TransMsg<int>> OnFileStateChange
        {
            add { _client.HandlerMgr.Subscribe<GetFileEvent, int>(value); }
            remove { _client.HandlerMgr.UnSubscribe<GetFileEvent, int>(value); }
        }
        /// <summary>
        /// Unlike most events here, this one attaches to StatusEvent on the FileEvent instance
        /// itself rather than through Subscribe. Handlers therefore get FileEventArgs and not a
        /// TransMsg wrapper. SendFile uses the same FileEvent instance.
        /// </summary>
        public event Action<FileEventArgs> OnFileStatusChange
        {
            add { _client.HandlerMgr.GetEvent<FileEvent>().StatusEvent += value; }
            remove { _client.HandlerMgr.GetEvent<FileEvent>().StatusEvent -= value; }
        }

        /// <summary>
        /// Subscribes to RpcChatEvent, the same event type that SendChatMessage and SendFileMessage
        /// send through.
        /// </summary>
        public event Action<TransMsg<ChatPacket>> OnMessage
        {
            add { _client.HandlerMgr.Subscribe<RpcChatEvent, ChatPacket>(value); }
            remove { _client.HandlerMgr.UnSubscribe<RpcChatEvent, ChatPacket>(value); }
        }

        public event EventHandler OnClose;

        /// <summary>
        /// Subscribes to PresenceEvent. The four subscription send methods and ChangeStatus use
        /// that same event type.
        /// </summary>
        public event Action<TransMsg<Presence>> OnPresence
        {
            add { _client.HandlerMgr.Subscribe<PresenceEvent, Presence>(value); }
            remove { _client.HandlerMgr.UnSubscribe<PresenceEvent, Presence>(value); }
        }

        public event EventHandler OnError;
        /// <summary>
        /// OnRosterItem and OnRosterEnd both attach to the same RosterEvent instance fetched from
        /// HandlerMgr. They take plain delegates, with no TransMsg wrapper and no sender
        /// information.
        /// </summary>
        public event Action<RosterItemTO> OnRosterItem
        {
            add { _client.HandlerMgr.GetEvent<RosterEvent>().ItemArrive += value; }
            remove { _client.HandlerMgr.GetEvent<RosterEvent>().ItemArrive -= value; }
        }
        public event Action OnRosterEnd
        {
            add { _client.HandlerMgr.GetEvent<RosterEvent>().RosterEnd += value; }
            remove { _client.HandlerMgr.GetEvent<RosterEvent>().RosterEnd -= value; }
        }

        /// <summary>
        /// Forwards to the node's NodeStatusChange event.
        /// </summary>
        public event EventHandler<NodeStatusChangeEventArgs> NodeStatusChange
        {
            add { _client.NodeStatusChange += value; }
            remove { _client.NodeStatusChange -= value; }
        }

        /// <summary>
        /// The int payload pairs with the messageHash argument that SendMessageRead sends through
        /// the same MessageReadEvent.
        /// </summary>
        public event Action<TransMsg<int>> OnMessageRead
        {
            add
            {
                _client.HandlerMgr.Subscribe<MessageReadEvent, int>(value);
            }
            remove
            {
                _client.HandlerMgr.UnSubscribe<MessageReadEvent, int>(value);
            }
        }

        //constructor
        public P2PClient(NodeConfig node_config, CryUser user)
        {
            // The mobile SmartNode (leaf address, limited node) is for NodeType.Limited; a Server
            // node is a full ClientNode. Callers hold the same ClientNode-typed field either way.
            if (node_config.Type == NodeType.Limited)
                _client = new SmartNode(node_config, user);
            else
                _client = new ClientNode(node_config, user);
        }
        /// <summary>
        /// Passes every argument, including the SendCallback, unchanged to
        /// RpcChatEvent.SendChatMessage.
        /// </summary>
        public void SendChatMessage(long toId, string msg, string subject, int messageId, Guid? chatGuid, DateTime time, byte contentType, SendCallback sc)
        {
            _client.HandlerMgr.GetEvent<RpcChatEvent>().SendChatMessage(toId, msg, subject, messageId, chatGuid, time, contentType, sc);
        }
        /// <summary>
        /// Unlike most sends here, the matching roster items come back as the return value of the
        /// call rather than through an event.
        /// </summary>
        public IList<RosterItemTO> SendFindRequest(string findString)
        {
            return _client.HandlerMgr.GetEvent<FindEvent>().SendFindRequest(findString);
        }
        /// <summary>
        /// This and the three methods below send the four subscription messages through one
        /// PresenceEvent instance. Only this one carries a text message with the request.
        /// </summary>
        public void SendSubscriptionRequestSync(long userId, string message)
        {
            _client.HandlerMgr.GetEvent<PresenceEvent>().SendSubscriptionRequestSync(userId, message);
        }

        /// <summary>
        /// The argument order is reversed when passing on: SendRPC takes the target userId first
        /// and the messageHash second.
        /// </summary>
        public void SendMessageRead(int messageHash, long userId)
        {
            _client.HandlerMgr.GetEvent<MessageReadEvent>().SendRPC(userId, messageHash);
        }

        public void SendSubscribedRequestSync(long userId)
        {
            _client.HandlerMgr.GetEvent<PresenceEvent>().SendSubscribedRequestSync(userId);
        }

        public void SendUnsubscribeRequestSync(long userId)
        {
            _client.HandlerMgr.GetEvent<PresenceEvent>().SendUnsubscribeRequestSync(userId);
        }

        public void SendUnsubscribedRequestSync(long userId)
        {
            _client.HandlerMgr.GetEvent<PresenceEvent>().SendUnsubscribedRequestSync(userId);
        }

        /// <summary>
        /// Sends the new show status through the same PresenceEvent instance used for subscription
        /// requests.
        /// </summary>
        public void ChangeStatus(ShowTypes show)
        {
            _client.HandlerMgr.GetEvent<PresenceEvent>().ChangeStatus(show);
        }
        /// <summary>
        /// Builds a ProfileTO keyed by the local user's id and sends it with SendRpcToServer. The
        /// caller gets no result back; the overload below takes success and error callbacks and
        /// uses UpdateProfile instead.
        /// </summary>
        public void UpdateUserInfo(string username, string email, string phone, string countryCode)
        {
            var profile = new ProfileTO(_client._localUser.UserId) { Name = username, Email = email, Phone = phone, PhoneCountryCode = countryCode };
            _client.HandlerMgr.GetEvent<ProfileEvent>().SendRpcToServer(profile);
        }

        /// <summary>
        /// Builds the same ProfileTO as the overload above but reports the outcome through
        /// onSuccess or onError.
        /// </summary>
        public void UpdateUserInfo(string username, string email, string phone, string countryCode, Action<bool> onSuccess, Action<Exception> onError)
        {
            var profile = new ProfileTO(_client._localUser.UserId) { Name = username, Email = email, Phone = phone, PhoneCountryCode = countryCode };
            _client.HandlerMgr.GetEvent<ProfileEvent>().UpdateProfile(profile, onSuccess, onError);
        }

        /// <summary>
        /// Returns the string produced by ImageEvent.UpdateImage for the uploaded bytes.
        /// </summary>
        public string UpdateImage(byte[] Data)
        {
            return _client.HandlerMgr.GetEvent<ImageEvent>().UpdateImage(Data);
        }

        /// <summary>
        /// Passes currentImageId along with the user id. The returned tuple pairs a string with the
        /// image bytes, as produced by ImageEvent.
        /// </summary>
        public Tuple<string, byte[]> GetUserImage(long userId, string currentImageId)
        {
            return _client.HandlerMgr.GetEvent<ImageEvent>().GetUserImage(userId, currentImageId);
        }

        /// <summary>
        /// Run, Stop and Sleep forward the node's lifecycle calls one to one. The constructor is
        /// expected to have run first, since all three go through _client.
        /// </summary>
        public void Run()
        {
            _client.Run();
        }
        public void Stop()
        {
            _client.Stop();
        }

        public void Sleep()
        {
            _client.Sleep();
        }

        /// <summary>
        /// Sends a chat entry carrying the file name and size through RpcChatEvent. The file bytes
        /// themselves go through SendFile or DownloadFile.
        /// </summary>
        public void SendFileMessage(long toId, string fileName, long fileSize, int messageId, Guid? chatGuid, DateTime time, SendCallback sc)
        {
            _client.HandlerMgr.GetEvent<RpcChatEvent>().SendFileMessage(toId, fileName, fileSize, messageId, chatGuid, time, sc);
        }
        /// <summary>
        /// The stream argument moves from first to fourth position when passed on to
        /// FileEvent.SendFile, and requestor goes first.
        /// </summary>
        public void SendFile(FileStream stream, long requestor, string address, int fileHash, int uniqueId, long offset)
        {
            _client.HandlerMgr.GetEvent<FileEvent>().SendFile(requestor, address, fileHash, stream, uniqueId, offset);
        }

        /// <summary>
        /// Creates an output state with offset 0, so the download starts from the first byte. The
        /// state is registered in FileManager before the GetFileEvent request is sent, and the
        /// request carries that state's CallBack. For example, DownloadFile(42, h, 1000, s)
        /// registers a state for user 42 and file hash h, covering 1000 bytes from offset 0.
        /// </summary>
        public void DownloadFile(long from, int fileHash, long fileLength, FileStream stream)
        {
            var fileState = new OutputFileStateMulti(_client, stream, fileHash, from, fileLength, 0);
            _client.FileManager.AddState(fileState);
            _client.HandlerMgr.GetEvent<GetFileEvent>().SendRPC(from, fileHash, fileState.CallBack);
        }

        /// <summary>
        /// Notifies the peer through CancelFileEvent first, then cancels the local download state
        /// in FileManager with a null third argument.
        /// </summary>
        public void CancelFileDownload(long userId, int fileHash)
        {
            _client.HandlerMgr.GetEvent<CancelFileEvent>().SendRPC(userId, fileHash);
            _client.FileManager.CancelFileDownload(fileHash, userId, null);
        }

        /// <summary>
        /// Sends typing notification to user.
        /// </summary>
        /// <param name="toUser">User id to send notification.</param>
        /// <param name="typingType">Type of typing.</param>
        /// <param name="guid">Conversaiton guid of typing.</param>
        public void SendTypingNotification(long toUser, TypingMessage.IsTypingType typingType, Guid? guid)
        {
            // Wraps the typing type and conversation guid in a new TypingMessage and sends it to
            // the given user id.
            _client.HandlerMgr.GetEvent<TypingEvent>().SendTypingEvent(toUser, new TypingMessage() { Type = typingType, ChatGuid = guid });
        }
        /// <summary>
        /// Occurs when user type any symbol in conversation.
        /// </summary>
        public event Action<TransMsg<TypingMessage>> OnTypingNotification
        {
            add { _client.HandlerMgr.Subscribe<TypingEvent, TypingMessage>(value); }
            remove { _client.HandlerMgr.UnSubscribe<TypingEvent, TypingMessage>(value); }
        }


        /// <summary>
        /// Occurs when sent request to detect missed and diff messages
        /// </summary>
        public event Action<TransMsg<SyncRequest>> OnBaseSyncRequest
        {
            // Subscribes to BaseSyncEvent, the same event type that SendBaseSync sends through.
            add { _client.HandlerMgr.Subscribe<BaseSyncEvent, SyncRequest>(value); }
            remove { _client.HandlerMgr.UnSubscribe<BaseSyncEvent, SyncRequest>(value); }
        }

        /// <summary>
        /// Sends request to detect missed and diff messages
        /// </summary>
        /// <param name="userId">User who is asking for syncronization</param>
        /// <param name="syncChats">List of chats for syncronization</param>
        public void SendBaseSync(long userId, IList<SyncChat> syncChats)
        {
            // userId is the peer the request goes to, while RequestorUserId is always the local
            // user. DirectChatId is fixed at 0 for every base sync request.
            var syncRequest = new SyncRequest { ChatTimeStamps = syncChats, DirectChatId = 0, RequestorUserId = _client._localUser.UserId };
            _client.HandlerMgr.GetEvent<BaseSyncEvent>().SendRPC(userId, syncRequest);
        }

        /// <summary>
        /// Occurs when received result of re-syncronization
        /// </summary>
        public event Action<TransMsg<SyncResponse>> OnBaseSyncResponse
        {
            add { _client.HandlerMgr.Subscribe<BaseSyncResponseEvent, SyncResponse>(value); }
            remove { _client.HandlerMgr.UnSubscribe<BaseSyncResponseEvent, SyncResponse>(value); }
        }

        /// <summary>
        /// Sends result of re-syncronization
        /// </summary>
        /// <param name="nodeAddress">Address of a node that asked for resync</param>
        /// <param name="missed">Chats that are on this device but not on device where it was requested</param>
        /// <param name="diffs">Chats that are on this device but where messages are different</param>
        /// <param name="ok">Just ok chats</param>
        public void SendBaseSyncResponse(string nodeAddress, List<Guid> missed, List<Guid> diffs, List<Guid> ok)
        {
            // Addressed by node address rather than user id. The three guid lists go out as
            // missed, with diffs and ok, and Owner is set to the local user.
            _client.HandlerMgr.GetEvent<BaseSyncResponseEvent>().SendRPC(nodeAddress, new SyncResponse(){ChatMissed = missed,ChatWithDiffs = diffs,ChatOk = ok,Owner = _client._localUser.UserId});
        }
        /// <summary>
        /// Occurs when one device asked for chat details
        /// </summary>
        public event Action<TransMsg<List<Guid>>> OnGetChatDetails
        {

            // Handlers get the list of chat guids that arrive through ChatDetailsEvent.
            add { _client.HandlerMgr.Subscribe<ChatDetailsEvent, List<Guid>>(value); }
            remove { _client.HandlerMgr.UnSubscribe<ChatDetailsEvent, List<Guid>>(value); }
        }

        /// <summary>
        /// Sends Guids of chats to request what does ot changed since some time
        /// </summary>
        /// <param name="nodeAddress">Node address that has been modified</param>
        /// <param name="chatIds">List of chat ids in GUID that have been modified and missed</param>
        public void GetChatDetails(string nodeAddress, List<Guid> chatIds)
        {
            // Despite its name, this returns nothing. It only sends the guid list through
            // ChatDetailsEvent, the same event type that OnGetChatDetails subscribes to.
            _client.HandlerMgr.GetEvent<ChatDetailsEvent>().SendRPC(nodeAddress, chatIds);
        }

        /// <summary>
        /// Sends all updates from chat since miss message time stamp
        /// </summary>
        /// <param name="nodeAddress">Node that required updates for chat</param>
        /// <param name="details">Updated details</param>
        public void SendChatDetails(string nodeAddress, SyncChatDetailsTO details)
        {
            // Sends through FullChatDetailsEvent, so receivers see the details through
            // OnFullChatDetails.
            _client.HandlerMgr.GetEvent<FullChatDetailsEvent>().SendRPC(nodeAddress, details);
        }

        /// <summary>
        /// Occurs when sync result arrived
        /// </summary>
        public event Action<TransMsg<SyncChatDetailsTO>> OnFullChatDetails
        {
            add { _client.HandlerMgr.Subscribe<FullChatDetailsEvent, SyncChatDetailsTO>(value); }
            remove { _client.HandlerMgr.UnSubscribe<FullChatDetailsEvent, SyncChatDetailsTO>(value); }
        }

        /// <summary>
        /// Occurs when sync participant list arrived
        /// </summary>
        public event Action<TransMsg<SyncParticipant>> OnParticipantsSync
        {
            add { _client.HandlerMgr.Subscribe<SyncParticipantsEvent, SyncParticipant>(value); }
            remove { _client.HandlerMgr.UnSubscribe<SyncParticipantsEvent, SyncParticipant>(value); }
        }

        /// <summary>
        /// Send participant list after re-sync for details of chat
        /// </summary>
        /// <param name="nodeAddress">Node that asked for updates</param>
        /// <param name="chatId">Chat guid to proccess participants</param>
        /// <param name="participants">Participants of chat with Guid</param>
        public void SendSyncParticipantsRequest(string nodeAddress, Guid chatId, IList<ParticipantTO> participants)
        {
            // Packs the chat guid and participant list into a SyncParticipant, which receivers see
            // through OnParticipantsSync.
            var syncParticipants = new SyncParticipant() { ChatGuid = chatId, Participants = participants };
            _client.HandlerMgr.GetEvent<SyncParticipantsEvent>().SendRPC(nodeAddress, syncParticipants);
        }

        /// <summary>
        /// Occurs when Sync messages arrived
        /// </summary>
        public event Action<TransMsg<SyncAllMessages>> OnSyncMessages
        {
            add { _client.HandlerMgr.Subscribe<SyncMessageEvent, SyncAllMessages>(value); }
            remove { _client.HandlerMgr.UnSubscribe<SyncMessageEvent, SyncAllMessages>(value); }
        }

        /// <summary>
        /// Sends all messages arrived after last time stamp
        /// </summary>
        /// <param name="userId">User that asked for sync</param>
        /// <param name="syncMessage">All messages</param>
        public void SendSyncMessages(long userId, SyncAllMessages syncMessage)
        {
            // Unlike the other sync sends, which take a node address, this one is addressed by
            // user id.
            _client.HandlerMgr.GetEvent<SyncMessageEvent>().SendRPC(userId, syncMessage);
        }
        #region re-sync messages

        /// <summary>
        /// Occurs when reading part of conversation from other device with shortened records
        /// </summary>
        public event Action<TransMsg<FullDetailedPeriod>> OnFullDetailedPeriod
        {
            // Subscribes to FullDetailedPeriodEvent, the same event type that
            // SendFullDetailedPeriod sends through.
            add { _client.HandlerMgr.Subscribe<FullDetailedPeriodEvent, FullDetailedPeriod>(value);}
            remove { _client.HandlerMgr.UnSubscribe<FullDetailedPeriodEvent, FullDetailedPeriod>(value);}
        }


        /// <summary>
        /// Sends part of conversation with only ids of messages.
        /// Is reusing when  from other device arrived FullDetailedPeriodRequest
        /// </summary>
        /// <param name="nodeAddress">Node, that asked for update</param>
        /// <param name="period">Shorten messages</param>
        public void SendFullDetailedPeriod(string nodeAddress, FullDetailedPeriod period)
        {
            // Passes the period on unchanged to the node address given.
            _client.HandlerMgr.GetEvent<FullDetailedPeriodEvent>().SendRPC(nodeAddress,period);
        }

        /// <summary>
        /// OnDetailedPeriod and SendDetailedPeriod form a pair over DetailedPeriodEvent, addressed
        /// by node address.
        /// </summary>
        public event Action<TransMsg<DetailedPeriod>> OnDetailedPeriod
        {
            add { _client.HandlerMgr.Subscribe<DetailedPeriodEvent, DetailedPeriod>(value); }
            remove { _client.HandlerMgr.UnSubscribe<DetailedPeriodEvent, DetailedPeriod>(value); }
        }

        public void SendDetailedPeriod(string nodeAddress, DetailedPeriod period)
        {
            _client.HandlerMgr.GetEvent<DetailedPeriodEvent>().SendRPC(nodeAddress, period);
        }

        /// <summary>
        /// OnGetFullDetailedPeriod and SendGetFullDetailedPeriod form a pair over
        /// GetFullDetailedPeriodEvent.
        /// </summary>
        public event Action<TransMsg<GetFullDetailedPeriod>> OnGetFullDetailedPeriod
        {
            add { _client.HandlerMgr.Subscribe<GetFullDetailedPeriodEvent, GetFullDetailedPeriod>(value); }
            remove { _client.HandlerMgr.UnSubscribe<GetFullDetailedPeriodEvent, GetFullDetailedPeriod>(value); }
        }

        public void SendGetFullDetailedPeriod(string nodeAddress, GetFullDetailedPeriod periods)
        {
            _client.HandlerMgr.GetEvent<GetFullDetailedPeriodEvent>().SendRPC(nodeAddress, periods);
        }

        /// <summary>
        /// OnGetFullMessages and SendGetFullMessagesRequest form a pair over GetFullMessageEvent.
        /// The request object is passed on without being changed.
        /// </summary>
        public event Action<TransMsg<GetFullMessagesRequest>> OnGetFullMessages
        {
            add { _client.HandlerMgr.Subscribe<GetFullMessageEvent, GetFullMessagesRequest>(value); }
            remove { _client.HandlerMgr.UnSubscribe<GetFullMessageEvent, GetFullMessagesRequest>(value); }
        }

        public void SendGetFullMessagesRequest(string nodeAddress, GetFullMessagesRequest request)
        {
            _client.HandlerMgr.GetEvent<GetFullMessageEvent>().SendRPC(nodeAddress, request);
        }
        #endregion

        /// <summary>
        /// Sends the message hash as a bare int to the user id given. Receivers see it as the int
        /// payload of OnMessageDelivered.
        /// </summary>
        public void SendMessageDeliveredStatus(long userId, int msgHash)
        {
            _client.HandlerMgr.GetEvent<MsgDeliveredEvent>().SendRPC(userId, msgHash);
        }

        public event Action<TransMsg<int>> OnMessageDelivered
        {
            add { _client.HandlerMgr.Subscribe<MsgDeliveredEvent, int>(value); }
            remove { _client.HandlerMgr.UnSubscribe<MsgDeliveredEvent,int>(value); }
        }

        /// <summary>
        /// Builds a MessageModificationTo from the message hash, chat guid, edited text, byte text
        /// version and status type, with the status type stored as ViewStatus. It then sends that
        /// object with the given SendCallback.
        /// </summary>
        public void SendModifiedMessage(long to, int msgHash, Guid? chatGuid, string editedText,  byte textVersion,  MessageStatusType type, SendCallback sc)
        {
            var message = new MessageModificationTo() { MessageHash = msgHash, ChatGuid = chatGuid, Text =  editedText, TextVersion = textVersion, ViewStatus = type};
            _client.HandlerMgr.GetEvent<MsgModificationEvent>().SendRPC(to,message,sc);
        }
        public event Action<TransMsg<MessageModificationTo>> OnMessageModified
        {
            add { _client.HandlerMgr.Subscribe<MsgModificationEvent, MessageModificationTo>(value); }
            remove { _client.HandlerMgr.UnSubscribe<MsgModificationEvent, MessageModificationTo>(value); }
        }
        /// <summary>
        /// When the node has no Statistic object, this returns a fixed text instead of calling
        /// PrintStatistic.
        /// </summary>
        public string GetTransferStatistic()
        {
            var stat = _client.Statistic;
            return stat == null ? "Statistic not exist!" : stat.PrintStatistic();
        }

        /// <summary>
        /// A synchronous request to the server. The lambda turns the reply into this method's
        /// return value by casting element 0 to bool.
        /// </summary>
        public bool UpdateHint(int pin2, string hint)
        {
            var dto = new HintEventArgs {Hint = hint, Pin2 = pin2};
            return _client.HandlerMgr.GetEvent<HintEvent>().SendRPCToServerSync(dto, l => (bool) l[0]);
        }

        /// <summary>
        /// The first of two steps: it sends only the phone number. SendConfirmationPhoneCode below
        /// sends the same number together with the SMS code. Both steps use PhoneVerificationEvent,
        /// the event type that OnPhoneVerification subscribes to.
        /// </summary>
        public void SendConfirmationPhoneCodeToMe(string phoneNumber)
        {
            var obj = new PhoneVerificationTO { PhoneNumber = phoneNumber };
            _client.HandlerMgr.GetEvent<PhoneVerificationEvent>().SendRPCToServer(obj);
        }

        public void SendConfirmationPhoneCode(string phoneNumber, string smsCode)
        {
            var obj = new PhoneVerificationTO { PhoneNumber = phoneNumber, ConfirmationCode = smsCode };
            _client.HandlerMgr.GetEvent<PhoneVerificationEvent>().SendRPCToServer(obj);
        }

        public event Action<TransMsg<PhoneVerificationTO>> OnPhoneVerification
        {
            add { _client.HandlerMgr.Subscribe<PhoneVerificationEvent, PhoneVerificationTO>(value); }
            remove { _client.HandlerMgr.UnSubscribe<PhoneVerificationEvent, PhoneVerificationTO>(value); }
         }

        /// <summary>
        /// Sends the numbers to add and the numbers to remove together in one PhonebookRequest to
        /// the server.
        /// </summary>
        public void SendPhoneBook(IList<string> phonesToAdd, IList<string> phonesToRemove)
        {
            var request = new PhonebookRequest { PhonesToAdd = phonesToAdd, PhonesToRemove = phonesToRemove };
            _client.HandlerMgr.GetEvent<PhonebookEvent>().SendRPCToServer(request);
        }

        /// <summary>
        /// Sends the new pin to the server as a bare int.
        /// </summary>
        public void UpdatePin(int newPin)
        {
            _client.HandlerMgr.GetEvent<PinEvent>().SendRPCToServer(newPin);
        }

        /// <summary>
        /// Adds the local user's DeviceType to the version string. OnNewVersion below subscribes to
        /// the same VersionEvent.
        /// </summary>
        public void SendCheckVersionRequest(string version)
        {
            _client.HandlerMgr.GetEvent<VersionEvent>().SendVersion(version, _client._localUser.DeviceType);
        }

        public event Action<TransMsg<VersionTO>> OnNewVersion
        {
            add { _client.HandlerMgr.Subscribe<VersionEvent, VersionTO>(value); }
            remove { _client.HandlerMgr.UnSubscribe<VersionEvent, VersionTO>(value); }
        }

        /// <summary>
        /// Registers a push id with the server and reports the outcome through onSuccess or
        /// onError. SendPushToSleep below has the same shape but uses PushToSleepEvent.
        /// </summary>
        public void SendPushRegId(string regId, int deviceType, Action<bool> onSuccess, Action<Exception> onError)
        {
            _client.HandlerMgr.GetEvent<PushRegIdEvent>().SendRpcToServerWithResponse(regId, deviceType, onSuccess, onError);
        }

        /// <summary>
        /// Sends a wake-up request to the server for the given user id. The caller gets no result
        /// back.
        /// </summary>
        public void SendWakeUpNotification(long userId)
        {
            _client.HandlerMgr.GetEvent<PushAwakeEvent>().SendRPCToServer(userId);
        }

        public void SendPushToSleep(string regId, int deviceType, Action<bool> onSuccess, Action<Exception> onError)
        {
            _client.HandlerMgr.GetEvent<PushToSleepEvent>().SendRpcToServerWithResponse(regId, deviceType, onSuccess, onError);
        }
        /// <summary>
        /// Asks the server for its time; the long value arrives through onSuccess.
        /// </summary>
        public void SendGetTimeRequest(Action<long> onSuccess, Action<Exception> onError)
        {
            _client.HandlerMgr.GetEvent<TimeEvent>().SendRpcToServerWithResponse(onSuccess, onError);
        }
        #region RestoreFile

        /// <summary>
        /// The two overloads send the same CanRestoreRequest; one addresses the peer by user id,
        /// the other by node address. IsOwner carries the caller's iAmOwner flag.
        /// </summary>
        public void SendCanRestoreRequest(int fileHash, long toUserId, bool iAmOwner)
        {
            _client.HandlerMgr.GetEvent<CanRestoreEvent>().SendRPC(toUserId, new CanRestoreRequest { FileHash = fileHash, IsOwner = iAmOwner });
        }
        public void SendCanRestoreRequest(int fileHash, string toAddress, bool iAmOwner)
        {
            _client.HandlerMgr.GetEvent<CanRestoreEvent>().SendRPC(toAddress, new CanRestoreRequest { FileHash = fileHash, IsOwner = iAmOwner });
        }
        public event Action<TransMsg<CanRestoreRequest>> OnCanRestoreRequest
        {
            add { _client.HandlerMgr.Subscribe<CanRestoreEvent, CanRestoreRequest>(value); }
            remove { _client.HandlerMgr.UnSubscribe<CanRestoreEvent, CanRestoreRequest>(value); }
        }

        /// <summary>
        /// Reason defaults to null and cancelled defaults to false, so a plain yes or no answer
        /// needs only the first three arguments.
        /// </summary>
        public void SendCanRestoreResponse(int fileHash, string toAddress, bool canRestore, string reason = null, bool cancelled = false)
        {
            _client.HandlerMgr.GetEvent<CanRestoreResponseEvent>().SendRPC(toAddress, new CanRestoreResponse { FileHash = fileHash, Result = canRestore, Reason = reason,IsCanceled = cancelled});
        }

        public event Action<TransMsg<CanRestoreResponse>> OnCanRestoreResponse
        {
            add { _client.HandlerMgr.Subscribe<CanRestoreResponseEvent, CanRestoreResponse>(value); }
            remove { _client.HandlerMgr.UnSubscribe<CanRestoreResponseEvent, CanRestoreResponse>(value); }
        }

        /// <summary>
        /// Sends the file hash, CRC and length to a node address. Receivers see them through
        /// OnCheckCRC.
        /// </summary>
        public void SendCrcCheckRequest(string toAddress, int fileHash, uint crc, long length)
        {
            _client.HandlerMgr.GetEvent<CheckFileCrcEvent>().SendRPC(toAddress, new CheckCrcTO(fileHash, crc, length));
        }
        public event Action<TransMsg<CheckCrcTO>> OnCheckCRC
        {
            add { _client.HandlerMgr.Subscribe<CheckFileCrcEvent, CheckCrcTO>(value); }
            remove { _client.HandlerMgr.UnSubscribe<CheckFileCrcEvent, CheckCrcTO>(value); }
        }

        /// <summary>
        /// Replies with a CRC status and length for the file hash. Receivers see the reply through
        /// OnCheckCRCResponse.
        /// </summary>
        public void SendCrcCheckResponse(string toAddress, int fileHash, CheckFileCrcResponseTO.CheckCrcStatus crcStatus, long length)
        {
            _client.HandlerMgr.GetEvent<CheckFileCrcResponseEvent>().SendRPC(toAddress, new CheckFileCrcResponseTO(fileHash, crcStatus, length));
        }
        public event Action<TransMsg<CheckFileCrcResponseTO>> OnCheckCRCResponse
        {
            add { _client.HandlerMgr.Subscribe<CheckFileCrcResponseEvent, CheckFileCrcResponseTO>(value); }
            remove { _client.HandlerMgr.UnSubscribe<CheckFileCrcResponseEvent, CheckFileCrcResponseTO>(value); }
        }

        /// <summary>
        /// Works like DownloadFile, but it starts at the given offset instead of 0 and sends to a
        /// node address while the state is keyed by toUserId. The state is registered before the
        /// RPC is sent. The request's third field is the hash code of the new state's StartTime.
        /// </summary>
        public void SendRestoreFileTransfer(string toAddress, long toUserId, int fileHash, long fileLength, FileStream stream, long offset)
        {
            var fileState = new OutputFileStateMulti(_client, stream, fileHash, toUserId, fileLength, offset);

            _client.FileManager.AddState(fileState);
            _client.HandlerMgr.GetEvent<RestoreFileTransferEvent>().SendRPC(toAddress, new RestoreFileTO(fileHash, offset, fileState.StartTime.GetHashCode()), fileState.CallBack);
        }
        public event Action<TransMsg<RestoreFileTO>> OnRestoreFileTransfer
        {
            add { _client.HandlerMgr.Subscribe<RestoreFileTransferEvent, RestoreFileTO>(value); }
            remove { _client.HandlerMgr.UnSubscribe<RestoreFileTransferEvent, RestoreFileTO>(value); }
        }

        /// <summary>
        /// Asks FileManager whether an output state exists for the hash. DownloadFile and
        /// SendRestoreFileTransfer are the members here that add such states.
        /// </summary>
        public bool IsOutputStateExist(int fileHash)
        {
            return _client.FileManager.IsOutputStateExist(fileHash);
        }
        #endregion
    }
}
