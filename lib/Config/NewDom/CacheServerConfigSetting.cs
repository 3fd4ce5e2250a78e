/*
 * Gathers everything configured on one cache into one object: its name, in-process and auto-start
 * switches, configuration version, topology, and one reference for each feature section, such as
 * loader, storage, eviction, logging, alerts, indexes, backing source and bridge. Each member is a
 * plain get/set property over a private field, tagged with the configuration name of its attribute
 * or section. Only CacheType computes anything, and it only reads the topology. The section types
 * live in the sibling Config.Dom namespace, which no using directive imports, so each is reached
 * through the Dom prefix.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// What a cache is: its name, topology and the features configured on it.
    /// </summary>
    [Serializable]
    public class CacheServerConfigSetting
    {
        private string _name;
        private bool _inProc;
        private bool _autoStart;
        /// <summary>
        /// A double, so configuration versions compare as numbers; a new instance starts at 0.
        /// </summary>
        private double _configID;
        private CacheTopology _cacheTopology;
        /// <summary>
        /// Every section field is a reference and starts null. A section left unset stays null, so
        /// code reading, say, Storage or Log must handle null rather than expect a section object
        /// with defaults.
        /// </summary>
        private Dom.CacheLoader _cacheLoader;
        private Dom.DataSharing _dataSharing;
        private Dom.Security _security;
        private Dom.ReplicationStrategy _replicationStrategy;
        private Dom.Storage _storage;
        private Dom.EvictionPolicy _evictionPolicy;
        private Dom.Cleanup _cleanup;
        private Dom.PerfCounters _perfCounters;
        private Dom.Compression _compression;
        private Dom.Log _log;
        private Dom.Notifications _notifications;
        private Dom.SQLDependencyConfig _sqlDependencyConfig;
        private Dom.AlertsNotifications _alertsNotifications;
        private Dom.AutoLoadBalancing _autoLoadBalancing;
        private Dom.QueryIndex _queryIndices;
        private Dom.BackingSource _backingSource;
        private Dom.BridgeConflictResolver _conflictResolver;
        private Dom.Bridge _bridge;
        /// <summary>
        /// Runtime serialization of this object also serializes every section that is set, so a
        /// section type added here must itself be serializable or serializing the whole setting
        /// fails.
        /// </summary>
        private Dom.CompactSerialization _compactSerialization;

        /// <summary>
        /// Name has no check for null, empty or duplicate names; whatever string is set is kept.
        /// </summary>
        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Whether the cache runs inside the application's process.</summary>
        [ConfigurationAttribute("inproc")]
        public bool InProc
        {
            get { return _inProc; }
            set { _inProc = value; }
        }

        /// <summary>Whether the cache server starts the cache when the server starts.</summary>
        [ConfigurationAttribute("auto-start")]
        public bool AutoStartCacheOnServiceStartup
        {
            get { return _autoStart; }
            set { _autoStart = value; }
        }

        /// <summary>The version of the configuration; the manager reloads a cache whose server reports a higher one.</summary>
        [ConfigurationAttribute("config-id")]
        public double ConfigID
        {
            get { return _configID; }
            set { _configID = value; }
        }

        /// <summary>
        /// CacheTopology is the one section the class itself reads, through CacheType below.
        /// </summary>
        [ConfigurationSection("cache-topology")]
        public CacheTopology CacheTopology
        {
            get { return _cacheTopology; }
            set { _cacheTopology = value; }
        }

        /// <summary>"local-cache", "client-cache" or "clustered-cache".</summary>
        public string CacheType
        {
            // Returns null instead of throwing when no topology is set; otherwise it passes on
            // that object's CacheType unchanged. There is no setter, so the type changes only by
            // replacing or changing CacheTopology.
            get { return _cacheTopology != null ? _cacheTopology.CacheType : null; }
        }

        [ConfigurationSection("cache-loader")]
        public Dom.CacheLoader CacheLoader
        {
            get { return _cacheLoader; }
            set { _cacheLoader = value; }
        }

        [ConfigurationSection("data-sharing")]
        public Dom.DataSharing DataSharing
        {
            get { return _dataSharing; }
            set { _dataSharing = value; }
        }

        [ConfigurationSection("security")]
        public Dom.Security Security
        {
            get { return _security; }
            set { _security = value; }
        }

        [ConfigurationSection("replication-strategy")]
        public Dom.ReplicationStrategy ReplicationStrategy
        {
            get { return _replicationStrategy; }
            set { _replicationStrategy = value; }
        }

        [ConfigurationSection("storage")]
        public Dom.Storage Storage
        {
            get { return _storage; }
            set { _storage = value; }
        }

        [ConfigurationSection("eviction-policy")]
        public Dom.EvictionPolicy EvictionPolicy
        {
            get { return _evictionPolicy; }
            set { _evictionPolicy = value; }
        }

        [ConfigurationSection("cleanup")]
        public Dom.Cleanup Cleanup
        {
            get { return _cleanup; }
            set { _cleanup = value; }
        }

        [ConfigurationSection("perf-counters")]
        public Dom.PerfCounters PerfCounters
        {
            get { return _perfCounters; }
            set { _perfCounters = value; }
        }

        [ConfigurationSection("compression")]
        public Dom.Compression Compression
        {
            get { return _compression; }
            set { _compression = value; }
        }

        [ConfigurationSection("logging")]
        public Dom.Log Log
        {
            get { return _log; }
            set { _log = value; }
        }

        [ConfigurationSection("notifications")]
        public Dom.Notifications Notifications
        {
            get { return _notifications; }
            set { _notifications = value; }
        }

        [ConfigurationSection("sql-dependency")]
        public Dom.SQLDependencyConfig SQLDependencyConfig
        {
            get { return _sqlDependencyConfig; }
            set { _sqlDependencyConfig = value; }
        }

        [ConfigurationSection("alerts")]
        public Dom.AlertsNotifications AlertsNotifications
        {
            get { return _alertsNotifications; }
            set { _alertsNotifications = value; }
        }

        [ConfigurationSection("auto-load-balancing")]
        public Dom.AutoLoadBalancing AutoLoadBalancing
        {
            get { return _autoLoadBalancing; }
            set { _autoLoadBalancing = value; }
        }

        [ConfigurationSection("query-indexes")]
        public Dom.QueryIndex QueryIndices
        {
            get { return _queryIndices; }
            set { _queryIndices = value; }
        }

        [ConfigurationSection("backing-source")]
        public Dom.BackingSource BackingSource
        {
            get { return _backingSource; }
            set { _backingSource = value; }
        }

        /// <summary>
        /// ConflictResolver and Bridge are separate sections, each null unless set; nothing here
        /// requires one when the other is present.
        /// </summary>
        [ConfigurationSection("conflict-resolver")]
        public Dom.BridgeConflictResolver ConflictResolver
        {
            get { return _conflictResolver; }
            set { _conflictResolver = value; }
        }

        [ConfigurationSection("bridge")]
        public Dom.Bridge Bridge
        {
            get { return _bridge; }
            set { _bridge = value; }
        }

        [ConfigurationSection("compact-serialization")]
        public Dom.CompactSerialization CompactSerialization
        {
            get { return _compactSerialization; }
            set { _compactSerialization = value; }
        }
    }
}
