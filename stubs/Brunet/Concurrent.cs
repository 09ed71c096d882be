// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in LordaNix: Brunet.Concurrent (result channels).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Brunet.Concurrent
{
	/// <summary>
	/// A queue of results. With a maximum number of enqueues it closes itself after the last one;
	/// CloseEvent fires once, after the queue is closed, and the items stay readable.
	/// </summary>
	public class Channel
	{
		protected readonly object _sync = new object();
		protected readonly Queue<object> _queue = new Queue<object>();
		private readonly int _max_enqueues;
		private int _enqueues;
		private bool _closed;

		public event EventHandler CloseEvent;
		public event EventHandler EnqueueEvent;

		public Channel() : this(-1) { }

		/// <summary>max_enqueues &lt; 0: no limit.</summary>
		public Channel(int max_enqueues)
		{
			_max_enqueues = max_enqueues;
			if (max_enqueues == 0)
				_closed = true;
		}

		public int Count
		{
			get { lock (_sync) { return _queue.Count; } }
		}

		public bool Closed
		{
			get { lock (_sync) { return _closed; } }
		}

		/// <summary>Adds an item; throws if the channel is closed. Returns the count after adding.</summary>
		public int Enqueue(object item)
		{
			int count;
			bool close_now;
			lock (_sync)
			{
				if (_closed)
					throw new InvalidOperationException("Channel is closed");
				_queue.Enqueue(item);
				_enqueues++;
				count = _queue.Count;
				close_now = _max_enqueues > 0 && _enqueues >= _max_enqueues;
				if (close_now)
					_closed = true;
				Monitor.PulseAll(_sync);
			}
			var handler = EnqueueEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
			if (close_now)
				FireClose();
			return count;
		}

		/// <summary>Takes the oldest item; throws InvalidOperationException when there is none.</summary>
		public virtual object Dequeue()
		{
			lock (_sync)
			{
				if (_queue.Count == 0)
					throw new InvalidOperationException("Channel is empty");
				return _queue.Dequeue();
			}
		}

		/// <summary>Closes the channel; false if it was closed already.</summary>
		public bool Close()
		{
			lock (_sync)
			{
				if (_closed)
					return false;
				_closed = true;
				Monitor.PulseAll(_sync);
			}
			FireClose();
			return true;
		}

		private void FireClose()
		{
			var handler = CloseEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}

	/// <summary>A Channel whose Dequeue waits for an item; it throws once the queue is closed and empty.</summary>
	public sealed class BlockingQueue : Channel
	{
		public BlockingQueue() : base() { }

		public BlockingQueue(int max_enqueues) : base(max_enqueues) { }

		public override object Dequeue()
		{
			lock (_sync)
			{
				while (_queue.Count == 0)
				{
					if (Closed)
						throw new InvalidOperationException("Queue is closed");
					Monitor.Wait(_sync);
				}
				return _queue.Dequeue();
			}
		}
	}
}
