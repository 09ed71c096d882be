/*
 * Reports the progress and speed of one file transfer as FileEvent notifications. A 500 ms timer
 * samples TransmittedBytes from the file state and keeps a sliding window of samples for the
 * speed. It sends an InProgress event only when the whole percentage changes. Finish, Paused,
 * Error and Cancel each send one final event with their status and stop the timer. Because of
 * that, only the first of them takes effect, and none does after Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brunet.Util;
using LordaNix.Cry.Events;

namespace LordaNix.Cry.Senders
{
    class TransmittingStatistic
    {
        public const int NotifyPeriod = 500; // Millisec  
        public const int StatisticCount = 20;
        /// <summary>
        /// Up to StatisticCount recent byte counts, oldest first.
        /// </summary>
        private readonly LinkedList<long> _statsList = new LinkedList<long>();
        private readonly IFileStateStatistic _inputFileState;
        private readonly FuzzyEvent _progressTimer;
        private readonly FileEvent _statusEvent;

        private int _percents ;
        private long _speed;
        private long _oldSpeed;
        /// <summary>
        /// Byte count just before the window starts. It begins at a resumed offset, otherwise at 0.
        /// </summary>
        private long _baseStatisticPoint;

        private int _running;

        public long Speed
        {
            get { return Interlocked.Read(ref _oldSpeed); }
        }

        public FileStatusType StatusType { get; private set; }

        public TransmittingStatistic(IFileStateStatistic inputFileState, FileEvent fileStatusEvent)
        {
            _inputFileState = inputFileState;
            _statusEvent = fileStatusEvent;
            _progressTimer = FuzzyTimer.Instance.DoEvery(OnProgressTick, NotifyPeriod, 250);
            _running = 1;
            _percents = 0;
            StatusType = FileStatusType.InProgress;
            Init();
        }

        private void Init()
        {
            long count = _inputFileState.TransmittedBytes;
            // With resumed bytes the baseline starts there, so speed counts only bytes received in
            // this session.
            if ( count != 0)
            {
                _baseStatisticPoint = count;
                _percents = ComputPercents();
            }
            // Announces the starting state once, with speed 0.
            _statusEvent.OnHandleCompleteEvent(
                new FileEventArgs(_inputFileState.FileHash, _percents, count, FileStatusType.InProgress, _speed));
        }

        private void PushState(long downloadCount)
        {
            _statsList.AddLast(downloadCount);
            if (_statsList.Count <= StatisticCount)
                return;
            // Past 20 samples the oldest is dropped and becomes the new baseline, so speed covers
            // about the last 10 s.
            _baseStatisticPoint = _statsList.First.Value;
            _statsList.RemoveFirst();
        }

        /// <summary>
        /// Speed is the newest sample minus the baseline, divided by the window length. Example: 4
        /// samples cover 2 s; a newest sample of 3000 over a baseline of 1000 gives 1000 bytes per
        /// second.
        /// </summary>
        private long ComputeSpeed()
        {
            double durationInSeconds = NotifyPeriod * _statsList.Count / 1000.0;
            return (long)((_statsList.Last.Value - _baseStatisticPoint) / durationInSeconds);
        }

        private bool ExistChanges()
        {
            int percents = ComputPercents();
            // Side effect: stores the new percentage so the next tick compares against it.
            if (_percents == percents)
                return false;
            _percents = percents;
            return true;
        }

        public int ComputPercents()
        {           
            // Integer percentage, rounded down: 250 of 1000 bytes gives 25.
            return (int) ((_inputFileState.TransmittedBytes*100)/_inputFileState.FileSize);
        }

        private void OnProgressTick(DateTime dateTime)
        {
            if (_running != 1)
                return;
            long inputCount = _inputFileState.TransmittedBytes;
            PushState(inputCount);
            _speed = ComputeSpeed();
            // Speed is recomputed on every tick, but it is published to Speed and sent only when
            // the percentage changes.
            if (!ExistChanges())
                return;
            Interlocked.Exchange(ref _oldSpeed, _speed);
            _statusEvent.OnHandleCompleteEvent(
                new FileEventArgs(_inputFileState.FileHash, _percents, inputCount, FileStatusType.InProgress, _speed));
        }

        public void Finish()
        {
            if (_running != 1)
                return;
            Stop();
            StatusType = FileStatusType.Finish;
            long total = _inputFileState.TransmittedBytes;
            // Reports 100 percent regardless of the counted bytes.
            _statusEvent.OnHandleCompleteEvent(
                new FileEventArgs(_inputFileState.FileHash, 100, total, FileStatusType.Finish, _speed)
                );
        }

        public void Paused()
        {
            if (_running != 1)
                return;
            Stop();
            StatusType = FileStatusType.Paused;
            long total = _inputFileState.TransmittedBytes;
            _statusEvent.OnHandleCompleteEvent(
                new FileEventArgs(_inputFileState.FileHash, _percents, total, FileStatusType.Paused, _speed)              
                );
        }

        public void Error()
        {
            if (_running != 1)
                return;
            Stop();
            StatusType = FileStatusType.Error;
            long total = _inputFileState.TransmittedBytes;
            _statusEvent.OnHandleCompleteEvent(
                new FileEventArgs(_inputFileState.FileHash, _percents, total, FileStatusType.Error, _speed)
                );
        }

        public void Cancel()
        {
            if (_running != 1)
                return;
            Stop();
            StatusType = FileStatusType.Cancel;
            long total = _inputFileState.TransmittedBytes;
            _statusEvent.OnHandleCompleteEvent(
                new FileEventArgs(_inputFileState.FileHash, _percents, total, FileStatusType.Cancel, _speed)
                );
        }

        public void Stop()
        {
            Interlocked.Exchange(ref _running, 0);
            _progressTimer.TryCancel();
        }
    }
}
