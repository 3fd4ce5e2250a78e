using System;
using System.Collections;

namespace Alachisoft.GardaRia.Web.Caching
{
    /// <summary>
    /// The items of a running cache, keyed by string. The cache service holds one for each cache
    /// it runs and publishes it at tcp://HOST:PORT/<see cref="ObjectUri"/>; clients reach it
    /// through <see cref="GardaRia.InitializeCache"/>.
    /// </summary>
    public class Cache : MarshalByRefObject
    {
        private readonly Hashtable _items = new Hashtable();
        private long _additions;
        private long _removals;

        /// <summary>
        /// Where the cache service publishes the items of the cache <paramref name="cacheId"/>.
        /// </summary>
        public static string ObjectUri(string cacheId)
        {
            return "Cache/" + cacheId;
        }

        /// <summary>The number of items held.</summary>
        public long Count
        {
            get { lock (_items) return _items.Count; }
        }

        /// <summary>
        /// Adds an item; throws <see cref="ArgumentException"/> when the key is already there.
        /// </summary>
        public void Add(string key, byte[] value)
        {
            lock (_items)
            {
                if (_items.ContainsKey(key))
                    throw new ArgumentException("An item with the key '" + key + "' is already in the cache.");
                _items.Add(key, value);
                _additions++;
            }
        }

        /// <summary>Removes the item with the key, if there is one.</summary>
        public void Remove(string key)
        {
            lock (_items)
            {
                _items.Remove(key);
                _removals++;
            }
        }

        /// <summary>How many items have been added, for the cache service's counters.</summary>
        public long Additions
        {
            get { lock (_items) return _additions; }
        }

        /// <summary>How many removals have been asked, for the cache service's counters.</summary>
        public long Removals
        {
            get { lock (_items) return _removals; }
        }

        /// <summary>The items live as long as the cache service publishes them.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
