/*
 * Sends one block's packets one at a time and waits for each to be acknowledged before sending the
 * next. The constructor copies the packets into a list sorted by packet number and starts a resend
 * timer. SendBlocks sends the lowest-numbered remaining packet, and HandleBlockAck removes it and
 * sends the following one. Resend repeats the current packet with a growing timeout, and each ack
 * shrinks the timeout again. When the last packet is acknowledged, Complete stops the timer and
 * hands the sender back to its InputFileStateMulti through ReleaseBlock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brunet.Util;

namespace LordaNix.Cry.Senders
{
    internal class BlockSender
    {
        private readonly object _sync = new object();
        private const long MaxTimeoutMs = 20 * 1000;
        private const long MinTimeoutMs = 1000;
        public readonly ushort BlockOrder;
        private readonly Action<ushort, ushort, MemBlock> _sendAction;
        private readonly InputFileStateMulti _mainState;

        /// <summary>
        /// Keyed by packet number. The last packet has bit 15 set, so it sorts after all the
        /// others.
        /// </summary>
        private readonly SortedList<ushort, MemBlock> _blocks;
        private KeyValuePair<ushort, MemBlock> _sendingBlock;

        private readonly FuzzyEvent _feResend;
        private DateTime _lastSendTime;
        private bool _suspended;

        /// <summary>
        /// Starts at 0, so the first Resend check after SendBlocks repeats the packet without
        /// waiting.
        /// </summary>
        private long _timeoutMs;

        public int LastBlockLength { get; private set; }
        public DateTime StartTime { get; private set; }

        public BlockSender(InputFileStateMulti mainState, ushort blockOrder, IDictionary<ushort, MemBlock> blocks,
            Action<ushort, ushort, MemBlock> sendAction)
        {
            _mainState = mainState;
            BlockOrder = blockOrder;
            _sendAction = sendAction;
            _blocks = new SortedList<ushort, MemBlock>(blocks);
            _feResend = FuzzyTimer.Instance.DoEvery(Resend, 2000, 1000);

            StartTime = DateTime.UtcNow;
        }

        private void Resend(DateTime dateTime)
        {
            lock (_sync)
            {
                // Once suspended, only a packet numbered 0 keeps being resent. Other packets wait
                // until HandleBlockAck clears the flag.
                if (_suspended && _sendingBlock.Key != 0)
                    return;

                var ticks = (dateTime - _lastSendTime).TotalMilliseconds;
                var currentTimeout = Interlocked.Read(ref _timeoutMs);
                if (ticks < currentTimeout)
                    return;

                if (currentTimeout == MaxTimeoutMs)
                    _suspended = true;

                // Timeouts run 0, 1000, 2000, 4000, 8000, 16000 and then stay at 20000 ms. A
                // resend made at 20000 also sets the suspended flag.
                Interlocked.Exchange(ref _timeoutMs, Math.Min(Math.Max(currentTimeout * 2, MinTimeoutMs), MaxTimeoutMs));

                _lastSendTime = dateTime;
                _sendAction(BlockOrder, _sendingBlock.Key, _sendingBlock.Value);
            }

            _mainState.Log("Resend for order = " + BlockOrder + " ---- " + LastBlockLength + " bytes.");
        }

        public int SendBlocks()
        {
            lock (_sync)
            {
                _lastSendTime = DateTime.UtcNow;
                _sendingBlock = _blocks.First();
                _sendAction(BlockOrder, _sendingBlock.Key, _sendingBlock.Value);

                LastBlockLength = _sendingBlock.Value.Length;

                return LastBlockLength;
            }
        }

        public void HandleBlockAck(ushort blockNumber)
        {
            lock (_sync)
            {
                _suspended = false;

                var currentTimeout = Interlocked.Read(ref _timeoutMs);
                // Any ack, even for another packet, cuts the timeout to a third but not below
                // 1000, e.g. 16000 becomes 5333.
                Interlocked.Exchange(ref _timeoutMs, Math.Max(currentTimeout / 3, MinTimeoutMs));

                if (blockNumber != _sendingBlock.Key)
                    return;

                if (!_blocks.Remove(blockNumber))
                    return;

                _mainState.UpdateTransmittedBytes(LastBlockLength);

                if (!_blocks.Any())
                {
                    Complete();
                    return;
                }
            }

            // Runs outside the lock and sends the next remaining packet.
            SendBlocks();
        }

        public void Complete()
        {
            _feResend.TryCancel();
            _mainState.ReleaseBlock(this);
        }

        

        public void Cancel()
        {
            _feResend.TryCancel();
        }
    }
}
