/*
 * Decodes each leaf packet as a list whose first item is an address string and whose second is the
 * inner packet bytes. It forwards those bytes from this node, by exact address, to the node the
 * selector returns for that address. Any failure in decoding, parsing, selecting or sending is
 * caught and logged and the packet is dropped, so HandleData never throws to its caller.
 */
using System;
using System.Collections;
using Brunet;
using Brunet.Messaging;
using Brunet.Symphony;
using Brunet.Util;
using BrunetDroid.EvmeTia.Leaf;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// Serves the leaves attached to this node: a leaf packet is [destination address, packet]
    /// and goes on to the node the selector picks for the destination.
    /// </summary>
    public class LeafHandlerServer : IDataHandler
    {
        public static readonly PType LeafType = new PType("leaf");

        private readonly Node _node;
        private readonly IStructuredNodeSelector _selector;

        public LeafHandlerServer(Node node, IStructuredNodeSelector selector)
        {
            _node = node;
            _selector = selector;
        }

        public PType Type
        {
            get { return LeafType; }
        }

        public void HandleData(MemBlock b, ISender return_path, object state)
        {
            try
            {
                var message = (IList) AdrConverter.Deserialize(b);
                var destination = AddressParser.Parse((string) message[0]);
                var target = _selector.GetTargetNode(destination);
                // A null target means the selector has no node for this address. The packet is
                // dropped after logging.
                if (target == null)
                {
                    ProtocolLog.WriteIf(ProtocolLog.Exceptions, "No node to pass a leaf packet for " + destination);
                    return;
                }
                new AHExactSender(_node, target).Send(MemBlock.Reference((byte[]) message[1]));
            }
            catch (Exception ex)
            {
                ProtocolLog.WriteIf(ProtocolLog.Exceptions, "Failed to pass a leaf packet : " + ex.Message);
            }
        }
    }
}
