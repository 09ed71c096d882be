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
        Finish
    }
}
