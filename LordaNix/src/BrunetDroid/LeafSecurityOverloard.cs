using System.Security.Cryptography;
using Brunet.Messaging;
using Brunet.Security;
using Brunet.Security.PeerSec;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// The peer security layer of a leaf node.
    /// </summary>
    public class LeafSecurityOverloard : PeerSecOverlord
    {
        public LeafSecurityOverloard(LimitedStructuredNode node, RSACryptoServiceProvider privateKey,
            CertificateHandler ch, ReqrepManager rrm)
            : base(node, privateKey, ch, rrm)
        {
        }
    }
}
