namespace LordaNix.Dto.Sync
{
    /// <summary>
    /// типы сообщений
    /// </summary>
    public enum MessageTypes
    {
        //текст
        TextMessage = 0,

        //файл
        FileMessage = 1
    }
}
