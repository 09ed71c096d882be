using LordaNix.Cry.Events;

namespace LordaNix.Cry.Senders
{
    /// <summary>
    /// Статсистика по файлу
    /// </summary>
    interface IFileStateStatistic
    {
        /// <summary>
        /// Transfer progress is TransmittedBytes out of FileSize; for example 512 of 2048 gives 25
        /// percent.
        /// </summary>
        int FileHash { get; }
        long FileSize { get; }
        long TransmittedBytes { get; }
    }
}
