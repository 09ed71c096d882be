/*
 * Runs a client on a Brunet structured overlay and keeps its presence on a message server up to
 * date. CreateNode builds the node: an RSA key and certificates taken from the local user, a DTLS
 * or Symphony security overlord, edge listeners, and a relay listener. The constructor then hooks
 * the heartbeat, node state changes and incoming client RPCs, which HandlerMgr dispatches by
 * method name. A node state of Connected starts a ping to the server. A successful reply marks the
 * client Connected and, after a gap of more than 90 seconds, runs a bootstrap on the thread pool
 * that resends roster, presences, subscriptions and version. Run must precede Stop: Run starts
 * connecting and the certificate check chain, and Stop cancels that chain and shuts down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using Brunet.Applications;
using Brunet.Concurrent;
using Brunet.Connections;
using Brunet.Messaging;
using Brunet.Security.PeerSec;
using Brunet.Security.PeerSec.Symphony;
using Brunet.Security.Transport;
using Brunet.Services.Coordinate;
using Brunet.Services.Dht;
using Brunet.Symphony;
using Brunet.Transport;
using Brunet.Util;
using LordaNix.Communication;
using BrunetDroid.CryId.Leaf;
using LordaNix.Cry.Events;
using System.Collections.Concurrent;
using System.Net.Sockets;
using Brunet;
using BrunetDroid.CryId.NCService;
using Brunet.Relay;
using LordaNix.Cry.Senders;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dht;
using LordaNix.Dto;
using NC = Brunet.Services.Coordinate.NCService;
using Brunet.Security;
using Brunet.Security.Dtls;
using Brunet.Collections;
using System.Net.NetworkInformation;

namespace LordaNix.Cry
{
    /// <summary>
    /// Acts both as the node wrapper and as the RPC handler registered under CLIENT_PREFIX, so
    /// every incoming client RPC arrives in HandleRpc.
    /// </summary>
    class ClientNode : CryIdNode, IRpcHandler
    {
        #region props

        /// <summary>
        /// Created lazily on first access. The constructor's final step reads it, so the instance
        /// registered as a connection overlord is the same one that RequestDirectConnection and
        /// StopUnconnectedDirectConnection later use.
        /// </summary>
        public DirectConnectionOverloard DirectConnection
        {
            get { return _directConnection ?? (_directConnection = new DirectConnectionOverloard(AppNode.Node)); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Node information that can be queried on demand; the constructor stores the local user's
        /// id in it under "cryid".
        /// </summary>
        protected Information Info;
        public readonly CryUser _localUser;
        /// <summary>
        /// UTC time of the last successful ping reply. It starts at DateTime.MinValue, so the first
        /// reply always counts as a gap of more than 90 seconds.
        /// </summary>
        protected DateTime _lastPingResponse;
        /// <summary>
        /// Client status as derived from ping replies, not the Brunet connection state; it changes
        /// only through SetStatus.
        /// </summary>
        protected NodeStatus Status;

        /// <summary>
        /// Holds the single server address taken from SNodeAddress; every SendRpcToServer call
        /// targets its ServerAddress.
        /// </summary>
        protected DhtServer _server;
        /// <summary>
        /// 0 or 1, swapped with Interlocked.Exchange. While it is 1, another bootstrap returns at
        /// once, and a false ping result does not trigger a separate presence resend.
        /// </summary>
        protected int _bootstrapInProgress;
        /// <summary>
        /// Set to 1 only when a bootstrap finishes without an exception. A ping gap of more than 90
        /// seconds resets it to 0, and the next reply then bootstraps again.
        /// </summary>
        protected int _bootstrapComplete;
        protected int _cleanUpHandled;

        /// <summary>
        /// Объект отвечает за обработку entference и imalive сообщений
        /// </summary>
        public readonly HandlerManager HandlerMgr;

        /// <summary>
        /// Объект отвечает за обработку входящего rpc Node.?? сообщения
        /// </summary>
        public readonly NodeHandlerManagerWrapper HandleMgrWrapper;

        public readonly LordaNix.Cry.Senders.FileStateManager FileManager;

        private DirectConnectionOverloard _directConnection;

        /// <summary>
        /// Timer handle returned by the latest DoAfter in CheckCert; Stop cancels it, which ends
        /// the recurring certificate checks.
        /// </summary>
        protected FuzzyEvent checkCertificateTask;

        /// <summary>
        /// Runs the blocking AppNode.Node.Connect started in Run; Stop waits up to 5 seconds for
        /// it.
        /// </summary>
        protected Thread AnnounceThread;

        #endregion

        #region Events

        /// <summary>
        /// Raised by SetStatus with the old and new status, only when the value actually changes.
        /// </summary>
        public event EventHandler<NodeStatusChangeEventArgs> NodeStatusChange;

        /// <summary>
        /// Raised from a thread-pool work item with a null sender and null arguments.
        /// </summary>
        public event EventHandler CertificateExpired;

        /// <summary>
        /// Raised on the checking thread; the sender is the certificate's ValidUntil as a boxed
        /// Ticks value.
        /// </summary>
        public event EventHandler CertificateNeedUpdate;

        #endregion

        /// <summary>
        /// The setup below runs in order: node creation, DHT server and resolver, event hooks, node
        /// information, RPC event handlers, and finally the direct connection overlord.
        /// </summary>
        public ClientNode(NodeConfig node_config, CryUser user)
            : base(node_config)
        {
            _localUser = user;


            // Every later step uses AppNode.Node, so all of them come after Init.
            Init(node_config);

            var dhtClient = new DhtClient(this);
            _server = new DhtServer(this, new List<string> { node_config.SNodeAddress });

            // Address lookups go through a resolver built on the DHT client created just above.
            _address_resolver = new CryAddressResolverExt(dhtClient, this);
            // Any first ping reply therefore counts as coming after a long gap.
            _lastPingResponse = DateTime.MinValue;
            //Сheck if the node is alive every HeartBeat milliseconds.         +
            AppNode.Node.HeartBeatEvent += CheckNode;
            //Map this to subscribe to this service, the node must connect to either be reachable or to make this service availabile over the leaf connections.  +
            AppNode.Node.Rpc.AddHandler(CLIENT_PREFIX, this);
            //Used to switch global status +
            AppNode.Node.StateChangeEvent += NodeOnStateChangeEvent;

            //important pieces of information about a node which are queried on demand,  +
            Info = new Information(AppNode.Node, "client");
            Info.UserData["cryid"] = _localUser.UserId;
            // UpdateLastPingTime ignores replies while the status is Disconnected, so Run must
            // switch to Connecting before pings can mark the client Connected.
            Status = NodeStatus.Disconnected;

            HandlerMgr = new HandlerManager();
            HandleMgrWrapper = new NodeHandlerManagerWrapper(this, HandlerMgr);
            // The wrapper receives demultiplexed messages of its Type and forwards them into the
            // same HandlerMgr that handles RPCs.
            AppNode.Node.DemuxHandler.GetTypeSource(NodeHandlerManagerWrapper.Type).Subscribe(HandleMgrWrapper, this);

            FileManager = new FileStateManager();

            // Virtual, so a subclass can attach a different leaf handler.
            AttachLeafHandler();

            // Needs HandlerMgr, which is created just above.
            InitHandlers();

            AppNode.Node.AddConnectionOverlord(DirectConnection);
        }

        /// <summary>
        /// True only after a ping reply has been received; it says nothing about whether Brunet
        /// edges exist.
        /// </summary>
        public bool IsConnected()
        {
            return Status == NodeStatus.Connected;
        }

        protected virtual void AttachLeafHandler()
        {
            // The leaf handler gets the DHT server, and is both subscribed to its message type and
            // set as the node's LeafHandler.
            LeafHandlerServer lhs = new LeafHandlerServer(AppNode.Node, _server);
            AppNode.Node.DemuxHandler.GetTypeSource(lhs.Type).Subscribe(lhs, null);
            AppNode.Node.LeafHandler = lhs;
        }

        /// <summary>
        /// Force create a direct connecton to the give node
        /// </summary>
        /// <param name="addr"></param>
        public virtual void RequestDirectConnection(Address addr)
        {
            ((PolicyBasedConnectionOverlord)DirectConnection).Set(addr);
        }

        /// <summary>
        /// Notification network interface state changed
        /// </summary>
        public virtual void NotifyNetworkChage()
        {
            // Reads the current local addresses for the configured devices and pushes them to
            // every edge listener, then stops the direct connection overlord's connections.
            Console.WriteLine("Get ip addresses:");
            var ips = IPAddresses.GetIPAddresses(AppNode.Config.DevicesToBind);
            foreach (EdgeListener el in AppNode.Node.EdgeListenerList)
            {
                el.RefreshLocalTAs(ips);
            }

            StopUnconnectedDirectConnection();
        }

        public virtual void StopUnconnectedDirectConnection()
        {
            DirectConnection.StopAllConnection();
        }

        /// <summary>
        /// Builds the Brunet node, its security layer, network coordinates and transports from the
        /// configuration, and returns them as an ApplicationNode.
        /// </summary>
        public override ApplicationNode CreateNode(NodeConfig node_config)
        {
            AHAddress address = null;
            try
            {
                // A parse failure, or a parsed address that is not an AHAddress, both end up as
                // the same generic exception; the original error is dropped.
                address = (AHAddress)AddressParser.Parse(node_config.NodeAddress);
            }
            catch
            {
                throw new Exception("Address not specified!");
            }

            StructuredNode node = new StructuredNode(address, node_config.BrunetNamespace);
            // Disconnects the node when the shutdown handler exits, which Stop triggers.
            _shutdown.OnExit += node.Disconnect;

            IEnumerable ips = IPAddresses.GetIPAddresses(node_config.DevicesToBind);

            // DTLS Objects
            SecurityOverlord so = null;
            RSACryptoServiceProvider local_key = null;
            CertificateHandler ch = null;
            // When security is disabled, so, local_key and ch all stay null, and ApplicationNode
            // receives a null security overlord.
            if (node_config.Security.Enabled)
            {
                if(node_config.Security.SelfSignedCertificates)
                {
                    // Relaxes the default security policy so that self-signed certificates are
                    // accepted.
                    SecurityPolicy.SetDefaultSecurityPolicy(SecurityPolicy.DefaultEncryptor, SecurityPolicy.DefaultAuthenticator, true);
                }
                local_key = new RSACryptoServiceProvider();
                // The user's stored key blob becomes the node's RSA key. Node-to-node security and
                // the test certificates below are signed with it.
                local_key.ImportCspBlob(_localUser.Key);

                // Setup the CertificateHandler
                ch = null;
                // The DTLS handler is created with only the path and address. The non-DTLS handler
                // is also given the fixed CA certificate and the user's signed certificate.
                if (node_config.Security.Dtls)
                {
                    ch = new OpenSslCertificateHandler(node_config.Security.CertificatePath, address.ToString());
                }
                else
                {
                    ch = new Brunet.Security.CertificateHandler(node_config.Security.CertificatePath, address.ToString());
                    ch.AddCACertificate(new Mono.Security.X509.X509Certificate(CACertificateProvider.CA));
                    ch.AddSignedCertificate(new Mono.Security.X509.X509Certificate(_localUser.Certificate));
                }

                if (node_config.Security.SecureEdges)
                {
                    // Edges are verified by checking that the peer's address appears in its
                    // certificate's subject alternative name.
                    node.EdgeVerifyMethod = EdgeVerify.AddressInSubjectAltName;
                }

                // Test mode creates a self-signed CA and a client certificate for this node's
                // address, both signed with the local key, and adds them to the handler.
                if (node_config.Security.TestEnable)
                {
                    // ExportCspBlob(false) exports only the public half, so tmp_key holds the
                    // public key that goes into the certificates.
                    byte[] pub_key = local_key.ExportCspBlob(false);
                    RSACryptoServiceProvider tmp_key = new RSACryptoServiceProvider();
                    tmp_key.ImportCspBlob(pub_key);

                    CertificateMaker ca_maker = new CertificateMaker("United States", "UFL", "ACIS", "John Sample",
                      "jsample@mail.example", tmp_key, "brunet:node:abcdefghijklmnopqrs"); // So is the fake ID
                    Certificate ca = ca_maker.Sign(ca_maker, local_key);

                    CertificateMaker cm = new CertificateMaker("United States", "UFL", "ACIS", "John Sample",
                      "jsample@mail.example", tmp_key, address.ToString());
                    Certificate client = cm.Sign(ca, local_key);

                    // set up client
                    ch.AddCACertificate(ca.X509);
                    ch.AddSignedCertificate(client.X509);
                }

                // Security Overlord
                if (node_config.Security.Dtls)
                {
                    // When Dtls is set, ch was built as an OpenSslCertificateHandler above, so
                    // this cast yields that handler.
                    OpenSslCertificateHandler ch2 = ch as OpenSslCertificateHandler;
                    DtlsOverlord o_ch2 = new DtlsOverlord(local_key, ch2, Brunet.Util.PType.Protocol.Security);
                    // The overlord receives the node's security protocol messages; so.Subscribe
                    // below then links the overlord back to the node.
                    node.GetTypeSource(Brunet.Util.PType.Protocol.Security).Subscribe(o_ch2, null);
                    so = o_ch2;
                }
                else
                {
                    // The non-DTLS path receives messages of the PeerSec security type instead of
                    // the DTLS protocol type.
                    so = new SymphonySecurityOverlord(node, local_key, ch, node.Rrm);
                    node.GetTypeSource(PeerSecOverlord.Security).Subscribe(so, null);
                }
                so.Subscribe(node, null);
            }
            TableServer table = new TableServer(node);

            // Get Network Coordinates
            IRelayOverlap relay_overlap = null;
            NC ncservice = null;
            // With coordinates enabled, relays are chosen by network coordinates and, optionally,
            // shortcut targets are chosen by the Vivaldi selector; otherwise a simple relay
            // overlap is used.
            if (node_config.NCService.Enabled)
            {
                ncservice = new NC(node, node_config.NCService.Checkpoint);
                if (node_config.NCService.OptimizeShortcuts)
                {
                    node.Ssco.TargetSelector = new VivaldiTargetSelector(node, ncservice);
                }
                relay_overlap = new NCRelayOverlap(ncservice);
            }
            else
            {
                relay_overlap = new SimpleRelayOverlap();
            }

            // The secure edge wrapping below reuses the same so that is passed here.
            ApplicationNode app_node = new ApplicationNode(node, null, null, ncservice, so, node_config);

            /*
            * Setup the Node's MainTransports
            */

            EdgeListener el = null;

            // Each configured listener is wrapped in a SecureEdgeListener when secure edges are
            // enabled, and then added to the node.
            foreach (NodeConfig.EdgeListener el_conf in node_config.EdgeListeners)
            {
                el = CreateBaseEdgeListener(el_conf, app_node, ips);
                if (node_config.Security.SecureEdgesEnabled)
                {
                    el = new SecureEdgeListener(el, so);
                }

                node.AddEdgeListener(el);
            }

            // The relay listener is always added after the configured transports, and it is
            // wrapped under the same rule.
            el = new RelayEdgeListener(node, relay_overlap);
            if (node_config.Security.SecureEdgesEnabled)
            {
                el = new SecureEdgeListener(el, so);
            }

            node.AddEdgeListener(el);

            // Remote transport addresses are replaced only when the configuration lists some;
            // otherwise the node keeps its defaults.
            if (node_config.RemoteTAs != null)
            {
                var remote_tas = new List<TransportAddress>();
                foreach (string ta in node_config.RemoteTAs)
                {
                    remote_tas.Add(TransportAddressFactory.CreateInstance(ta));
                }

                node.RemoteTAs = remote_tas;
            }

            return app_node;
        }

        

        /// <summary>
        /// Unregisters every handler, then registers new instances, so any state held by the old
        /// event objects is lost.
        /// </summary>
        public void ReInitHandlers()
        {
            HandlerMgr.UnregisterAll();
            InitHandlers();
        }



        private void InitHandlers()
        {
            // Each string is the RPC method name that HandleRpc passes to PublishRpc, so an
            // incoming method only works if its name is registered here.
            HandlerMgr.RegisterHandler(new FindEvent(this, "Find"));

            HandlerMgr.RegisterHandler(new ImageEvent(this, "Photo"));

            HandlerMgr.RegisterHandler(new ProfileEvent(this, "Profile"));

            HandlerMgr.RegisterHandler(new ContactPresencesEvent(this, "RPresences"));

            HandlerMgr.RegisterHandler(new SubscriberEvent(this, "SubscriptionR"));

            HandlerMgr.RegisterHandler(new MessageReadEvent(this, "MessageRead"));

            // Some events are given a separate Handler object in addition to the event itself.
            HandlerMgr.RegisterHandler(new PresenceEvent(this, "Presence")
            {
                Handler = new Handlers.PresenceHandler(this)
            });

            HandlerMgr.RegisterHandler(new RpcChatEvent(this, "Chat"));

            HandlerMgr.RegisterHandler(new RosterEvent(this, "Roster")
            {
                Handler = new Handlers.RosterHandler()
            });

            HandlerMgr.RegisterHandler(new MsgDeliveredEvent(this, "MsgDelivered"));

            HandlerMgr.RegisterHandler(new MsgModificationEvent(this, "MsgMod"));

            HandlerMgr.RegisterHandler(new TypingEvent(this, "Typing"));

            HandlerMgr.RegisterHandler(new HintEvent(this, "Hint"));

            HandlerMgr.RegisterHandler(new PinEvent(this, "Pin"));


            HandlerMgr.RegisterHandler(new PhoneVerificationEvent(this, "PhoneConfirm")
            {
                Handler = new Handlers.ServerEventHandler<PhoneVerificationTO>()
            });

            HandlerMgr.RegisterHandler(new PhonebookEvent(this, "Phonebook"));

            HandlerMgr.RegisterHandler(new GetFileEvent(this, "File")
            {
                Handler = new Handlers.GetFileHandler()
            });

            HandlerMgr.RegisterHandler(new FileEvent(this, "PFile", 1)
            {
                Handler = new Handlers.FileHandler()
            });

            HandlerMgr.RegisterHandler(new FileEventAck(this, "FileAck", 2)
            {
                Handler = new Handlers.FileHandlerAck()
            });

            HandlerMgr.RegisterHandler(new FinishFileEvent(this, "FileFin")
            {
                Handler = new Handlers.FinishFileHandler()
            });

            HandlerMgr.RegisterHandler(new CancelFileEvent(this, "CFile")
            {
                Handler = new Handlers.CancelFileHandler()
            });

            HandlerMgr.RegisterHandler(new CanRestoreEvent(this, "CRFile"));

            HandlerMgr.RegisterHandler(new CanRestoreResponseEvent(this, "CRFileR"));

            HandlerMgr.RegisterHandler(new CheckFileCrcEvent(this, "CrcFile"));

            HandlerMgr.RegisterHandler(new CheckFileCrcResponseEvent(this, "CrcFileR"));

            HandlerMgr.RegisterHandler(new RestoreFileTransferEvent(this, "RFile"));


            HandlerMgr.RegisterHandler(new PushToSleepEvent(this, "PushToSleep"));

            HandlerMgr.RegisterHandler(new PushRegIdEvent(this, "PushAddRegId"));

            HandlerMgr.RegisterHandler(new PushAwakeEvent(this, "PushAwake"));

            HandlerMgr.RegisterHandler(new BaseSyncEvent(this, "BSync"));

            HandlerMgr.RegisterHandler(new BaseSyncResponseEvent(this, "BRSync"));

            HandlerMgr.RegisterHandler(new ChatDetailsEvent(this, "CDSync"));

            HandlerMgr.RegisterHandler(new DetailedPeriodEvent(this, "DPSync"));

            HandlerMgr.RegisterHandler(new FullChatDetailsEvent(this, "FCSync"));

            HandlerMgr.RegisterHandler(new FullDetailedPeriodEvent(this, "FDPSync"));

            HandlerMgr.RegisterHandler(new GetFullDetailedPeriodEvent(this, "GFDPSync"));

            HandlerMgr.RegisterHandler(new SyncParticipantsEvent(this, "PSync"));

            HandlerMgr.RegisterHandler(new GetFullMessageEvent(this, "FMSync"));

            HandlerMgr.RegisterHandler(new SyncMessageEvent(this, "MSync"));

            HandlerMgr.RegisterHandler(new VersionEvent(this, "Version")
            {
                Handler = new Handlers.ServerEventHandler<VersionTO>()
            });

            HandlerMgr.RegisterHandler(new TimeEvent(this, "Time"));
        }

        protected virtual void SetStatus(NodeStatus status)
        {
            // Assigning the current value again does nothing and raises no event.
            if (status == Status)
            {
                return;
            }

            var oldStatus = Status;
            Status = status;

            var handler = NodeStatusChange;
            if (handler != null)
            {
                NodeStatusChange(this, new NodeStatusChangeEventArgs(oldStatus, status));
            }
        }

        /// <summary>
        /// Translates Brunet connection states: Connected triggers an immediate ping,
        /// SeekingConnections and Joining set Connecting, and any other state leaves Status
        /// unchanged.
        /// </summary>
        private void NodeOnStateChangeEvent(Node node, Node.ConnectionState newstate)
        {
            if (newstate == Node.ConnectionState.Connected)
            {
                ProtocolLog.WriteIf(CryLog.BaseLog, "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  Node has been connected !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                // Moves the throttle timestamp forward so that CheckNode does not send a second
                // ping within the next 30 seconds.
                _last_check_node = DateTime.UtcNow; // to prevent a double send ping request
                SendPingPacket();
            }
            else if (newstate == Node.ConnectionState.SeekingConnections || newstate == Node.ConnectionState.Joining)
            {
                SetStatus(NodeStatus.Connecting);
            }
        }

        protected virtual void SendPingPacket()
        {
            // Without a connected node no ping is sent, so the status cannot become Connected.
            if (!AppNode.Node.IsConnected)
                return;

            ProtocolLog.WriteIf(CryLog.PacketLog, "Send ping request...");
            SendRpcToServer("Ping",
                (success, result, ex) =>
                {
                    // Failed pings are ignored here; CheckNode later demotes the status once 90
                    // seconds pass without a reply.
                    if (success)
                    {
                        UpdateLastPingTime();
                        //if receive false on exist user response we should restore presence state!!!  protection from dht lost data!!!
                        if (_bootstrapInProgress != 1 && !(bool)result)
                        {
                            SendPresenceToServer(GetClientPrecence());
                        }
                    }
                }, _localUser.UserId);
        }

        protected void UpdateLastPingTime()
        {
            // Keeps late replies from reviving a client that Stop has already marked Disconnected.
            if (Status == NodeStatus.Disconnected) return;

            if (Status != NodeStatus.Connected)
            {
                SetStatus(NodeStatus.Connected);
            }

            DateTime current = DateTime.UtcNow;
            // The gap is measured against the previous reply before the timestamp is updated. For
            // example, a previous reply 100 seconds ago gives 100 > 90, so the bootstrap flag is
            // reset.
            bool isOffline = (current - _lastPingResponse).TotalSeconds > 90; //1min30s
            _lastPingResponse = current;

            if (isOffline)
            {
                Interlocked.Exchange(ref _bootstrapComplete, 0);
            }

            // Also covers a bootstrap that previously failed, because the flag then stayed 0.
            // HandleBootstrap keeps runs from overlapping.
            if (_bootstrapComplete == 0)
            {
                HandleBootstrap();
            }
        }

        public void SendMappingRequest(GetMappingRequest req, Channel q)
        {
            // Sends CryDht.Map straight to the server address with the request ids; replies go to
            // the caller's channel q.
            SendRpc(_server.ServerAddress, q, "CryDht.Map", req.RequestIds);
        }

        /// <summary>
        /// Heartbeat handler, serialized on _sync. It throttles to one pass per 30 seconds; the
        /// early return still releases the lock in finally.
        /// </summary>
        protected void CheckNode(object o, EventArgs ea)
        {
            try
            {
                Monitor.Enter(_sync);

                DateTime current = DateTime.UtcNow;
                // For example, if the last check was 20 seconds ago, this pass does nothing; at 31
                // seconds it pings again.
                if ((current - _last_check_node).TotalSeconds < 30)
                {
                    return;
                }// если прошло менее 30-ти секунд, то не чекаем
                _last_check_node = current;

                SendPingPacket();

                // Uses the reply time from before this new ping. After more than 90 seconds
                // without a reply, the status drops from Connected to Connecting; other statuses
                // are left as they are.
                if ((current - _lastPingResponse).TotalSeconds > 90 && Status == NodeStatus.Connected)//1min30s
                {
                    SetStatus(NodeStatus.Connecting);
                }

                // The connection table is listed only when the connection log is enabled.
                if (CryLog.ConnectionLog.Enabled)
                {
                    ProtocolLog.Write(CryLog.ConnectionLog, "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                    foreach (Connection connection in AppNode.Node.ConnectionTable)
                    {
                        ProtocolLog.Write(CryLog.ConnectionLog, " ===================== type = " + connection.ConType + "  addr = " + connection.Address + " realm = " + connection.State.PeerLinkMessage.Realm + " [in=" + connection.State.Edge.LastInPacketDateTime + ", closed=" + connection.State.Edge.IsClosed + "] " + connection.State.Edge);
                    }

                    ProtocolLog.Write(CryLog.ConnectionLog, "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                }
            }
            finally
            {
                Monitor.Exit(_sync);
            }
        }

        public IDictionary GetStatus()
        {
            // Short keys: S is the user status as a byte, Id is the user id, A is the node
            // address.
            Dictionary<string, Object> retval = new Dictionary<string, Object>();

            retval["S"] = (byte)_localUser.Status;
            retval["Id"] = _localUser.UserId;
            retval["A"] = AppNode.Node.Address.ToString();

            return retval;
        }


        public override void OnExit()
        {
            // The unavailable presence is sent before the base class exits.
            PreExitAction();
            base.OnExit();
        }

        public virtual void PreExitAction()
        {
            // The presence carries this node's address so the server can tell which endpoint is
            // going offline.
            var presence = new Presence(_localUser.UserId)
            {
                Type = Presence.Types.Unavailable,
                Address = AppNode.Node.Address.ToString()
            };

            SendPresenceToServer(presence);

        }

        public void SendToServer(string method, params object[] args)
        {
            // Fire-and-forget: a null callback means the reply is not observed.
            SendRpcToServer(method, null, args);
        }

        public virtual void SendPresenceToServer(Presence presence)
        {
            // The presence is sent as a single dictionary argument.
            SendToServer("Presence", presence.ToDictionary());    //DEPRECATED!!!!!!
        }

        public virtual void SendRpcToServer(string method, SendCallback sc, params object[] args)
        {
            // Uses the default GetSender converter to address the server.
            SendRpcToServer(GetSender, method, sc, args);
        }

        private void SendRpcToServer(CrySenderConverter csc, string method, Channel c, params object[] args)
        {
            // The converter turns the server address into the sender; the method name gets the
            // CryDht prefix, so "Ping" goes out as "CryDht.Ping".
            var sender = csc(_server.ServerAddress);
            
            SendRpc(sender, c, "CryDht." + method, args);
        }

        public virtual void SendRpcToServer(CrySenderConverter csc, string method, SendCallback sc, params object[] args)
        {
            // The callback is turned into a channel, and the method name is passed along with it.
            var ch = ConvertCallbackToChannel(sc, method);
        
            SendRpcToServer(csc, method, ch, args);
        }

        public virtual object SendRpcToServerSync(CrySenderConverter csc, string method, params object[] args)
        {
            // Capacity 1; the calling thread waits in Dequeue for the first item the RPC layer
            // puts on the channel.
            var q = new BlockingQueue(1);

            SendRpcToServer(csc, method, q, args);

            object result;
            try
            {
                result = q.Dequeue();
            }
            catch (Exception ex)
            {
                ProtocolLog.WriteIf(CryLog.ExceptionLog, "Failed to process SendRpcToServerSync : method - " + method + " Err : " + ex.Message);
                throw ex;
            }

            // An RpcResult yields its payload, an Exception is rethrown, and any other item
            // becomes a generic failure.
            var res = result as RpcResult;
            if (res != null)
            {
                return res.Result;
            }

            var ex2 = result as Exception;
            if (ex2 != null)
            {
                throw ex2;
            }

            throw new Exception("Failed request");
        }



        /// <summary>
        /// Выполняет метод на сервере сообщений
        /// </summary>
        public virtual void SendRpcToClient(long to, CrySenderConverter csc, IRpcEvent ev, SendCallback sc, params object[] args)
        {

            // The event's MethodName is used when turning the callback into a channel.
            var channel = ConvertCallbackToChannel(sc, ev.MethodName);

            SendRpcToClient(to, csc, ev, channel, args);
        }

        public virtual void SendRpcToClient(long to, CrySenderConverter csc, IRpcEvent ev, Channel ch, params object[] args)
        {
            // The multicast send under CLIENT_PREFIX is wrapped in a callback for ResolveAsync
            // with the target id, so the send happens only through that resolution step.
            var cb = ConvertToResolveCallback(SendMulticastRpc(csc, ev, CLIENT_PREFIX, args), ch);

            ResolveAsync(to, cb);
        }



        #region IRpsHandler Members

        /// <summary>
        /// Every client RPC is routed through HandlerMgr by method name; an unknown method throws
        /// back to the RPC layer.
        /// </summary>
        public void HandleRpc(ISender caller, string method, IList arguments, object request_state)
        {
            ProtocolLog.WriteIf(CryLog.PacketLog, "======== Invoke rpc method - " + method);

            if (Statistic != null)
            {
                // Counts the incoming method together with the encoded size of its arguments.
                Statistic.LogPacket(method, new AdrCopyable(arguments).Length, true);
            }

            var isSuccess = HandlerMgr.PublishRpc(method, caller, arguments);

            if (!isSuccess)
            {
                var msg = string.Format("Failed to handle rpc method \"{0}\" : Handler not found.",
                                                        method);
                ProtocolLog.WriteIf(CryLog.ExceptionLog, msg);
                throw new Exception(msg);
            }
        }

        #endregion

        /// <summary>
        /// Проверка состояния нашего клиента на сервере
        /// </summary>
        protected virtual void HandleBootstrap()
        {
            // Runs on the thread pool so that the ping callback which triggers it is not blocked
            // by these synchronous server calls.
            var threadRoutine = new WaitCallback((state) =>
            {
                // Only one bootstrap runs at a time; a concurrent caller finds the flag already 1
                // and leaves at once.
                if (Interlocked.Exchange(ref _bootstrapInProgress, 1) != 0)
                {
                    return;
                }

                ProtocolLog.WriteIf(CryLog.BaseLog, "++++ Start Bootstrap process...");

                try
                {
                    // Order of steps: roster sync, contact presence request, own presence,
                    // subscriptions, then the client version if one is set.
                    var rosterEvent = HandlerMgr.GetEvent<RosterEvent>();
                    rosterEvent.SyncRosterSync();


                    HandlerMgr.GetEvent<ContactPresencesEvent>().SendRPCToServer(null);

                    var presence = GetClientPrecence();

                    //уже синхронно вызываемый метод. в отличие от bool MessageReadEvent.SendMessageReadSync(...) - делаем его асинхронным
                    SendPresenceToServer(presence);             //DEPRECATED!!!!!

                    var subEvent = HandlerMgr.GetEvent<SubscriberEvent>();
                    subEvent.SendRPCToServer(null);


                    var clVersion = _localUser.ClientAppVersion;

                    if (!string.IsNullOrWhiteSpace(clVersion))
                    {
                        HandlerMgr.GetEvent<VersionEvent>().SendVersion(clVersion, _localUser.DeviceType);
                    }

                    // Reached only if no step threw. After an exception the flag stays 0, so the
                    // next successful ping retries the whole sequence.
                    Interlocked.Exchange(ref _bootstrapComplete, 1);

                }
                catch (Exception ex)
                {
                    ProtocolLog.WriteIf(CryLog.ExceptionLog, string.Format("Failed node bootstrup : {0}", ex.Message));
                }
                finally
                {
                    // The in-progress flag is cleared whether the bootstrap succeeded or failed.
                    Interlocked.Exchange(ref _bootstrapInProgress, 0);
                }

            });

            ThreadPool.QueueUserWorkItem(threadRoutine);
        }

        public Presence GetClientPrecence()
        {
            // Builds an available presence from the user's current status and this node's address.
            return new Presence(_localUser.UserId)
            {
                Show = _localUser.Status,
                Type = Presence.Types.Available,
                Address = AppNode.Node.Address.ToString()
            };
        }

        public override void Run()
        {
            // Connecting has to be set before any ping reply, because UpdateLastPingTime ignores
            // replies while Disconnected.
            SetStatus(NodeStatus.Connecting);

            // Connect runs on its own thread so that Run returns at once.
            AnnounceThread = new Thread(() => AppNode.Node.Connect());
            AnnounceThread.Start();

            if (AppNode.Config.Security.Enabled)
            {
                // Set up the check certificate task
                CheckCert(DateTime.UtcNow);
            }
        }

        /// <summary>
        /// The parameter is not used; the signature matches the callback form FuzzyTimer.DoAfter
        /// expects, and every branch schedules the next check.
        /// </summary>
        private void CheckCert(DateTime obj)
        {
            var securityOverlord = AppNode.SecurityOverlord;
            if(securityOverlord == null)
            {
                return;
            }
            var certificateHandler = securityOverlord.CertificateHandler;
            if(certificateHandler == null)
            {
                return;
            }
            var default_cert = certificateHandler.DefaultCertificate;

            var now = DateTime.UtcNow;
            Console.WriteLine("*** {0} Check certificate...", now);
            // An expired certificate raises CertificateExpired off this thread and rechecks after
            // 300000 ms (5 minutes) with a 5000 ms fuzz.
            if (now > default_cert.ValidUntil)
            {
                Console.WriteLine("*** Cert expired");
                var handler = CertificateExpired;
                if (handler != null) {
                    ThreadPool.QueueUserWorkItem(delegate(object _) {
                        try {
                            Console.WriteLine("*** Exec cert expired...");
                            handler(null, null);
                        }
                        catch (Exception e) {
                            ProtocolLog.WriteIf(
                                ProtocolLog.Exceptions,
                                String.Format("Failed to handle CertificateExpired : {0}", e));
                        }
                    });
                }
        
                // Rescheduling continues while the certificate stays expired, so the event fires
                // again every 5 minutes.
                checkCertificateTask = FuzzyTimer.Instance.DoAfter(CheckCert, 300000, 5000);
            } else if ((default_cert.ValidUntil - now).TotalHours < 10) {
                var handler = CertificateNeedUpdate;
                if (handler != null) {
                    try {
                        handler(default_cert.ValidUntil.Ticks, null);
                    }
                    catch (Exception e) {
                        ProtocolLog.WriteIf(
                            ProtocolLog.Exceptions,
                            String.Format("Failed to handle CertificateNeedUpdate : {0}", e));
                    }
                }
                checkCertificateTask = FuzzyTimer.Instance.DoAfter(CheckCert, 1800000, 5000);
            } else {
                // A certificate valid for 10 hours or more is simply rechecked after 1800000 ms
                // (30 minutes).
                checkCertificateTask = FuzzyTimer.Instance.DoAfter(CheckCert, 1800000, 5000);
            }
        }

        /// <summary>
        /// Send new certificate to Brunet for replacement current
        /// </summary>
        /// <param name="privateKey"></param>
        /// <param name="data"></param>
        public void UpdateCertificate(byte[] privateKey, byte[] data)
        {
            var node = AppNode.Node;
            if (node == null)
            {
                return;
            }

            // Invokes Security.ReplaceCert on the node itself with the new key and certificate,
            // without waiting for a result.
            node.Rpc.Invoke(node, null, "Security.ReplaceCert", privateKey, data);

            // save local
            _localUser.Key = privateKey;
            _localUser.Certificate = data;
        }

        public void Stop()
        {
            // Disconnected is set first, so ping replies that arrive during shutdown are ignored.
            SetStatus(NodeStatus.Disconnected);
            if(checkCertificateTask != null)
            {
                checkCertificateTask.TryCancel();
            }
            // Runs the registered exit handlers, including the node disconnect hooked in
            // CreateNode, and then waits up to 5 seconds for the connect thread.
            Shutdown.Exit();
            AnnounceThread.Join(5000);
        }

        public virtual void Sleep()
        {
            
        }
    }
}
