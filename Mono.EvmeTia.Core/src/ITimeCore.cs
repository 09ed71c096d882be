namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Internal time service, bound to the transport that asks the server for its time.
    /// </summary>
    public interface ITimeCore : ITimePublicCore, ITransportCore, System.IDisposable
    {
    }
}
