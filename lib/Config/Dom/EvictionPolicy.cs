using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// What a full cache evicts: the policy ("priority", "lru" or "lfu"), the priority of items
    /// added without one, and the share of the cache evicted at a time.
    /// </summary>
    [Serializable]
    public class EvictionPolicy
    {
        private bool _enabled;
        private string _policy;
        private string _defaultPriority;
        private decimal _evictionRatio;

        [ConfigurationAttribute("enable-eviction")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [ConfigurationAttribute("policy")]
        public string Policy
        {
            get { return _policy; }
            set { _policy = value; }
        }

        [ConfigurationAttribute("default-priority")]
        public string DefaultPriority
        {
            get { return _defaultPriority; }
            set { _defaultPriority = value; }
        }

        /// <summary>The percentage of the cache evicted at a time.</summary>
        [ConfigurationAttribute("eviction-ratio", "%")]
        public decimal EvictionRatio
        {
            get { return _evictionRatio; }
            set { _evictionRatio = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
