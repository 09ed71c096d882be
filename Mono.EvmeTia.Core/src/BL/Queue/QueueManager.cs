/*
 * Keeps one send queue per dialog, keyed by a uuid string, and turns each queue's per-message
 * outcomes into chat-level success and failure notifications. Enqueue creates a QueueState on
 * first use for a uuid, wires its events and starts a shared periodic timer. Through that timer,
 * CheckStates asks every state whether its current send has run too long and retries it. Delivery
 * receipts and incoming messages are routed to the matching state to advance or resend it. Stop
 * sets a flag under the same lock Enqueue uses, so no state is created after shutdown and later
 * calls return early.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Brunet.Util;
using LordaNix;
using LordaNix.Cry;
using FuzzyTimer = Brunet.Util.FuzzyTimer;

namespace Mono.EvmeTia.Core.BL.Queue
{
    /// <summary>
    /// Class manages message queues for dialogs.
    /// </summary>
    public class QueueManager
    {
        /// <summary>
        /// Keyed by uuid; the chat id is stored on each state and need not be unique across
        /// entries.
        /// </summary>
        private readonly ConcurrentDictionary<string, QueueState> _states;
        private readonly object _sync = new object();
        /// <summary>
        /// Period of the timeout scan in milliseconds; each state decides for itself whether its
        /// current send has timed out.
        /// </summary>
        private const int CheckStatesMilliseconds = 20000;

        /// <summary>
        /// Raised on a pool thread via OnSendSuccess, not on the thread that holds a QueueState
        /// lock.
        /// </summary>
        private event Action<int, int> SendSuccess; //chatId, messageHash
        private event Action<int, int> SendFailed;  //chatId, messageHash

        private bool _stopping;

        private FuzzyEvent _checkStatesTimer;

        /// <summary>
        /// Shared completed task returned when there is nothing to await, such as after Stop or for
        /// an unknown uuid.
        /// </summary>
        public static readonly Task CompleteTask = Task.FromResult(false);

        public QueueManager()
        {
            _states = new ConcurrentDictionary<string, QueueState>();
        }

        public void Enqueue(string uuid, Action<SendCallback> sendAction, object key, int chatId)
        {
            if (_stopping)
                return;

            QueueState state;
            // Lock-free lookup first; only a miss takes the lock, and the lookup is repeated
            // inside it so two callers for the same new uuid create one state.
            if (!_states.TryGetValue(uuid, out state))
            {
                lock (_sync)
                {
                    if (_stopping)
                        return;

                    if (!_states.TryGetValue(uuid, out state))
                    {
                        state = new QueueState(uuid, chatId);
                        // These handlers read CurrentQueueItem, so they depend on QueueState
                        // raising its events before it resets the current item; Key must be a
                        // boxed int or the cast throws.
                        state.SendSuccess += (sender, args) =>
                            {
                                var qState = (QueueState)sender;
                                var item = qState.CurrentQueueItem;
                                if (item == null)
                                    return;

                                OnSendSuccess(qState.ChatId, (int)item.Key);
                            };

                        state.SendFailed += (sender, args) =>
                            {
                                var qState = (QueueState)sender;
                                var item = qState.CurrentQueueItem;
                                if (item == null)
                                    return;

                                OnSendFailed(qState.ChatId, (int)item.Key);
                            };

                        _states.TryAdd(uuid, state);

                        // Created once, with the first new state, and kept until Stop cancels it.
                        if (_checkStatesTimer == null)
                        {
                            _checkStatesTimer = FuzzyTimer.Instance.DoEvery(CheckStates, CheckStatesMilliseconds, 10 * 1000);
                        }
                    }
                }
            }

            // Runs outside the lock, and the task returned by Add is not awaited, so enqueuing
            // does not wait for the send.
            state.Add(sendAction, key);
        }

        public void OnMessageReceived(int chatId)
        {
            QueueState queueState;
            lock (_sync)
            {
                // If several uuids share this chat id, only the first match found is resent.
                queueState = _states.Values.FirstOrDefault(s => s.ChatId == chatId);
            }

            if (queueState == null) return;
            queueState.ForceResend();
        }

        private void CheckStates(DateTime curTime)
        {
            if (_stopping)
                return;

            System.Collections.Generic.List<QueueState> timeOuts;
            lock (_sync)
            {
                // Timed-out states are collected under the lock but handled after it is released,
                // so resends do not hold the manager lock.
                timeOuts = _states.Where(s => s.Value.IsCurrentActionTimeout(curTime)).Select(k => k.Value).ToList();
            }
            if (timeOuts.Any())
            {
                timeOuts.ForEach(s => s.ProcessTimeout());
            }
        }

        public Task ProcessDeliveryMsg(string uuid, object key)
        {
            if (_stopping)
                return CompleteTask;

            QueueState state;
            if (_states.TryGetValue(uuid, out state))
                return state.ProcessDeliveryMsg(key);

            return CompleteTask;
        }

        /// <summary>
        /// Existing states are stopped but stay in the dictionary; the flag makes Enqueue,
        /// CheckStates and ProcessDeliveryMsg return early from then on.
        /// </summary>
        public void Stop()
        {
            lock (_sync)
            {
                _stopping = true;
                if (_checkStatesTimer != null)
                {
                    _checkStatesTimer.TryCancel();
                }
                foreach (var kvp in _states)
                {
                    kvp.Value.Stop();
                }
            }
        }

        public void SubscribeOnSendSuccess(Action<int, int> action)
        {
            SendSuccess += action;
        }

        public void UnSubscribeOnSendSuccess(Action<int, int> action)
        {
            SendSuccess -= action;
        }

        public void SubscribeOnSendFailed(Action<int, int> action)
        {
            SendFailed += action;
        }

        public void UnSubscribeOnSendFailed(Action<int, int> action)
        {
            SendFailed -= action;
        }

        protected virtual void OnSendSuccess(int chatId, int messageHash)
        {
            // The handler is copied before the null check so an unsubscribe in between cannot
            // cause a null call; Task.Run means subscribers run asynchronously and their order is
            // not guaranteed.
            var handler = SendSuccess;
            if (handler != null)
                Task.Run(() => handler(chatId, messageHash));
        }

        protected virtual void OnSendFailed(int chatId, int messageHash)
        {
            var handler = SendFailed;
            if (handler != null)
                Task.Run(() => handler(chatId, messageHash));
        }
    }
}
