using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The configuration of one cache as the manager works with it: what the cache is, the
    /// features configured on it, its cluster and client nodes, and the state the manager last saw
    /// it in (<see cref="IsRunning"/>, <see cref="IsRegistered"/>, <see cref="IsExpired"/>, the
    /// status of each node). A cache server keeps the same configuration in the form of
    /// <see cref="NewDom.CacheServerConfig"/>; <see cref="ConfigConverter"/> turns one into the other.
    /// </summary>
    [Serializable]
    public class CacheServerConfig
    {
        private string _name;
        private string _cacheType = "local-cache";
        private bool _inProc;
        private bool _autoStart;
        private double _configID;
        private RtContextValue _runtimeContext;
        private bool _isRunning;
        private bool _isRegistered;
        private bool _isExpired;
        private bool _isClientCacheEnabled;
        private Cluster _cluster;
        private ClientNodes _clientNodes;
        private ReplicationStrategy _replicationStrategy;
        private Storage _storage;
        private EvictionPolicy _evictionPolicy;
        private Cleanup _cleanup;
        private PerfCounters _perfCounters = new PerfCounters();
        private Compression _compression = new Compression();
        private Log _log = new Log();
        private Notifications _notifications = new Notifications();
        private SQLDependencyConfig _sqlDependencyConfig;
        private AlertsNotifications _alertsNotifications;
        private AutoLoadBalancing _autoLoadBalancing;
        private QueryIndex _queryIndices;
        private BackingSource _backingSource;
        private CacheLoader _cacheLoader;
        private BridgeConflictResolver _conflictResolver;
        private Bridge _bridge;
        private DataSharing _dataSharing;
        private CompactSerialization _compactSerialization;
        private Security _security;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// "clustered-cache" while the cache has a <see cref="Cluster"/>; otherwise "local-cache"
        /// or "client-cache", as set.
        /// </summary>
        public string CacheType
        {
            get { return _cluster != null ? "clustered-cache" : _cacheType; }
            set { _cacheType = value; }
        }

        /// <summary>Whether the cache runs inside the application's process.</summary>
        public bool InProc
        {
            get { return _inProc; }
            set { _inProc = value; }
        }

        /// <summary>Whether the cache server starts the cache when the server starts.</summary>
        public bool AutoStartCacheOnServiceStartup
        {
            get { return _autoStart; }
            set { _autoStart = value; }
        }

        /// <summary>The version of the configuration; the manager reloads a cache whose server reports a higher one.</summary>
        public double ConfigID
        {
            get { return _configID; }
            set { _configID = value; }
        }

        /// <summary>The product whose service holds the cache.</summary>
        public RtContextValue RuntimeContext
        {
            get { return _runtimeContext; }
            set { _runtimeContext = value; }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set { _isRunning = value; }
        }

        public bool IsRegistered
        {
            get { return _isRegistered; }
            set { _isRegistered = value; }
        }

        /// <summary>Whether the evaluation period of the cache's server is over.</summary>
        public bool IsExpired
        {
            get { return _isExpired; }
            set { _isExpired = value; }
        }

        /// <summary>For a client cache, whether its client node uses it.</summary>
        public bool IsClientCacheEnabled
        {
            get { return _isClientCacheEnabled; }
            set { _isClientCacheEnabled = value; }
        }

        /// <summary>The cluster of a clustered cache; null for a local or client cache.</summary>
        public Cluster Cluster
        {
            get { return _cluster; }
            set { _cluster = value; }
        }

        public ClientNodes ClientNodes
        {
            get { return _clientNodes; }
            set { _clientNodes = value; }
        }

        public ReplicationStrategy ReplicationStrategy
        {
            get { return _replicationStrategy; }
            set { _replicationStrategy = value; }
        }

        public Storage Storage
        {
            get { return _storage; }
            set { _storage = value; }
        }

        public EvictionPolicy EvictionPolicy
        {
            get { return _evictionPolicy; }
            set { _evictionPolicy = value; }
        }

        public Cleanup Cleanup
        {
            get { return _cleanup; }
            set { _cleanup = value; }
        }

        public PerfCounters PerfCounters
        {
            get { return _perfCounters; }
            set { _perfCounters = value; }
        }

        public Compression Compression
        {
            get { return _compression; }
            set { _compression = value; }
        }

        public Log Log
        {
            get { return _log; }
            set { _log = value; }
        }

        public Notifications Notifications
        {
            get { return _notifications; }
            set { _notifications = value; }
        }

        public SQLDependencyConfig SQLDependencyConfig
        {
            get { return _sqlDependencyConfig; }
            set { _sqlDependencyConfig = value; }
        }

        public AlertsNotifications AlertsNotifications
        {
            get { return _alertsNotifications; }
            set { _alertsNotifications = value; }
        }

        public AutoLoadBalancing AutoLoadBalancing
        {
            get { return _autoLoadBalancing; }
            set { _autoLoadBalancing = value; }
        }

        public QueryIndex QueryIndices
        {
            get { return _queryIndices; }
            set { _queryIndices = value; }
        }

        public BackingSource BackingSource
        {
            get { return _backingSource; }
            set { _backingSource = value; }
        }

        public CacheLoader CacheLoader
        {
            get { return _cacheLoader; }
            set { _cacheLoader = value; }
        }

        public BridgeConflictResolver ConflictResolver
        {
            get { return _conflictResolver; }
            set { _conflictResolver = value; }
        }

        /// <summary>The bridge the cache is connected to; null for none.</summary>
        public Bridge Bridge
        {
            get { return _bridge; }
            set { _bridge = value; }
        }

        public DataSharing DataSharing
        {
            get { return _dataSharing; }
            set { _dataSharing = value; }
        }

        public CompactSerialization CompactSerialization
        {
            get { return _compactSerialization; }
            set { _compactSerialization = value; }
        }

        public Security Security
        {
            get { return _security; }
            set { _security = value; }
        }

        /// <summary>A deep copy: nothing of the copy is shared with this configuration.</summary>
        public object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }
}
