/*
 * The public entry point. It creates the database, handles push registration, subscribes and
 * unsubscribes typed event handlers, and exposes eight public sub-cores.
 */
using System;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Public core api
    /// </summary>
    public interface IPublicCore : IDatabaseCore, IPushPublicCore
    {
        /// <summary>
        /// T must be a CryEvent&lt;TArgs&gt; that has a parameterless constructor, and TArgs an
        /// ICryEventArgs. The event is chosen by type argument, and the handler receives TArgs.
        /// </summary>
        void Subscribe<T, TArgs>(Action<TArgs> action) where T : CryEvent<TArgs>, new() where TArgs : ICryEventArgs;
        /// <summary>
        /// Uses the same type arguments and action as Subscribe.
        /// </summary>
        void UnSubscribe<T, TArgs>(Action<TArgs> action) where T : CryEvent<TArgs>, new() where TArgs : ICryEventArgs;

        IContactsPublicCore         Contact     { get; }
        IChatsPublicCore            Chat        { get; }
        IMessagesPublicCore         Message     { get; }
        IFilesPublicCore            File        { get; }
        ILockPublicCore             Lock        { get; }
        IAccountPublicCore          Account     { get; }
        IEventPublicCore            Event       { get; }
        ITimePublicCore             Time        { get; }
    }
}
