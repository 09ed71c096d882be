/*
 * Checks the failure paths P2PClient's jobs rely on: a message to a user with no device, a call
 * whose receiver never answers, and a download cancelled midway. The timeout test builds its own
 * Brunet StructuredNode that connects to the server's port. It announces itself as user 77 through
 * the CryDht.Presence call and registers a handler under "Cryid" that records calls but never
 * answers. It lowers RpcManager.RequestTimeoutMs, a static shared by every node in the process,
 * and restores it in finally.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Brunet;
using Brunet.Messaging;
using Brunet.Symphony;
using Brunet.Transport;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using LordaNix.Cry.Senders;
using Xunit;

namespace EvmeTia.Tests.P2P
{
	/// <summary>The rules LordaNix's jobs rest on, where a call goes wrong.</summary>
	[Collection("LordaNix")]
	public class P2PClientRuleTests
	{
		[Fact]
		public void A_message_to_a_user_with_no_device_fails_at_once()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var results = new Inbox<Tuple<bool, object, Exception>>();
				a.Client.SendChatMessage(999, "anyone?", null, 1, null, DateTime.UtcNow, 1, (ok, r, e) => results.Add(Tuple.Create(ok, r, e)));
				// The failure must come within the wait given here.
				var result = results.Take(null, 3000);
				Assert.False(result.Item1);
				// ok is false and no exception is passed, so an unknown user is a plain negative
				// result.
				Assert.Null(result.Item3);
			}
		}

		/// <summary>A device that takes calls and never answers them.</summary>
		private class SilentPeer : IRpcHandler
		{
			public readonly Inbox<string> Calls = new Inbox<string>();

			/// <summary>
			/// Records the method name and never sends a result, so a caller's request can end only
			/// by timeout.
			/// </summary>
			public void HandleRpc(ISender caller, string method, IList arguments, object request_state)
			{
				Calls.Add(method);
			}
		}

		[Fact]
		public void A_call_that_gets_no_answer_times_out()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var silent = new SilentPeer();
				var node = new StructuredNode(new AHAddress(RandomNumberGenerator.Create()), net.Server.Namespace);
				node.RemoteTAs = new[] { TransportAddressFactory.CreateInstance("brunet.tcp://127.0.0.1:" + net.Server.Port) };
				node.Rpc.AddHandler("Cryid", silent);
				var states = new Inbox<Node.ConnectionState>();
				node.StateChangeEvent += (n, state) => states.Add(state);
				// Connect runs on its own background thread; Disconnect and Join in finally end
				// it.
				var runner = new Thread(node.Connect) { IsBackground = true };
				runner.Start();
				var timeout = RpcManager.RequestTimeoutMs;
				try
				{
					states.Take(state => state == Node.ConnectionState.Connected);
					// The server logs the presence for user 77 at this node's address before any
					// message is sent to user 77.
					var presence = new Presence(77) { Type = Presence.Types.Available, Address = node.Address.ToString() };
					node.Rpc.Invoke(new AHExactSender(node, AddressParser.Parse(net.Server.Address)), null, "CryDht.Presence", presence.ToDictionary());
					net.Log.Take(l => l == "User 77 device " + node.Address + " available");

					// The timeout is lowered only after the presence call, so that call keeps the
					// normal timeout.
					RpcManager.RequestTimeoutMs = 2000;
					var results = new Inbox<Tuple<bool, object, Exception>>();
					a.Client.SendChatMessage(77, "hello?", null, 1, null, DateTime.UtcNow, 1, (ok, r, e) => results.Add(Tuple.Create(ok, r, e)));
					// The handler receives "Chat" but never answers, so the callback gets false
					// with no result and no exception.
					Assert.Equal("Chat", silent.Calls.Take());
					var result = results.Take();
					Assert.False(result.Item1);
					Assert.Null(result.Item2);
					Assert.Null(result.Item3);
				}
				finally
				{
					RpcManager.RequestTimeoutMs = timeout;
					node.Disconnect();
					runner.Join(5000);
				}
			}
		}

		[Fact]
		public void A_cancelled_download_stops_on_both_sides()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				var requests = new Inbox<TransMsg<int>>();
				a.Client.OnFileStateChange += requests.Add;
				var aStatus = new Inbox<FileEventArgs>();
				a.Client.OnFileStatusChange += aStatus.Add;
				var bStatus = new Inbox<FileEventArgs>();
				b.Client.OnFileStatusChange += bStatus.Add;
				var removed = new Inbox<TransmitionFileStateArgs>();
				b.Client.FileStateRemoved += (s, e) => removed.Add(e);

				using (var output = new FileStream(Path.Combine(net.Root, "download"), FileMode.Create, FileAccess.ReadWrite))
				{
					b.Client.DownloadFile(1, 88, 100000, output);
					Assert.Equal(88, requests.Take().WrapMessage);
					// Cancelling stops both sides: each reports Cancel and b's output state is
					// removed.
					b.Client.CancelFileDownload(1, 88);
					bStatus.Take(e => e.FileHash == 88 && e.Status == FileStatusType.Cancel);
					aStatus.Take(e => e.FileHash == 88 && e.Status == FileStatusType.Cancel);
					Assert.Equal(FileStatusType.Cancel, removed.Take(e => e.FileHash == 88).FileStatus);
					Assert.False(b.Client.IsOutputStateExist(88));
				}
			}
		}
	}
}
