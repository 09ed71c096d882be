namespace Mono.EvmeTia.Core.BL.Events
{
    /// <summary>
    /// Marker for the payload of every bus event.
    /// </summary>
    public interface ICryEventArgs
    {
    }
}
