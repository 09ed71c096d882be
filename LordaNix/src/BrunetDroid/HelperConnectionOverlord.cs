using Brunet;
using Brunet.Connections;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// Keeps the leaf's connection to its helper node, the node the server names for it. The
    /// overlay here reaches every node through the joined one, so only the helper is kept.
    /// </summary>
    public class HelperConnectionOverlord : PolicyBasedConnectionOverlord
    {
        private Address _address;

        public HelperConnectionOverlord(Node node) : base(node)
        {
            node.AddConnectionOverlord(this);
        }

        /// <summary>
        /// The helper node; null until set.
        /// </summary>
        public Address Address
        {
            get { return _address; }
        }

        public override void Set(Address addr)
        {
            _address = addr;
        }
    }
}
