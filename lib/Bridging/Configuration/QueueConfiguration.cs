using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Bridging.Configuration
{
    /// <summary>
    /// The queue a bridge keeps the operations in that it has still to replicate.
    /// </summary>
    [Serializable]
    public class QueueConfiguration
    {
        private int _size;
        private bool _optimizationEnabled;

        /// <summary>The upper limit of the queue's size, in MB.</summary>
        [ConfigurationAttribute("size")]
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>Whether queue optimization is enabled.</summary>
        [ConfigurationAttribute("optimization-enabled")]
        public bool OptimizationEnabled
        {
            get { return _optimizationEnabled; }
            set { _optimizationEnabled = value; }
        }
    }
}
