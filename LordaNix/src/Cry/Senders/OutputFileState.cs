/*
 * Receives one file: writes incoming data to a stream, acknowledges ordered blocks and reports
 * progress. The ordered Write accepts only the block after the last accepted one, acks it and
 * appends its data; the other Write appends data without ordering. Two timers run until
 * ReleaseState cancels them: OnProgressTick samples the byte count every 500 ms for speed and
 * progress events, and CheckAck re-sends the last ack while data stops arriving. CallBack must
 * switch Status to InProgress, or the next progress tick ends the transfer as an error. Cancel and
 * errors delete the partial file.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brunet.Messaging;
using Brunet.Util;
using LordaNix.Cry.Events;
using LordaNix.Cry.Handlers;

#endregion

namespace LordaNix.Cry.Senders
{
    internal class OutputFileState
    {
        private object _lockWrite = new object();
        private const int NotifyPeriod = 500;
        private const int StatisticCount = 20;
        private const int ReceiveFileTimeOutInMinutes = 15;

        public readonly System.IO.FileStream StoreFileStream;
        public readonly int FileHash;
        public readonly long Owner;
        public readonly ClientNode _node;
        public long FileLength { get; private set; }

        public FileStatusType Status { get; private set; }
        private bool _finished;

        private DateTime _startDate;
        /// <summary>
        /// Time of the last written packet. It drives ack resends and the 15-minute timeout.
        /// </summary>
        private DateTime _lastPackTime;
        /// <summary>
        /// Starts at MinValue, so the first packet requests a direct connection at once.
        /// </summary>
        private DateTime _requestDirectConnection;

        private readonly FileEvent _fileStatusEvent;
        private readonly FileEventAck _fileAckEvent;

        private long _downloadCount;



        private FuzzyEvent _progressTimer;
        private FuzzyEvent _feSendAck;

        private FileStatusType _oldStatus = FileStatusType.Stopped;

        private ISender _sender;

        /// <summary>
        /// Last accepted block number. 0 means none yet, and the next accepted block must be (value
        /// % 65000) + 1.
        /// </summary>
        private ushort _curentBlock;
        /// <summary>
        /// Order of that block, echoed back in every ack.
        /// </summary>
        private ushort _curentOrder;

        #region info

        private long _speed;
        private long _oldDownloadCount;
        private long _oldSpeed;
        /// <summary>
        /// Holds the last StatisticCount download-count samples. The oldest sample, once dropped,
        /// becomes _baseStatisticPoint.
        /// </summary>
        private readonly LinkedList<long> _statsList = new LinkedList<long>();
        private long _baseStatisticPoint;

        #endregion

        public OutputFileState(ClientNode node, System.IO.FileStream storeFileStream, int fileHash, long owner, long fileLength)
        {
            FileLength = fileLength;
            StoreFileStream = storeFileStream;
            FileHash = fileHash;
            Owner = owner;
            _node = node;
            Status = FileStatusType.Waiting;
            _startDate = DateTime.UtcNow;
            _lastPackTime = _startDate;
            _requestDirectConnection = DateTime.MinValue;

            _fileStatusEvent = _node.HandlerMgr.GetEvent<FileEvent>();
            _fileAckEvent = _node.HandlerMgr.GetEvent<FileEventAck>();

            _progressTimer = FuzzyTimer.Instance.DoEvery(OnProgressTick, NotifyPeriod, 250);
            _feSendAck = FuzzyTimer.Instance.DoEvery(CheckAck, 1000, NotifyPeriod);
        }

        private DateTime _lastSuspendeSend = DateTime.MinValue;

        /// <summary>
        /// Runs with a 1000 ms period and does nothing until a block is accepted. After a silence
        /// under 1 second nothing happens. Up to 3 minutes, the ack is re-sent each tick; up to 15
        /// minutes, about every 10 seconds; after that the transfer ends with an Error event.
        /// Status is not changed there, so ReleaseState keeps the file unless Status already was
        /// Cancel or Error.
        /// </summary>
        private void CheckAck(DateTime obj)
        {
            if (_curentBlock == 0)
                return;

            lock (_lockWrite)
            {
                var diff = obj - _lastPackTime;
                var minutes = diff.TotalMinutes;

                if (minutes > ReceiveFileTimeOutInMinutes)
                {
                    ReleaseState();
                    _fileStatusEvent.OnHandleCompleteEvent(
                        new FileEventArgs(FileHash, 0, _downloadCount, FileStatusType.Error, _speed));

                    return;
                }

                if (minutes > 3)
                {
                    if ((obj - _lastSuspendeSend).TotalSeconds > 9)
                    {
                        _lastSuspendeSend = DateTime.UtcNow;
                        Console.WriteLine("Resend ack [block={0}, order={1}  every 10 sec", _curentBlock, _curentOrder);
                        SendAck();
                    }
                    return;
                }

                if (diff.TotalMilliseconds > 1000)
                {
                    Console.WriteLine("Resend ack [block={0}, order={1} ", _curentBlock, _curentOrder);
                    SendAck();
                }
            }
        }

        private void PushState(long downloadCount)
        {
            // Example: the 21st sample pushes out the 1st, which becomes the baseline, and the
            // window holds 20 again.
            _statsList.AddLast(downloadCount);

            if (_statsList.Count > StatisticCount)
            {
                _baseStatisticPoint = _statsList.First.Value;
                _statsList.RemoveFirst();
            }
        }

        /// <summary>
        /// Bytes per second as the newest sample of the window minus the baseline, divided by the window
        /// length in seconds. With 20 samples at 500 ms, that length is 10 s. Before the window is
        /// full, the baseline is 0.
        /// </summary>
        private long ComputeSpeed()
        {
            // Example with a full window: newest 1,500,000 and baseline 500,000 give 1,000,000 /
            // (500 * 20 / 1000) = 100,000 bytes per second.
            return (long) ((_statsList.Last.Value - _baseStatisticPoint)/(((double) NotifyPeriod)*_statsList.Count/1000f));
        }

        private bool ExistChanges()
        {
            // Compares with the values last reported, so an unchanged tick sends no event.
            return _oldDownloadCount != _downloadCount || _oldSpeed != _speed || _oldStatus != Status;
        }

        private void OnProgressTick(DateTime dateTime)
        {
            PushState(_downloadCount);
            _speed = ComputeSpeed();

            var changed = ExistChanges();

            // Any status but InProgress or Pause, including the initial Waiting, ends the transfer
            // as an error on this tick.
            if (Status != FileStatusType.InProgress && Status != FileStatusType.Pause)
            {
                Console.WriteLine("Status : {0}, LastPackTime : {1}", Status, _lastPackTime);

                Status = FileStatusType.Error;

                ReleaseState();
                _fileStatusEvent.OnHandleCompleteEvent(
                    new FileEventArgs(FileHash, 0, _downloadCount, FileStatusType.Error, _speed));

                return;
            }

            if (!changed)
                return;

            _oldDownloadCount = _downloadCount;
            _oldStatus = Status;
            _oldSpeed = _speed;

            // Reports the percentage from GetStats, with the status always sent as InProgress.
            _fileStatusEvent.OnHandleCompleteEvent(
                new FileEventArgs(FileHash, (int) GetStats(), _downloadCount, FileStatusType.InProgress , _speed));
        }

        /// <summary>
        /// Completion handler. Failure ends the transfer as an error, which deletes the file;
        /// success sets InProgress, which later ticks require.
        /// </summary>
        public void CallBack(bool success, object result, Exception exception)
        {
            if (!success)
            {
                Status = FileStatusType.Error;
                ReleaseState();

                _fileStatusEvent.OnHandleCompleteEvent(
                    new FileEventArgs(FileHash, 0, _downloadCount, FileStatusType.Error, _speed));

                return;
            }

            Status = FileStatusType.InProgress;
        }

        /// <summary>
        /// Cancels both timers, unregisters the file from the FileManager and closes the stream,
        /// ignoring any error on close.
        /// </summary>
        public void ReleaseState()
        {
            Console.WriteLine("-- Close receiver stream.");
            _progressTimer.TryCancel();
            _feSendAck.TryCancel();

            _node.FileManager.RemoveState(FileHash);
            try
            {
                StoreFileStream.Close();
                Console.WriteLine("-- Closed stream. " + StoreFileStream.Name);
            }
            catch
            {
            }

            // The file is deleted only for Cancel or Error, so a finished download stays on disk.
            if(Status != FileStatusType.Cancel && Status != FileStatusType.Error)
                return;

            try
            {

                Console.WriteLine("-- Remove file.");

                File.Delete(StoreFileStream.Name);

            }
            catch
            {
            }
        }

        public void Cancel()
        {
            // Status must be Cancel before ReleaseState runs, so the partial file is deleted.
            Status = FileStatusType.Cancel;
            _fileStatusEvent.OnHandleCompleteEvent(
                new FileEventArgs(FileHash, 0, 0, FileStatusType.Cancel, _speed));
            ReleaseState();
        }

        /// <summary>
        /// Appends data without block ordering or ack, and returns whether this was the last piece.
        /// </summary>
        public bool Write(bool finish, byte[] data, ISender sender)
        {
            Console.WriteLine("Received {0} bytes of file {1}", data.Length, FileHash);
            _finished = finish;
            _downloadCount += data.Length;

            try
            {
                StoreFileStream.Write(data, 0, data.Length);

                var now = DateTime.UtcNow;
                // Re-requests a direct connection to the sender at most every 90 seconds.
                if ((now - _requestDirectConnection).TotalSeconds > 90)
                {
                    var address = GeneralEventHandler<ArrayList>.GetAddress(sender);
                    _node.RequestDirectConnection(address);
                    _requestDirectConnection = now;
                }

                _lastPackTime = now;

                if (_finished)
                {
                    ReleaseState();
                    _fileStatusEvent.OnHandleCompleteEvent(
                        new FileEventArgs(FileHash, (int) GetStats(), _downloadCount, FileStatusType.Finish, _speed));
                }
            }
            catch (Exception ex)
            {
                // A write failing after Cancel closed the stream returns quietly. Other failures
                // end the transfer as an error and are rethrown.
                if (Status == FileStatusType.Cancel)
                    return _finished;

                Status = FileStatusType.Error;
                ReleaseState();
                _fileStatusEvent.OnHandleCompleteEvent(
                    new FileEventArgs(FileHash, (int) GetStats(), _downloadCount, FileStatusType.Error, _speed));

                var s = string.Format("Failed to write file packet file: {0} from: {1} -- {2}", StoreFileStream.Name, Owner, ex.Message);
                ProtocolLog.WriteIf(CryLog.ExceptionLog, s);
                throw;
            }

            return _finished;
        }

        public long GetStats()
        {
            // Whole percentage, e.g. 250,000 of 1,000,000 bytes gives 25. A zero length gives 0.
            if (FileLength == 0)
                return 0;
            return (_downloadCount*100)/FileLength;
        }

        public void Write(bool finish, ushort block, ushort order, byte[] data, ISender sender)
        {
            // Holding the lock lets CheckAck see block, order and sender as one consistent set.
            lock (_lockWrite)
            {
                // Out-of-sequence and repeated blocks are dropped without an ack, while CheckAck
                // keeps re-sending the last ack. After 65000 the expected block is 1 again.
                if ((_curentBlock%65000) + 1 != block)
                    return;

                _curentBlock = block;
                _curentOrder = order;
                _sender = sender;
                
                // The ack goes out before the data is written.
                SendAck();

                _finished = finish;

                _downloadCount += data.Length;

                try
                {
                    StoreFileStream.Write(data, 0, data.Length);

                    var now = DateTime.UtcNow;
                    if ((now - _requestDirectConnection).TotalSeconds > 90)
                    {
                        var address = GeneralEventHandler<ArrayList>.GetAddress(sender);
                        _node.RequestDirectConnection(address);
                        _requestDirectConnection = now;
                    }

                    _lastPackTime = now;

                    if (_finished)
                    {
                        ReleaseState();
                        _fileStatusEvent.OnHandleCompleteEvent(
                            new FileEventArgs(FileHash, (int) GetStats(), _downloadCount, FileStatusType.Finish, _speed));
                    }
                }
                catch (Exception ex)
                {
                    if (Status == FileStatusType.Cancel)
                        return;

                    Status = FileStatusType.Error;
                    ReleaseState();
                    _fileStatusEvent.OnHandleCompleteEvent(
                        new FileEventArgs(FileHash, (int) GetStats(), _downloadCount, FileStatusType.Error, _speed));

                    var s = string.Format("Failed to write file packet file: {0} from: {1} -- {2}",
                        StoreFileStream.Name, Owner, ex.Message);
                    ProtocolLog.WriteIf(CryLog.ExceptionLog, s);
                    throw;
                }
            }
        }

        private void SendAck()
        {
            // Acks carry only the order and go to the sender of the last accepted block.
            _fileAckEvent.SendAck(FileHash, _curentOrder, _sender);
        }
    }
}
