using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Поддерживает и знает свой алиас
    /// </summary>
    public interface IAliaceAble
    {
        /// <summary>
        /// Алиас типа события
        /// </summary>
        byte Aliace { get; }
    }
}
