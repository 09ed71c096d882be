/*
 * Handles push registration. Both calls take a registration id and report back through onSuccess
 * with a bool or onError with an Exception.
 */
using System;

namespace Mono.EvmeTia.Core
{
    public interface IPushPublicCore : ITransportCore, IDisposable
    {
        void Sleep                            (string regId, Action<bool> onSuccess, Action<Exception> onError);
        void SendOrUpdateRegIdOnServer        (string regId, Action<bool> onSuccess, Action<Exception> onError);
    }
}
