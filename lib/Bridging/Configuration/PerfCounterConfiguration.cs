/*
 * BridgeConfiguration creates one of these by default as its perf-counters section, so the flag
 * stays false until the enabled attribute sets it; being serializable, it is copied by Clone.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Bridging.Configuration
{
    /// <summary>
    /// Whether a bridge publishes its performance counters.
    /// </summary>
    [Serializable]
    public class PerfCounterConfiguration
    {
        private bool _perfEnabled;

        [ConfigurationAttribute("enabled")]
        public bool PerfEnabled
        {
            get { return _perfEnabled; }
            set { _perfEnabled = value; }
        }
    }
}
