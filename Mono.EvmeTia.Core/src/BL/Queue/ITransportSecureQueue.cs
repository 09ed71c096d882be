/*
 * Combines transport registration and disposal with a way to queue jobs that each take a
 * CryTransport.
 */
using System;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core.BL.Queue
{
    public interface ITransportSecureQueue : ITransportCore, IDisposable
    {
        /// <summary>
        /// addToQueue is optional and defaults to true.
        /// </summary>
        bool QueueP2PAction(Action<CryTransport> job, string description, bool addToQueue = true);
    }
}
