/*
 * Holds the single switch for the cache's performance counters, false until set.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// Whether the cache publishes its performance counters.
    /// </summary>
    [Serializable]
    public class PerfCounters
    {
        private bool _enabled;

        [ConfigurationAttribute("enabled")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// MemberwiseClone copies the only field, a bool, so the clone is fully independent of the
        /// original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
