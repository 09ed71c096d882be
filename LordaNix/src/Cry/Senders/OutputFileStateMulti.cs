/*
 * Tracks receipt of one incoming file, keyed by FileHash, and writes it to the stream in block
 * order. HandlePacket routes each packet to an OutputBlock created per block order, or only
 * re-acknowledges it if that order is already written. Finished blocks come back through
 * WriteData, and ProcessWrite then appends every consecutive completed block. Acknowledgements
 * from all blocks are merged in _acks and flushed in batches. The transfer ends through
 * ReleaseState after the final block, a write error, a failed send callback, cancellation or 60 s
 * without packets, and each of these also sets the TransmittingStatistic status.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Brunet;
using Brunet.Messaging;
using Brunet.Util;
using LordaNix.Cry.Events;
using LordaNix.Cry.Handlers;

namespace LordaNix.Cry.Senders
{
    internal class OutputFileStateMulti : IFileStateStatistic
    {
        private const int SwitchToPauseTimeoutInSecond = 60;
        private readonly ClientNode _node;
        private readonly FileStream _storeFileStream;
        public readonly long SenderUserId;
        private readonly object _sync = new object();
        private readonly object _mutexAck = new object();
        public readonly DateTime StartTime;
        private long _ackFlushTime = 0;
        private readonly long _ackTimeout;
        private readonly Dictionary<ushort, ushort> _acks;
        /// <summary>
        /// Order of the last block written. It is 0 before any write, so the first expected order
        /// is 1.
        /// </summary>
        private ushort _curentWritedFragment;
        private ISender _sender;
        /// <summary>
        /// Blocks still receiving packets. A block leaves here once it is complete and handed to
        /// WriteData.
        /// </summary>
        private readonly ConcurrentDictionary<ushort, OutputBlock> _fragmets;
        /// <summary>
        /// Completed blocks waiting for their predecessors, sorted by order.
        /// </summary>
        private readonly SortedDictionary<ushort, OutputBlock> _completedFragments;

        private readonly FileEventAck _fileAckEvent;
        private readonly TransmittingStatistic _statistic;
        private readonly FuzzyEvent _checkStateEvent;
        private DateTime _directConnectionTime;
        private DateTime _lastInPacketTime;

        private int _running;
        private long _writedByteCount ;
        private long _transmittedBytes;

        public ushort LastBlock { get; private set; }

        public int FileHash { get; private set; }

        public long FileSize { get; private set; }

        public FileStatusType StatusType { get { return _statistic.StatusType; } }

        public long TransmittedBytes
        {
            get { return Interlocked.Read(ref _transmittedBytes); }
        }

        public OutputFileStateMulti(ClientNode node,
            FileStream storeFileStream,
            int fileHash,
            long senderUserId,
            long fileLength,
            long offset = 0)
        {
            _node = node;
            _storeFileStream = storeFileStream;
            FileHash = fileHash;
            SenderUserId = senderUserId;
            FileSize = fileLength;
            StartTime = DateTime.UtcNow;
            _fragmets = new ConcurrentDictionary<ushort, OutputBlock>();
            _completedFragments = new SortedDictionary<ushort, OutputBlock>();
            _acks = new Dictionary<ushort, ushort>(SwitchToPauseTimeoutInSecond);
            _ackTimeout = TimeSpan.FromMilliseconds(500).Ticks;
            _fileAckEvent = _node.HandlerMgr.GetEvent<FileEventAck>();
            // Set before the statistic is built, because its constructor reads TransmittedBytes to
            // report progress resumed from offset.
            _transmittedBytes = offset;
            _statistic = new TransmittingStatistic(this, _node.HandlerMgr.GetEvent<FileEvent>());
            _running = 1;
            _directConnectionTime = DateTime.MinValue;
            _lastInPacketTime = DateTime.UtcNow;
            _checkStateEvent = FuzzyTimer.Instance.DoEvery(CheckState, 10000, 1000);
        }

        private void CheckState(DateTime obj)
        {
            // _directConnectionTime starts at MinValue, so the first check with a known sender
            // requests a direct connection at once, and later ones only after 120 s.
            TimeSpan d = obj - _directConnectionTime;
            if (d.TotalSeconds > 120 && _sender != null)
            {
                _directConnectionTime = obj;
                Address address = GeneralEventHandler<ArrayList>.GetAddress(_sender);
                if (address != null)
                    _node.RequestDirectConnection(address);
            }
            // After 60 s with no packet, the transfer is paused and released. Paused keeps the
            // partial file, since ReleaseState deletes only on Cancel or Error.
            TimeSpan timeSpan = obj - _lastInPacketTime;
            if (timeSpan.TotalSeconds <= 60)
                return;

            lock (_sync)
            {
                _statistic.Paused();
                ReleaseState();                
            }
        }

        public void UpdateTransmittedBytesCount(int count)
        {
            Interlocked.Add(ref _transmittedBytes, count);
        }

        /// <summary>
        /// Only a failed send ends the transfer. It gets Error status, which also deletes the file.
        /// </summary>
        public void CallBack(bool success, object result, Exception exception)
        {
            if (success)
                return;
            lock (_sync)
            {
                _statistic.Error();
                ReleaseState();
            }
        }

        public void Log(string msg)
        {
            Console.WriteLine("{0}  : {1} : {2}", DateTime.Now, GetType().Name, msg);
        }

        public void HandleFinishPack(ushort order)
        {
            lock (_sync)
            {
                Log(String.Format("HandleFinishPack: [currentWritedBlock: {0}, lastBlock: {1}]", _curentWritedFragment, order));
                LastBlock = order;
                // If the writer has not reached this order yet, ProcessWrite finishes the transfer
                // when it writes it.
                if (_curentWritedFragment != order)
                    return;
                _statistic.Finish();
                ReleaseState();
            }
        }

        public void HandlePacket(ushort order, ushort block, byte[] data, ISender sender)
        {
            bool writeToFile;
            lock (_sync)
            {
                _sender = sender;
                _lastInPacketTime = DateTime.UtcNow;
                // Orders equal to, or up to 999 behind, the last written block were already saved,
                // so their packets are only acknowledged. Example: with 40 written, order 40 or 12
                // is re-acked, while order 41 goes to a block.
                writeToFile = _curentWritedFragment == order ||
                              (_curentWritedFragment > order && _curentWritedFragment - order < 1000);
            }

            if (writeToFile)
            {
                Log(String.Format("HandlePacket: SendAck [order: {0}, block: {1}]", order, block));
                SendAck(order, block);
                return;
            }

            if (_running == 0)
                return;
            // GetOrAdd may run the factory more than once under contention, but only one
            // OutputBlock is kept per order.
            var fragment = _fragmets.GetOrAdd(order, blockNum =>
            {
                Log("HandlePacket: create fragment : " + order);
                return new OutputBlock(blockNum, this);
            });
            fragment.AddPacket(block, data);
        }

        public void SendAck(ushort order, ushort block)
        {
            lock (_mutexAck)
            {
                // Keeps only the newest packet id per block order until the next flush.
                _acks[order] = block;
                // Flushes once pending acks reach half the active blocks; otherwise it waits until
                // 500 ms have passed since the last flush. Example: 10 active blocks with 3
                // pending acks waits on the time check. With fewer than 2 active blocks the half
                // is 0, so every ack is sent at once.
                if (_acks.Count < _fragmets.Count/2)
                {
                    if ( DateTime.UtcNow.Ticks - Interlocked.Read(ref _ackFlushTime) < _ackTimeout)
                        return;
                }
                // Passes a copy because the helper clears _acks after sending.
                SendAck(new Dictionary<ushort, ushort>(_acks));
            }
        }

        private void SendAck(IDictionary<ushort, ushort> dic)
        {
            Interlocked.Exchange(ref _ackFlushTime, DateTime.UtcNow.Ticks);
            _fileAckEvent.SendAck(FileHash, dic, _sender);
            _acks.Clear();
        }

        public void WriteData(OutputBlock block)
        {
            OutputBlock ob;
            lock (_sync)
            {
                _completedFragments[block.BlockOrder] = block;
            }
            _fragmets.TryRemove(block.BlockOrder, out ob);
            ProcessWrite();
        }

        private void ProcessWrite()
        {
            if (_running == 0)
                return;
            lock (_sync)
            {
                while (true)
                {
                    // Orders wrap after 65000, so 65000 is followed by 1.
                    var nextOrder = (ushort) ((_curentWritedFragment%65000) + 1);
                    OutputBlock block;
                    // Stops at the first gap. The missing block calls ProcessWrite again when it
                    // completes.
                    if (!_completedFragments.TryGetValue(nextOrder, out block))
                        return;
                    _curentWritedFragment = block.BlockOrder;
                    long length;
                    try
                    {
                        length = block.WriteTo(_storeFileStream);
                    }
                    catch (Exception e)
                    {
                        Log("ERROR: ProcessWrite : " + e);
                        _statistic.Error();
                        ReleaseState();
                        return;
                    }
                    _completedFragments.Remove(block.BlockOrder);
                    _writedByteCount += length;
                    // LastBlock 0 means the finish signal has not arrived yet.
                    if (LastBlock != 0 && LastBlock == nextOrder)
                    {
                        _statistic.Finish();
                        break;
                    }
                }
                // Reached only after the final block is written. The early return at a gap keeps
                // the transfer open.
                ReleaseState();
            }
        }

        public void ReleaseState()
        {
            
            Console.WriteLine("-- Close receiver stream.");
            // Clearing _running first makes HandlePacket and ProcessWrite drop further work.
            Interlocked.Exchange(ref _running, 0);
            _statistic.Stop();
            _checkStateEvent.TryCancel();
            _node.FileManager.RemoveState(FileHash);
            foreach (var b in _fragmets.Values)
                b.Stop();
            try
            {
                _storeFileStream.Flush();
                _storeFileStream.Close();
                Console.WriteLine("-- Closed stream. {0}", _storeFileStream.Name);
            }
            catch
            {

            }
            _fragmets.Clear();
            _completedFragments.Clear();
            // Only Cancel and Error delete the partial file. Finish and Paused keep it.
            if (_statistic.StatusType == FileStatusType.Cancel ||
                _statistic.StatusType == FileStatusType.Error)
            {
                try
                {
                    Console.WriteLine("-- Remove file.");
                    File.Delete(_storeFileStream.Name);
                }
                catch
                {

                }
            }

        }

        public void Cancel()
        {
            lock (_sync)
            {
                _statistic.Cancel();
                ReleaseState();
            }
        }
    }
}
