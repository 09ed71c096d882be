/*
 * Sends a file to one receiver as a sliding window of numbered blocks. GenerateNewBlock reads the
 * next chunk, splits it into packets and wraps it in a BlockSender. ProcessSendding starts the
 * first blocks, and ReleaseBlock, called as each block is fully acknowledged, advances the window
 * and starts more. Acks arrive through HandleBlockAck and are routed by block order. When the
 * stream is exhausted a finish message is sent, and the transfer ends once that message is
 * confirmed and no block is in flight. A periodic check pauses a silent transfer and tunes the
 * chunk size and window width from the rate of completed blocks.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brunet;
using Brunet.Messaging;
using Brunet.Util;
using LordaNix.Cry.Events;
using LordaNix.Cry.Handlers;

#endregion

namespace LordaNix.Cry.Senders
{
    internal class InputFileStateMulti : IFileStateStatistic
    {
        private readonly object _sync = new object();
        private const int SwitchToPauseTimeoutInSecond = 60;
        private const int MaxPayloadSize = 1300;
        public const ushort MaxPacketsPerBlock = 32767;
        private const int MinBufSize = 13000;
        private const int MaxBufSize = 65000*4;
        private const int MaxBlockCount = 30;

        private readonly ClientNode _node;
        private System.IO.FileStream _fStream;
        private readonly Action<int, ushort, ushort, MemBlock> _sendAction;

        public readonly long ReceiverUserId;
        public readonly Address ReceiverAddress;

        public readonly DateTime StartTime;

        /// <summary>
        /// Blocks in flight, keyed by block order.
        /// </summary>
        private readonly ConcurrentDictionary<ushort, BlockSender> _senders;

        /// <summary>
        /// Order of the newest generated block. It starts at 0, so the first block is 1, and after
        /// 65000 the order wraps to 1.
        /// </summary>
        private ushort _lastBlockOrder;
        /// <summary>
        /// Lowest block order not yet fully acknowledged. ChackRange limits new blocks to a window
        /// that starts here.
        /// </summary>
        private ushort _firstBlockOrder = 1;
        /// <summary>
        /// Completed orders that arrived ahead of _firstBlockOrder, kept until the window reaches
        /// them.
        /// </summary>
        private List<ushort> _finishedBlockList;

        private readonly TransmittingStatistic _statistic;
        private int _running;
        private bool _suspended;

        /// <summary>
        /// DateTime ticks of the last ack. It is written by HandleBlockAck and read by
        /// CheckSuspend.
        /// </summary>
        private long _lastInPackTime;
        private readonly FuzzyEvent _checkSuspendState;
        private DateTime _directConnectionTime;

        private long _transmittedBytes;
        private long _sendingBytes;
        /// <summary>
        /// Blocks completed since the last CheckBuffParams, which reads and resets it.
        /// </summary>
        private int _sendedBlockCountPerInterval;

        /// <summary>
        /// Window width, i.e. how many blocks may be in flight at once. It changes in steps of 3
        /// between 3 and MaxBlockCount.
        /// </summary>
        private int _countOfBlock = 3;
        private int _curentBufferSize;

        public InputFileStateMulti(ClientNode node, System.IO.FileStream fStream, int fileHash, Action<int, ushort, ushort, MemBlock> sendAction, long receiverUserId, Address receiverAddress, long offset, int uniqueId)
        {
            _node = node;
            _fStream = fStream;
            FileHash = fileHash;
            UniqueId = uniqueId;
            _sendAction = sendAction;
            ReceiverUserId = receiverUserId;
            ReceiverAddress = receiverAddress;
            StartTime = DateTime.UtcNow;

            FileSize = _fStream.Length;

            _senders = new ConcurrentDictionary<ushort, BlockSender>();

            _finishedBlockList = new List<ushort>(_countOfBlock);

            _statistic = new TransmittingStatistic(this, _node.HandlerMgr.GetEvent<FileEvent>());
            _running = 1;
            // Counting starts at offset, so progress includes those bytes.
            _transmittedBytes = offset;

            _lastInPackTime = StartTime.Ticks;
            // Runs CheckSuspend with a 5000 ms period until ReleaseState cancels it.
            _checkSuspendState = FuzzyTimer.Instance.DoEvery(CheckSuspend, 5000, 1000);

            _directConnectionTime = DateTime.UtcNow;
            _node.RequestDirectConnection(ReceiverAddress);

            _curentBufferSize = MinBufSize;
        }

        private void CheckSuspend(DateTime obj)
        {
            // Seconds since the last acknowledgement arrived. A state that has never received one
            // counts from its start time.
            var ticks = new TimeSpan((obj.Ticks - Interlocked.Read(ref _lastInPackTime))).TotalSeconds;
            _suspended = ticks > 5;

            // Re-requests a direct connection to the receiver every 120 seconds.
            if ((obj - _directConnectionTime).TotalSeconds > 120)
            {
                _directConnectionTime = obj;
                _node.RequestDirectConnection(ReceiverAddress);
            }

            // With no ack for over 60 seconds, the state ends as paused and buffer tuning is
            // skipped.
            if (ticks > SwitchToPauseTimeoutInSecond)
            {
                lock (_sync)
                {
                    _statistic.Paused();
                    ReleaseState();
                }

                return;
            }

            CheckBuffParams();
        }

        /// <summary>
        /// Adapts block size and window width to the blocks completed in the last interval, and
        /// acts only on a difference of at least 3 from _countOfBlock. With a window of 3, 5
        /// completions change nothing and 6 cause growth. Growth first raises the buffer by 65000
        /// per interval (13000, 78000, 143000, 208000, 273000) and then widens the window by 3, up
        /// to 30. Shrinking narrows the window by 3 down to 3, then sets the buffer straight back
        /// to MinBufSize.
        /// </summary>
        private void CheckBuffParams()
        {
            var cur = Interlocked.Exchange(ref _sendedBlockCountPerInterval, 0);

            Log("Transmitted blocks: " + cur);

            if (cur > _countOfBlock)
            {
                if (cur - _countOfBlock < 3)
                    return;

                if (_curentBufferSize < MaxBufSize)
                {
                    Interlocked.Add(ref _curentBufferSize, 65000);
                    Log("Buffer size: " + _curentBufferSize);
                    return;
                }

                if (_countOfBlock < MaxBlockCount)
                {
                    _countOfBlock += 3;
                    Log("Buffer blocks: " + _countOfBlock);
                    return;
                }
            }
            else
            {
                if (_countOfBlock - cur < 3)
                    return;

                if (_countOfBlock > 3)
                {
                    _countOfBlock -= 3;
                    Log("Buffer blocks: " + _countOfBlock);
                    return;
                }

                if (_curentBufferSize > MinBufSize)
                {
                    Interlocked.Exchange(ref _curentBufferSize, MinBufSize); 
                    Log("Buffer size: " + _curentBufferSize);
                }
            }
        }

        /// <summary>
        /// Starts blocks until the window holds _countOfBlock of them or the file runs out. The
        /// do-while tries at least one block, so with the initial width of 3, blocks 1, 2 and 3 are
        /// started.
        /// </summary>
        public void ProcessSendding()
        {
            BlockSender sender;

            lock (_sync)
            {
                do
                {
                    sender = GenerateNewBlock();
                    if (sender == null)
                        break;

                    // A second sender with the same order is treated as fatal and thrown.
                    if (!_senders.TryAdd(sender.BlockOrder, sender))
                    {
                        Console.WriteLine("ERRRRRRRRRRRRRERERE Failed to add block to _senders....");
                        throw new Exception("ERRRRRRRRRRRRRERERE Failed to add block to _senders....");
                    }

                    sender.SendBlocks();
                } while (_senders.Count < _countOfBlock);
            }
        }


        public LordaNix.Cry.Events.FileStatusType StatusType
        {
            get { return _statistic.StatusType; }
        }

        public void Cancel()
        {
            lock (_sync)
            {
                _statistic.Cancel();
                ReleaseState();
            }
        }

        public void Log(string msg)
        {
            Console.WriteLine("{0}  : {1} : {2}", DateTime.Now, GetType().Name, msg);
        }

        /// <summary>
        /// Tells whether the next order lies inside the window of 2 * _countOfBlock orders counted
        /// from _firstBlockOrder, wrapping after 65000. With _countOfBlock 3 (range 5), first 10
        /// allows orders 10 to 15. First 64998 allows 64998 to 65000 through the first test, and 1
        /// to 3 through the second, since (64998 + 5) % 65000 + 1 = 4.
        /// </summary>
        private bool ChackRange()
        {
            var nextOrder = (ushort)((_lastBlockOrder % 65000) + 1);

            var range = _countOfBlock * 2 - 1;

            if (_firstBlockOrder < nextOrder && _firstBlockOrder + range + 1 > nextOrder)
                return true;
            if (_firstBlockOrder > nextOrder && (_firstBlockOrder + range) % 65000 + 1 > nextOrder)
                return true;
            return _firstBlockOrder == nextOrder;
        }

        /// <summary>
        /// A completed block other than the first is parked in _finishedBlockList. Completing the
        /// first slides the window past every consecutively parked order. Example: first 5 with 6
        /// and 7 parked; completing 5 removes 6 and 7 and moves first to 8, or to 7 once the finish
        /// block was sent.
        /// </summary>
        private void SetUpFirstBlockOrder(ushort receivedBlock)
        {
            if (receivedBlock != _firstBlockOrder)
            {
                _finishedBlockList.Add(receivedBlock);
                return;
            }

            var lastFirst = _firstBlockOrder;
            var nextFirst = (ushort)((_firstBlockOrder % 65000) + 1);

            while (_finishedBlockList.Remove(nextFirst))
            {
                lastFirst = nextFirst;
                nextFirst = (ushort)((nextFirst % 65000) + 1);
                Log("Next first: " + nextFirst + " Cur last: " + _lastBlockOrder);
            }

            // Once the finish block has been sent, the first order is no longer advanced; the
            // finish callback detects that everything is done once no block is still in flight.
            _firstBlockOrder = _finishBlockSended? lastFirst : nextFirst;
        }

        /// <summary>
        /// BlockSender calls this with the length of each acknowledged packet.
        /// </summary>
        public void UpdateTransmittedBytes(long count)
        {
            Interlocked.Add(ref _transmittedBytes, count);
        }

        /// <summary>
        /// BlockSender calls this once all of a block's packets are acknowledged. It removes the
        /// block, advances the window, then either ends the transfer or refills the window.
        /// </summary>
        public void ReleaseBlock(BlockSender sender)
        {
            if (_running == 0)
                return;

            // Feeds the completion rate that CheckBuffParams reads.
            Interlocked.Increment(ref _sendedBlockCountPerInterval);

            Log("-- Release state: " + sender.BlockOrder + " sending:" + Interlocked.Read(ref _sendingBytes));

            BlockSender blockSender;

            lock (_sync)
            {
                _senders.TryRemove(sender.BlockOrder, out blockSender);

                SetUpFirstBlockOrder(sender.BlockOrder);

               
                // The transfer ends here if the finish message was confirmed before the last block
                // completed. Otherwise the finish callback ends it.
                if (_finishBlockSendedSuccess && !_senders.Any())
                {
                    _statistic.Finish();
                    ReleaseState();
                    return;
                }

                if (_finishBlockSended)
                    return;

                try
                {
                    // Refills only while the window has room and the next order fits it, so an
                    // unacknowledged first block caps the sender at 2 * _countOfBlock orders
                    // ahead.
                    while (_senders.Count < _countOfBlock && ChackRange())
                    {
                        var newSender = GenerateNewBlock();
                        if (newSender == null)
                            break;

                        Log(string.Format("Generate new block: [fileSize: {0}, _sendBytes: {1}, block: {2}] ", FileSize,
                            Interlocked.Read(ref _sendingBytes), _lastBlockOrder));

                        _senders.TryAdd(newSender.BlockOrder, newSender);
                        newSender.SendBlocks();
                    }

                  
                }
                catch (Exception ex)
                {
                    // Any failure while reading or starting a block ends the transfer as an error.
                    Log("ERROR: ReleaseBlock - GenerateNewBlock: " + ex);
                    _statistic.Error();
                    ReleaseState();
                }
            }
        }

        public int FileHash { get; private set; }
        public int UniqueId { get; private set; }
        public long FileSize { get; private set; }

        public long TransmittedBytes
        {
            get { return Interlocked.Read(ref _transmittedBytes); }
        }

        /// <summary>
        /// Clears _running so that later ReleaseBlock calls and finish callbacks return early. It
        /// then cancels the timers and every block sender, unregisters from the FileManager and
        /// closes the file, ignoring any error on close.
        /// </summary>
        public void ReleaseState()
        {
            Interlocked.Exchange(ref _running, 0);

            Console.WriteLine("++ Close sender stream.");

            _statistic.Stop();

            if (_feResendFinish != null)
                _feResendFinish.TryCancel();

            _checkSuspendState.TryCancel();

            foreach (var value in _senders.Values)
                value.Cancel();

            _senders.Clear();

            _node.FileManager.RemoveSenderState(FileHash, ReceiverUserId, ReceiverAddress, UniqueId);

            try
            {
                _fStream.Close();

                Console.WriteLine("++ Closed stream.");
            }
            catch
            {
            }
        }

        public void HandleBlockAck(ushort blockOrder, ushort blockNumber)
        {
            // Any ack counts as activity for CheckSuspend, even one for an order no longer in
            // flight, which is then dropped.
            Interlocked.Exchange(ref _lastInPackTime, DateTime.UtcNow.Ticks);

            BlockSender blockSender;

            if (!_senders.TryGetValue(blockOrder, out blockSender))
            {
                return;
            }

            blockSender.HandleBlockAck(blockNumber);
        }

        /// <summary>
        /// Reads up to _curentBufferSize bytes (possibly fewer) and wraps them in the next
        /// BlockSender, unsent. An empty read means end of file: the first one sends the finish
        /// message. Every empty read returns null, which stops the callers' loops.
        /// </summary>
        private BlockSender GenerateNewBlock()
        {
            var data = new byte[_curentBufferSize];

            var readCount = _fStream.Read(data, 0, data.Length);

            if (readCount == 0)
            {
                if (_finishBlockSended)
                    return null;

                Log("GenerateNewBlock: Send finish block : " + _lastBlockOrder);
                SendFinishBlock();
                return null;
            }

            // Counts bytes read into blocks. _transmittedBytes, by contrast, grows only as packets
            // are acknowledged.
            Interlocked.Add(ref _sendingBytes, readCount);

            var sendblock = FragmentingData(data, readCount);
            // Puts FileHash in front of the order, packet number and data that BlockSender passes.
            Action<ushort, ushort, MemBlock> sendAction =
                (ushort order, ushort number, MemBlock block) => _sendAction(FileHash, order, number, block);
            _lastBlockOrder = (ushort) ((_lastBlockOrder%65000) + 1);
            var sender = new BlockSender(this, _lastBlockOrder, sendblock, sendAction);
            return sender;
        }

        private DateTime _finishResendTime = DateTime.MinValue;
        /// <summary>
        /// Once set, GenerateNewBlock and ReleaseBlock generate no more blocks.
        /// </summary>
        private bool _finishBlockSended;
        private bool _finishBlockSendedSuccess;
        private FuzzyEvent _feResendFinish;

        /// <summary>
        /// Sends the finish message with the last block order. On success it ends the transfer at
        /// once if no block is in flight; otherwise ReleaseBlock ends it later. On failure it
        /// retries after a 10000 ms delay if the failure came within 10 seconds of this attempt,
        /// and at once otherwise, e.g. after a reply that took 15 seconds to fail.
        /// </summary>
        private void SendFinishBlock()
        {
            _finishResendTime = DateTime.UtcNow;
            _finishBlockSended = true;
            _node.HandlerMgr.GetEvent<FinishFileEvent>().SendFileFinish(ReceiverAddress.ToString(), FileHash, _lastBlockOrder,
                (success, result, exception) =>
                {
                    // Replies that arrive after ReleaseState are ignored.
                    if (_running == 0)
                        return;

                    if (success)
                    {
                        lock (_sync)
                        {
                            _finishBlockSendedSuccess = true;
                            Log(string.Format("Finish : sended: {0} == size: {1}", TransmittedBytes, FileSize));

                            if (!_senders.Any())
                            {
                                Log(string.Format(">>>>>>>>>>>>>>>>>  Finish from callback [_lastBlockOrder: {0}, _firstBlockOrder: {1}]  <<<<<<<<<<<<<<<<<<", _lastBlockOrder, _firstBlockOrder));
                                _statistic.Finish();

                                ReleaseState();
                            }
                        }
                    }
                    else
                    {
                        Log("Failed to ack finish pack!! : " + exception);

                        if ((DateTime.UtcNow - _finishResendTime).TotalSeconds < 10)
                            _feResendFinish = FuzzyTimer.Instance.DoAfter(d => { SendFinishBlock(); }, 10000, 5000);
                        else
                            SendFinishBlock();
                    }
                });
        }

        /// <summary>
        /// Splits a block into packets numbered from 0. The last packet has bit 15 set, which marks
        /// the end of the block. Packets are therefore limited to 32767 per block (MaxPacketsPerBlock).
        /// </summary>
        private IDictionary<ushort, MemBlock> FragmentingData(byte[] data, int count)
        {
            var leftOver = MemBlock.Reference(data, 0, count);

            ushort blockNumber = 0;

            // The size makes all packets of the block nearly equal; see ComputeBlockSize.
            var blockSize = ComputeBlockSize(leftOver.Length);

            var sendBlocks = new Dictionary<ushort, MemBlock>();

            while (leftOver.Length > 0)
            {
                var len = Math.Min(blockSize, leftOver.Length);

                var mb = leftOver.Slice(0, len);
                leftOver = leftOver.Slice(len);

                // Example: 3 packets get keys 0, 1 and 32770, and a single packet gets 32768.
                if (leftOver.Length == 0)
                    blockNumber = (ushort) (blockNumber ^ (1 << 15));

                sendBlocks[blockNumber] = mb;

                blockNumber++;
            }

            return sendBlocks;
        }

        /// <summary>
        /// Spreads data over the fewest packets of at most MaxPayloadSize bytes, all of near-equal
        /// size. A multiple of 1300 uses exactly 1300. For 5000 bytes, num = 4 and the size is
        /// 1251, giving packets of 1251, 1251, 1251 and 1247.
        /// </summary>
        protected int ComputeBlockSize(int datalength)
        {
            var ret = MaxPayloadSize;
            if (datalength%ret == 0)
                return ret;
            var num = datalength/ret + 1;
            return datalength/num + 1;
        }
    }
}
