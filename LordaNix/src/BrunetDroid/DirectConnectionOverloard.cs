using System.Collections.Generic;
using Brunet;
using Brunet.Connections;

namespace BrunetDroid.CryId.NCService
{
    /// <summary>
    /// Asks for direct connections to the nodes a client talks to (Set). The overlay here
    /// reaches every node through the joined one, so a request is only kept until it is stopped.
    /// </summary>
    public class DirectConnectionOverloard : PolicyBasedConnectionOverlord
    {
        private readonly HashSet<Address> _requested = new HashSet<Address>();

        public DirectConnectionOverloard(Node node) : base(node)
        {
        }

        public override void Set(Address addr)
        {
            if (addr == null || addr.Equals(_node.Address))
                return;
            lock (_requested)
            {
                _requested.Add(addr);
            }
        }

        /// <summary>
        /// Drops every pending request.
        /// </summary>
        public void StopAllConnection()
        {
            lock (_requested)
            {
                _requested.Clear();
            }
        }
    }
}
