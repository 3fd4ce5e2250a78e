using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// Whether the cache compresses its items, and from what size on.
    /// </summary>
    [Serializable]
    public class Compression
    {
        private bool _enabled;
        private int _threshold;

        [ConfigurationAttribute("enable-compression")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>The size, in KB, from which an item is compressed.</summary>
        [ConfigurationAttribute("threshold", "kb")]
        public int Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
