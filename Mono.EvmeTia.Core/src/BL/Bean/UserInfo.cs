/*
 * Groups a profile, certificate bytes, presence show type, a Container of secrets and node
 * configuration into one object, with no logic.
 */
using LordaNix.Communication;
using Brunet.Applications;

namespace Mono.EvmeTia.Core.BL.Bean
{
    public class UserInfo
    {
        #region Properties

        public Profile Profile { get; set; }
        public byte[] Certificate { get; set; }
        public ShowTypes ShowType { get; set; }
        public Container Container { get; set; }
        public NodeConfig Config { get; set; }

        #endregion
    }
}
