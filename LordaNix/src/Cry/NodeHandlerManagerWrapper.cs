/*
 * Sends and receives one-way messages under the "evmetia" packet type. Send packs a method name or
 * a byte alias with its arguments, logs the size in the node's statistics and hands the message to
 * the sender. HandleData unpacks such a message and publishes it through HandlerManager under the
 * same key. The constructor also registers the object with the node's RPC under ADDRESS_PREFIX,
 * and those calls are forwarded to ClientNode.HandleRpc.
 */
using System;
using System.Collections;
using Brunet.Messaging;
using Brunet.Util;

namespace LordaNix.Cry
{
    /// <summary>
    /// Light peer channel beside RPC: a message is [method name or one-byte alias, argument list]
    /// under its own packet type, no reply. Incoming messages go to HandlerManager like RPC
    /// calls. It also takes the "Evmetia." RPC calls, the calls sent to one node address.
    /// </summary>
    class NodeHandlerManagerWrapper : IDataHandler, IRpcHandler
    {
        public const string ADDRESS_PREFIX = "Evmetia";

        public static readonly PType Type = new PType("evmetia");

        private readonly ClientNode _node;
        private readonly HandlerManager _handlerMgr;

        public NodeHandlerManagerWrapper(ClientNode node, HandlerManager handlerMgr)
        {
            _node = node;
            _handlerMgr = handlerMgr;
            _node.AppNode.Node.Rpc.AddHandler(ADDRESS_PREFIX, this);
        }

        public void Send(ISender sender, string method, object[] args)
        {
            // The name is both the wire key and the statistics label. A null args array throws
            // from the ArrayList constructor.
            Send(sender, method, method, new ArrayList(args));
        }

        public void Send(ISender sender, byte aliace, ArrayList args)
        {
            // The byte itself travels as the key, so the receiver takes the byte overload of
            // PublishRpc. Its decimal text, for example "5", is the statistics label on both
            // sides.
            Send(sender, aliace, aliace.ToString(), args);
        }

        private void Send(ISender sender, object key, string name, IList args)
        {
            var payload = new AdrCopyable(new ArrayList { key, args });
            if (_node.Statistic != null)
            {
                _node.Statistic.LogPacket(name, payload.Length, false);
            }
            sender.Send(new CopyList(Type, payload));
        }

        #region IDataHandler Members

        public void HandleData(MemBlock b, ISender return_path, object state)
        {
            try
            {
                var message = (IList) AdrConverter.Deserialize(b);
                var key = message[0];
                var args = (IList) message[1];
                if (_node.Statistic != null)
                {
                    _node.Statistic.LogPacket(key.ToString(), b.Length, true);
                }
                // Only a string key selects the name overload; any other key goes through
                // Convert.ToByte. A number above 255 therefore throws and ends in the catch below.
                var isSuccess = key is string
                    ? _handlerMgr.PublishRpc((string) key, return_path, args)
                    : _handlerMgr.PublishRpc(Convert.ToByte(key), return_path, args);
                if (!isSuccess)
                {
                    ProtocolLog.WriteIf(CryLog.ExceptionLog, String.Format("Failed to handle message \"{0}\" : Handler not found.", key));
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a malformed payload or a bad cast, is logged and
                // dropped; nothing is sent back to return_path.
                ProtocolLog.WriteIf(CryLog.ExceptionLog, "Failed to handle message : " + ex.Message);
            }
        }

        #endregion

        #region IRpcHandler Members

        public void HandleRpc(ISender caller, string method, IList arguments, object request_state)
        {
            _node.HandleRpc(caller, method, arguments, request_state);
        }

        #endregion
    }
}
