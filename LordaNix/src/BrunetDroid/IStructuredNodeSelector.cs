using Brunet;

namespace BrunetDroid.EvmeTia.Leaf
{
    /// <summary>
    /// Picks the structured node a leaf's packet for destAddress goes to.
    /// </summary>
    public interface IStructuredNodeSelector
    {
        Address GetTargetNode(Address destAddress);
    }
}
