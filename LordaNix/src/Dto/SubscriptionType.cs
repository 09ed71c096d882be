namespace LordaNix.Dto
{
    /// <summary>
    /// Тип подписки
    /// </summary>
    public enum SubscriptionType : byte
    {
        /// <summary>
        /// Нет подписки
        /// </summary>
        None = 0,
        /// <summary>
        /// Мы подписаны (статус мы слушаем друга)
        /// </summary>
        To = 1,
        /// <summary>
        /// Подписаны на нас
        /// </summary>
        From = 2,
        /// <summary>
        /// Двухсторонняя подписка
        /// </summary>
        Both = 3,
        /// <summary>
        /// Приглашение (запрос подписки ожидает ответа)
        /// </summary>
        Invite = 2
    }
}
