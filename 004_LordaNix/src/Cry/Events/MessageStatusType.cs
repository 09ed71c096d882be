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
        NotDelivered
    }
}
