using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// Whether a partitioned cache balances its data over its nodes by itself, how uneven they may
    /// get and how often it checks.
    /// </summary>
    [Serializable]
    public class AutoLoadBalancing
    {
        private bool _enabled;
        private int _threshold;
        private int _interval;

        [ConfigurationAttribute("enabled")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>How far, in percent, a node's share may exceed the average.</summary>
        [ConfigurationAttribute("auto-balancing-threshold", "%")]
        public int Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        /// <summary>The time between two checks, in seconds.</summary>
        [ConfigurationAttribute("auto-balancing-interval", "sec")]
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
    }
}
