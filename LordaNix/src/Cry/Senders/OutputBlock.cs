/*
 * Reassembles one numbered block of an incoming file from its packets and hands the finished block
 * back to the owning OutputFileStateMulti. Each AddPacket acknowledges its packet at once and
 * stores the payload by packet id. Once the flagged last packet has fixed the count and every id
 * is present, it stops the block's timer and calls WriteData on the owner. Between packets, a 500
 * ms timer re-sends the last acknowledgement after a growing wait. WriteTo later emits the
 * payloads in id order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Brunet.Messaging;
using Brunet.Util;

namespace LordaNix.Cry.Senders
{
    internal class OutputBlock
    {
        private const long MaxTimeoutMs =  5000;
        private const long MinTimeoutMs = 200;
        public DateTime StartTime { get; private set; }
        public readonly ushort BlockOrder;
        private readonly OutputFileStateMulti _outputFileState;
        /// <summary>
        /// Stays 0 until the flagged packet arrives. After a store, Count is at least 1, so Count
        /// == _total cannot hold before then.
        /// </summary>
        private int _total;
        /// <summary>
        /// Keyed by packet id with the last-packet flag removed, so WriteTo can order payloads by
        /// key.
        /// </summary>
        public Dictionary<ushort, byte[]> _pakets = new Dictionary<ushort, byte[]>() ;
        private readonly object _sync = new object();
        private bool _finished;
        private ushort _lastBlockId;
        private long _lastBlockInTime;
        private readonly FuzzyEvent _resendEvent;
        private long _timeoutMs;

        public OutputBlock(ushort blockOrder, OutputFileStateMulti outputFileState)
        {
            BlockOrder = blockOrder;
            _outputFileState = outputFileState;
            StartTime = DateTime.UtcNow;
            _lastBlockInTime = StartTime.Ticks;
            _resendEvent = FuzzyTimer.Instance.DoEvery(ResendAck, 500, 500);
        }

        public void AddPacket(ushort blockid, byte[] data)
        {
            Interlocked.Exchange(ref _lastBlockInTime, DateTime.UtcNow.Ticks);
            Interlocked.Exchange(ref _timeoutMs, MinTimeoutMs);
            _outputFileState.SendAck(BlockOrder, blockid);
            bool completed;
            lock (_sync)
            {
                _lastBlockId = blockid;
                if (blockid > FragmentingSender.MAX_BLOCK_CNT)
                {
                    // An id above the maximum carries the last-packet flag. XOR strips the flag,
                    // and the plain id plus one is the packet count. Example: a flagged id whose
                    // plain part is 7 gives _total 8, and the payload is stored under key 7.
                    _total = (blockid ^ FragmentingSender.LAST_BLOCK_FLAG) + 1;
                    blockid = (ushort)(_total - 1);
                }
                // Duplicates are still acknowledged above, but they are neither stored nor counted
                // in transmitted bytes.
                if (_pakets.ContainsKey(blockid))
                return;
                _pakets[blockid] = data;
                completed = (_pakets.Count == _total);
            }
            _outputFileState.UpdateTransmittedBytesCount(data.Length);
            if (!completed)
                return;
            Stop();
            Complete();
        }

        public void ResendAck(DateTime now)
        {
            if (_finished)
                return;
            long lastPacketTime = Interlocked.Read(ref _lastBlockInTime);
            long timeout = Interlocked.Read(ref _timeoutMs);
            // Backoff: each silent tick past the wait doubles it, 200, 400, 800, 1600, 3200, then
            // held at 5000 ms. Any new packet resets it to 200.
            if (TimeSpan.FromTicks(now.Ticks - lastPacketTime).TotalMilliseconds < timeout)
                return;
            Interlocked.Exchange(ref _timeoutMs, Math.Min(timeout * 2, MaxTimeoutMs));
            // Re-sends the raw id of the newest packet, with the flag included if that packet
            // carried it.
            _outputFileState.SendAck(BlockOrder, _lastBlockId);
        }

        public void Stop()
        {
            _resendEvent.TryCancel();
        }

        public void Complete()
        {
            _outputFileState.Log(String.Format("Block: Complete {0}", BlockOrder));
            _finished = true;
            _outputFileState.WriteData(this);
        }

        public long WriteTo(FileStream storeFileStream)
        {
            // Flattens the payloads into one array in ascending key order.
            byte[] result = (from v in _pakets
                orderby v.Key
                from kv in v.Value
                select kv).ToArray();
            _outputFileState.Log(String.Format("Block: WriteTo [block: {0}, length: {1}]", BlockOrder, result.Length));
            storeFileStream.Write(result, 0, result.Length);
            return result.Length;
        }
    }
}
