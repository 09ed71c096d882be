namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Статус файла
    /// </summary>
    public enum FileStatusType
    {
        /// <summary>
        /// Файл в ожидании
        /// </summary>
        Waiting,
        /// <summary>
        /// Загрузка на паузе
        /// </summary>
        Paused,
        /// <summary>
        /// В процессе загрузки
        /// </summary>
        InProgress,
        /// <summary>
        /// Остановлен при загрузке. Файл сохранен. Можно продолжать загрузку
        /// </summary>
        Stopped,
        /// <summary>
        /// Отменен при загрузке. Файл не существует
        /// </summary>
        Cancel,
        /// <summary>
        /// Ошибка при загрузке. Файл сохранен. Можно продолжать загрузку
        /// </summary>
        Error,
        /// <summary>
        /// Файл загружен
        /// </summary>
        Finish = 6,
        /// <summary>
        /// Передача не удалась
        /// </summary>
        Failed = 7,
        /// <summary>
        /// Файл предложен, передача еще не начата
        /// </summary>
        Start = 8,
        ConfirmRequested = 9,
        PullQuery = 10,
        PauseQuery = 11,
        REDIRECTED = 12,
        WAS_AWAY = 13,
        CONFIRMED = 14,
        NOT_FOUND = 15,
        DECLINED = 16,
        COMPLETED = 17,

        // Other names callers use for the same values.
        FileWaiting = Waiting,
        WaitingForDownload = Waiting,
        Pause = Paused,
        FilePaused = Paused,
        FileProgress = InProgress,
        Processing = InProgress,
        Downloading = InProgress,
        InProgressDownloading = InProgress,
        FileStopped = Stopped,
        STOPPED = Stopped,
        Cancelled = Cancel,
        FileCancelled = Cancel,
        FileError = Error,
        Finnished = Finish,
        FileReceived = Finish,
        FileSend = Finish,
        FileFail = Failed
    }
}
