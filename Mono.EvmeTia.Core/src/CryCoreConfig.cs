/*
 * Holds the core's string-keyed settings in one instance, created on first access. The private
 * constructor seeds defaults for sign-in, sign-up, node type, login connection type, chat-message
 * sync and device type. SetConfigs later overwrites or adds entries. Readers use the indexer for
 * raw text, GetInt for integers with a fallback, or TryGetValue to convert text into an enum or
 * another convertible type. Every value is kept as a string, so parsing happens on each read.
 */
using System;
using System.Collections.Generic;

namespace Mono.EvmeTia.Core
{
    internal class CryCoreConfig
    {
        public const string SIGN_IN_ADDRESS_DEFAULT = "203.0.113.10";
        public const string SIGN_IN_PORT_DEFAULT = "11000";
        public const string SIGN_UP_ADDRESS_DEFAULT = "203.0.113.10";
        public const string SIGN_UP_PORT_DEFAULT = "11000";

        private const string DEVICE_TYPE_DEFAULT = "1";

        public const string NODE_TYPE_DEFAULT = "Limited";

        public const string SYNC_CHAT_MESSAGE_ENABLE_DEFAULT = "true";
        /// <summary>
        /// The period is 336 hours, which is 14 days.
        /// </summary>
        public const string SYNC_CHAT_MESSAGE_PERIOD_IN_HOURS_DEFAULT = "336";
        private readonly IDictionary<string, string> _properties;

        private static CryCoreConfig _config;

        /// <summary>
        /// The first read creates the instance, and every later read returns that same object.
        /// </summary>
        public static CryCoreConfig Instanse
        {
            get { return _config ?? (_config = new CryCoreConfig()); }
        }

        private CryCoreConfig()
        {
            // The connection type is stored as its enum name, so TryGetValue with
            // CryConf.ConnectionType can parse it back.
            _properties = new Dictionary<string, string>()
            {
                {"Config.SignInAddress", SIGN_IN_ADDRESS_DEFAULT},
                {"Config.SignInPort", SIGN_IN_PORT_DEFAULT},
                {"Config.SignUpAddress", SIGN_UP_ADDRESS_DEFAULT},
                {"Config.SignUpPort", SIGN_UP_PORT_DEFAULT},
                {"Config.NodeType", NODE_TYPE_DEFAULT},
                {"Config.LoginConnectionType", CryConf.ConnectionType.Simple.ToString()},
                {"Config.SyncChatMessageEnable", SYNC_CHAT_MESSAGE_ENABLE_DEFAULT},
                {"Config.SyncChatMessagePeriodInHours", SYNC_CHAT_MESSAGE_PERIOD_IN_HOURS_DEFAULT},
                {"Config.DeviceType", DEVICE_TYPE_DEFAULT}
            };
        }

        public bool ContainsKey(string key)
        {
            return _properties.ContainsKey(key);
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException, so check it with ContainsKey or read it with
        /// TryGetValue.
        /// </summary>
        public string this[string key]
        {
            get { return _properties[key]; }
        }

        /// <summary>
        /// An existing key gets the new value and a new key is added. Keys absent from prop keep
        /// their current values, so later calls win.
        /// </summary>
        public void SetConfigs(IDictionary<string, string> prop)
        {
            foreach (var pair in prop)
            {
                _properties[pair.Key] = pair.Value;
            }
        }

        public int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        /// <summary>
        /// For example, "336" returns 336, while a missing key or text such as "abc" returns
        /// defValue.
        /// </summary>
        public int GetInt(string key, int defValue)
        {
            string value;
            int result;
            if (_properties.TryGetValue(key, out value) && int.TryParse(value, out result))
            {
                return result;
            }
            return defValue;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            string strValue;
            if (!_properties.TryGetValue(key, out strValue))
            {
                value = default(T);
                return false;
            }

            var resultType = typeof(T);
            // Enum.IsDefined with a string matches member names exactly. A numeric string or
            // different casing gives false instead of throwing.
            if (resultType.IsEnum)
            {
                if (Enum.IsDefined(resultType, strValue))
                {
                    value = (T)Enum.Parse(resultType, strValue);
                    return true;
                }
                
                value = default(T);
                return false;
            }

            // Other types go through Convert.ChangeType, which turns "true" into a bool, for
            // example. Text that can't be converted throws instead of returning false.
            value = (T) Convert.ChangeType(strValue, resultType);
            return true;
        }
    }
}
