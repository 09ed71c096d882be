/*
 * Keeps one process-wide registry of transports grouped by TransportType, reached through the
 * static Instance, and a queue of deferred actions for the P2P transport. Registration, lookup and
 * reset take the public sync lock, while the action queue is a ConcurrentQueue used without it.
 * QueueP2PAction runs a job at once when a connected CryTransport is registered and otherwise
 * stores it with its description. InvokeQueueP2PAction later runs one stored job per call against
 * a given transport, so callers drain the queue by calling it until it returns false.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

namespace Mono.EvmeTia.Core.BL.Transport
{
    [Obsolete]
    public class TransportHolder
    {
        public static TransportHolder Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Created once when the class is first used. The constructor is protected, so other code
        /// reaches the registry through Instance.
        /// </summary>
        private static TransportHolder _instance = new TransportHolder();

        /// <summary>
        /// Public, so outside code can lock the same object to group several registry calls into
        /// one step.
        /// </summary>
        public readonly object sync = new object();

        IDictionary<TransportType, IList<ITransport>> _transports;
        ConcurrentQueue<Tuple<Action<CryTransport>, string>> _actionsQueue;

        protected TransportHolder()
        {
            _transports = new Dictionary<TransportType, IList<ITransport>>();
            _actionsQueue = new ConcurrentQueue<Tuple<Action<CryTransport>, string>>();
        }

        public void RegisterTransport(ITransport tr)
        {
            lock (sync)
            {
                // Creates an empty list for a new type so the first transport of that type is
                // always added.
                var list = GetList(tr.Type, true);
                if (!list.Any())
                {
                    list.Add(tr);
                    return;
                }
                // A second P2P transport throws. A second transport of any other type falls
                // through to break and is silently not added.
                switch (tr.Type)
                {
                    case TransportType.P2P:
                        throw new Exception("Failed to register p2p transport!");
                    default:
                        break;
                }
            }
        }

        public void UnregisterAllTransports()
        {
            lock (sync)
            {
                // Replaces the dictionary instead of clearing it; actions already waiting in
                // _actionsQueue are kept.
                _transports = new Dictionary<TransportType, IList<ITransport>>();
            }
        }

        private IList<ITransport> GetList(TransportType type, bool create = false)
        {
            IList<ITransport> list;
            // Without create, a missing type returns null rather than an empty list, so each
            // getter checks for null.
            if (!_transports.TryGetValue(type, out list))
            {
                if (create)
                {
                    list = new List<ITransport>();
                    _transports[type] = list;
                }
            }
            return list;
        }

        public CryTransport GetP2PTransport()
        {
            lock (sync)
            {
                var list = GetList(TransportType.P2P, false);

                if (list != null && list.Any())
                {
                    // The "as" cast returns null if the registered P2P transport is not a
                    // CryTransport.
                    return list.First() as CryTransport;
                }

                return null;
            }
        }
        /// <summary>
        /// Invoke action with transport.
        /// </summary>
        /// <param name="transport"></param>
        /// <returns>true  - if action queue not empty;
        /// false - if action queue empty</returns>
        public bool InvokeQueueP2PAction(CryTransport transport)
        {
            // A null transport returns false without dequeuing, so waiting jobs stay in the queue.
            if (transport == null) return false;
            Tuple<Action<CryTransport>, string> job;
            if (!_actionsQueue.TryDequeue(out job)) return false;
            // A job that throws is logged and dropped. True is still returned, because the value
            // means a job was taken off the queue, not that more remain.
            try
            {
                job.Item1(transport);
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to process action from Queue! Desc : {0}, Error: {1}", job.Item2, e);
            }
            return true;
        }

        /// <summary>
        /// Invokes job action and adds it to queue.
        /// </summary>
        /// <param name="job">Job delegate action.</param>
        /// <param name="description">Delegate action description, for error.</param>
        /// <returns>true  - if p2p transport is connected and action invoked;
        /// false - if action queued.</returns>
        public bool QueueP2PAction(Action<CryTransport> job, string description, bool addToQueue = true)
        {
            if (job == null) return false;
            var p2pInstance = GetP2PTransport();
            // IsConnected is checked after GetP2PTransport has released the lock, so the transport
            // runs the job outside the registry lock.
            if (p2pInstance != null && p2pInstance.IsConnected())
            {
                try
                {
                    job(p2pInstance);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to process action! Desc : {0}, Error: {1}", description, e);
                }
                // True is returned even when the job threw, since it was still invoked rather than
                // queued.
                return true;
            }
            // With addToQueue false the job is discarded, and the caller gets the same false as
            // when it is queued.
            if (addToQueue)
            {
                Console.WriteLine("Added action to queue! : [{0}]", description);
                _actionsQueue.Enqueue(Tuple.Create(job, description));
            }
            return false;
        }

        public ITransport GetXmppTransport(int accId)
        {
            // Always null for any accId.
            return null;
        }

        public ITransport GetEmailTransport()
        {
            lock (sync)
            {
                var list = GetList(TransportType.EMAIL, false);
                // FirstOrDefault returns null when the EMAIL list exists but is empty.
                if (list != null)
                    return list.FirstOrDefault();
                return null;
            }
        }

        public ITransport GetSmsTransport()
        {
            lock (sync)
            {
                var list = GetList(TransportType.SMS, false);
                // Same as the email lookup: null for a missing type or an empty list.
                if (list != null)
                    return list.FirstOrDefault();
                return null;
            }
        }
    }
}
