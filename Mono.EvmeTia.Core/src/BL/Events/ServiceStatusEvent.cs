/*
 * Event carrying a previous and a new NodeStatus, so handlers can compare the two.
 */
using LordaNix.Cry;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class ServiceStatusEventArgs : ICryEventArgs
    {
        #region Properties

        public NodeStatus OldStatus { get; set; }
        public NodeStatus NewStatus { get; set; }

        #endregion
    }

    public class ServiceStatusEvent : CryEvent<ServiceStatusEventArgs>
    {
    }
}
