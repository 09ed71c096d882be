/*
 * Sends one file to one receiver as a stop-and-wait loop: SendNext reads the next chunk and hands
 * it to the supplied send delegate, and HandleResponse counts the bytes once the ack for the
 * current block order arrives, then reads the next chunk, until the whole file is acknowledged.
 * Two timers run from construction until ReleaseState. A progress tick about every 500 ms computes
 * speed, raises progress events, asks for a direct connection each minute and gives up after long
 * silence. A check about every 2 s repeats an unacknowledged block, or rewinds the stream to
 * rebuild it. Chunk size adapts between MinBuff and MaxBuff according to how quickly acks come
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brunet;
using Brunet.Symphony;
using Brunet.Util;
using LordaNix.Cry.Events;

namespace LordaNix.Cry.Senders
{
    /// <summary>
    /// State of sender
    /// </summary>
    internal class InputFileState
    {
        #region consts

        /// <summary>
        /// MaxBuff is the read buffer size and largest chunk, and MinBuff is the starting and
        /// smallest chunk. StatisticCount samples at NotifyPeriod ms give a speed window of 20 ×
        /// 500 ms = 10 s.
        /// </summary>
        public const int MaxBuff = 24576;
        private const int MinBuff = 1300;
        private const int NotifyPeriod = 500;
        private const int StatisticCount = 20;

        #endregion

        private readonly ClientNode _node;
        /// <summary>
        /// Arguments are file hash, block number, block order, finish flag and chunk data, as
        /// passed in SendNext.
        /// </summary>
        private readonly System.Action<int, ushort, ushort, bool, MemBlock> _sendAction;
        private readonly long _size;
        private FileStatusType _status = FileStatusType.InProgress;
        private DateTime _lastBuffCheck;
        private DateTime _requestDirConnection;
        private DateTime _lastSendTime;
        private int _bufferSize = MinBuff;
        /// <summary>
        /// Starts different from InProgress, so the first progress tick counts as a change and
        /// raises an event.
        /// </summary>
        private FileStatusType _oldStatus = FileStatusType.Stopped;
        private readonly FileEvent _statusEvent;

        /// <summary>
        /// Stream of sender
        /// </summary>
        public FileStream FStream { get; private set; }

        /// <summary>
        /// Unique hash of current file
        /// </summary>
        public int FileHash { get; private set; }

        /// <summary>
        /// Id of receiver
        /// </summary>
        public long Receiver { get; private set; }

        /// <summary>
        /// How many bytes send to receiver
        /// </summary>
        public long SendBytes { get; private set; }

        #region transmitionControlMembers

        private readonly LinkedList<long> _statsList = new LinkedList<long>();
        private byte[] oldData;
        private int _oldDataLength;
        private int _attemps;
        private FuzzyEvent _progressTimer;
        private FuzzyEvent _feResend;
        private long _speed;
        private long _oldSpeed;
        private readonly object _commandLock = new object();
        private long _baseStatisticPoint;
        private readonly Address _address;
        #endregion

        #region newVersionProtocol

        /// <summary>
        /// Block number and order both count from 1 to 65000 and wrap; _oldBlockNumber holds the
        /// number of the last acknowledged block and is restored when a block is rebuilt.
        /// </summary>
        private ushort _curentBlockNumber;
        private ushort _oldBlockNumber;
        private ushort _curentBlockOrder;
        /// <summary>
        /// The single block in flight; while it is non-null, SendNext does nothing. _oldCommand
        /// keeps a block that was dropped for rebuilding.
        /// </summary>
        private CommandState _curentCommand;
        private CommandState _oldCommand;
        /// <summary>
        /// Set when no block has been acknowledged for over 10 s; it pauses resend checks, is
        /// cleared by any response, and lets OnProgressTick give up after 15 minutes.
        /// </summary>
        private bool _suspended;

        #endregion


        /// <summary>
        /// Constructor for writing state
        /// </summary>
        /// <param name="fStream"> stream for file on sender user</param>
        /// <param name="fileHash">file unique hash</param>
        /// <param name="sendAction">sender</param>
        /// <param name="receiver">ID of the receiver</param>
        /// <param name="address">adress of receiver. It may be null</param>
        public InputFileState(ClientNode node, FileStream fStream, int fileHash, Action<int, ushort, ushort, bool, MemBlock> sendAction, long receiver, Address address)
        {
            _node = node;
            _sendAction = sendAction;
            _address = address;
            FStream = fStream;
            FileHash = fileHash;
            Receiver = receiver;
			_size = fStream.Length;
            _statusEvent = _node.HandlerMgr.GetEvent<FileEvent>();
            _status = FileStatusType.InProgress;
            _lastBuffCheck = DateTime.UtcNow;
            _lastSendTime = DateTime.UtcNow;
            // One read buffer is reused for every block; each block is copied out of it, so a
            // resend sends the bytes read for that block.
            oldData = new byte[MaxBuff];
            _oldDataLength = 0;

            _curentBlockNumber = 0;
            _curentBlockOrder = 0;
            _oldBlockNumber = 0;

            // Both timers must be cancelled through ReleaseState, or they keep firing after the
            // transfer ends.
            _progressTimer = FuzzyTimer.Instance.DoEvery(OnProgressTick, NotifyPeriod, NotifyPeriod / 2);
            _feResend = FuzzyTimer.Instance.DoEvery(CheckResend, 2000, 1000);
        }

        private void CheckResend(DateTime obj)
        {
            // Age of the in-flight block decides the action: under 1 s nothing happens, 1 to 5 s
            // resends it unchanged, and over 5 s rebuilds it. For example, a block sent at t is
            // resent at t+3 s and rebuilt at t+6 s.
            if (_suspended)
                return;

            CommandState commandCopy;
            lock (_commandLock)
            {
                commandCopy = _curentCommand;
            }
            if (commandCopy == null) return;
            var diff = obj - commandCopy.SentDateTime;
            var lastSend = diff.TotalSeconds;
            if (lastSend > 5)
            {
                var sendDiff = obj - _lastSendTime;
                if (sendDiff.TotalSeconds > 10)
                {
                    _suspended = true;
                }

                bool resend = false;

                lock (_commandLock)
                {
                    // Rebuilding drops the block, restores the last acknowledged block number and
                    // rewinds the stream by its size. SendNext then re-reads the same bytes,
                    // possibly in a smaller chunk, under a new block order; blocks of exactly
                    // MinBuff bytes are only resent.
                    if (_curentCommand != null && commandCopy.BlockOrder == _curentCommand.BlockOrder && commandCopy.DataSize != MinBuff)
                    {
                        Console.WriteLine("Recreate block:{0}, order:{1}", _curentCommand.BlockNumber, _curentCommand.BlockOrder);
                        _oldCommand = _curentCommand;
                        _curentCommand = null;
                        _curentBlockNumber = _oldBlockNumber;
                        FStream.Position -= _oldCommand.DataSize;
                        resend = true;
                    }
                }
                if (resend)
                    SendNext();
                return;
            }
            if (lastSend < 1)
                return;

            Console.WriteLine("Resend [block:{0}, order:{1}, data: {2}] ", commandCopy.BlockNumber,
                    commandCopy.BlockOrder, commandCopy.DataSize);
            commandCopy.SendAction();
        }

        private void PushState(long downloadCount)
        {
            _statsList.AddLast(downloadCount);
            if (_statsList.Count > StatisticCount)
            {
                // The sample that drops out becomes the base, so speed is counted from it.
                // Example: a newest sample of 1 000 000 with a base of 500 000 gives 500 000 /
                // (500*20/1000) = 50 000 bytes per second.
                _baseStatisticPoint = _statsList.First.Value;
                // The drop-out sample becomes the base that ComputeSpeed subtracts.
                _statsList.RemoveFirst();
            }
        }

        private long ComputeSpeed()
        {
            // Bytes acknowledged across the window divided by the window length in seconds, count
            // × 0.5.
            return (long)((_statsList.Last.Value - _baseStatisticPoint) / ((double)NotifyPeriod * _statsList.Count / 1000));
        }

        private bool ExistChanges()
        {
            return _oldSpeed != _speed || _oldStatus != _status;
        }

        private void OnProgressTick(DateTime dateTime)
        {
            PushState(SendBytes);
            _speed = ComputeSpeed();
            // _requestDirConnection starts at its default value, so the first tick requests a
            // direct connection at once, and later ticks repeat it every 60 s.
            var connReq = dateTime - _requestDirConnection;
            if (connReq.TotalSeconds > 60)
            {
                if (_suspended)
                {
                    var lastSendFromNow = dateTime - _lastSendTime;
                    // After 15 minutes without an acknowledged block while suspended, the transfer
                    // is released and reported as Error.
                    if (lastSendFromNow.TotalMinutes > 15)
                    {
                        ReleaseState();
                        _statusEvent.OnHandleCompleteEvent(new FileEventArgs(FileHash, (int)GetStats(), SendBytes, FileStatusType.Error, 0));
                        return;
                    }
                }
                _node.RequestDirectConnection(_address);
                _requestDirConnection = dateTime;
            }

            // Progress events stop once the status leaves InProgress, for example after Cancel.
            if (_status != FileStatusType.InProgress && _status != default(FileStatusType))
                return;

            if (!ExistChanges()) return;

            _oldSpeed = _speed;
            _oldStatus = _status;
            _statusEvent.OnHandleCompleteEvent(new FileEventArgs(FileHash, (int)GetStats(), SendBytes, FileStatusType.InProgress, _speed));
        }

        public void SendNext()
        {
            CommandState cur;
            lock (_commandLock)
            {
                // Only one block is ever outstanding, which is why SendBytes + chunk length can
                // mark the last block. For example, with a size of 3000 and 2600 bytes
                // acknowledged, a 400-byte read gives finish = true.
                if(_curentCommand != null)
                    return;

                var cur_time = DateTime.UtcNow;
                CheckBuffSize(cur_time);
                _oldDataLength = FStream.Read(oldData, 0, _bufferSize);
                var blockData = new byte[_oldDataLength];
                Array.Copy(oldData, blockData, _oldDataLength);
                var block = MemBlock.Reference(blockData, 0, _oldDataLength);
                var finish = SendBytes + _oldDataLength == _size;

                // (n % 65000) + 1 never yields 0: 65000 wraps to 1.
                _curentBlockOrder = (ushort)((_curentBlockOrder % 65000) + 1);
                _curentBlockNumber = (ushort)((_curentBlockNumber % 65000) + 1);

                Console.WriteLine("Send next [block:{0}, order:{1}, finish: {2}, data: {3}] ", 
                    _curentBlockNumber, _curentBlockOrder, finish, _oldDataLength);

                // The lambda keeps the block number and order from when it was created, so a
                // resend always sends the values of its own block.
                var blockNumber = _curentBlockNumber;
                var blockOrder = _curentBlockOrder;
                Action act = () =>
                {
                    _sendAction(FileHash, blockNumber, blockOrder, finish, block);
                };

                _curentCommand = new CommandState
                {
                    BlockNumber = _curentBlockNumber,
                    BlockOrder = _curentBlockOrder,
                    DataSize = _oldDataLength,
                    SentDateTime = DateTime.UtcNow,
                    SendAction = act
                };
                cur = _curentCommand;
            }
            // The send runs outside _commandLock.
            cur.SendAction();
        }


        public void HandleResponse(ushort curBlockOrder)
        {
            var restoreState = false;
            var nextStep = false;

            lock (_commandLock)
            {
                // Any response clears suspension, even one whose order no longer matches.
                _suspended = false;
                if (_curentCommand != null && _curentCommand.BlockOrder == curBlockOrder)
                {
                    SendBytes += _curentCommand.DataSize;
                    _oldBlockNumber = _curentCommand.BlockNumber;
                    _oldCommand = null;
                    _curentCommand = null;
                    nextStep = true;
                }
                else if (_oldCommand != null && _oldCommand.BlockOrder == curBlockOrder)
                {
                    Console.WriteLine("Need to restore old state!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }

            if(!nextStep)
                return;

            if (SendBytes >= _size)
            {
                ReleaseState();
                _statusEvent.OnHandleCompleteEvent(new FileEventArgs(FileHash, (int)GetStats(), SendBytes, FileStatusType.Finish, _speed));
            }
            else
            {
                // The time of the last acknowledged block drives buffer sizing and suspension.
                _lastSendTime = DateTime.UtcNow;
                SendNext();
            }
        }

        private void SendData(MemBlock block)
        {
            
        }

        private bool IsFinish()
        {
            return SendBytes == _size;
        }

        private void CheckBuffSize(DateTime dt)
        {
            // Adjusts at most once a second, based on the time since the last acknowledged block.
            // If it is 500 ms or more, the chunk shrinks by a third down to MinBuff, for example
            // 24576 → 16384. If it is under 100 ms, the chunk grows by 512 up to MaxBuff, for
            // example 1300 → 1812.
            var sDiff = dt - _lastBuffCheck;
            if (sDiff.TotalSeconds <= 1)
                return;

            var idleInterval = (dt - _lastSendTime).TotalMilliseconds;
            if (idleInterval >= 500)
            {
                _bufferSize = Math.Max(_bufferSize - (_bufferSize / 3), MinBuff);
            }
            else if (idleInterval < 100 && _bufferSize != MaxBuff)
            {
                _bufferSize = Math.Min(_bufferSize + 512, MaxBuff);
            }

            _lastBuffCheck = dt;
        }

        public void ReleaseState()
        {
            Console.WriteLine("++ Close sender stream.");
            _progressTimer.TryCancel();
            _feResend.TryCancel();
            // Any exception from closing the stream is ignored, so ReleaseState does not throw
            // from there.
            try
            {
                FStream.Close();
                Console.WriteLine("++ Closed stream.");
            }
            catch
            {
            }
        }

        public void Cancel()
        {
            _status = FileStatusType.Cancel;
            // The Cancel event reports 0 percent and 0 bytes, whatever was sent.
            _statusEvent.OnHandleCompleteEvent(new FileEventArgs(FileHash, 0, 0, FileStatusType.Cancel, _speed));
            ReleaseState();
        }

        private long GetStats()
        {
            // An empty file reports 100; otherwise integer percent, e.g. 750 of 3000 bytes gives
            // 25.
            if (_size == 0)
                return 100;
            return (SendBytes*100)/_size;
        }

        /// <summary>
        /// All state info for sended command
        /// </summary>
        public class CommandState
        {
            /// <summary>
            /// SentDateTime is set when the command is built and not updated by resends, so the 5 s
            /// rebuild limit counts from the first send, and SendAction replays the same bytes,
            /// number and order.
            /// </summary>
            public DateTime SentDateTime { get; set; }
            public int DataSize { get; set; }
            public ushort BlockNumber { get; set; }
            public ushort BlockOrder { get; set; }
            public Action SendAction { get; set; }
        }
    }
}
