/*
 * SQLite row of XMPP connection settings for an account: host and port, TLS, SASL mechanism
 * choice, roster and ping behaviour, a client certificate flag and proxy details.
 */
using SQLite;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public class XmppProp : BusinessEntityBase
    { 
        public int AccountId { get; set; }

        public string Name { get; set; }

        public bool AutoReplyToPing { get; set; }

        public bool ResolveSrvRecords { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public bool Tls { get; set; }

        public bool AutoSaslMechanism { get; set; }

        public string SaslMechanism { get; set; }

        public bool AutoRoster { get; set; }

        public bool ClientCertificate { get; set; }

        public string ProxyHost { get; set; }

        public int ProxyPort { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyPass { get; set; }

        public string ProxyType { get; set; }

        public XmppProp()
        {
            // Defaults are port 5222, the standard XMPP client port, with TLS, ping replies, SRV
            // lookup, automatic SASL choice and roster all on. The proxy fields stay empty.
            AutoReplyToPing = true;
            ResolveSrvRecords = true;
            Port = 5222;
            Tls = true;
            AutoSaslMechanism = true;
            AutoRoster = true;
        }
    }
}
