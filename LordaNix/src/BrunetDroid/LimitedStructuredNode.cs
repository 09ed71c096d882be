using Brunet.Symphony;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// A node that joins as a leaf: it keeps no connections of its own and reaches every other
    /// node through the node it joined.
    /// </summary>
    public class LimitedStructuredNode : StructuredNode
    {
        public LimitedStructuredNode(LeafAddress address, string realm) : base(address, realm)
        {
        }
    }
}
