using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brunet;
using Brunet.Applications;
using Brunet.Concurrent;
using Brunet.Messaging;
using Brunet.Symphony;
using Brunet.Util;
using BrunetDroid.CryId.Leaf;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix
{
    /// <summary>
    /// Base node that resolves a user id to its device addresses and sends RPCs to them. Subclasses
    /// must call Init before Run or any send, because AppNode and RpcExt are null until then.
    /// </summary>
    public abstract class CryIdNode : BasicNode
    {
        public const string SERVER_PREFIX = "CryDht";
        public const string CLIENT_PREFIX = "Cryid";
        public delegate void ResolveCallBack(bool success, IEnumerable<AddressInfo> address, Exception ex);

        public ApplicationNode AppNode { get; private set; }
        public RpcManager RpcExt { get; protected set; }
        public CryStatistic Statistic;

        protected DateTime _last_check_node;
        protected object _sync;
        public IAddressResolver _address_resolver;

        protected CryIdNode(NodeConfig node_config)
            : base(node_config)
        {
            _sync = new object();
            _last_check_node = DateTime.UtcNow;
        }

        protected void Init(NodeConfig nodeConfig)
        {
            AppNode = CreateNode(nodeConfig);
            RpcExt = new RpcManager(AppNode.Node.FrameMngr);
        }

        public override void Run()
        {
            AppNode.Node.Connect();
        }

        #region SendUtils

        public virtual void ResolveAsync(long dest, ResolveCallBack rcb)
        {
            // Capacity 1: the resolver is expected to put a single result and then close the
            // channel.
            var queue = new Channel(1);
            // All handling happens on close, so rcb runs exactly once per channel close, whether
            // or not a result arrived.
            queue.CloseEvent += (sender, args) =>
            {
                var cc = (Channel)sender;
                var success = false;
                IEnumerable<AddressInfo> address = null;
                Exception ex = null;
                try
                {
                    // Dequeue on an empty closed channel throws. That case is reported through ex,
                    // with success left false.
                    var result = cc.Dequeue();
                    if (result is IEnumerable)
                    {
                        var b = ((IEnumerable)result).Cast<AddressInfo>().ToList();
                        // An empty address list counts as failure, and address stays null.
                        if (b.Any())
                        {
                            success = true;
                            address = b;
                        }
                    }
                    else
                    {
                        // A resolver exception is only logged and is not passed to rcb, so the
                        // callback sees failure with a null exception.
                        var exception = result as Exception;
                        if (exception != null)
                        {
                            ProtocolLog.WriteIf(CryLog.ExceptionLog, exception.Message);

                        }
                    }
                }
                catch (Exception exception)
                {
                    var message = string.Format("Failed to dequeue address in sender: {0} for user {1}.", exception.Message,
                        dest);
                    ProtocolLog.WriteIf(CryLog.ExceptionLog, message);
                    ex = new Exception(message);
                }
                rcb(success, address, ex);
            };
            // _address_resolver must be set beforehand, or this call throws a
            // NullReferenceException.
            _address_resolver.ResolveAsync(dest, queue);
        }
        /// <summary>
        /// Sends RPC message to the specified target address. The result is returned asynchronously using Channel class.
        /// </summary>
        /// <param name="target">target node to which method name is requested</param>
        /// <param name="c">Place the result here</param>
        /// <param name="method">name of the method - fully qualified</param>
        /// <param name="args">method arguments</param>
        public virtual void SendRpc(Address target, Channel c, string method, params object[] args)
        {
            var sender = GetSender(target);
            if (Statistic != null)
            {
                // For example, "Cryid.Chat" is logged as "Chat". A method name without dots is
                // logged whole.
                string name = method.Split('.').LastOrDefault();
                // Measures the serialized argument size, which adds a serialization pass per send
                // when statistics are on.
                Statistic.LogPacket(name, new AdrCopyable(args).Length, false);
            }
            RpcExt.Invoke(sender, c, method, args);
        }
        
        /// <summary>
        /// Sends RPC message to the specified target address. The result is returned asynchronously using Channel class.
        /// </summary>
        /// <param name="sender">Sender to use for sending.</param>
        /// <param name="c">Place the result here</param>
        /// <param name="method">name of the method - fully qualified</param>
        /// <param name="args">method arguments</param>
        public virtual void SendRpc(ISender sender, Channel c, string method, params object[] args)
        {
            if (Statistic != null)
            {
                string name = method.Split('.').LastOrDefault();
                Statistic.LogPacket(name, new AdrCopyable(args).Length, false);
            }
            RpcExt.Invoke(sender, c, method, args);
        }
        
        public virtual ResolveCallBack ConvertToResolveCallback(Action<IEnumerable<AddressInfo>, Channel> sendAction, Channel c)
        {
            var callback = new ResolveCallBack((success, address, exception) =>
            {
                // On success sendAction gets the non-empty address list. On failure c receives the
                // exception, or is closed when there is none. A null c ignores the failure.
                if (success)
                    sendAction(address, c);
                else
                {
                    if (c != null)
                    {
                        if (exception != null)
                        {
                            c.Enqueue(exception);
                        }
                        else
                        {
                            c.Close();
                        }
                    }
                }
            });
            return callback;
        }

        /// <summary>
        /// Returns an action that sends to each address that ev.PreSend accepts. All sends share
        /// one channel c, so with capacity 1 only the first reply is kept.
        /// </summary>
        public virtual Action<IEnumerable<AddressInfo>, Channel> SendMulticastRpc(CrySenderConverter csc, IRpcEvent ev, 
            string prefix, params object[] args)
        {
            return new Action<IEnumerable<AddressInfo>, Channel>((addresses, c) =>
            {
                ISender sender;
                foreach (var tempAddress in addresses)
                {
                    if (ev.PreSend(tempAddress))
                    {
                        sender = csc.Invoke(tempAddress.Address);
                        SendRpc(sender, c, prefix + "." + ev.MethodName, args);
                    }
                }
            });
        }

        /// <summary>
        /// Sends RPC message using the specified sender. The result is returned asynchronously using Channel class.
        /// </summary>
        /// <param name="sender">Sender to use for sending.</param>
        /// <param name="method">name of the method - fully qualified</param>
        /// <param name="sc">callback that is called when the result is available</param>
        /// <param name="args">method arguments</param>
        public virtual void SendRpc(ISender sender, string method, SendCallback sc, params object[] args)
        {
            var queue = ConvertCallbackToChannel(sc, method);
            SendRpc(sender, queue, method, args);
        }

        /// <summary>
        /// Returns null when sc is null, which makes the RPC fire-and-forget with no result
        /// channel.
        /// </summary>
        public virtual Channel ConvertCallbackToChannel(SendCallback sc, string method)
        {
            Channel queue = null;
            EventHandler closeHandler = null;
            closeHandler = (sender, args1) => CloseHandler((Channel)sender, sc, method);

            if (sc != null)
            {
                queue = new Channel(1);
                queue.CloseEvent += closeHandler;
            }
            return queue;
        }
        private void CloseHandler(Channel sender, SendCallback sc, string method)
        {
            var q = sender;
            // If the channel closed empty, no reply arrived in time and this is reported as a
            // timeout with no exception.
            if (q.Count <= 0)
            {
                ProtocolLog.WriteIf(CryLog.ExceptionLog,
                    "Warn: Failed to process SendRpcAsync : method - " + method + " Reason: Timeout");
                sc(false, null, null);
                return;
            }
            try
            {
                var result = q.Dequeue();

                var rpcResult = result as RpcResult;
                if (rpcResult != null)
                {
                    sc(true, rpcResult.Result, null);
                }
                else
                {
                    // A result that is neither an RpcResult nor an Exception invokes no callback
                    // at all.
                    var exception = result as Exception;
                    if (exception != null)
                        sc(false, null, exception);
                }
            }
            catch (Exception ex)
            {
                ProtocolLog.WriteIf(CryLog.ExceptionLog,
                    "Failed to process SendRpcAsync : method - " + method + " Err : " + ex.Message);
                sc(false, null, ex);
            }
        }

        public virtual ISender GetSender(Address target)
        {
            return GetUnsecureSender(target);
        }

        /// <summary>
        /// Gets the preferable sender. Depends on Target Node class.
        /// </summary>
        /// <param name="target">target node.</param>
        /// <returns>The right sender.</returns>
        public virtual ISender GetUnsecureSender(Address target)
        {
            // Class 7 addresses are reached through LeafSender, and all other classes through
            // AHExactSender.
            if (target.Class == 7)
            {
                return new LeafSender(AppNode.Node, target);
            }
            return new AHExactSender(AppNode.Node, target);
        }

        public virtual ISender GetBigDataSender(Address target)
        {
            var sender = GetSender(target);
            // Messages are split into fragments of up to 1300 bytes.
            return new FragmentingSender(1300, sender);
        }
        #endregion

        /// <summary>
        /// Sends RPC message to the specified target address.
        /// </summary>
        /// <param name="to">target node to which method name is requested</param>
        /// <param name="method">name of the method - fully qualified</param>
        /// <param name="arg">method arguments</param>
        public virtual void SendRpc(long to, string method, params object[] arg)
        {
            // Without a channel, failures are silently dropped and replies are not collected.
            SendRpc(to, (Channel)null, method, arg);
        }

        /// <summary>
        /// Every address gets the same channel and arguments. An empty sequence sends nothing and
        /// leaves c open.
        /// </summary>
        public virtual void SendMulticastRpc(IEnumerable<AddressInfo> addresses, Channel c, string method, params object[] args)
        {
            foreach (var tmpAddress in addresses)
            {
                SendRpc(tmpAddress.Address, c, method, args);
            }
        }

        /// <summary>
        /// Sends RPC message to the specified target address.
        /// </summary>
        /// <param name="to">target node to which method name is requested</param>
        /// <param name="c">Place the result here</param>
        /// <param name="method">name of the method - fully qualified</param>
        /// <param name="arg">method arguments</param>
        public virtual void SendRpc(long to, Channel c, string method, params object[] arg)
        {
            // This duplicates ConvertToResolveCallback's failure handling: c gets the exception,
            // or is closed when there is none.
            var callback = new ResolveCallBack((success, address, exception) =>
            {
                if (success)
                    SendMulticastRpc(address, c, method, arg);
                else
                {
                    if (c != null)
                    {
                        if (exception != null)
                        {
                            c.Enqueue(exception);
                        }
                        else
                        {
                            c.Close();
                        }
                    }
                }
            });

            ResolveAsync(to, callback);
        }
    }
}
