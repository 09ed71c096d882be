namespace LordaNix.Communication
{
    /// <summary>
    /// A user id as the source or destination of a CryPacket.
    /// </summary>
    public class CryTransportAddress
    {
        public long UserId { get; private set; }

        public CryTransportAddress(int userId)
        {
            UserId = userId;
        }

        public override string ToString()
        {
            return "cryid:" + UserId;
        }
    }
}
