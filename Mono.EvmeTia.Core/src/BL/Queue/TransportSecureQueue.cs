/*
 * Runs transport jobs at once while a connected transport is registered, and otherwise parks them
 * in a concurrent FIFO queue. When the registered transport's client reports Connected, the parked
 * jobs are replayed in order, one pool task per job, until the queue is empty. A job that throws
 * is written to the console and still counts as handled, both when run at once and on replay.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Mono.EvmeTia.Core.BL.Transport;
using LordaNix.Cry;

namespace Mono.EvmeTia.Core.BL.Queue
{
    public class TransportSecureQueue : ITransportSecureQueue
    {
        //WARNING!!! thread-safe queue
        private readonly ConcurrentQueue<Tuple<Action<CryTransport>, string>> _actionsQueue;
        private CryTransport _transport;

        public TransportSecureQueue()
        {
            _actionsQueue = new ConcurrentQueue<Tuple<Action<CryTransport>, string>>();
        }

        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
            // Registering is what enables replay: jobs queued while no transport is registered
            // wait for a later registration and a Connected event.
            _transport.Client.NodeStatusChange += ClientOnNodeStatusChange;
        }

        public void UnregisterTransport()
        {
            _transport.Client.NodeStatusChange -= ClientOnNodeStatusChange;
            _transport = null;
        }

        private async void ClientOnNodeStatusChange(object sender, NodeStatusChangeEventArgs nodeStatusChangeEventArgs)
        {
            if (nodeStatusChangeEventArgs.NewStatus == NodeStatus.Connected)
            {
                bool success;
                do
                {
                    // Each pass dequeues and runs one job on a pool task; the loop ends at the
                    // first empty dequeue.
                    success = await Task.Factory.StartNew(() => DoAllPendingActions());
                } while (success);
            }            
        }

        /// <summary>
        /// Returns true only when the job ran at once, even if it threw; false means it was queued,
        /// or dropped because job was null or addToQueue was false.
        /// </summary>
        public bool QueueP2PAction(Action<CryTransport> job, string description, bool addToQueue = true)
        {
            if (job == null)
                return false;

            if (_transport != null && _transport.IsConnected())
            {
                try
                {
                    job(_transport);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Failed to process action! Desc : {0}, Error: {1}", description, ex);
                }

                return true;
            }

            if (!addToQueue)
                return false;

            Console.WriteLine("Added action to queue! : [{0}]", description);
            _actionsQueue.Enqueue(Tuple.Create(job, description));

            return false;
        }

        private bool DoAllPendingActions()
        {
            Tuple<Action<CryTransport>, string> action;
            if (!_actionsQueue.TryDequeue(out action))
                return false;
            
            try
            {
                // Uses the transport registered at replay time, not the one present when the job
                // was queued.
                action.Item1(_transport);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to process action from Queue! Desc : {0}, Error: {1}", action.Item2, ex);
            }

            return true;
        }

        public void Dispose()
        {
        }
    }
}
