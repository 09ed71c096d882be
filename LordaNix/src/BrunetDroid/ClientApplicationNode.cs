using Brunet.Applications;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// The application node of a leaf: the node and its configuration, no DHT, network
    /// coordinates or security overlord of its own.
    /// </summary>
    public class ClientApplicationNode : ApplicationNode
    {
        public ClientApplicationNode(LimitedStructuredNode node, NodeConfig config)
            : base(node, null, null, null, null, config)
        {
        }
    }
}
