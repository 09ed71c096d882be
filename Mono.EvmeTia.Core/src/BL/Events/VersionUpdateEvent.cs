/*
 * Event whose args carry an UpdateVersionInfo model and no other fields.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class VersionUpdateEventArgs : ICryEventArgs
    {
        public UpdateVersionInfo VersionInfo { get; set; }
    }

    public class VersionUpdateEvent : CryEvent<VersionUpdateEventArgs>
    {
    }
}
