namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Message kinds as the core stores them in Message.Type; File is 6, the core's
    /// MESSAGE_TYPE_FILE, and the same code a file offer carries as its chat content type.
    /// </summary>
    public enum MessageType
    {
        File = 6
    }
}
