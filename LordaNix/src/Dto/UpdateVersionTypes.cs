/*
 * Update modes, from asking before download or install to immediate install.
 */
namespace LordaNix.Dto
{
    public enum UpdateVersionTypes
    {
        AskForInstall = 0,
        AskForDownload = 1,
        NotifyInstall = 2,
        SilentInstall = 3,
        ImmediateInstall = 4,
        ImmediateInstallDownloaded = 5
    }

}
