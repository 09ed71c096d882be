using Brunet;

namespace LordaNix.Dto
{
    /// <summary>
    /// One device of a user: its node address and whether it sleeps waiting for a push.
    /// </summary>
    public class AddressInfo
    {
        public long UserId { get; set; }
        public Address Address { get; set; }
        public bool InPushMode { get; set; }

        public AddressInfo()
        {
        }

        public AddressInfo(long userId, Address address, bool inPushMode)
        {
            UserId = userId;
            Address = address;
            InPushMode = inPushMode;
        }

        /// <summary>
        /// The node address, as logged for a send.
        /// </summary>
        public override string ToString()
        {
            return Address != null ? Address.ToString() : string.Empty;
        }
    }
}
