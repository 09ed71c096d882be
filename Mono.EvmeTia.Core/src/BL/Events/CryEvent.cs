/*
 * Base class for the event types. It keeps a thread-safe map from each subscribed callback to an
 * async wrapper. Publish starts every wrapper and returns one task that completes when all of them
 * have. Each callback runs in a task from Task.Factory.StartNew. An exception from a callback is
 * caught and logged to UiEventLog when that log is enabled, so it never reaches the publisher.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using static LordaNix.CryLog;
using Brunet.Util;
using System.Collections.Concurrent;

namespace Mono.EvmeTia.Core.BL.Events
{
    public abstract class CryEvent<T> where T : ICryEventArgs
    {
        private readonly ConcurrentDictionary<Action<T>, Func<T, Task>> _handlers =
    new ConcurrentDictionary<Action<T>, Func<T, Task>>();

        public void Subscribe(Action<T> action)
        {
            Func<T, Task> func = async obj =>
            {
                try
                {
                    await Task.Factory.StartNew(() => action(obj)).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    if (UiEventLog.Enabled)
                    {
                        ProtocolLog.Write(UiEventLog,
                            string.Format("Failed on execute '{0}': {1}", GetType().Name, e));
                    }
                }
            };
            // The map is keyed by the delegate. Subscribing an equal action twice replaces its
            // wrapper, so it still runs once per publish.
            _handlers[action] = func;
        }

        public Task Publish(T args)
        {
            if (_handlers.Count == 0)
                return TaskExtension.CompletedTask;

            // ToList forces every wrapper to start now instead of lazily inside WhenAll.
            var tasks = _handlers.Values.Select(f => f(args)).ToList();

            return Task.WhenAll(tasks);
        }

        public void Unsubscribe(Action<T> action)
        {
            Func<T, Task> func;
            _handlers.TryRemove(action, out func);
        }
    }
}
