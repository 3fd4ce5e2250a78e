using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// Where the cache keeps its items and how much room it has.
    /// </summary>
    [Serializable]
    public class Storage
    {
        private string _type;
        private long _size;

        /// <summary>The kind of store, e.g. "heap".</summary>
        [ConfigurationAttribute("type")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>The size of the cache, in MB.</summary>
        [ConfigurationAttribute("cache-size", "mb")]
        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
