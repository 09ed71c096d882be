namespace Mono.EvmeTia.Core.BL.Models
{
    /// <summary>
    /// Message.From holds a local contact id; 0 stands for the local user.
    /// </summary>
    public static class SpecialIds
    {
        public const int OwnerId = 0;
    }

    /// <summary>
    /// Who a message came from, as stored in Message.From.
    /// </summary>
    public static class MessageDataType
    {
        public const int Me = SpecialIds.OwnerId;
    }

    /// <summary>
    /// Message.Type values as integers.
    /// </summary>
    public static class MsgTypeConsts
    {
        public const int MsgFileTypeInt = MessageTypeConst.MESSAGE_TYPE_FILE;
    }
}
