namespace LordaNix.Dto.Sync
{
    /// <summary>
    /// подзазначение сообщения
    /// </summary>
    public enum MessageStatus
    {
        //обычное
        None = 0,
        //редактированное
        Edited = 1,
        //удалённое
        Removed = 2
    }   
}
