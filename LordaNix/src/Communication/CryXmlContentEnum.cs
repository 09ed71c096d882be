namespace LordaNix.Communication
{
    /// <summary>
    /// Content codes carried in the byte ChatPacket.ContentType. A file offer is 6, the number
    /// the core also stores as the message type of a file message.
    /// </summary>
    public enum CryXmlContentEnum : byte
    {
        File = 6
    }
}
