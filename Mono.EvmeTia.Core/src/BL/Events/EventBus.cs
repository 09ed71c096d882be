/*
 * Static registry holding one CryEvent instance per event type. The instance is created on first
 * use and shared by every subscriber and publisher of that type. Subscribe, Publish and
 * UnSubscribe each look up the instance for T and forward to it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Mono.EvmeTia.Core.BL.Events
{
    internal static class EventBus
    {
        private static readonly ConcurrentDictionary<Type, object> Events = new ConcurrentDictionary<Type, object>();

        private static T GetCryEvent<T, TArgs>()
            where T : CryEvent<TArgs>, new()
            where TArgs : ICryEventArgs
        {
            // Two threads can each build an instance, but GetOrAdd hands both the one it stores,
            // so no subscriber goes on a discarded instance.
            if (Events.ContainsKey(typeof (T)))
                return Events[typeof (T)] as T;


            var @event = (T) Events.GetOrAdd(typeof (T), new T());

            return @event;
        }

        public static void Subscribe<T, TArgs>(Action<TArgs> action)
            where T : CryEvent<TArgs>, new()
            where TArgs : ICryEventArgs
        {
            var @event = GetCryEvent<T, TArgs>();
            @event.Subscribe(action);
        }

        public static Task Publish<T, TArgs>(TArgs args)
            where T : CryEvent<TArgs>, new()
            where TArgs : ICryEventArgs
        {
            // Console formatting calls args.ToString(), so args types without an override print
            // only their type name.
            Console.WriteLine("Event: {0} Args: {1}", typeof (T), args);
            var @event = GetCryEvent<T, TArgs>();
            return @event.Publish(args);
        }

        public static void UnSubscribe<T, TArgs>(Action<TArgs> action) where T : CryEvent<TArgs>, new()
            where TArgs : ICryEventArgs
        {
            // Unsubscribing for a type that was never used still creates and stores an empty
            // instance for T.
            var @event = GetCryEvent<T, TArgs>();
            @event.Unsubscribe(action);
        }
    }
}
