// Stand-in for the GardaRia bridge service: the server side of IBridgeServer, answering from the
// bridges it holds. Registered bridges live in bridge.ncconf in the data folder (a user registers
// one by writing that file, or through the manager); running bridges are kept in memory, and a
// bridge whose configuration says auto-start runs from the moment the service starts. It
// replicates no data: starting, stopping and role changes change the bridge's state and its
// configuration only. Its node security is the cache service's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Runtime.Exceptions;

namespace CacheServiceStub
{
    internal class BridgeServer : RemoteBridgeServer, IBridgeServer
    {
        private readonly object _sync = new object();
        private readonly string _bindAddress;
        private readonly int _port;
        private readonly int _shutdownTimeout;
        private readonly string _path;
        private readonly CacheServer _cacheServer;
        private readonly Dictionary<string, BridgeConfiguration> _bridges = new Dictionary<string, BridgeConfiguration>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _running = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public BridgeServer(string bindAddress, int port, int shutdownTimeout, string dataFolder, CacheServer cacheServer)
        {
            _bindAddress = bindAddress;
            _port = port;
            _shutdownTimeout = shutdownTimeout;
            _cacheServer = cacheServer;
            _path = Path.Combine(dataFolder, "bridge.ncconf");
            if (File.Exists(_path))
            {
                ConfigurationBuilder builder = new ConfigurationBuilder(_path);
                builder.RegisterRootConfigurationObject(typeof(BridgeConfiguration));
                builder.ReadConfiguration();
                if (builder.Configuration != null)
                {
                    foreach (BridgeConfiguration config in builder.Configuration)
                    {
                        // A bridge with no cache yet reports an empty list of them.
                        if (config.TargetCacheConfigList == null)
                            config.TargetCacheConfigList = new List<TargetCacheCofiguration>();
                        _bridges[config.ID] = config;
                        if (config.AutoStart)
                            _running.Add(config.ID);
                    }
                }
            }
        }

        /// <summary>The service lives as long as its process.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void Save()
        {
            new ConfigurationBuilder(_path).WriteConfiguration(new List<BridgeConfiguration>(_bridges.Values).ToArray());
        }

        private BridgeConfiguration Registered(string bridgeId)
        {
            BridgeConfiguration config;
            if (bridgeId == null || !_bridges.TryGetValue(bridgeId, out config))
                throw new ManagementException("Bridge '" + bridgeId + "' is not registered on " + _bindAddress + ".");
            return config;
        }

        private TargetCacheCofiguration Target(BridgeConfiguration config, string cacheId)
        {
            TargetCacheCofiguration target = config.TargetCacheConfigList == null ? null
                : config.TargetCacheConfigList.Find(cache => string.Equals(cache.CacheID, cacheId, StringComparison.OrdinalIgnoreCase));
            if (target == null)
                throw new ManagementException("Cache '" + cacheId + "' is not a cache of bridge '" + config.ID + "'.");
            return target;
        }

        /// <summary>The ids of the bridges that run, for whoever reports on them.</summary>
        internal List<string> RunningBridgeIds()
        {
            lock (_sync) return new List<string>(_running);
        }

        public int GetBridgeServerPort()
        {
            return _port;
        }

        public bool Authorize(byte[] userId, byte[] password)
        {
            return _cacheServer.HasRights(EncryptionUtil.Decrypt(userId), EncryptionUtil.Decrypt(password));
        }

        public BridgeStatus GetBridgeStatus(string bridgeId)
        {
            lock (_sync)
            {
                if (bridgeId == null || !_bridges.ContainsKey(bridgeId))
                    return new BridgeStatus(BridgeStatus.NotRegistered);
                return new BridgeStatus(_running.Contains(bridgeId) ? BridgeStatus.Running : BridgeStatus.Stopped);
            }
        }

        public Hashtable GetBridges()
        {
            lock (_sync)
            {
                Hashtable bridges = new Hashtable();
                foreach (BridgeConfiguration config in _bridges.Values)
                    bridges[config.ID] = config;
                return bridges;
            }
        }

        public BridgeConfiguration GetBridgeConfiguration(string bridgeId)
        {
            lock (_sync)
            {
                BridgeConfiguration config;
                return bridgeId != null && _bridges.TryGetValue(bridgeId, out config) ? config : null;
            }
        }

        public Hashtable GetSnmpPorts()
        {
            return _cacheServer.Snmp.BridgePorts();
        }

        /// <summary>The active node is the one the bridge's configuration names.</summary>
        public bool IsActiveNode(string bridgeId)
        {
            lock (_sync)
            {
                BridgeConfiguration config = Registered(bridgeId);
                return _running.Contains(bridgeId) && Nodes.IsThisNode(config.BridgeActive, _bindAddress);
            }
        }

        /// <summary>The bridge replicates nothing, so a running one takes the new configuration at once.</summary>
        public void RegisterBridge(BridgeConfiguration config, bool overwrite, bool isHotApply)
        {
            lock (_sync)
            {
                if (_bridges.ContainsKey(config.ID) && !overwrite)
                    throw new ManagementException("Bridge '" + config.ID + "' is already registered on " + _bindAddress + ".");
                _bridges[config.ID] = config;
                Save();
            }
        }

        public void UnRegisterBridge(string bridgeId)
        {
            lock (_sync)
            {
                string id = Registered(bridgeId).ID;
                _running.Remove(id);
                _bridges.Remove(id);
                Save();
            }
        }

        public void StartBridge(string bridgeId, byte[] userId, byte[] password)
        {
            if (!Authorize(userId, password))
                throw new SecurityException("You do not have sufficient rights to perform this operation on " + _bindAddress + ".");
            lock (_sync)
            {
                string id = Registered(bridgeId).ID;
                if (_running.Contains(id))
                    throw new ManagementException("Bridge '" + id + "' is already running on " + _bindAddress + ".");
                _running.Add(id);
            }
        }

        /// <summary>A stopped bridge stays stopped; there is nothing queued to finish gracefully.</summary>
        public override void StopBridge(string bridgeId, bool isGracefulDown)
        {
            lock (_sync)
            {
                _running.Remove(Registered(bridgeId).ID);
            }
        }

        /// <summary>
        /// Connects or disconnects the cache, makes it active or passive, or makes it the master
        /// (and the bridge's other caches not).
        /// </summary>
        public void ReplicatorRoleChange(string bridgeId, string cacheId, int bridgeReplicatorRoleValue)
        {
            lock (_sync)
            {
                BridgeConfiguration config = Registered(bridgeId);
                TargetCacheCofiguration target = Target(config, cacheId);
                switch (bridgeReplicatorRoleValue)
                {
                    case BridgeCacheOperation.Connect: target.IsConnected = true; break;
                    case BridgeCacheOperation.Disconnect: target.IsConnected = false; break;
                    case BridgeCacheOperation.Make_Active: target.Status = "active"; break;
                    case BridgeCacheOperation.Make_Passive: target.Status = "passive"; break;
                    case BridgeCacheOperation.Make_Master:
                        foreach (TargetCacheCofiguration cache in config.TargetCacheConfigList)
                            cache.IsMaster = cache == target;
                        break;
                    default:
                        throw new ManagementException("Unknown role " + bridgeReplicatorRoleValue + " for cache '" + cacheId + "'.");
                }
                Save();
            }
        }

        /// <summary>
        /// The bridge carries no data to copy; what is checked is that it runs and the cache is
        /// one of its connected caches.
        /// </summary>
        public void StartStateTransfer(string bridgeId, string cacheId)
        {
            lock (_sync)
            {
                BridgeConfiguration config = Registered(bridgeId);
                if (!_running.Contains(config.ID))
                    throw new ManagementException("Bridge '" + config.ID + "' is not running on " + _bindAddress + ".");
                if (!Target(config, cacheId).IsConnected)
                    throw new ManagementException("Cache '" + cacheId + "' is not connected to bridge '" + config.ID + "'.");
            }
        }

        /// <summary>The --shutdown-timeout the service was started with.</summary>
        public int GetShutdownTimeout()
        {
            return _shutdownTimeout;
        }
    }
}
