using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Brunet;
using Brunet.Applications;
using Brunet.Symphony;
using Brunet.Util;
using BrunetDroid.CryId.Leaf;
using EvmeTia.Server;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Dto;
using Xunit;

namespace EvmeTia.Tests.P2P
{
	/// <summary>
	/// The server node stand-in on a free loopback port and the P2PClients (devices) joined to it,
	/// for one test; a temp folder for files. Disposing stops them all.
	/// </summary>
	public sealed class LordaNixNet : IDisposable
	{
		public const int Timeout = 20000;

		private readonly List<Peer> _peers = new List<Peer>();

		public ServerNode Server { get; private set; }
		public Inbox<string> Log { get; private set; }
		public string Root { get; private set; }

		static LordaNixNet()
		{
			// Every node of a test runs in this process and some calls block a pool thread while
			// they wait; enough threads from the start keep a busy machine from starving them.
			int workers, ports;
			ThreadPool.GetMinThreads(out workers, out ports);
			ThreadPool.SetMinThreads(Math.Max(workers, 64), ports);
		}

		public LordaNixNet()
		{
			Log = new Inbox<string>();
			Server = new ServerNode { Namespace = "lordanix-test" };
			Server.Output += Log.Add;
			Server.Start(0);
			Root = Path.Combine(Path.GetTempPath(), "evmetia-lordanix-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
		}

		/// <summary>
		/// A device of userId joined and announced to the server: a mobile one (NodeType.Limited,
		/// leaf address) or a full node (NodeType.Server).
		/// </summary>
		public Peer Join(long userId, bool mobile = true, string version = null)
		{
			var bytes = new byte[Address.MemSize];
			RandomNumberGenerator.Fill(bytes);
			bytes[bytes.Length - 1] = (byte)((bytes[bytes.Length - 1] & 0xF0) | (mobile ? LeafAddress.ClassValue : 0));
			var address = (mobile ? (Address)new LeafAddress(MemBlock.Reference(bytes)) : new AHAddress(MemBlock.Reference(bytes))).ToString();
			var config = new NodeConfig
			{
				BrunetNamespace = Server.Namespace,
				NodeAddress = address,
				SNodeAddress = Server.Address,
				Type = mobile ? NodeType.Limited : NodeType.Server,
				RemoteTAs = new[] { "brunet.tcp://127.0.0.1:" + Server.Port },
				EdgeListeners = new[] { new NodeConfig.EdgeListener { Type = "tcp", Port = 0 } }
			};
			var peer = new Peer(userId, address, new P2PClient(config, new CryUser(userId, null, null, config) { ClientAppVersion = version }));
			lock (_peers)
			{
				_peers.Add(peer);
			}
			peer.Client.Run();
			Log.Take(l => l == "User " + userId + " device " + address + " available");
			return peer;
		}

		/// <summary>a asks b to be contacts and b accepts: both rosters say Both.</summary>
		public void Befriend(Peer a, Peer b)
		{
			a.Client.SendSubscriptionRequestSync(b.Id, "hi from " + a.Id);
			var request = b.Presences.Take(p => p.UserId == a.Id && p.WrapMessage.Type == Presence.Types.Subscribe);
			Assert.Equal("hi from " + a.Id, request.WrapMessage.Message);
			a.RosterItems.Take(i => i.UserId == b.Id && i.Subscription == SubscriptionType.To);
			b.RosterItems.Take(i => i.UserId == a.Id && i.Subscription == SubscriptionType.Invite);
			b.Client.SendSubscribedRequestSync(a.Id);
			a.Presences.Take(p => p.UserId == b.Id && p.WrapMessage.Type == Presence.Types.Subscribed);
			a.RosterItems.Take(i => i.UserId == b.Id && i.Subscription == SubscriptionType.Both);
			b.RosterItems.Take(i => i.UserId == a.Id && i.Subscription == SubscriptionType.Both);
		}

		/// <summary>A file of the temp folder with length random bytes.</summary>
		public string NewFile(int length)
		{
			var path = Path.Combine(Root, Guid.NewGuid().ToString("N"));
			File.WriteAllBytes(path, RandomNumberGenerator.GetBytes(length));
			return path;
		}

		public void Dispose()
		{
			lock (_peers)
			{
				foreach (var peer in _peers)
					peer.Stop();
			}
			Server.Stop();
			try
			{
				Directory.Delete(Root, true);
			}
			catch (IOException)
			{
			}
		}
	}

	/// <summary>
	/// The LordaNix tests run one at a time and apart from the other collections: one of them
	/// shortens the RPC timeout of the process for a moment.
	/// </summary>
	[CollectionDefinition("LordaNix", DisableParallelization = true)]
	public class LordaNixCollection
	{
	}

	/// <summary>One device: its P2PClient and what it has received so far.</summary>
	public sealed class Peer
	{
		private bool _stopped;

		public long Id { get; private set; }
		public string Address { get; private set; }
		public P2PClient Client { get; private set; }
		public Inbox<NodeStatusChangeEventArgs> Statuses { get; private set; }
		public Inbox<TransMsg<Presence>> Presences { get; private set; }
		public Inbox<RosterItemTO> RosterItems { get; private set; }
		public Inbox<bool> RosterEnds { get; private set; }

		public Peer(long id, string address, P2PClient client)
		{
			Id = id;
			Address = address;
			Client = client;
			Statuses = new Inbox<NodeStatusChangeEventArgs>();
			Presences = new Inbox<TransMsg<Presence>>();
			RosterItems = new Inbox<RosterItemTO>();
			RosterEnds = new Inbox<bool>();
			client.NodeStatusChange += (s, e) => Statuses.Add(e);
			client.OnPresence += Presences.Add;
			client.OnRosterItem += RosterItems.Add;
			client.OnRosterEnd += () => RosterEnds.Add(true);
		}

		public void Stop()
		{
			lock (this)
			{
				if (_stopped)
					return;
				_stopped = true;
			}
			Client.Stop();
		}
	}

	/// <summary>What an event delivered, in order; Take waits (bounded) for one that matches.</summary>
	public sealed class Inbox<T>
	{
		private readonly List<T> _items = new List<T>();

		public void Add(T item)
		{
			lock (_items)
			{
				_items.Add(item);
				Monitor.PulseAll(_items);
			}
		}

		/// <summary>Removes and returns the first item that matches; fails after the timeout.</summary>
		public T Take(Func<T, bool> match = null, int timeoutMs = LordaNixNet.Timeout)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			lock (_items)
			{
				while (true)
				{
					int i = _items.FindIndex(x => match == null || match(x));
					if (i >= 0)
					{
						var item = _items[i];
						_items.RemoveAt(i);
						return item;
					}
					var left = end - DateTime.UtcNow;
					if (left <= TimeSpan.Zero)
						throw new TimeoutException("Nothing matching came within " + timeoutMs + " ms; got: " + string.Join(" | ", _items));
					Monitor.Wait(_items, left);
				}
			}
		}

		/// <summary>Whether a matching item comes within timeoutMs.</summary>
		public bool Has(Func<T, bool> match, int timeoutMs)
		{
			try
			{
				Take(match, timeoutMs);
				return true;
			}
			catch (TimeoutException)
			{
				return false;
			}
		}
	}
}
