/*
 * Keeps a client estimate of server time. After RegisterTransport a FuzzyTimer calls CheckDateTime
 * every 1000 ms, and every fifth call may send a get-time request through the core's secure
 * transport queue. An accepted reply sets _deltaTime, the offset GetDateTime adds to the local UTC
 * clock. It also sets _serverTime, a second clock that each timer call advances by one second. A
 * request goes out when over five minutes have passed since the last accepted reply, or when the
 * two clocks drift more than two seconds apart.
 */
using Brunet.Util;
using System;
using System.Threading;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;

namespace Mono.EvmeTia.Core.BL.Managers
{
    public class TimeManager: ITimeCore
    {
        private const int ForciblyRetriveTimeFromServerPeriodInSeconds = 60 * 5;
        private readonly ICore _core;
        private CryTransport _transport;
        private FuzzyEvent _checkTimeTimer;

        private int _execCount;
        private long _deltaTime;//ticks
        private long _serverTime;//ticks
        private long _lastCheckTick;//ticks
        private bool _updateInProgress;

        public TimeManager(ICore core, Dao dao)
        {
            _core = core;
        }

        private void CheckDateTime(DateTime obj)
        {
            // Cycles 1 to 5 and back to 1, since (5%5)+1 = 1, so the checks below run on the first
            // call and on every fifth call after it.
            _execCount = (_execCount%5) + 1;
            Interlocked.Add(ref _serverTime, TimeSpan.FromSeconds(1).Ticks);

            if (_execCount != 1) return;

            // While _lastCheckTick is still 0, the first check is always true.
            bool needUpdateServerTime = 
                TimeSpan.FromTicks(obj.Ticks - Interlocked.Read(ref _lastCheckTick)).TotalSeconds >
                ForciblyRetriveTimeFromServerPeriodInSeconds;

            if (needUpdateServerTime || TimeDiffIsIncorrect())
                UpdateServerTime();
        }

        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
            _checkTimeTimer = FuzzyTimer.Instance.DoEvery(CheckDateTime, 1000, 500);
        }

        public void UnregisterTransport()
        {
            // Throws if called without RegisterTransport first, because _checkTimeTimer is still null
            // then.
            _checkTimeTimer.TryCancel();
            _checkTimeTimer = null;
            _transport = null;
        }


        public DateTime GetDateTime()
        {
            var ticks = DateTime.UtcNow.Ticks + Interlocked.Read(ref _deltaTime);
            return new DateTime(ticks);
        }

        private bool TimeDiffIsIncorrect()
        {
            var utcNow = DateTime.UtcNow;
            // This stays equal to _deltaTime while timer calls keep to one per second; for
            // example, 4 calls over 5 seconds leave it 1 second short.
            var localServerTime = Interlocked.Read(ref _serverTime) - utcNow.Ticks;
            var diff = System.Math.Abs(localServerTime - _deltaTime);
            var needUpdateServerTime = diff > TimeSpan.FromSeconds(2).Ticks;

            if (needUpdateServerTime)
                Console.WriteLine("Server-client time: [{0}] - [{1}], Total diff: {2}ms",
                    new DateTime(Interlocked.Read(ref _serverTime)).ToLongTimeString(),
                    utcNow.ToLongTimeString(), TimeSpan.FromTicks(diff).TotalMilliseconds);

            return needUpdateServerTime;
        }

        private void UpdateServerTime()
        {
            if (_updateInProgress) return;

            DateTime startTime = DateTime.UtcNow;
            var queued = _core.SecureTransportQueue.QueueP2PAction(tr => tr.Client.SendGetTimeRequest(serverTimeTemp =>
            {

                Console.WriteLine("Server time is " + new DateTime(serverTimeTemp));

                var nowDateTime = DateTime.UtcNow;
                var totalTime = nowDateTime - startTime;

                // Replies with a round trip over 3 seconds are dropped, and no state changes.
                if(totalTime.TotalSeconds > 3)
                    return;

                // For example, a reply of 1000 s after a 2 s round trip stores 999 s.
                var serverTime = serverTimeTemp - (totalTime.Ticks / 2);

                Interlocked.Exchange(ref _serverTime, serverTime);
                Interlocked.Exchange(ref _deltaTime, serverTime - nowDateTime.Ticks);
                Interlocked.Exchange(ref _lastCheckTick, nowDateTime.Ticks);
                _updateInProgress = false;

            }, null), "Get server time", false);
            // When queuing fails the flag is cleared, so a later check can try again.
            if(queued) return;
            _updateInProgress = false;
        }

        public void Dispose()
        {
            _checkTimeTimer?.TryCancel();
        }
    }
}
