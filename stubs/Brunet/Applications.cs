// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in 002, 003 and 004: Brunet.Applications (node configuration and the node
// application around a structured node).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using Brunet.Security;
using Brunet.Security.PeerSec.Symphony;
using Brunet.Services.Coordinate;
using Brunet.Services.Dht;
using Brunet.Symphony;
using Brunet.Transport;
using Brunet.Util;

namespace Brunet.Applications
{
	/// <summary>The kind of node a configuration is for.</summary>
	public enum NodeType
	{
		Server,
		Limited
	}

	/// <summary>The configuration of a node; it is kept as XML (XmlSerializer).</summary>
	public class NodeConfig
	{
		/// <summary>The overlay (realm) the node belongs to; nodes link only within one.</summary>
		public string BrunetNamespace;
		/// <summary>The node's own address, "brunet:node:...".</summary>
		public string NodeAddress;
		/// <summary>The address of the server node.</summary>
		public string SNodeAddress;
		public NodeType Type;
		/// <summary>Network devices to bind; this stand-in binds loopback only.</summary>
		[XmlArrayItem("Device")]
		public string[] DevicesToBind;
		/// <summary>Where the node joins: transport addresses such as "brunet.tcp://127.0.0.1:PORT".</summary>
		[XmlArrayItem("Transport")]
		public string[] RemoteTAs;
		/// <summary>Where the node listens.</summary>
		[XmlArrayItem("EdgeListener")]
		public EdgeListener[] EdgeListeners;
		public SecurityPolicy Security = new SecurityPolicy();
		public NCServiceConfig NCService = new NCServiceConfig();

		/// <summary>One listening transport: its type ("tcp") and port (0: any free port).</summary>
		public class EdgeListener
		{
			[XmlAttribute("type")]
			public string Type = "tcp";
			public int Port;
		}

		public class SecurityPolicy
		{
			public bool Enabled;
			public bool Dtls;
			public bool SecureEdges;
			public bool TestEnable;
			public bool SelfSignedCertificates;
			public string CertificatePath;

			[XmlIgnore]
			public bool SecureEdgesEnabled
			{
				get { return Enabled && SecureEdges; }
			}
		}

		public class NCServiceConfig
		{
			public bool Enabled;
			public bool OptimizeShortcuts;
			public string Checkpoint;
		}
	}

	/// <summary>Runs the exit handlers once.</summary>
	public class Shutdown
	{
		private int _exited;

		public event ThreadStart OnExit;

		/// <summary>Calls every OnExit handler (in the order added); returns 0.</summary>
		public int Exit()
		{
			if (Interlocked.Exchange(ref _exited, 1) != 0)
				return 0;
			var handlers = OnExit;
			if (handlers != null)
			{
				foreach (ThreadStart handler in handlers.GetInvocationList())
				{
					try
					{
						handler();
					}
					catch (Exception e)
					{
						ProtocolLog.WriteIf(ProtocolLog.Exceptions, "Exit handler failed: " + e);
					}
				}
			}
			return 0;
		}
	}

	/// <summary>Information about a node for those who ask: its type and user data.</summary>
	public class Information
	{
		public StructuredNode Node { get; private set; }
		public string Type { get; private set; }
		public Hashtable UserData { get; private set; }

		public Information(StructuredNode node, string type)
		{
			Node = node;
			Type = type;
			UserData = new Hashtable();
		}
	}

	/// <summary>The local IP addresses to bind; in this stand-in that is loopback alone.</summary>
	public abstract class IPAddresses : IEnumerable
	{
		public static IPAddresses GetIPAddresses(string[] devices)
		{
			return new Loopback();
		}

		public abstract IEnumerator GetEnumerator();

		private sealed class Loopback : IPAddresses
		{
			public override IEnumerator GetEnumerator()
			{
				yield return IPAddress.Loopback;
			}
		}
	}

	/// <summary>A structured node and the services around it.</summary>
	public class ApplicationNode
	{
		public StructuredNode Node;
		public IDht Dht;
		public RpcDhtProxy DhtProxy;
		public NCService NCService;
		public SecurityOverlord SecurityOverlord;
		public NodeConfig Config;

		public ApplicationNode(StructuredNode node, IDht dht, RpcDhtProxy dht_proxy, NCService ncservice,
			SecurityOverlord security_overlord, NodeConfig config)
		{
			Node = node;
			Dht = dht;
			DhtProxy = dht_proxy;
			NCService = ncservice;
			SecurityOverlord = security_overlord;
			Config = config;
		}

		public SymphonySecurityOverlord SymphonySecurityOverlord
		{
			get { return SecurityOverlord as SymphonySecurityOverlord; }
		}
	}

	/// <summary>
	/// A program around one node: CreateNode builds it from the configuration, Run connects it,
	/// Shutdown.Exit stops it (OnExit, then NodeShutdown).
	/// </summary>
	public class BasicNode
	{
		protected NodeConfig _node_config;
		protected Shutdown _shutdown;

		/// <summary>Raised by OnExit.</summary>
		public event ThreadStart NodeShutdown;

		public BasicNode(NodeConfig node_config)
		{
			_node_config = node_config;
			_shutdown = new Shutdown();
			_shutdown.OnExit += OnExit;
		}

		public Shutdown Shutdown
		{
			get { return _shutdown; }
		}

		/// <summary>Creates the node of the configuration and connects it (blocks until it is disconnected).</summary>
		public virtual void Run()
		{
			var app_node = CreateNode(_node_config);
			_shutdown.OnExit += app_node.Node.Disconnect;
			app_node.Node.Connect();
		}

		/// <summary>
		/// A structured node with the configured address (a new one if none), realm, listeners
		/// and remote transport addresses.
		/// </summary>
		public virtual ApplicationNode CreateNode(NodeConfig node_config)
		{
			var address = string.IsNullOrEmpty(node_config.NodeAddress)
				? new AHAddress(RandomNumberGenerator.Create())
				: AddressParser.Parse(node_config.NodeAddress);
			var node = new StructuredNode(address, node_config.BrunetNamespace);
			var app_node = new ApplicationNode(node, null, null, null, null, node_config);
			var ips = IPAddresses.GetIPAddresses(node_config.DevicesToBind);
			if (node_config.EdgeListeners != null)
			{
				foreach (var el in node_config.EdgeListeners)
					node.AddEdgeListener(CreateBaseEdgeListener(el, app_node, ips));
			}
			if (node_config.RemoteTAs != null)
			{
				var tas = new List<TransportAddress>();
				foreach (var ta in node_config.RemoteTAs)
					tas.Add(TransportAddressFactory.CreateInstance(ta));
				node.RemoteTAs = tas;
			}
			return app_node;
		}

		/// <summary>Raises NodeShutdown.</summary>
		public virtual void OnExit()
		{
			var handler = NodeShutdown;
			if (handler != null)
				handler();
		}

		/// <summary>The listener of one configured transport; every type listens on loopback TCP here.</summary>
		protected EdgeListener CreateBaseEdgeListener(NodeConfig.EdgeListener el_config, ApplicationNode node, IEnumerable addresses)
		{
			return new TcpEdgeListener(el_config.Port);
		}
	}
}
