// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in LordaNix: Brunet.Messaging (senders, packet demultiplexing and RPC).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Brunet.Concurrent;
using Brunet.Util;

namespace Brunet.Messaging
{
	/// <summary>Sends packets to one place.</summary>
	public interface ISender
	{
		void Send(ICopyable data);
	}

	/// <summary>A sender built on another one.</summary>
	public interface IWrappingSender
	{
		ISender WrappedSender { get; }
	}

	/// <summary>Receives packets; return_path sends back to where the packet came from.</summary>
	public interface IDataHandler
	{
		void HandleData(MemBlock b, ISender return_path, object state);
	}

	/// <summary>A source of packets that handlers subscribe to.</summary>
	public interface ISource
	{
		void Subscribe(IDataHandler handler, object state);
		void Unsubscribe(IDataHandler handler);
	}

	/// <summary>A list of subscribers, each called with its own state.</summary>
	public class SimpleSource : ISource
	{
		private readonly object _sync = new object();
		private List<KeyValuePair<IDataHandler, object>> _subscribers = new List<KeyValuePair<IDataHandler, object>>();

		public void Subscribe(IDataHandler handler, object state)
		{
			lock (_sync)
			{
				var list = new List<KeyValuePair<IDataHandler, object>>(_subscribers);
				list.Add(new KeyValuePair<IDataHandler, object>(handler, state));
				_subscribers = list;
			}
		}

		public void Unsubscribe(IDataHandler handler)
		{
			lock (_sync)
			{
				var list = new List<KeyValuePair<IDataHandler, object>>(_subscribers);
				list.RemoveAll(s => s.Key == handler);
				_subscribers = list;
			}
		}

		/// <summary>Hands the packet to every subscriber; false if there is none.</summary>
		public bool Announce(MemBlock b, ISender return_path)
		{
			var subscribers = _subscribers;
			foreach (var s in subscribers)
			{
				try
				{
					s.Key.HandleData(b, return_path, s.Value);
				}
				catch (Exception e)
				{
					ProtocolLog.WriteIf(ProtocolLog.Exceptions, "Packet handler failed: " + e);
				}
			}
			return subscribers.Count > 0;
		}
	}

	/// <summary>Finds the source of each packet type (PType).</summary>
	public class DemuxHandler
	{
		private readonly ConcurrentDictionary<object, SimpleSource> _sources = new ConcurrentDictionary<object, SimpleSource>();

		public ISource GetTypeSource(object type)
		{
			return _sources.GetOrAdd(type, t => new SimpleSource());
		}

		/// <summary>Hands the payload to the subscribers of its type; false if there is none.</summary>
		public bool Announce(object type, MemBlock payload, ISender return_path)
		{
			SimpleSource source;
			if (_sources.TryGetValue(type, out source))
				return source.Announce(payload, return_path);
			return false;
		}
	}

	/// <summary>The request/reply machinery of a node; RpcManagers are built on it.</summary>
	public class ReqrepManager
	{
		public Node Node { get; private set; }

		public ReqrepManager(Node node)
		{
			Node = node;
		}
	}

	/// <summary>Passes packets on unchanged; the TCP links of this stand-in carry any size.</summary>
	public class FragmentingSender : ISender, IWrappingSender
	{
		public static readonly ushort MAX_BLOCK_CNT = 0x7fff;
		public static readonly ushort LAST_BLOCK_FLAG = 0x8000;

		public int MaxPayload { get; private set; }
		public ISender WrappedSender { get; private set; }

		public FragmentingSender(int max_payload, ISender underlying)
		{
			MaxPayload = max_payload;
			WrappedSender = underlying;
		}

		public void Send(ICopyable data)
		{
			WrappedSender.Send(data);
		}

		public override string ToString()
		{
			return "FragmentingSender(" + WrappedSender + ")";
		}
	}

	#region RPC

	/// <summary>Handles the RPC methods of one prefix; method comes without the prefix.</summary>
	public interface IRpcHandler
	{
		void HandleRpc(ISender caller, string method, IList arguments, object request_state);
	}

	/// <summary>One reply to an RPC.</summary>
	public class RpcResult
	{
		public object Result { get; private set; }
		public ISender ResultSender { get; private set; }

		public RpcResult(ISender result_sender, object result)
		{
			ResultSender = result_sender;
			Result = result;
		}

		public override string ToString()
		{
			return "RpcResult(" + Result + ")";
		}
	}

	/// <summary>
	/// The caller of an incoming RPC: it sends back to the calling node (WrappedSender) and is
	/// the request state that SendResult takes.
	/// </summary>
	public sealed class RpcCaller : ISender, IWrappingSender
	{
		internal readonly int RequestId;
		private int _replied;

		public ISender WrappedSender { get; private set; }

		internal RpcCaller(ISender return_path, int request_id)
		{
			WrappedSender = return_path;
			RequestId = request_id;
		}

		public void Send(ICopyable data)
		{
			WrappedSender.Send(data);
		}

		/// <summary>True the first time only: a request gets one reply.</summary>
		internal bool TakeReply()
		{
			return RequestId != 0 && Interlocked.Exchange(ref _replied, 1) == 0;
		}

		public override string ToString()
		{
			return "RpcCaller(" + WrappedSender + ")";
		}
	}

	/// <summary>
	/// Calls methods on other nodes and serves the methods of this node. A call is
	/// "prefix.Method"; the node that receives it hands it to the handler added for the prefix.
	/// Replies go into the caller's Channel as RpcResult, remote errors as AdrException; the
	/// channel is closed after the reply or when no reply came in time.
	/// </summary>
	public class RpcManager
	{
		/// <summary>Error codes sent back by the RPC layer itself.</summary>
		public const int ErrorNoHandler = -32601;
		public const int ErrorHandler = -32603;
		public const int ErrorUnreachable = -32000;

		/// <summary>How long a call waits for its reply.</summary>
		public static int RequestTimeoutMs = 20000;

		private const string Request = "q";
		private const string Reply = "r";
		private const string Error = "e";

		private class Pending
		{
			public Channel Results;
			public ISender Target;
			public FuzzyEvent Timeout;
		}

		private static readonly ConcurrentDictionary<int, Pending> _pending = new ConcurrentDictionary<int, Pending>();
		private static int _last_id;

		private readonly ConcurrentDictionary<string, object> _handlers = new ConcurrentDictionary<string, object>();

		public ReqrepManager Rrm { get; private set; }

		public RpcManager(ReqrepManager rrm)
		{
			Rrm = rrm;
		}

		/// <summary>
		/// Adds the handler of the methods "prefix.*": an IRpcHandler, or any object whose public
		/// methods are called by name with the arguments (their return value is the reply).
		/// </summary>
		public void AddHandler(string prefix, object handler)
		{
			_handlers[prefix] = handler;
		}

		/// <summary>
		/// Calls method on the node that target sends to. results may be null: then no reply is
		/// wanted.
		/// </summary>
		public void Invoke(ISender target, Channel results, string method, params object[] args)
		{
			int id = 0;
			if (results != null)
			{
				id = NextId();
				var pending = new Pending { Results = results, Target = target };
				_pending[id] = pending;
				pending.Timeout = FuzzyTimer.Instance.DoAfter(now => Complete(id, null, false), RequestTimeoutMs, 100);
			}
			try
			{
				var packet = new ArrayList { Request, id, method, args == null ? new ArrayList() : new ArrayList(args) };
				target.Send(new CopyList(PType.Protocol.Rpc, new AdrCopyable(packet)));
			}
			catch (Exception e)
			{
				ProtocolLog.WriteIf(ProtocolLog.Exceptions, "RPC " + method + " failed to send: " + e.Message);
				if (id != 0)
					Complete(id, e is AdrException ? e : new AdrException(ErrorUnreachable, e), true);
			}
		}

		/// <summary>Sends the reply of an incoming call; request_state is the caller handed to the handler.</summary>
		public void SendResult(object request_state, object result)
		{
			var caller = request_state as RpcCaller;
			if (caller == null || !caller.TakeReply())
				return;
			ICopyable body;
			try
			{
				var ex = result as Exception;
				body = ex != null
					? new AdrCopyable(new ArrayList { Error, caller.RequestId, ex is AdrException ? ex : new AdrException(ErrorHandler, ex) })
					: new AdrCopyable(new ArrayList { Reply, caller.RequestId, result });
			}
			catch (Exception e)
			{
				body = new AdrCopyable(new ArrayList { Error, caller.RequestId, new AdrException(ErrorHandler, e) });
			}
			try
			{
				caller.Send(new CopyList(PType.Protocol.Rpc, body));
			}
			catch (Exception e)
			{
				ProtocolLog.WriteIf(ProtocolLog.Exceptions, "RPC reply failed to send: " + e.Message);
			}
		}

		private static int NextId()
		{
			int id;
			do
			{
				id = Interlocked.Increment(ref _last_id);
			} while (id == 0);
			return id;
		}

		/// <summary>Ends a pending call: puts the result (if any) in its channel and closes it.</summary>
		private static void Complete(int id, object result, bool has_result)
		{
			Pending pending;
			if (!_pending.TryRemove(id, out pending))
				return;
			if (pending.Timeout != null)
				pending.Timeout.TryCancel();
			try
			{
				if (has_result)
				{
					var item = result is Exception ? result : new RpcResult(pending.Target, result);
					pending.Results.Enqueue(item);
				}
			}
			catch (InvalidOperationException)
			{
				// The channel was closed already (shared with another call).
			}
			try
			{
				pending.Results.Close();
			}
			catch (Exception e)
			{
				ProtocolLog.WriteIf(ProtocolLog.Exceptions, "RPC channel close handler failed: " + e);
			}
		}

		/// <summary>Whether an RPC packet (type removed) is a reply.</summary>
		internal static bool IsReply(MemBlock payload)
		{
			var packet = AdrConverter.Deserialize(payload) as IList;
			return packet != null && packet.Count > 0 && (Reply.Equals(packet[0]) || Error.Equals(packet[0]));
		}

		/// <summary>
		/// An RPC packet (type removed) arrived at this manager's node. A request is handled on
		/// the calling thread (the node's delivery thread, so requests are served in order); a
		/// reply completes its call on a pool thread.
		/// </summary>
		internal void HandlePacket(MemBlock payload, ISender return_path)
		{
			var packet = AdrConverter.Deserialize(payload) as IList;
			if (packet == null || packet.Count < 3)
				return;
			var kind = packet[0] as string;
			int id = (int)packet[1];
			if (kind == Request)
			{
				var caller = new RpcCaller(return_path, id);
				var method = (string)packet[2];
				var args = packet.Count > 3 ? packet[3] as ArrayList : null;
				Dispatch(caller, method, args ?? new ArrayList());
			}
			else if (kind == Reply || kind == Error)
			{
				var result = packet[2];
				ThreadPool.QueueUserWorkItem(_ => Complete(id, result, true));
			}
		}

		/// <summary>A packet sent from this node could not be delivered: fail the call it carried.</summary>
		internal static void HandleUndeliverable(MemBlock payload, string destination)
		{
			IList packet;
			try
			{
				packet = AdrConverter.Deserialize(payload) as IList;
			}
			catch (Exception)
			{
				return;
			}
			if (packet == null || packet.Count < 3 || !Request.Equals(packet[0]))
				return;
			int id = (int)packet[1];
			if (id == 0)
				return;
			var error = new AdrException(ErrorUnreachable, "No route to " + destination);
			ThreadPool.QueueUserWorkItem(_ => Complete(id, error, true));
		}

		private void Dispatch(RpcCaller caller, string method, ArrayList args)
		{
			try
			{
				int dot = method.IndexOf('.');
				string prefix = dot < 0 ? method : method.Substring(0, dot);
				string name = dot < 0 ? "" : method.Substring(dot + 1);
				object handler;
				if (!_handlers.TryGetValue(prefix, out handler))
					throw new AdrException(ErrorNoHandler, "No handler for method " + method);
				var rpc_handler = handler as IRpcHandler;
				if (rpc_handler != null)
				{
					rpc_handler.HandleRpc(caller, name, args, caller);
					return;
				}
				SendResult(caller, InvokeMethod(handler, name, args));
			}
			catch (Exception e)
			{
				var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				ProtocolLog.WriteIf(ProtocolLog.Exceptions, "RPC " + method + " failed: " + inner.Message);
				SendResult(caller, inner);
			}
		}

		private static object InvokeMethod(object handler, string name, ArrayList args)
		{
			foreach (var m in handler.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.Name != name || m.GetParameters().Length != args.Count)
					continue;
				var parameters = m.GetParameters();
				var values = new object[args.Count];
				for (int i = 0; i < values.Length; i++)
				{
					var type = parameters[i].ParameterType;
					var value = args[i];
					if (value != null && !type.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
						value = Convert.ChangeType(value, type);
					values[i] = value;
				}
				return m.Invoke(handler, values);
			}
			throw new AdrException(ErrorNoHandler, "No method " + name + " with " + args.Count + " arguments");
		}
	}

	#endregion
}
