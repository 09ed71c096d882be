/*
 * Client node variant that builds a leaf-side Brunet node and asks the server for a helper address
 * once connected. The constructor subscribes to status changes. On Connected an RPC fetches the
 * helper address, and a successful reply sets it on HelperConnectionOverlord and unsubscribes.
 * CreateNode assembles the structured node, its optional security layer, its edge listeners and
 * its remote transport addresses. After Sleep, PreExitAction announces the node as available in
 * push mode instead of running the base exit action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Brunet;
using Brunet.Applications;
using Brunet.Collections;
using Brunet.Concurrent;
using Brunet.Messaging;
using Brunet.Security;
using Brunet.Security.Dtls;
using Brunet.Security.PeerSec;
using Brunet.Security.PeerSec.Symphony;
using Brunet.Security.Transport;
using Brunet.Services.Coordinate;
using Brunet.Services.Dht;
using Brunet.Transport;
using Brunet.Util;
using Mono.Security.X509;
using BrunetDroid.CryId.Leaf;
using LordaNix.Cry;
using LordaNix.Communication;

namespace LordaNix.Cry
{
    class SmartNode : ClientNode
    {        
        /// <summary>
        /// Set only by Sleep and read by PreExitAction.
        /// </summary>
        private bool _sleepMode = false;
        private readonly HelperConnectionOverlord _helperConnectionOverlord;

        public SmartNode(NodeConfig node_config, CryUser user) : base(node_config, user)
        {
            _helperConnectionOverlord = new HelperConnectionOverlord(AppNode.Node);
            NodeStatusChange += NodeOnStateChangeEvent;
        }

        private void NodeOnStateChangeEvent(object sender, NodeStatusChangeEventArgs nscea)
        {
            // Only a status change into Connected triggers the request.
            if (nscea.NewStatus != NodeStatus.Connected)
                return;
            SendRpcToServer("HelpAddr", (success, result, exception) => {
                // An address that is already set means an earlier reply was handled, so later
                // replies are ignored.
                if (_helperConnectionOverlord.Address != null)
                    return;
                // On failure the handler stays subscribed, so the next Connected event tries
                // again.
                if (!success)
                {
                    ProtocolLog.Write(ProtocolLog.Exceptions, String.Format("Failed to get helper address: {0}", exception));
                    return;
                }
                Address address = AddressParser.Parse((string) result);
                _helperConnectionOverlord.Set(address);
                // Unsubscribing after success stops further requests on later reconnects.
                NodeStatusChange -= NodeOnStateChangeEvent;
            }, _localUser.UserId);
        }

        /// <summary>
        /// Empty override, so no leaf handler is attached for this node.
        /// </summary>
        protected override void AttachLeafHandler(){}

        public override ISender GetUnsecureSender(Address target)
        {
            return new LeafSender(AppNode.Node, target);
        }

        public override ApplicationNode CreateNode(NodeConfig node_config)
        {
            LeafAddress local_address = null;
            try
            {
                // A parse failure, or an address that is not a LeafAddress, surfaces as the same
                // generic exception without the original error.
                local_address = (LeafAddress) AddressParser.Parse(node_config.NodeAddress);
            }
            catch
            {
                throw new Exception("Address not specified!"); 
            }

            // This Node doesn't know how manage a certain connection.
            var node = new LimitedStructuredNode(local_address, node_config.BrunetNamespace);
            // Disconnects the structured node when this client shuts down.
            NodeShutdown += node.Disconnect;       // IMPORTANT         

            IEnumerable iPAddresses = IPAddresses.GetIPAddresses(node_config.DevicesToBind);

            SecurityOverlord securityOverlord = null;
            if (node_config.Security.Enabled)
            {
                if (node_config.Security.SelfSignedCertificates)
                {
                    SecurityPolicy.SetDefaultSecurityPolicy(SecurityPolicy.DefaultEncryptor,
                                                            SecurityPolicy.DefaultAuthenticator, true);
                }

                // The node's RSA key comes from the user's stored key blob, and the security
                // overlord built below uses it.
                var key = new RSACryptoServiceProvider();
                key.ImportCspBlob(_localUser.Key);

                CertificateHandler handler = null;
                // DTLS uses an OpenSSL certificate handler. Otherwise the handler is loaded with
                // the CA certificate and the user's signed certificate.
                if (node_config.Security.Dtls)
                {
                    handler = new OpenSslCertificateHandler(node_config.Security.CertificatePath,
                                                            local_address.ToString());
                }
                else
                {
                    handler = new CertificateHandler(node_config.Security.CertificatePath,
                                                     local_address.ToString());
                    handler.AddCACertificate(new X509Certificate(CACertificateProvider.CA));
                    handler.AddSignedCertificate(new X509Certificate(_localUser.Certificate));
                }

                if (node_config.Security.SecureEdges)
                {
                    node.EdgeVerifyMethod = EdgeVerify.AddressInSubjectAltName;
                }

                if (node_config.Security.TestEnable)
                {
                    // Passing false exports only the public key, so key2 holds the public half
                    // while key signs. This builds a self-signed CA and a certificate for the
                    // local address, then registers both with the handler.
                    byte[] private_key = key.ExportCspBlob(false);
                    var key2 = new RSACryptoServiceProvider();
                    key2.ImportCspBlob(private_key);

                    var ca_maker = new CertificateMaker("United States", "UFL", "ACIS", "Test Person",
                                                        "test.person@mail.example", key2, "brunet:node:abcdefghijklmnopqrs");
                    Certificate ca = ca_maker.Sign(ca_maker, key);

                    var certMaker = new CertificateMaker("United States", "UFL", "ACIS", "Test Person", "test.person@mail.example",
                                                        key2, local_address.ToString());
                    Certificate selfSignedCertificate = certMaker.Sign(ca, key);
                    handler.AddCACertificate(ca.X509);
                    handler.AddSignedCertificate(selfSignedCertificate.X509);
                }

                // The overlord subscribes to the packet type it handles: DTLS packets, or PeerSec
                // Security packets for the leaf overlord. It then passes its output on to the
                // node.
                if (node_config.Security.Dtls) {
                    var openSslCertificateHandler = handler as OpenSslCertificateHandler;                                        
                    securityOverlord = new DtlsOverlord(key, openSslCertificateHandler, new PType(Protocol.Dtls));
                    node.GetTypeSource(new PType(Protocol.Dtls)).Subscribe(securityOverlord, null);                                
                }
                else
                {
                    securityOverlord = new LeafSecurityOverloard(node, key, handler, node.Rrm);                    
                    node.GetTypeSource(PeerSecOverlord.Security).Subscribe(securityOverlord, null);
                }
                securityOverlord.Subscribe(node, null);
            }

            var appNode = new ClientApplicationNode(node, node_config);

            foreach (var el in node_config.EdgeListeners) {
                // Each configured listener is bound to the listed IP addresses. When secure edges
                // are enabled, it is wrapped with the security overlord built above.
                EdgeListener edgeListener = CreateBaseEdgeListener(el, appNode, iPAddresses);
                if (node_config.Security.SecureEdgesEnabled) {
                    edgeListener = new SecureEdgeListener(edgeListener, securityOverlord);
                }
                node.AddEdgeListener(edgeListener);
            }

            // Remote transport addresses are parsed from strings. Without a configured list,
            // RemoteTAs is left unset here.
            if (node_config.RemoteTAs != null) {
                var tas = new List<TransportAddress>();
                foreach (string ta_str in node_config.RemoteTAs) {
                    tas.Add(TransportAddressFactory.CreateInstance(ta_str));
                }
                node.RemoteTAs = tas;
            }
            return appNode;
        }

        public override void Sleep()
        {
            _sleepMode = true;
            // Marks the user for push mode, so PreExitAction sends an Available presence instead
            // of the base exit action.
            _localUser.InPushMode = true;
        }

        public override void PreExitAction()
        {
            if (_sleepMode)
            {
                // Announces the node as Available in push mode, with its current address and
                // status, in place of the base exit action.
                var item = new Presence(_localUser.UserId)
                              {
                                  Type = Presence.Types.Available,
                                  Address = AppNode.Node.Address.ToString(),
                                  Show = _localUser.Status,
                                  InPushMode = true,
                              };
                SendPresenceToServer(item);
            } else
            {
                base.PreExitAction();
            }
        }
    }
}
