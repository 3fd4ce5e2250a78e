using System;

namespace Alachisoft.GardaRia.Caching.Statistics
{
    /// <summary>
    /// What a cache server reports about one cache it runs.
    /// </summary>
    [Serializable]
    public class CacheStatistics
    {
        private string _instanceName;
        private string _className;

        public CacheStatistics(string instanceName, string className)
        {
            _instanceName = instanceName;
            _className = className;
        }

        /// <summary>The name of the cache's instance on its server.</summary>
        public string InstanceName
        {
            get { return _instanceName; }
        }

        /// <summary>The cache's kind, such as "local-cache" or "partitioned-replicas-server".</summary>
        public string ClassName
        {
            get { return _className; }
        }
    }
}
