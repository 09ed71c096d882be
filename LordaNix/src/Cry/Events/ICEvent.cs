namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Событие клиента: общий признак событий, которые хранит HandlerManager
    /// </summary>
    public interface ICEvent
    {
    }
}
