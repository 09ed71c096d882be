/*
 * Integer codes used for Message.Type. The value 1 is not assigned, and Message defaults to
 * MESSAGE_TYPE_CHAT (0).
 */
namespace Mono.EvmeTia.Core.BL.Models
{
    public class MessageTypeConst
    {
        public const int MESSAGE_TYPE_CHAT = 0;
        public const int MESSAGE_TYPE_GROUP = 2;
        public const int MESSAGE_TYPE_INFO = 3;
        public const int MESSAGE_TYPE_ERROR = 4;
        public const int MESSAGE_TYPE_USER_ADD_TO_GROUP = 5;
        public const int MESSAGE_TYPE_FILE = 6;
        public const int MESSAGE_TYPE_ADD_TO_GROUP = 7;
    }
}
