// Stand-in for the GardaRia cache service: the server side of ICacheServer, answering from the
// caches it holds. Registered caches live in config.ncconf in the data folder, in the form the
// tools use; the manager's form is converted to and from it (ConfigConverter), so a cache changed
// by either shows in the other. A user registers a cache by writing that file, or through the
// tools and the manager. A running cache publishes its items (a Web.Caching.Cache) at
// tcp://BIND:PORT/Cache/<id> until it stops; which caches run is kept in memory, and a cache whose
// configuration says auto-start runs from the moment the service starts. Deployed assemblies go
// to deploy/<cache>/. Node security and the node's administrators live in security.ncconf; while
// security is enabled, a call that carries credentials is refused unless they are an
// administrator's. This file holds the caches; CacheServer.Client.cs the node's client
// configuration and CacheServer.Node.cs the node itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using Alachisoft.GardaRia.Caching.Statistics;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Common.Net;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Web.Caching;

namespace CacheServiceStub
{
    internal partial class CacheServer : RemoteCacheServer, ICacheServer
    {
        /// <summary>A cache this service runs: the items it publishes, and whether its start is complete.</summary>
        private class RunningCache
        {
            public Cache Items;
            public bool Started;
        }

        private readonly object _sync = new object();
        private readonly string _bindAddress;
        private readonly int _port;
        private readonly int _shutdownTimeout;
        private readonly string _dataFolder;
        private readonly Dictionary<string, CacheServerConfig> _caches = new Dictionary<string, CacheServerConfig>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, RunningCache> _running = new Dictionary<string, RunningCache>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _clearing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private NodeSecurity _security = new NodeSecurity();
        private string _localCacheIP;
        private string _source;

        /// <summary>The SNMP agents of the running caches and bridges; set as the service starts.</summary>
        internal SnmpAgent Snmp { get; set; }

        public CacheServer(string bindAddress, int port, int shutdownTimeout, string dataFolder)
        {
            _bindAddress = bindAddress;
            _port = port;
            _shutdownTimeout = shutdownTimeout;
            _dataFolder = dataFolder;
            Load();
            foreach (CacheServerConfig config in _caches.Values)
            {
                if (config.CacheSettings.AutoStartCacheOnServiceStartup && IsServerNode(config))
                    Publish(config.CacheSettings.Name, true);
            }
        }

        private string ConfigPath
        {
            get { return Path.Combine(_dataFolder, "config.ncconf"); }
        }

        private string SecurityPath
        {
            get { return Path.Combine(_dataFolder, "security.ncconf"); }
        }

        /// <summary>The root objects of a file in the data folder; none when it does not exist.</summary>
        private static object[] Read(string path, Type rootType)
        {
            if (!File.Exists(path)) return new object[0];
            ConfigurationBuilder builder = new ConfigurationBuilder(path);
            builder.RegisterRootConfigurationObject(rootType);
            builder.ReadConfiguration();
            return builder.Configuration ?? new object[0];
        }

        /// <summary>Reads the registered caches and the node's security from the data folder.</summary>
        private void Load()
        {
            _caches.Clear();
            foreach (CacheServerConfig config in Read(ConfigPath, typeof(CacheServerConfig)))
                _caches[config.CacheSettings.Name] = config;
            _security = new NodeSecurity();
            foreach (NodeSecurity security in Read(SecurityPath, typeof(NodeSecurity)))
                _security = security;
        }

        /// <summary>
        /// While node security is enabled, only an administrator's credentials may change the node.
        /// </summary>
        private void CheckRights(byte[] userId, byte[] password)
        {
            CheckRights(EncryptionUtil.Decrypt(userId), EncryptionUtil.Decrypt(password));
        }

        private void CheckRights(string userId, string password)
        {
            if (!HasRights(userId, password))
                throw new SecurityException("You do not have sufficient rights to perform this operation on " + _bindAddress + ".");
        }

        /// <summary>Whether the credentials may change this node; the bridge server asks it too.</summary>
        internal bool HasRights(string userId, string password)
        {
            lock (_sync) return !_security.Enabled || _security.IsAdministrator(userId, password);
        }

        /// <summary>The service lives as long as its process.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void SaveCaches()
        {
            new ConfigurationBuilder(ConfigPath).WriteConfiguration(new List<CacheServerConfig>(_caches.Values).ToArray());
        }

        private CacheServerConfig Registered(string cacheId)
        {
            CacheServerConfig config;
            if (cacheId == null || !_caches.TryGetValue(cacheId, out config))
                throw new ManagementException("Cache '" + cacheId + "' is not registered on " + _bindAddress + ".");
            return config;
        }

        private static bool IsClustered(CacheServerConfig config)
        {
            return config.CacheSettings.CacheType == "clustered-cache";
        }

        private static ServerNode[] ServerNodes(CacheServerConfig config)
        {
            ServerNode[] nodes = config.CacheDeployment != null && config.CacheDeployment.Servers != null ? config.CacheDeployment.Servers.NodesList : null;
            return nodes ?? new ServerNode[0];
        }

        /// <summary>A local cache runs where it is registered; a clustered one on the nodes it names.</summary>
        private bool IsServerNode(CacheServerConfig config)
        {
            return !IsClustered(config) || Array.Exists(ServerNodes(config), node => Nodes.IsThisNode(node.IP, _bindAddress));
        }

        /// <summary>The port a clustered cache's nodes talk on, and how many after it they may use.</summary>
        private static Alachisoft.GardaRia.Config.Dom.Channel ClusterChannel(CacheServerConfig config)
        {
            Alachisoft.GardaRia.Config.NewDom.CacheTopology topology = config.CacheSettings.CacheTopology;
            return topology != null && topology.Channel != null ? topology.Channel : new Alachisoft.GardaRia.Config.Dom.Channel();
        }

        /// <summary>Publishes a new, empty item store for the cache.</summary>
        private void Publish(string cacheId, bool started)
        {
            RunningCache cache = new RunningCache { Items = new Cache(), Started = started };
            RemotingServices.Marshal(cache.Items, Cache.ObjectUri(cacheId));
            _running[cacheId] = cache;
        }

        private void Unpublish(string cacheId)
        {
            RunningCache cache;
            if (_running.TryGetValue(cacheId, out cache))
            {
                RemotingServices.Disconnect(cache.Items);
                _running.Remove(cacheId);
            }
        }

        /// <summary>The ids of the caches that run, for whoever reports on them.</summary>
        internal List<string> RunningCacheIds()
        {
            lock (_sync)
            {
                List<string> ids = new List<string>();
                foreach (KeyValuePair<string, RunningCache> cache in _running)
                {
                    if (cache.Value.Started)
                        ids.Add(_caches[cache.Key].CacheSettings.Name);
                }
                return ids;
            }
        }

        /// <summary>The items of a running cache, for whoever reports on them; null when it does not run.</summary>
        internal Cache RunningItems(string cacheId)
        {
            lock (_sync)
            {
                RunningCache cache;
                return cacheId != null && _running.TryGetValue(cacheId, out cache) && cache.Started ? cache.Items : null;
            }
        }

        public string GetClusterIP()
        {
            return _bindAddress;
        }

        public string Source
        {
            set { lock (_sync) _source = value; }
        }

        public bool Authorize(byte[] userId, byte[] password)
        {
            return HasRights(EncryptionUtil.Decrypt(userId), EncryptionUtil.Decrypt(password));
        }

        public bool IsRunning(string cacheId)
        {
            lock (_sync)
            {
                RunningCache cache;
                return cacheId != null && _running.TryGetValue(cacheId, out cache) && cache.Started;
            }
        }

        public bool IsCacheRegistered(string cacheId)
        {
            lock (_sync) return cacheId != null && _caches.ContainsKey(cacheId);
        }

        public CacheServerConfig GetNewConfiguration(string cacheId)
        {
            lock (_sync)
            {
                CacheServerConfig config;
                return cacheId != null && _caches.TryGetValue(cacheId, out config) ? config : null;
            }
        }

        /// <summary>The manager's form of a registered cache, as this node sees it.</summary>
        private Alachisoft.GardaRia.Config.Dom.CacheServerConfig ToDom(CacheServerConfig config)
        {
            Alachisoft.GardaRia.Config.Dom.CacheServerConfig dom = ConfigConverter.ToDom(config);
            RunningCache cache;
            dom.IsRegistered = true;
            dom.IsRunning = _running.TryGetValue(config.CacheSettings.Name, out cache) && cache.Started;
            return dom;
        }

        public Alachisoft.GardaRia.Config.Dom.CacheServerConfig GetCacheConfiguration(string cacheId)
        {
            lock (_sync)
            {
                CacheServerConfig config;
                return cacheId != null && _caches.TryGetValue(cacheId, out config) ? ToDom(config) : null;
            }
        }

        public IDictionary GetCacheProps(byte[] userId, byte[] password)
        {
            CheckRights(userId, password);
            lock (_sync)
            {
                Hashtable caches = new Hashtable();
                foreach (CacheServerConfig config in _caches.Values)
                    caches[config.CacheSettings.Name] = ToDom(config);
                return caches;
            }
        }

        public ArrayList GetRunningCaches(string userId, string password)
        {
            CheckRights(userId, password);
            return new ArrayList(RunningCacheIds());
        }

        /// <summary>
        /// A tool's registration raises the configuration's id above the one registered, unless the
        /// tool already did, so the manager sees the server's copy as newer than its own. The
        /// manager's registration keeps the id of the manager's copy (<paramref name="keepId"/>).
        /// </summary>
        private bool Register(string cacheId, CacheServerConfig config, bool overwrite, bool keepId, byte[] userId, byte[] password)
        {
            CheckRights(userId, password);
            lock (_sync)
            {
                CacheServerConfig registered;
                if (_caches.TryGetValue(cacheId, out registered) && !overwrite)
                    return false;
                double configId = registered != null ? registered.CacheSettings.ConfigID : 0;
                config.CacheSettings.Name = cacheId;
                if (!keepId)
                    config.CacheSettings.ConfigID = Math.Max(config.CacheSettings.ConfigID, configId + 1);
                _caches[cacheId] = config;
                SaveCaches();
                return true;
            }
        }

        public bool RegisterCache(string cacheId, CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply)
        {
            CheckRights(userId, password);
            if (IsCacheRegistered(cacheId) && !overwrite)
                throw new ManagementException("Cache '" + cacheId + "' is already registered on " + _bindAddress + ".");
            return Register(cacheId, config, overwrite, false, userId, password);
        }

        /// <summary>
        /// A local cache runs on the address the manager reaches this node by
        /// (<see cref="SetLocalCacheIP"/>, as an IP address), or on this node's own.
        /// </summary>
        public bool RegisterCache(string cacheId, Alachisoft.GardaRia.Config.Dom.CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply)
        {
            CacheServerConfig newDom = ConfigConverter.ToNewDom(config);
            if (!IsClustered(newDom))
            {
                lock (_sync)
                    newDom.CacheDeployment.Servers.NodesList = new[] { new ServerNode((_localCacheIP != null ? Nodes.AddressOf(_localCacheIP) : null) ?? _bindAddress, false) };
            }
            return Register(cacheId, newDom, overwrite, true, userId, password);
        }

        public bool RegisterCache(string cacheId, Alachisoft.GardaRia.Config.Dom.CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply, bool isLocalNode)
        {
            if (isLocalNode && config.Cluster != null && !config.Cluster.NodeIdentities.Exists(node => Nodes.IsThisNode(node.NodeName, _bindAddress)))
                throw new ManagementException(_bindAddress + " is not a server node of cache '" + cacheId + "'.");
            return RegisterCache(cacheId, config, partId, overwrite, userId, password, isHotApply);
        }

        /// <summary>A graceful stop and a plain one are the same here: no request is ever under way.</summary>
        public void UnregisterCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool isGraceful, bool removeServerOnly)
        {
            CheckRights(userId, password);
            lock (_sync)
            {
                string name = Registered(cacheId).CacheSettings.Name;
                Unpublish(name);
                _caches.Remove(name);
                SaveCaches();
            }
            if (!removeServerOnly)
                RemoveCacheFromClientConfig(cacheId);
        }

        public void SetLocalCacheIP(string ip)
        {
            lock (_sync) _localCacheIP = ip;
        }

        /// <summary>
        /// A running cache keeps its kind, topology, cluster port and process; everything else may change.
        /// </summary>
        public string CanApplyHotConfiguration(string cacheId, Alachisoft.GardaRia.Config.Dom.CacheServerConfig config)
        {
            CacheServerConfig registered = GetNewConfiguration(cacheId);
            if (registered == null)
                return "Cache '" + cacheId + "' is not registered on " + _bindAddress + ".";
            CacheServerConfig applied = ConfigConverter.ToNewDom(config);
            if (applied.CacheSettings.CacheTopology.Topology != registered.CacheSettings.CacheTopology.Topology)
                return "The topology of cache '" + cacheId + "' cannot change while it runs.";
            if (IsClustered(registered) && ClusterChannel(applied).TcpPort != ClusterChannel(registered).TcpPort)
                return "The cluster port of cache '" + cacheId + "' cannot change while it runs.";
            if (applied.CacheSettings.InProc != registered.CacheSettings.InProc)
                return "Cache '" + cacheId + "' cannot move in or out of its clients' process while it runs.";
            return null;
        }

        public void StartCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool twoPhaseInitialization)
        {
            CheckRights(userId, password);
            lock (_sync)
            {
                CacheServerConfig config = Registered(cacheId);
                string name = config.CacheSettings.Name;
                if (_running.ContainsKey(name))
                    throw new ManagementException("Cache '" + name + "' is already running on " + _bindAddress + ".");
                if (!IsServerNode(config))
                    throw new ManagementException(_bindAddress + " is not a server node of cache '" + name + "'.");
                Publish(name, !twoPhaseInitialization);
            }
        }

        /// <summary>
        /// Completes a two-phase start; a cache the manager started in one phase is already
        /// complete and stays so.
        /// </summary>
        public void StartCachePhase2(string cacheId)
        {
            lock (_sync)
            {
                string name = Registered(cacheId).CacheSettings.Name;
                RunningCache cache;
                if (!_running.TryGetValue(name, out cache))
                    throw new ManagementException("Cache '" + name + "' is not starting on " + _bindAddress + ".");
                cache.Started = true;
            }
        }

        /// <summary>Stopping a cache that does not run leaves it stopped.</summary>
        public override void StopCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool isGracefulShutdown)
        {
            CheckRights(userId, password);
            lock (_sync) Unpublish(Registered(cacheId).CacheSettings.Name);
        }

        /// <summary>
        /// A cache not registered here is Stopped, a registered one that does not run Registered.
        /// A running clustered cache is coordinated by the first of its nodes that runs it; this
        /// asks the nodes before this one, outside the lock, as they may be asking this one.
        /// </summary>
        public StatusInfo GetCacheStatus(string cacheId, string partitionId)
        {
            CacheServerConfig config;
            StatusInfo status;
            lock (_sync)
            {
                RunningCache cache = null;
                if (cacheId == null || !_caches.TryGetValue(cacheId, out config))
                    return new StatusInfo(CacheStatus.Stopped);
                status = new StatusInfo(!_running.TryGetValue(cacheId, out cache) ? CacheStatus.Registered
                    : cache.Started ? CacheStatus.Running : CacheStatus.Starting);
                status.ConfigID = config.CacheSettings.ConfigID;
            }
            if (status.IsRunning && IsClustered(config))
            {
                foreach (ServerNode node in ServerNodes(config))
                {
                    if (Nodes.IsThisNode(node.IP, _bindAddress))
                    {
                        status.IsCoordinator = true;
                        break;
                    }
                    if (Nodes.RunsCache(node.IP, _port, config.CacheSettings.Name))
                        break;
                }
            }
            return status;
        }

        /// <summary>
        /// A clustered cache's members are its nodes that run it (asked outside the lock), each at
        /// the cluster port, in the partition it belongs to.
        /// </summary>
        public CacheStatistics GetStatistics(string cacheId)
        {
            CacheServerConfig config;
            lock (_sync)
            {
                if (!IsRunning(cacheId)) return null;
                config = _caches[cacheId];
            }
            string name = config.CacheSettings.Name;
            string topology = config.CacheSettings.CacheTopology.Topology;
            if (!IsClustered(config))
                return new CacheStatistics(name, topology);

            int clusterPort = ClusterChannel(config).TcpPort;
            NodeInfo localNode = null;
            ArrayList members = new ArrayList();
            foreach (ServerNode node in ServerNodes(config))
            {
                bool isThisNode = Nodes.IsThisNode(node.IP, _bindAddress);
                string address = Nodes.AddressOf(node.IP);
                if (address == null || !isThisNode && !Nodes.RunsCache(node.IP, _port, name)) continue;
                NodeInfo member = new NodeInfo(new Address(address, clusterPort), node.PartitionId);
                members.Add(member);
                if (isThisNode) localNode = member;
            }
            return new ClusterCacheStatistics(name, topology, localNode, members);
        }

        public Hashtable GetSnmpPorts()
        {
            return Snmp.CachePorts();
        }

        /// <summary>
        /// The cache's items start afresh: a new, empty store is published in place of the old. A
        /// clustered cache is cleared on every node: the other nodes that run it are asked in turn
        /// (outside the lock); one asked back while its own clear is under way has nothing left to do.
        /// </summary>
        public void ClearCache(string cacheId)
        {
            CacheServerConfig config;
            string name;
            lock (_sync)
            {
                config = Registered(cacheId);
                name = config.CacheSettings.Name;
                if (_clearing.Contains(name)) return;
                RunningCache cache;
                if (!_running.TryGetValue(name, out cache) || !cache.Started)
                    throw new ManagementException("Cache '" + name + "' is not running on " + _bindAddress + ".");
                Unpublish(name);
                Publish(name, true);
                _clearing.Add(name);
            }
            try
            {
                foreach (ServerNode node in IsClustered(config) ? ServerNodes(config) : new ServerNode[0])
                {
                    if (!Nodes.IsThisNode(node.IP, _bindAddress) && Nodes.RunsCache(node.IP, _port, name))
                        Nodes.ClearCache(node.IP, _port, name);
                }
            }
            finally
            {
                lock (_sync) _clearing.Remove(name);
            }
        }

        /// <summary>
        /// Each node keeps the items its clients gave it, so there is nothing to move; what is
        /// checked is that the cache is a running partitioned one.
        /// </summary>
        public void BalanceDataloadOnCache(string cacheId)
        {
            lock (_sync)
            {
                CacheServerConfig config = Registered(cacheId);
                string topology = config.CacheSettings.CacheTopology.Topology;
                if (topology != "partitioned-server" && topology != "partitioned-replicas-server")
                    throw new ManagementException("Cache '" + cacheId + "' is not partitioned.");
                if (!IsRunning(cacheId))
                    throw new ManagementException("Cache '" + cacheId + "' is not running on " + _bindAddress + ".");
            }
        }

        public void MakeCacheActive(string cacheId, bool active)
        {
            lock (_sync)
            {
                CacheServerConfig config = Registered(cacheId);
                if (config.CacheSettings.Bridge == null)
                    throw new ManagementException("Cache '" + cacheId + "' is not connected to a bridge.");
                config.CacheSettings.Bridge.IsBridgeTargetCache = !active;
                config.CacheSettings.Bridge.Status = active ? "active" : "passive";
                SaveCaches();
            }
        }

        public bool IsBridgeTargetCache(string cacheId)
        {
            lock (_sync)
            {
                CacheServerConfig config = Registered(cacheId);
                return config.CacheSettings.Bridge != null && config.CacheSettings.Bridge.IsBridgeTargetCache;
            }
        }

        public void CopyAssemblies(string cacheName, string assemblyFileName, byte[] buffer)
        {
            string folder = Path.Combine(_dataFolder, "deploy", cacheName.ToLowerInvariant());
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(assemblyFileName)), buffer);
        }

        private string CredentialsPath
        {
            get { return Path.Combine(_dataFolder, "credentials.ncconf"); }
        }

        public void GetUserSecurityCredentials(string cacheId, ref string[] users, ref string[] passwords)
        {
            lock (_sync)
            {
                Registered(cacheId);
                List<string> ids = new List<string>();
                List<string> secrets = new List<string>();
                foreach (CacheCredentials credentials in Read(CredentialsPath, typeof(CacheCredentials)))
                {
                    if (!string.Equals(credentials.Cache, cacheId, StringComparison.OrdinalIgnoreCase) || credentials.Users == null) continue;
                    foreach (CacheUser user in credentials.Users)
                    {
                        ids.Add(user.Id);
                        secrets.Add(user.Password);
                    }
                }
                users = ids.ToArray();
                passwords = secrets.ToArray();
            }
        }

        /// <summary>The cache's users become exactly the ones given.</summary>
        public void UpdateUserSecurityCredentials(string cacheId, string[] users, string[] passwords)
        {
            lock (_sync)
            {
                string name = Registered(cacheId).CacheSettings.Name;
                List<object> entries = new List<object>();
                foreach (CacheCredentials credentials in Read(CredentialsPath, typeof(CacheCredentials)))
                {
                    if (!string.Equals(credentials.Cache, name, StringComparison.OrdinalIgnoreCase))
                        entries.Add(credentials);
                }
                List<CacheUser> cacheUsers = new List<CacheUser>();
                for (int i = 0; users != null && i < users.Length; i++)
                    cacheUsers.Add(new CacheUser { Id = users[i], Password = passwords != null && i < passwords.Length ? passwords[i] : null });
                entries.Add(new CacheCredentials { Cache = name, Users = cacheUsers.ToArray() });
                new ConfigurationBuilder(CredentialsPath).WriteConfiguration(entries.ToArray());
            }
        }

        /// <summary>
        /// Reads config.ncconf and security.ncconf again; a cache no longer registered stops, the
        /// others keep running or not.
        /// </summary>
        public void ReloadSrvcConfig()
        {
            lock (_sync)
            {
                Load();
                foreach (string cacheId in new List<string>(_running.Keys))
                {
                    if (!_caches.ContainsKey(cacheId))
                        Unpublish(cacheId);
                }
            }
        }

        /// <summary>A client is done with the server; nothing is held for it.</summary>
        public void Dispose()
        {
        }
    }
}
