// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in LordaNix: the Node and its transport (Brunet, Brunet.Connections,
// Brunet.Transport). A node listens on loopback TCP ports and joins by connecting to the
// transport addresses it is given; a packet for an address the node has no link to goes to the
// node it joined, which passes it on to the node that owns the address (a star around the
// joined node).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Brunet.Connections;
using Brunet.Messaging;
using Brunet.Transport;
using Brunet.Util;

namespace Brunet
{
	/// <summary>A node of the overlay, known to the others by its Address.</summary>
	public abstract class Node : IDataHandler, ISender
	{
		public delegate void StateChangeHandler(Node n, ConnectionState newstate);
		public delegate bool EdgeVerifier(Node node, Edge edge, Address addr);

		public enum ConnectionState
		{
			Offline,
			Joining,
			Connected,
			SeekingConnections,
			Leaving,
			Disconnected
		}

		/// <summary>How often HeartBeatEvent fires while the node runs.</summary>
		public const int HeartBeatPeriodMs = 1000;
		private const int ReconnectPeriodMs = 2000;
		private const int MaxHops = 3;

		private readonly object _sync = new object();
		private readonly ManualResetEvent _stop = new ManualResetEvent(false);
		private readonly BlockingCollection<Action> _deliveries = new BlockingCollection<Action>();
		private readonly Dictionary<Address, Edge> _links = new Dictionary<Address, Edge>();
		private readonly List<Edge> _edges = new List<Edge>();
		private readonly ArrayList _edge_listeners = new ArrayList();
		private readonly List<ConnectionOverlord> _overlords = new List<ConnectionOverlord>();
		private IList<TransportAddress> _remote_tas = new List<TransportAddress>();
		private ConnectionState _state = ConnectionState.Offline;
		private bool _started;
		private bool _disconnected;

		public Address Address { get; private set; }
		public string Realm { get; private set; }
		public DemuxHandler DemuxHandler { get; private set; }
		public ReqrepManager Rrm { get; private set; }
		public ReqrepManager FrameMngr { get; private set; }
		public RpcManager Rpc { get; private set; }
		public EdgeVerifier EdgeVerifyMethod { get; set; }
		/// <summary>The handler of attached leaf nodes; kept for the caller, the star routing needs none.</summary>
		public IDataHandler LeafHandler { get; set; }

		public event EventHandler HeartBeatEvent;
		public event StateChangeHandler StateChangeEvent;

		protected Node(Address address, string realm)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			Address = address;
			Realm = realm ?? "";
			DemuxHandler = new DemuxHandler();
			Rrm = new ReqrepManager(this);
			FrameMngr = new ReqrepManager(this);
			Rpc = new RpcManager(Rrm);
			var worker = new Thread(RunDeliveries) { IsBackground = true, Name = "Brunet node " + address };
			worker.Start();
		}

		public ConnectionState ConState
		{
			get { lock (_sync) { return _state; } }
		}

		public virtual bool IsConnected
		{
			get { return ConState == ConnectionState.Connected; }
		}

		public ArrayList EdgeListenerList
		{
			get { lock (_sync) { return new ArrayList(_edge_listeners); } }
		}

		/// <summary>The current connections (a copy).</summary>
		public IEnumerable ConnectionTable
		{
			get
			{
				var result = new List<Connection>();
				lock (_sync)
				{
					foreach (var edge in _links.Values)
						result.Add(edge.Connection);
				}
				return result;
			}
		}

		/// <summary>The transport addresses the node joins through.</summary>
		public IList<TransportAddress> RemoteTAs
		{
			get { lock (_sync) { return new List<TransportAddress>(_remote_tas); } }
			set { lock (_sync) { _remote_tas = value == null ? new List<TransportAddress>() : new List<TransportAddress>(value); } }
		}

		public void AddEdgeListener(EdgeListener el)
		{
			bool start;
			lock (_sync)
			{
				_edge_listeners.Add(el);
				start = _started && !_disconnected;
			}
			if (start)
				el.Start(this);
		}

		public void AddConnectionOverlord(ConnectionOverlord co)
		{
			lock (_sync)
			{
				_overlords.Add(co);
			}
		}

		public ISource GetTypeSource(object type)
		{
			return DemuxHandler.GetTypeSource(type);
		}

		#region Run

		/// <summary>
		/// Starts the edge listeners and joins through RemoteTAs (a node without RemoteTAs is
		/// connected at once); then keeps the node joined and its heart beating until Disconnect.
		/// Blocks until then.
		/// </summary>
		public virtual void Connect()
		{
			ArrayList listeners;
			lock (_sync)
			{
				if (_started || _disconnected)
					return;
				_started = true;
				listeners = new ArrayList(_edge_listeners);
			}
			SetState(ConnectionState.Joining);
			foreach (EdgeListener el in listeners)
			{
				try
				{
					el.Start(this);
				}
				catch (Exception e)
				{
					ProtocolLog.Write(ProtocolLog.Exceptions, "Edge listener failed to start: " + e.Message);
				}
			}
			var next_heartbeat = DateTime.UtcNow;
			var next_join = DateTime.UtcNow;
			while (!_stop.WaitOne(0))
			{
				var now = DateTime.UtcNow;
				if (now >= next_join)
				{
					KeepJoined();
					next_join = DateTime.UtcNow.AddMilliseconds(ReconnectPeriodMs);
				}
				if (now >= next_heartbeat)
				{
					next_heartbeat = now.AddMilliseconds(HeartBeatPeriodMs);
					var handler = HeartBeatEvent;
					if (handler != null)
					{
						try
						{
							handler(this, EventArgs.Empty);
						}
						catch (Exception e)
						{
							ProtocolLog.WriteIf(ProtocolLog.Exceptions, "HeartBeat handler failed: " + e);
						}
					}
				}
				_stop.WaitOne(200);
			}
		}

		/// <summary>Joins through the first RemoteTA that answers, unless already joined.</summary>
		private void KeepJoined()
		{
			List<TransportAddress> tas;
			lock (_sync)
			{
				if (_disconnected)
					return;
				tas = new List<TransportAddress>(_remote_tas);
				if (tas.Count > 0 && _edges.Exists(e => e.Joined && !e.IsClosed))
					return;
			}
			if (tas.Count == 0)
			{
				SetState(ConnectionState.Connected);
				return;
			}
			foreach (var ta in tas)
			{
				if (_stop.WaitOne(0))
					return;
				try
				{
					var client = new TcpClient(AddressFamily.InterNetwork);
					var connecting = client.ConnectAsync(ta.Host, ta.Port);
					if (!connecting.Wait(5000))
					{
						client.Dispose();
						continue;
					}
					if (StartEdge(client, ta, true))
					{
						SetState(ConnectionState.Connected);
						return;
					}
				}
				catch (Exception e)
				{
					ProtocolLog.WriteIf(ProtocolLog.NodeLog, "Failed to join through " + ta + ": " + e.Message);
				}
			}
			if (ConState == ConnectionState.Connected)
				SetState(ConnectionState.SeekingConnections);
		}

		/// <summary>Stops the node: closes listeners and links; Connect returns.</summary>
		public virtual void Disconnect()
		{
			ArrayList listeners;
			List<Edge> edges;
			lock (_sync)
			{
				if (_disconnected)
					return;
				_disconnected = true;
				listeners = new ArrayList(_edge_listeners);
				edges = new List<Edge>(_edges);
			}
			SetState(ConnectionState.Leaving);
			_stop.Set();
			foreach (EdgeListener el in listeners)
			{
				try
				{
					el.Stop();
				}
				catch (Exception)
				{
				}
			}
			foreach (var edge in edges)
				edge.Close();
			SetState(ConnectionState.Disconnected);
			_deliveries.CompleteAdding();
		}

		private void SetState(ConnectionState state)
		{
			lock (_sync)
			{
				if (_state == state)
					return;
				if (_disconnected && state != ConnectionState.Leaving && state != ConnectionState.Disconnected)
					return;
				_state = state;
			}
			var handler = StateChangeEvent;
			if (handler != null)
			{
				try
				{
					handler(this, state);
				}
				catch (Exception e)
				{
					ProtocolLog.WriteIf(ProtocolLog.Exceptions, "StateChange handler failed: " + e);
				}
			}
		}

		#endregion

		#region Links

		/// <summary>Exchanges the greeting on a fresh TCP connection and starts reading it.</summary>
		internal bool StartEdge(TcpClient client, TransportAddress remote, bool joined)
		{
			var edge = new Edge(client, remote, joined);
			try
			{
				client.NoDelay = true;
				edge.Write(new ArrayList { "H", Address.ToString(), Realm });
				client.Client.ReceiveTimeout = 10000;
				var hello = edge.Read() as IList;
				client.Client.ReceiveTimeout = 0;
				if (hello == null || hello.Count < 3 || !"H".Equals(hello[0]))
					throw new IOException("Bad greeting");
				var peer = AddressParser.Parse((string)hello[1]);
				var realm = (string)hello[2];
				if (realm != Realm)
					throw new IOException("Peer is of realm " + realm + ", not " + Realm);
				var verify = EdgeVerifyMethod;
				edge.SetPeer(peer, realm, joined ? "structured" : "leaf");
				if (verify != null && !verify(this, edge, peer))
					throw new IOException("Edge verification refused " + peer);
				lock (_sync)
				{
					if (_disconnected)
						throw new IOException("Node is disconnected");
					Edge old;
					if (_links.TryGetValue(peer, out old) && old != edge)
						old.Close();
					_links[peer] = edge;
					_edges.Add(edge);
				}
			}
			catch (Exception e)
			{
				ProtocolLog.WriteIf(ProtocolLog.LinkDebug, "Link to " + remote + " failed: " + e.Message);
				edge.Close();
				return false;
			}
			ProtocolLog.WriteIf(ProtocolLog.Connections, "Linked to " + edge.Connection.Address + " over " + edge);
			var reader = new Thread(() => ReadEdge(edge)) { IsBackground = true, Name = "Brunet edge " + edge };
			reader.Start();
			return true;
		}

		private void ReadEdge(Edge edge)
		{
			try
			{
				while (true)
				{
					var frame = edge.Read() as IList;
					if (frame == null || frame.Count == 0)
						continue;
					var kind = frame[0] as string;
					if (kind == "D" && frame.Count >= 5)
					{
						Route(AddressParser.Parse((string)frame[1]), AddressParser.Parse((string)frame[2]), (int)frame[3],
							MemBlock.Reference((byte[])frame[4]), edge);
					}
					else if (kind == "U" && frame.Count >= 4)
					{
						Bounce(AddressParser.Parse((string)frame[1]), AddressParser.Parse((string)frame[2]),
							MemBlock.Reference((byte[])frame[3]));
					}
				}
			}
			catch (Exception e)
			{
				if (!edge.IsClosed)
					ProtocolLog.WriteIf(ProtocolLog.LinkDebug, "Link " + edge + " ended: " + e.Message);
			}
			edge.Close();
			bool lost_join;
			lock (_sync)
			{
				Edge current;
				if (edge.Connection != null && _links.TryGetValue(edge.Connection.Address, out current) && current == edge)
					_links.Remove(edge.Connection.Address);
				_edges.Remove(edge);
				lost_join = edge.Joined && !_disconnected && !_edges.Exists(e => e.Joined && !e.IsClosed);
			}
			if (lost_join)
				SetState(ConnectionState.SeekingConnections);
		}

		private Edge NextHop(Address destination, Edge from, bool allow_join)
		{
			lock (_sync)
			{
				Edge edge;
				if (_links.TryGetValue(destination, out edge) && !edge.IsClosed)
					return edge;
				if (allow_join)
				{
					foreach (var e in _edges)
					{
						if (e.Joined && !e.IsClosed && e != from)
							return e;
					}
				}
				return null;
			}
		}

		/// <summary>Delivers or passes on a packet; one that cannot go on is bounced to its source.</summary>
		internal void Route(Address source, Address destination, int hops, MemBlock payload, Edge from)
		{
			if (destination.Equals(Address))
			{
				DeliverLocal(source, payload);
				return;
			}
			var next = NextHop(destination, from, hops < MaxHops);
			if (next != null)
			{
				try
				{
					next.Write(new ArrayList { "D", source.ToString(), destination.ToString(), hops + 1, payload.ToArray() });
					return;
				}
				catch (Exception e)
				{
					ProtocolLog.WriteIf(ProtocolLog.LinkDebug, "Send over " + next + " failed: " + e.Message);
					next.Close();
				}
			}
			Bounce(source, destination, payload);
		}

		/// <summary>Takes an undeliverable packet back to its source, which fails the call it carried.</summary>
		private void Bounce(Address source, Address destination, MemBlock payload)
		{
			if (source.Equals(Address))
			{
				MemBlock body;
				try
				{
					if (PType.Parse(payload, out body).Equals(PType.Protocol.Rpc))
						RpcManager.HandleUndeliverable(body, destination.ToString());
				}
				catch (Exception)
				{
				}
				return;
			}
			var back = NextHop(source, null, true);
			if (back == null)
				return;
			try
			{
				back.Write(new ArrayList { "U", source.ToString(), destination.ToString(), payload.ToArray() });
			}
			catch (Exception)
			{
				back.Close();
			}
		}

		/// <summary>Sends a packet from this node to the node with the address destination.</summary>
		internal void SendTo(Address destination, ICopyable data)
		{
			if (_disconnected && !destination.Equals(Address))
				throw new InvalidOperationException("Node " + Address + " is disconnected");
			Route(Address, destination, 0, MemBlock.Copy(data), null);
		}

		private void DeliverLocal(Address source, MemBlock payload)
		{
			ISender return_path = new Brunet.Symphony.AHExactSender(this, source);
			try
			{
				// Replies skip the delivery queue, so that a handler there may wait for one.
				MemBlock body;
				if (PType.Parse(payload, out body).Equals(PType.Protocol.Rpc) && RpcManager.IsReply(body))
				{
					Rpc.HandlePacket(body, return_path);
					return;
				}
			}
			catch (Exception e)
			{
				ProtocolLog.WriteIf(ProtocolLog.Exceptions, "Bad packet from " + source + ": " + e.Message);
				return;
			}
			try
			{
				_deliveries.Add(() => HandleData(payload, return_path, null));
			}
			catch (InvalidOperationException)
			{
				// The node is disconnected.
			}
		}

		private void RunDeliveries()
		{
			foreach (var delivery in _deliveries.GetConsumingEnumerable())
			{
				try
				{
					delivery();
				}
				catch (Exception e)
				{
					ProtocolLog.WriteIf(ProtocolLog.Exceptions, "Packet handling failed: " + e);
				}
			}
		}

		#endregion

		/// <summary>A packet for this node: RPC goes to Rpc, the rest to the subscribers of its PType.</summary>
		public virtual void HandleData(MemBlock b, ISender return_path, object state)
		{
			MemBlock payload;
			var type = PType.Parse(b, out payload);
			if (type.Equals(PType.Protocol.Rpc))
			{
				Rpc.HandlePacket(payload, return_path);
				return;
			}
			if (!DemuxHandler.Announce(type, payload, return_path))
				ProtocolLog.WriteIf(ProtocolLog.LinkDebug, "No handler for packet type " + type);
		}

		/// <summary>The node as a sender sends to itself.</summary>
		public void Send(ICopyable data)
		{
			SendTo(Address, data);
		}

		public override string ToString()
		{
			return GetType().Name + "(" + Address + ")";
		}
	}
}

namespace Brunet.Connections
{
	/// <summary>Something that looks after a kind of connections of a node.</summary>
	public abstract class ConnectionOverlord
	{
		public virtual bool IsActive { get; set; }
	}

	/// <summary>An overlord that keeps connections by a policy; Set names a node to keep one to.</summary>
	public abstract class PolicyBasedConnectionOverlord : ConnectionOverlord
	{
		protected readonly Node _node;

		protected PolicyBasedConnectionOverlord(Node node)
		{
			_node = node;
		}

		public abstract void Set(Address addr);
	}

	/// <summary>The greeting a peer sent when the link came up.</summary>
	public class LinkMessage
	{
		public string Realm { get; private set; }

		public LinkMessage(string realm)
		{
			Realm = realm;
		}
	}

	public class ConnectionState
	{
		public Edge Edge { get; private set; }
		public LinkMessage PeerLinkMessage { get; private set; }

		public ConnectionState(Edge edge, LinkMessage peer_link_message)
		{
			Edge = edge;
			PeerLinkMessage = peer_link_message;
		}
	}

	/// <summary>A link to another node.</summary>
	public class Connection
	{
		public Address Address { get; private set; }
		public string ConType { get; private set; }
		public ConnectionState State { get; private set; }

		public Connection(Address address, string con_type, ConnectionState state)
		{
			Address = address;
			ConType = con_type;
			State = state;
		}

		public override string ToString()
		{
			return ConType + ":" + Address + " " + State.Edge;
		}
	}
}

namespace Brunet.Transport
{
	/// <summary>A transport address such as "brunet.tcp://127.0.0.1:12345".</summary>
	public class TransportAddress
	{
		public string Scheme { get; private set; }
		public IPAddress Host { get; private set; }
		public int Port { get; private set; }

		public TransportAddress(string ta)
		{
			const string prefix = "brunet.";
			int sep = ta == null ? -1 : ta.IndexOf("://", StringComparison.Ordinal);
			if (sep < 0 || !ta.StartsWith(prefix, StringComparison.Ordinal))
				throw new ParseException("Not a transport address: " + ta);
			Scheme = ta.Substring(prefix.Length, sep - prefix.Length);
			var rest = ta.Substring(sep + 3).TrimEnd('/');
			int colon = rest.LastIndexOf(':');
			IPAddress host;
			int port;
			if (colon < 0 || !IPAddress.TryParse(rest.Substring(0, colon).Trim('[', ']'), out host)
				|| !int.TryParse(rest.Substring(colon + 1), out port))
				throw new ParseException("Not a transport address: " + ta);
			Host = host;
			Port = port;
		}

		public TransportAddress(string scheme, IPAddress host, int port)
		{
			Scheme = scheme;
			Host = host;
			Port = port;
		}

		public override string ToString()
		{
			return "brunet." + Scheme + "://" + Host + ":" + Port;
		}
	}

	public static class TransportAddressFactory
	{
		public static TransportAddress CreateInstance(string ta)
		{
			return new TransportAddress(ta);
		}
	}

	/// <summary>
	/// One TCP link. Frames are a 4-byte big-endian length and an Adr-serialized list: the
	/// greeting ["H", address, realm], a packet ["D", source, destination, hops, bytes], or a
	/// bounced packet ["U", source, destination, bytes].
	/// </summary>
	public class Edge
	{
		private const int MaxFrame = 64 * 1024 * 1024;

		private readonly TcpClient _client;
		private readonly NetworkStream _stream;
		private readonly object _write_sync = new object();
		private int _closed;

		public TransportAddress RemoteTA { get; private set; }
		public DateTime LastInPacketDateTime { get; private set; }
		public bool IsClosed { get { return _closed != 0; } }
		internal bool Joined { get; private set; }
		internal Connection Connection { get; private set; }

		internal Edge(TcpClient client, TransportAddress remote, bool joined)
		{
			_client = client;
			_stream = client.GetStream();
			RemoteTA = remote;
			Joined = joined;
			LastInPacketDateTime = DateTime.UtcNow;
		}

		internal void SetPeer(Address peer, string realm, string con_type)
		{
			Connection = new Connection(peer, con_type, new ConnectionState(this, new LinkMessage(realm)));
		}

		internal void Write(object frame)
		{
			var body = AdrConverter.Serialize(frame);
			var header = new byte[4];
			NumberSerializer.WriteInt(body.Length, header, 0);
			lock (_write_sync)
			{
				if (IsClosed)
					throw new IOException("Edge is closed");
				_stream.Write(header, 0, 4);
				_stream.Write(body, 0, body.Length);
			}
		}

		internal object Read()
		{
			var header = ReadExactly(4);
			int length = NumberSerializer.ReadInt(header, 0);
			if (length < 0 || length > MaxFrame)
				throw new IOException("Bad frame length " + length);
			var body = ReadExactly(length);
			LastInPacketDateTime = DateTime.UtcNow;
			return AdrConverter.Deserialize(MemBlock.Reference(body));
		}

		private byte[] ReadExactly(int count)
		{
			var buffer = new byte[count];
			int done = 0;
			while (done < count)
			{
				int read = _stream.Read(buffer, done, count - done);
				if (read <= 0)
					throw new EndOfStreamException("Link closed");
				done += read;
			}
			return buffer;
		}

		internal void Close()
		{
			if (Interlocked.Exchange(ref _closed, 1) != 0)
				return;
			try
			{
				_client.Close();
			}
			catch (Exception)
			{
			}
		}

		public override string ToString()
		{
			return "Edge(" + RemoteTA + (IsClosed ? ", closed" : "") + ")";
		}
	}

	/// <summary>Accepts the links of other nodes.</summary>
	public abstract class EdgeListener
	{
		/// <summary>The transport addresses the listener can be reached at (after it started).</summary>
		public virtual IEnumerable<TransportAddress> LocalTAs
		{
			get { return new TransportAddress[0]; }
		}

		/// <summary>Starts accepting links for node.</summary>
		public abstract void Start(Node node);

		public abstract void Stop();

		/// <summary>The local IP addresses changed; a listener bound to loopback keeps its port.</summary>
		public virtual void RefreshLocalTAs(IEnumerable ips)
		{
		}
	}

	/// <summary>Listens on a loopback TCP port (0: any free port).</summary>
	public class TcpEdgeListener : EdgeListener
	{
		private readonly int _port;
		private TcpListener _listener;
		private Node _node;

		public TcpEdgeListener(int port)
		{
			_port = port;
		}

		/// <summary>The port listened on: the given one, or the chosen one once started with 0.</summary>
		public int Port
		{
			get
			{
				var listener = _listener;
				return listener != null ? ((IPEndPoint)listener.LocalEndpoint).Port : _port;
			}
		}

		public override IEnumerable<TransportAddress> LocalTAs
		{
			get { return new[] { new TransportAddress("tcp", IPAddress.Loopback, Port) }; }
		}

		public override void Start(Node node)
		{
			lock (this)
			{
				if (_listener != null)
					return;
				_node = node;
				_listener = new TcpListener(IPAddress.Loopback, _port);
				_listener.Start();
			}
			var acceptor = new Thread(Accept) { IsBackground = true, Name = "Brunet listener " + Port };
			acceptor.Start();
		}

		private void Accept()
		{
			var listener = _listener;
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				var remote = (IPEndPoint)client.Client.RemoteEndPoint;
				var ta = new TransportAddress("tcp", remote.Address, remote.Port);
				ThreadPool.QueueUserWorkItem(_ => _node.StartEdge(client, ta, false));
			}
		}

		public override void Stop()
		{
			lock (this)
			{
				if (_listener != null)
					_listener.Stop();
			}
		}
	}
}
