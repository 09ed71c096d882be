/*
 * Event carrying a single ShowTypes status value, with no previous value alongside it.
 */
using LordaNix.Communication;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class UserStatusEventArgs : ICryEventArgs
    {
        #region Properties

        public ShowTypes Status { get; set; }

        #endregion
    }

    public class UserStatusEvent : CryEvent<UserStatusEventArgs>
    {
    }
}
