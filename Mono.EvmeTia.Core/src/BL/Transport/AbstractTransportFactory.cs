/*
 * Gives derived factories one fixed XMPP property set with SRV lookup off and PLAIN forced in
 * place of automatic SASL selection.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Transport
{
    public abstract class AbstractTransportFactory
    {
        protected XmppProp GetGTalkProperties()
        {
            return new XmppProp
                       {
                           ResolveSrvRecords = false, Host = "talk.google.com", AutoSaslMechanism = false, SaslMechanism = "PLAIN", Name = "GTalk"
                       };
        }
    }
}
