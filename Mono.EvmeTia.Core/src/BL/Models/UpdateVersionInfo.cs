/*
 * Holds the details of an available update: name, address, file name, version, updater and the way
 * the update is to be offered.
 */
using System;

namespace Mono.EvmeTia.Core.BL.Models
{
    public class UpdateVersionInfo
    {
        public enum UpdateVersionTypes
        {
            /// <summary>
            /// Values run from 0 to 5 in declaration order.
            /// </summary>
            AskForInstall = 0,
            AskForDownload,
            NotifyInstall,
            SilentInstall,
            ImmediateInstall,
            ImmediateInstallDownloaded
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public string FileName { get; set; }
        public string Version { get; set; }
        public string Updater { get; set; }
        public UpdateVersionTypes UpdateVersionType { get; set; }
    }
}
