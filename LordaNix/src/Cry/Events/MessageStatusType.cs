namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Статус сообщения
    /// </summary>
    public enum MessageStatusType
    {
        /// <summary>
        /// Обычное
        /// </summary>
        Default,

        /// <summary>
        /// Доставлено
        /// </summary>
        Delivered,

        /// <summary>
        /// Прочитано
        /// </summary>
        Read,

        /// <summary>
        /// Удалено
        /// </summary>
        Deleted,

        /// <summary>
        /// Не доставлено
        /// </summary>
        NotDelivered = 4,
        /// <summary>
        /// Отправлено
        /// </summary>
        Sent = Default,
        /// <summary>
        /// Получено
        /// </summary>
        Received = 6,
        /// <summary>
        /// Доставка не удалась
        /// </summary>
        DeliveredFailed = 7,
        /// <summary>
        /// Изменено
        /// </summary>
        Modified = 8,
        /// <summary>
        /// Покинул чат
        /// </summary>
        Left = 9,
        Undelivered = NotDelivered
    }
}
