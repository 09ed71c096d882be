// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in Mono.EvmeTia.Core: Brunet.Collections (a cache whose entries expire).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Brunet.Collections
{
	/// <summary>
	/// A cache that forgets entries not updated for about the given time: every period the
	/// entries older than one period are dropped.
	/// </summary>
	public class TimeBasedCache<TKey, TValue>
	{
		private readonly object _sync = new object();
		private readonly Dictionary<TKey, KeyValuePair<TValue, DateTime>> _items = new Dictionary<TKey, KeyValuePair<TValue, DateTime>>();
		private readonly int _period;
		private Timer _timer;

		public TimeBasedCache(int cleanup_period_ms)
		{
			_period = cleanup_period_ms;
			_timer = new Timer(_ => Cleanup(), null, cleanup_period_ms, cleanup_period_ms);
		}

		/// <summary>Stores value under key; true if the key was already there.</summary>
		public bool Update(TKey key, TValue value)
		{
			lock (_sync)
			{
				bool present = _items.ContainsKey(key);
				_items[key] = new KeyValuePair<TValue, DateTime>(value, DateTime.UtcNow);
				return present;
			}
		}

		private void Cleanup()
		{
			var limit = DateTime.UtcNow.AddMilliseconds(-_period);
			lock (_sync)
			{
				var old = new List<TKey>();
				foreach (var pair in _items)
				{
					if (pair.Value.Value < limit)
						old.Add(pair.Key);
				}
				foreach (var key in old)
					_items.Remove(key);
			}
		}

		/// <summary>Stops the cleanup timer.</summary>
		public void Stop()
		{
			var timer = Interlocked.Exchange(ref _timer, null);
			if (timer != null)
				timer.Dispose();
		}
	}
}
