using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Bridging.Configuration
{
    /// <summary>
    /// One cache a bridge replicates to and from, and its role on the bridge.
    /// </summary>
    [Serializable]
    public class TargetCacheCofiguration
    {
        private string _cacheId;
        private bool _isMaster;
        private bool _isConnected;
        private string _status;
        private int _bulkSize;
        private int _connectionRetryInterval;
        private int _replicatorVirtualQueueSize;

        [ConfigurationAttribute("cache-id")]
        public string CacheID
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        [ConfigurationAttribute("is-master")]
        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

        [ConfigurationAttribute("is-connected")]
        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        /// <summary>The cache's role on the bridge, such as "active" or "passive".</summary>
        [ConfigurationAttribute("status")]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>How many operations the bridge sends to the cache at once.</summary>
        [ConfigurationAttribute("bulk-size")]
        public int BulkSize
        {
            get { return _bulkSize; }
            set { _bulkSize = value; }
        }

        [ConfigurationAttribute("connection-retry-interval")]
        public int ConnectionRetryInterval
        {
            get { return _connectionRetryInterval; }
            set { _connectionRetryInterval = value; }
        }

        [ConfigurationAttribute("replicator-queue-size")]
        public int ReplicatorVirtualQueueSize
        {
            get { return _replicatorVirtualQueueSize; }
            set { _replicatorVirtualQueueSize = value; }
        }
    }
}
