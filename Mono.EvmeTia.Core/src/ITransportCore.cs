/*
 * Lets a core take a CryTransport and drop it again, with UnregisterTransport taking no argument.
 * Most of the core interfaces inherit it.
 */
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    public interface ITransportCore
    {
        void RegisterTransport          (CryTransport transport);
        void UnregisterTransport        ();
    }
}
