/*
 * Sends a dialog's messages one at a time: items wait in a FIFO list, and the head is started only
 * when no send is in flight. Each start stamps the item's time, draws a fresh callback id and
 * wraps the item's action with a callback bound to that id. Once the current id has changed,
 * results from an earlier attempt are ignored. A send ends on a successful callback or a delivery
 * receipt matching its key, both of which start the next item, or on a failed callback, which
 * drops the whole queue. QueueManager's timer drives ProcessTimeout, which repeats the same action
 * until the resend limit is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brunet.Collections;
using Brunet.Util;
using LordaNix;
using LordaNix.Cry;

namespace Mono.EvmeTia.Core.BL.Queue
{
    public class QueueState
    {
        /// <summary>
        /// ExecuteTime is the UTC start of the latest attempt and is refreshed on each resend;
        /// ResendCount counts retries after the first attempt.
        /// </summary>
        public class QueueItem
        {
            public object Key { get; set; }
            public DateTime ExecuteTime { get; set; }
            public Action<SendCallback> Action { get; set; }
            public int ResendCount { get; set; }
        }
        
        public event EventHandler SendFailed;
        public event EventHandler SendSuccess;

        public QueueItem CurrentQueueItem { get; private set; }

        public int ChatId { get; private set; }

        /// <summary>
        /// Starts true, is set false by a failed send and true again by a successful one.
        /// </summary>
        public bool IsChatHaveParticipantOnline { get; private set; }

        private const int CleanupRandomIdCacheTime = 300 * 1000;    // 5 min
        private const int ActionTimeoutSeconds = 20;                // 20 sec
        /// <summary>
        /// Example: the first send has count 0, and the first five timeouts resend and raise it
        /// from 0 to 5; the sixth sees 5 &gt; 4 and drops the queue, so an item is sent at most six
        /// times.
        /// </summary>
        private const int MaxResendCount = 4;                       

        private readonly LinkedList<QueueItem> _channel;
        private readonly string _uuid;
        /// <summary>
        /// Holds recently drawn callback ids; GetCallbackId consults it before accepting a new
        /// draw.
        /// </summary>
        private readonly TimeBasedCache<int, object> _idCache;

        private readonly object _sync = new object();
        
        /// <summary>
        /// Non-null while a send is in flight; ProccessAction treats it as the busy flag.
        /// </summary>
        private Action _currentAction;
        /// <summary>
        /// Id of the callback allowed to finish the current send; 0 after a reset.
        /// </summary>
        private int _currentId;

        private readonly Random _random;
        
        public QueueState(string uuid, int chatId)
        {
            _channel = new LinkedList<QueueItem>();
            _uuid = uuid;
            ChatId = chatId;
            _currentId = 0;
            IsChatHaveParticipantOnline = true;
            _random = new Random();
            _idCache = new TimeBasedCache<int, object>(CleanupRandomIdCacheTime);
        }

        public Task Add(Action<SendCallback> sendAction, object key)
        {
            lock (_sync)
            {
                _channel.AddLast(new QueueItem {Action = sendAction, Key = key});
            }

            // Called after the lock is released; if a send is already in flight it returns at once
            // and the new item waits its turn.
            return ProccessAction();
        }

        public bool IsCurrentActionTimeout(DateTime time)
        {
            // Unlocked check as a cheap early exit; the real test repeats it under the lock.
            if (CurrentQueueItem == null)
                return false;
            
            lock (_sync)
            {
                if (CurrentQueueItem == null)
                    return false;

                var diff = time - CurrentQueueItem.ExecuteTime;
                
                // Example: an item started at t=0 counts as timed out for a scan at t=21 s (21 >
                // 20), but not at exactly t=20 s.
                return diff.TotalSeconds > ActionTimeoutSeconds;
            }
        }

        public void ProcessTimeout()
        {
            ProtocolLog.Write(CryLog.QueueManagerLog, "Processing timeout...");
            if (CurrentQueueItem == null) return;

            lock (_sync)
            {
                if (CurrentQueueItem == null)
                    return;

                // OnSendFailed runs before the clear and reset so the manager's handler can still
                // read the current item's key.
                if (CurrentQueueItem.ResendCount > MaxResendCount)
                {
                    ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("RESET action for chat = {0}", _uuid));
                    ProtocolLog.Write(CryLog.QueueManagerLog, "************** Clear sending queue! ******************");
                    OnSendFailed();
                    _channel.Clear();
                    ResetCurrent();

                    return;
                }

                ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("Resend action for chat = {0}, resendCount = {1}, LastExecTime = {2}", _uuid, CurrentQueueItem.ResendCount + 1, CurrentQueueItem.ExecuteTime));
                // The same action and callback are restarted, so the callback id stays the same
                // and a late reply from any attempt can complete the item.
                CurrentQueueItem.ResendCount++; 
                CurrentQueueItem.ExecuteTime = DateTime.UtcNow;

                // Started under the lock, so _currentAction cannot be reset by a concurrent
                // callback before it is read.
                Task.Factory.StartNew(_currentAction);
            }
        }

        public Task ProccessAction()
        {
            lock (_sync)
            {
                if (_currentAction != null || _channel.Count == 0)
                {
                    if (CryLog.QueueManagerLog.Enabled)
                    {
                        ProtocolLog.Write(CryLog.QueueManagerLog, "Proccessing send next queued message failed ... Queue is " + (_currentAction != null ? "busy!" : "empty."));
                    }
                    return QueueManager.CompleteTask;
                }

                // The item leaves the list when it becomes current, which is why
                // ProcessDeliveryMsg checks CurrentQueueItem separately from the list.
                CurrentQueueItem = _channel.First();
                _channel.RemoveFirst();

                if (CryLog.QueueManagerLog.Enabled)
                {
                    ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("Proccessing send next queued message [key = {0}]...", CurrentQueueItem.Key));
                }

                CurrentQueueItem.ExecuteTime = DateTime.UtcNow;

                // A new id for each send makes callbacks from the previous item fail the id check.
                _currentId = GetCallbackId();
                var callback = GenerateCallback(_currentId);
                var item = CurrentQueueItem;
                _currentAction = () =>
                {
                    ProtocolLog.Write(CryLog.QueueManagerLog, "Process send action!");
                    // Uses the item taken when this send started, even if the current one is reset.
                    item.Action(callback);
                };

                // The returned task finishes when the action returns, not when its callback fires.
                return Task.Factory.StartNew(_currentAction);
            }
        }

        //will be called when other participant become online
        public void ForceResend()
        {
            if (CurrentQueueItem == null)
                return;

            lock (_sync)
            {
                // Does nothing when idle; the resend reuses the current callback and does not
                // refresh ExecuteTime, so the timeout schedule is unchanged.
                if (CurrentQueueItem == null || _currentAction == null)
                    return;

                ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("Proccessing force resend [key = {0}]...", CurrentQueueItem.Key));
                Task.Factory.StartNew(_currentAction);
            }
        }

        public Task ProcessDeliveryMsg(object msgHash)
        {
            bool shouldSendNext = false;
            lock (_sync)
            {
                // A receipt for the in-flight key completes it as a success would, but without
                // raising SendSuccess.
                if (CurrentQueueItem != null && CurrentQueueItem.Key.Equals(msgHash))
                {
                    ResetCurrent();
                    shouldSendNext = true;
                }
                else
                {
                    // A receipt for a still-queued key removes only the first matching item, so it
                    // is never sent; unknown keys are ignored.
                    var item = _channel.FirstOrDefault(i => i.Key.Equals(msgHash));
                    if (item != null)
                    {
                        if (CryLog.QueueManagerLog.Enabled)
                        {
                            ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("Remove msg from queue by delivered msg. [uuid={0}, key={1}]", _uuid, msgHash));
                        }
                        _channel.Remove(item);
                    }
                }
            }

            if (!shouldSendNext)
                return QueueManager.CompleteTask;

            // The next item starts after the lock is released, as on the callback's success path.
            return ProccessAction();
        }

        private int GetCallbackId()
        {
            int id;
            do
            {
                // Loops while the draw is nonzero and the cache's Update returns true; a draw of 0
                // is returned at once.
                id = _random.Next();
            } while (id != 0 && _idCache.Update(id, false));

            return id;
        }

        /// <summary>
        /// Callers hold _sync; afterwards ProccessAction sees the queue as idle and can start the
        /// next item.
        /// </summary>
        private void ResetCurrent()
        {
            _currentAction = null;
            _currentId = 0;
            CurrentQueueItem = null;
        }

        public SendCallback GenerateCallback(int id)
        {
            return (success, result, ex) =>
                {
                    if (!success)
                    {

                        if (CryLog.QueueManagerLog.Enabled)
                        {
                            ProtocolLog.WriteIf(CryLog.QueueManagerLog, string.Format("Failed to send message to {0}: {1}.", _uuid, ex));
                        }
                        lock (_sync)
                        {
                            // A failure from a send that has been completed, reset or replaced is
                            // logged and changes nothing.
                            if (id != _currentId)
                            {
                                ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("************** id != _currentId  [{0} != {1}] ******************", id, _currentId));
                                return;
                            }

                            IsChatHaveParticipantOnline = false;

                            if (CryLog.QueueManagerLog.Enabled)
                            {
                                if (CurrentQueueItem != null)
                                {
                                    var rtt = (DateTime.UtcNow - CurrentQueueItem.ExecuteTime).TotalMilliseconds;
                                    ProtocolLog.Write(CryLog.QueueManagerLog, string.Format("Failed on message [key={0},rrt={1}ms], queue count: {2}", CurrentQueueItem.Key, rtt, _channel.Count));
                                }
                                ProtocolLog.Write(CryLog.QueueManagerLog, "************** Clear sending queue! ******************");
                            }
                            // The event fires before the clear and reset so handlers can read the
                            // failed item; every queued item is then discarded without a
                            // notification of its own.
                            OnSendFailed();
                            _channel.Clear();
                            ResetCurrent();
                        }
                    }
                    else
                    {
                        ProtocolLog.Write(CryLog.QueueManagerLog, "************** Success send msg! ******************");
                        lock (_sync)
                        {
                            // Successes from an outdated send are ignored without logging.
                            if (id != _currentId)
                                return;

                            IsChatHaveParticipantOnline = true;

                            OnSendSuccess();

                            ResetCurrent();
                        }

                        // The next item starts outside the lock, and its task is not awaited.
                        ProccessAction();
                    }
                };
        }

        protected virtual void OnSendFailed()
        {
            var handler = SendFailed;
            // Within this class both events are raised while _sync is held, so handlers run under
            // that lock.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnSendSuccess()
        {
            var handler = SendSuccess;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The current and queued items are dropped without raising SendFailed.
        /// </summary>
        public void Stop()
        {
            lock (_sync)
            {
                ResetCurrent();
                _channel.Clear();
            }
            _idCache.Stop();
        }
    }
}
