/*
 * Keeps per-method packet and byte totals, split by direction. One lock covers every access, so
 * LogPacket from any thread and PrintStatistic never see a half-updated counter. PrintStatistic
 * prints one line per method, then the byte totals.
 */
using System.Collections.Generic;
using System.Text;

namespace LordaNix.Cry
{
    /// <summary>
    /// Counts packets and bytes per method name, apart for incoming and outgoing traffic.
    /// </summary>
    public class CryStatistic
    {
        /// <summary>
        /// Running totals of one method; they are changed only inside the lock on _sync.
        /// </summary>
        private class Counter
        {
            public long InPackets;
            public long InBytes;
            public long OutPackets;
            public long OutBytes;
        }

        private readonly Dictionary<string, Counter> _counters = new Dictionary<string, Counter>();
        private readonly object _sync = new object();

        public void LogPacket(string method, int bytes, bool incoming)
        {
            lock (_sync)
            {
                Counter counter;
                // A null method is counted under the empty-string key, so it never reaches the
                // dictionary as a null key. Example: two incoming calls of 40 bytes each leave
                // InPackets 2 and InBytes 80.
                if (!_counters.TryGetValue(method ?? string.Empty, out counter))
                {
                    counter = new Counter();
                    _counters[method ?? string.Empty] = counter;
                }
                if (incoming)
                {
                    counter.InPackets++;
                    counter.InBytes += bytes;
                }
                else
                {
                    counter.OutPackets++;
                    counter.OutBytes += bytes;
                }
            }
        }

        public string PrintStatistic()
        {
            var sb = new StringBuilder();
            // The totals are summed in the same locked pass as the lines, so they always match the
            // printed rows. Rows come in the dictionary's enumeration order.
            long inBytes = 0, outBytes = 0;
            lock (_sync)
            {
                foreach (var pair in _counters)
                {
                    sb.AppendFormat("{0}: in {1} packets / {2} bytes, out {3} packets / {4} bytes\n",
                        pair.Key, pair.Value.InPackets, pair.Value.InBytes, pair.Value.OutPackets, pair.Value.OutBytes);
                    inBytes += pair.Value.InBytes;
                    outBytes += pair.Value.OutBytes;
                }
            }
            sb.AppendFormat("Total: in {0} bytes, out {1} bytes", inBytes, outBytes);
            return sb.ToString();
        }
    }
}
