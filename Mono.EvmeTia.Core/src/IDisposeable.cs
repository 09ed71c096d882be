namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Disposal contract shared by every core service, spelled as declared here rather than
    /// System.IDisposable.
    /// </summary>
    public interface IDisposeable
    {
        void Dispose();
    }
}
