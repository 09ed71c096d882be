/*
 * An LRU bitmap cache: a dictionary finds each entry's node in a linked list kept in use order,
 * and _size tracks the total ByteCount against _maxSize. Get moves a hit to the front, and Put
 * inserts at the front then evicts from the tail. One lock guards the map, the list and the size
 * together.
 */
using System.Collections.Generic;
using Android.Graphics;

namespace Com.Evmetia.Ims.Managers
{
    /// <summary>
    /// Bitmap cache keyed by ICacheable.GenerateCacheKey(); when the bitmaps held pass the memory
    /// limit, the least recently used ones are dropped first.
    /// </summary>
    public class ImageCache
    {
        private readonly int _maxSize;
        /// <summary>
        /// Sum of ByteCount over the held bitmaps: Put adds, Remove subtracts and EvictAll resets
        /// it to zero.
        /// </summary>
        private int _size;
        /// <summary>
        /// Holds the same entries as _order, so a key finds its node without walking the list.
        /// </summary>
        private readonly Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>> _map = new Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>>();
        /// <summary>
        /// Most recently used first.
        /// </summary>
        private readonly LinkedList<KeyValuePair<string, Bitmap>> _order = new LinkedList<KeyValuePair<string, Bitmap>>();
        private readonly object _lock = new object();

        /// <param name="maxSize">Limit in bytes of all bitmaps held.</param>
        public ImageCache(int maxSize)
        {
            _maxSize = maxSize;
        }

        public Bitmap GetImage(ICacheable request)
        {
            return Get(request.GenerateCacheKey());
        }

        public void PutImage(ICacheable request, Bitmap bitmap)
        {
            Put(request.GenerateCacheKey(), bitmap);
        }

        public Bitmap Get(string key)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<string, Bitmap>> node;
                if (key == null || !_map.TryGetValue(key, out node))
                {
                    return null;
                }
                // Moving the hit to the front makes it the last to be evicted.
                _order.Remove(node);
                _order.AddFirst(node);
                return node.Value.Value;
            }
        }

        public void Put(string key, Bitmap bitmap)
        {
            if (key == null || bitmap == null)
            {
                return;
            }
            lock (_lock)
            {
                // Dropping an old entry under the same key first keeps its bytes from being
                // counted twice.
                Remove(key);
                _map[key] = _order.AddFirst(new KeyValuePair<string, Bitmap>(key, bitmap));
                _size += bitmap.ByteCount;
                // The newest entry is kept even when it alone is over the limit.
                while (_size > _maxSize && _order.Count > 1)
                {
                    // Example with a 1 MB limit: holding 300 KB (newer) and 600 KB (older),
                    // putting 400 KB gives 1300 KB. The 600 KB tail goes, leaving 700 KB.
                    Remove(_order.Last.Value.Key);
                }
            }
        }

        public void EvictAll()
        {
            lock (_lock)
            {
                _map.Clear();
                _order.Clear();
                _size = 0;
            }
        }

        /// <summary>
        /// Callers already hold _lock. An absent key changes nothing.
        /// </summary>
        private void Remove(string key)
        {
            LinkedListNode<KeyValuePair<string, Bitmap>> node;
            if (_map.TryGetValue(key, out node))
            {
                _map.Remove(key);
                _order.Remove(node);
                _size -= node.Value.Value.ByteCount;
            }
        }
    }
}
