/*
 * Public wrapper that forwards subscribe and unsubscribe calls to the internal EventBus. Code
 * outside the assembly can listen to events but gets no publish route here.
 */
using System;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class EventBusSubscriber
    {
        public static void Subscribe<T, TArgs>(Action<TArgs> action)
            where T : CryEvent<TArgs>, new()
            where TArgs : ICryEventArgs
        {
            EventBus.Subscribe<T, TArgs>(action);
        }

        public static void UnSubscribe<T, TArgs>(Action<TArgs> action) where T : CryEvent<TArgs>, new() where TArgs : ICryEventArgs
        {
            EventBus.UnSubscribe<T, TArgs>(action);
        }
    }
}
