namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Internal account service; nothing beyond the public account surface.
    /// </summary>
    public interface IAccountCore : IAccountPublicCore
    {
    }
}
