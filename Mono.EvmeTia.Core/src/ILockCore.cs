namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Internal lock service.
    /// </summary>
    public interface ILockCore : ILockPublicCore, System.IDisposable
    {
    }
}
