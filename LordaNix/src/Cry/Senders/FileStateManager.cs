/*
 * Keeps two registries of file transfers: receiving states keyed by file hash, and sending states
 * keyed by file hash, receiver id and receiver address, so one file can go to several receivers at
 * once. Adding or removing a state raises StateAdded or StateRemoved, carrying the direction and
 * the peer's details. Data packets and finish packets are routed by hash to the receiving state,
 * and acks are routed to a sending state. Each lookup is done under a lock, and the state's own
 * handler is called after that lock is released. Receiving states are guarded by _sync and sending
 * states by _statesLock, so the two maps never share a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brunet;
using Brunet.Messaging;
using Brunet.Symphony;
using Brunet.Transport;
using Brunet.Util;
using LordaNix.Cry.Events;

namespace LordaNix.Cry.Senders
{
    /// <summary>
    /// Manage all states
    /// </summary>
    internal class FileStateManager
    {
        // < hash of file, state>
        private IDictionary<int, OutputFileStateMulti> _receivers = new Dictionary<int, OutputFileStateMulti>();

        // < hash of file, receiver id, receiver address, input state>
        private IDictionary<Tuple<int, long, Address>, InputFileStateMulti> _senders =
            new Dictionary<Tuple<int, long, Address>, InputFileStateMulti>();

        #region events

        /// <summary>
        /// Guards the receiving map only; a second AddState for a hash already present overwrites
        /// the entry without releasing the earlier state.
        /// </summary>
        private object _sync = new object();
        /// <summary>
        /// Guards the sending map only.
        /// </summary>
        private object _statesLock = new object();

        /// <summary>
        /// UserId is the sender's id for receiver states and the receiver's id for sender states;
        /// Address is filled only for sender states.
        /// </summary>
        public event EventHandler<TransmitionFileStateArgs> StateAdded;
        public event EventHandler<TransmitionFileStateArgs> StateRemoved;

        #endregion

        #region outState

        public void AddState(OutputFileStateMulti state)
        {
            lock (_sync)
            {
                _receivers[state.FileHash] = state;
            }
            // Raised after _sync is released, so a handler may call back into the receiving-state
            // methods without waiting on the lock.
            OnStateAdded(new TransmitionFileStateArgs()
            {
                FileHash = state.FileHash,
                Direction = TransmitionFileStateArgs.TransmitionDirection.ReceiverState,
                UserId = state.SenderUserId
            });
        }

        public void RemoveState(int fileHash)
        {
            OutputFileStateMulti outputState;
            lock (_sync)
            {
                _receivers.TryGetValue(fileHash, out outputState);
                _receivers.Remove(fileHash);                
            }
            // Removing a hash that was never added still raises the event, reporting user id 0 and
            // status Finish.
            OnStateRemoved(new TransmitionFileStateArgs()
            {
                FileHash = fileHash,
                Direction = TransmitionFileStateArgs.TransmitionDirection.ReceiverState,
                UserId = outputState != null ? outputState.SenderUserId : 0,
                FileStatus = outputState == null ? FileStatusType.Finish : outputState.StatusType
            });
        }

        public bool IsOutputStateExist(int fileHash)
        {
            bool exist;
            lock (_sync)
            {
                exist = _receivers.ContainsKey(fileHash);
            }
            return exist;
        }

        #endregion

        #region for state senders9
        public void AddState(InputFileStateMulti state)
        {
            var key = Tuple.Create(state.FileHash, state.ReceiverUserId, state.ReceiverAddress);
            InputFileStateMulti oldState;
            var removeOld = false;
            lock (_statesLock)
            {
                // Re-adding the same state (same UniqueId) returns before raising any event; a
                // different state under the same key replaces it.
                if (_senders.TryGetValue(key, out oldState))
                {
                    if (oldState.UniqueId == state.UniqueId)
                        return;

                    removeOld = true;
                }
                _senders[key] = state;
            }
            // The replaced state is released only after the lock is dropped, so its stream is
            // closed outside _statesLock.
            if (removeOld)
                oldState.ReleaseState();

            OnStateAdded(new TransmitionFileStateArgs()
            {
                FileHash = state.FileHash,
                Direction = TransmitionFileStateArgs.TransmitionDirection.SenderState,
                UserId = state.ReceiverUserId,
                Address = state.ReceiverAddress
            });
        }

        /// <summary>
        /// Delete the state from states list
        /// </summary>
        /// <param name="uniqueId">unique id in the state</param>
        /// <param name="fileHash">file hash</param>
        public void RemoveSenderState(int fileHash, long receiver, Address receiverAddress, int uniqueId)
        {
            var key = Tuple.Create(fileHash, receiver, receiverAddress);
            InputFileStateMulti state;
            lock (_statesLock)
            {
                // The UniqueId check stops a state that has already been replaced by AddState from
                // removing its successor; in that case no event is raised.
                if (!_senders.TryGetValue(key, out state) || state.UniqueId != uniqueId)
                    return;
                _senders.Remove(key);

                // Unlike RemoveState, this event is raised while _statesLock is held, so a handler that
                // calls back into sender-state methods runs under that lock.
                OnStateRemoved(new TransmitionFileStateArgs()
                {
                    FileHash = fileHash,
                    Direction = TransmitionFileStateArgs.TransmitionDirection.SenderState,
                    UserId = receiver,
                    Address = receiverAddress,
                    FileStatus = state.StatusType
                });
            }
        }

        #endregion

        /// <summary>
        /// Cancel sender state by file hash, only one state may be exist on file receiver
        /// </summary>
        /// <param name="hash">file hash</param>
        public bool CancelFileDownload(int hash, long userId, Address address = null)
        {
            OutputFileStateMulti outputState;
            lock (_sync)
            {
                // A receiving state for the hash takes priority: if one exists, only it is
                // cancelled, and sending states for that hash are left running.
                _receivers.TryGetValue(hash, out outputState);
            }
            if (outputState != null)
            {
                outputState.Cancel();
                return true;
            }

            List<InputFileStateMulti> inputStates = new List<InputFileStateMulti>();

            lock (_statesLock)
            {
                // With an address, only the exact key is looked up; without one, every sending
                // state for the hash is cancelled, whatever its receiver, and userId is not used.
                if (address != null)
                {
                    InputFileStateMulti state;
                    if (_senders.TryGetValue(Tuple.Create(hash, userId, address), out state))
                        inputStates.Add(state);
                }
                else
                    inputStates.AddRange(_senders.Where(k => k.Key.Item1 == hash).Select(kv => kv.Value));
            }

            if (!inputStates.Any())
                return false;

            // Cancel is called after _statesLock is released, on a copy of the matches.
            foreach (var state in inputStates)
                state.Cancel();
            
            return true;
        }

        /// <summary>
        /// Find required OutputState and call for it HandlePacket 
        /// </summary>
        /// <param name="hash">File hash</param>
        /// <param name="order"> Order number of packet in block</param>
        /// <param name="block"> Current number of block</param>
        /// <param name="data"> Data of packet</param>
        /// <param name="sender"></param>
        public void WriteData(int hash, ushort order, ushort block, byte[] data, ISender sender)
        {
            OutputFileStateMulti outputState;
            lock (_sync)
            {
                // Throws when no receiving state exists for the hash, for instance after
                // RemoveState has run.
                if (!_receivers.TryGetValue(hash, out outputState))
                    throw new Exception("No state found by hash : " + hash);
            }
            outputState.HandlePacket(order, block, data, sender);
        }

        public void ProcessFinishPack(int hash, ushort lastBlock)
        {
            OutputFileStateMulti outputState;
            lock (_sync)
            {
                if (!_receivers.TryGetValue(hash, out outputState))
                    throw new Exception("No state found by hash : " + hash);
            }
            outputState.HandleFinishPack(lastBlock);
        }

        /// <summary>
        /// Process ack message 
        /// </summary>
        /// <param name="hash">file hash</param>
        /// <param name="blocks">dictionary of <block id, block order></param>
        ///  <param name="address">address of receiver</param>
        public void ProcessAck(int hash, IDictionary blocks, Address address)
        {
            InputFileStateMulti inputState;
            lock (_statesLock)
            {
                // The ack is matched on hash and address only, ignoring receiver id; if several
                // entries match, the first one enumerated wins, and acks for unknown transfers are
                // dropped.
                inputState = _senders.Where(kv => kv.Key.Item1 == hash && kv.Key.Item3.Equals(address)).Select(kv => kv.Value).FirstOrDefault();
                if (inputState == null)
                    return;
            }

            // Keys and values must be boxed ushort values, otherwise the unboxing casts throw
            // InvalidCastException.
            foreach (DictionaryEntry pair in blocks)
                inputState.HandleBlockAck((ushort) pair.Key, (ushort) pair.Value);
        }
        #region Broadcast

        protected virtual void OnStateAdded(TransmitionFileStateArgs args)
        {
            // Copying the delegate first means that an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke; handlers receive null as sender.
            var handler = StateAdded;
            if (handler != null) handler(null, args);
        }

        protected virtual void OnStateRemoved(TransmitionFileStateArgs args)
        {
            var handler = StateRemoved;
            if (handler != null) handler(null, args);
        }
        #endregion
    }

    public class TransmitionFileStateArgs : EventArgs
    {
        /// <summary>
        /// Input and Incoming are aliases of ReceiverState, so there are only two distinct values.
        /// </summary>
        public enum TransmitionDirection
        {
            SenderState,
            ReceiverState,
            Input = ReceiverState,
            Incoming = ReceiverState
        }
        public TransmitionDirection Direction { get; set; }

        public long UserId { get; set; }
        public Address Address { get; set; }
        public int FileHash { get; set; }
        /// <summary>
        /// Set only by the removal events; added events leave it at its default.
        /// </summary>
        public FileStatusType FileStatus { get; set; }
    }
}
