using Brunet;
using Brunet.Symphony;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// Sends to or from a leaf node; the packet goes through the node's own links (a leaf has
    /// only the one to the node it joined).
    /// </summary>
    public class LeafSender : AHSender
    {
        public LeafSender(Node node, Address destination) : base(node, destination)
        {
        }
    }
}
