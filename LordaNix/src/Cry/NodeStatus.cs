namespace LordaNix.Cry
{
    /// <summary>
    /// Нода
    /// </summary>
    public enum NodeStatus
    {
        /// <summary>
        /// Отключена
        /// </summary>
        Disconnected,

        /// <summary>
        /// Соединение с нодой
        /// </summary>
        Connecting,

        /// <summary>
        /// Соединение с нодой установлено
        /// </summary>
        Connected,
    }
}
