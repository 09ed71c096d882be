/*
 * Defines fixed strings for the core. Most are setting keys that share a "Config." prefix and
 * cover the sign-in and sign-up endpoints, the node, login connection and device types, the
 * overlay transport addresses and chat-message sync. The rest are four literal address values, and
 * there is also a connection kind with two values.
 */
namespace Mono.EvmeTia.Core
{
    public static class CryConf
    {
        public enum ConnectionType
        {
            Simple,
            Secure
        }

        /// <summary>
        /// Each of these constants is a lookup name, not a setting value. Changing its text orphans
        /// any setting already stored under the old name.
        /// </summary>
        public const string SIGN_IN_ADDRESS = "Config.SignInAddress";
        public const string SIGN_IN_PORT = "Config.SignInPort";
        public const string SIGN_UP_ADDRESS = "Config.SignUpAddress";
        public const string SIGN_UP_PORT = "Config.SignUpPort";
        public const string NODE_TYPE = "Config.NodeType";
        public const string CONNECTION_TYPE = "Config.LoginConnectionType";
        public const string DEVICY_TYPE = "Config.DeviceType";
        /// <summary>
        /// Optional: the overlay's transport addresses, separated by commas; they replace the
        /// ones in the node configuration the login server hands out.
        /// </summary>
        public const string REMOTE_TAS = "Config.RemoteTAs";
		public const string SUPER_NODE_1_NY = "203.0.113.11";
        public const string SUPER_NODE_2_NL = "203.0.113.12";
        public const string SUPER_NODE_3_DE = "203.0.113.13";
        public const string SUPER_NODE_4_DE = "203.0.113.14";
        public const string SYNC_CHAT_MESSAGE_ENABLE = "Config.SyncChatMessageEnable";
        public const string SYNC_CHAT_MESSAGE_PERIOD_IN_HOURS = "Config.SyncChatMessagePeriodInHours";
    }
}
