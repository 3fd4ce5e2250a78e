// Part of the stand-in for the GardaRia cache service: the node's configuration as a client of
// caches (how it connects, and for each cache it is a client of, the servers it reaches the cache
// on). Kept in client.ncconf in the data folder; a node that has none has the default connection
// settings on this service's port and is a client of no cache. Each change raises its config-id.
using System;
using System.Collections.Generic;
using System.IO;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Runtime.Exceptions;
using DomCacheServer = Alachisoft.GardaRia.Management.ClientConfiguration.Dom.CacheServer;

namespace CacheServiceStub
{
    internal partial class CacheServer
    {
        private string ClientPath
        {
            get { return Path.Combine(_dataFolder, "client.ncconf"); }
        }

        private ClientConfiguration ReadClientConfiguration()
        {
            ClientConfiguration configuration = new ClientConfiguration();
            foreach (ClientConfiguration stored in Read(ClientPath, typeof(ClientConfiguration)))
                configuration = stored;
            if (configuration.NodeConfiguration == null)
                configuration.NodeConfiguration = new NodeConfiguration { ServerPort = _port };
            return configuration;
        }

        private void SaveClientConfiguration(ClientConfiguration configuration)
        {
            configuration.ConfigID++;
            new ConfigurationBuilder(ClientPath).WriteConfiguration(new object[] { configuration });
        }

        /// <summary>The entry of a cache the node is a client of; a new one when it is of none.</summary>
        private static CacheConfiguration Entry(ClientConfiguration configuration, string cacheId)
        {
            CacheConfiguration cache;
            if (!configuration.CacheConfigurationsMap.TryGetValue(cacheId.ToLower(), out cache))
            {
                cache = new CacheConfiguration { CacheId = cacheId };
                configuration.CacheConfigurationsMap[cacheId.ToLower()] = cache;
            }
            return cache;
        }

        /// <summary>The node's settings, with the cache's entry only.</summary>
        public ClientConfiguration GetClientConfiguration(string cacheId)
        {
            lock (_sync)
            {
                ClientConfiguration stored = ReadClientConfiguration();
                ClientConfiguration configuration = new ClientConfiguration();
                configuration.ConfigID = stored.ConfigID;
                configuration.BindIp = stored.BindIp;
                configuration.NodeConfiguration = stored.NodeConfiguration;
                CacheConfiguration cache;
                if (stored.CacheConfigurationsMap.TryGetValue(cacheId.ToLower(), out cache))
                    configuration.CacheConfigurationsMap[cacheId.ToLower()] = cache;
                return configuration;
            }
        }

        public void UpdateClientConfiguration(string cacheId, ClientConfiguration configuration)
        {
            lock (_sync)
            {
                ClientConfiguration stored = ReadClientConfiguration();
                stored.BindIp = configuration.BindIp;
                if (configuration.NodeConfiguration != null)
                    stored.NodeConfiguration = configuration.NodeConfiguration;
                CacheConfiguration cache;
                if (configuration.CacheConfigurationsMap != null && configuration.CacheConfigurationsMap.TryGetValue(cacheId.ToLower(), out cache))
                {
                    cache.CacheId = cacheId;
                    stored.CacheConfigurationsMap[cacheId.ToLower()] = cache;
                }
                SaveClientConfiguration(stored);
            }
        }

        public int GetClientConfigId()
        {
            lock (_sync) return ReadClientConfiguration().ConfigID;
        }

        public void RemoveCacheFromClientConfig(string cacheId)
        {
            lock (_sync)
            {
                ClientConfiguration stored = ReadClientConfiguration();
                if (stored.CacheConfigurationsMap.Remove(cacheId.ToLower()))
                    SaveClientConfiguration(stored);
            }
        }

        /// <summary>The servers after the removed one move up in priority.</summary>
        public void RemoveCacheServerFromClientConfig(string cacheId, string serverName)
        {
            lock (_sync)
            {
                ClientConfiguration stored = ReadClientConfiguration();
                CacheConfiguration cache;
                if (!stored.CacheConfigurationsMap.TryGetValue(cacheId.ToLower(), out cache))
                    throw new ManagementException(_bindAddress + " is not a client of cache '" + cacheId + "'.");
                List<DomCacheServer> servers = new List<DomCacheServer>(cache.Servers);
                servers.RemoveAll(server => string.Equals(server.ServerName, serverName, StringComparison.OrdinalIgnoreCase));
                for (int i = 0; i < servers.Count; i++)
                    servers[i].Priority = i;
                cache.Servers = servers.ToArray();
                SaveClientConfiguration(stored);
            }
        }

        public void UpdateClientServersList(string cacheId, CacheServerList serversPriorityList, string serverRuntimeContext)
        {
            lock (_sync)
            {
                ClientConfiguration stored = ReadClientConfiguration();
                CacheConfiguration cache = Entry(stored, cacheId);
                cache.ServersPriorityList = serversPriorityList.ServersList;
                cache.ServerRuntimeContext = serverRuntimeContext == "1" ? RtContextValue.GARDARIA : RtContextValue.JVCACHE;
                SaveClientConfiguration(stored);
            }
        }

        public void UpdateClientServersList(string cacheId, string[] servers, ref string xml, string clientCacheId, bool loadBalance)
        {
            lock (_sync)
            {
                ClientConfiguration stored = ReadClientConfiguration();
                CacheConfiguration cache = Entry(stored, cacheId);
                List<DomCacheServer> list = new List<DomCacheServer>();
                for (int i = 0; i < servers.Length; i++)
                    list.Add(new DomCacheServer { ServerName = servers[i], Priority = i });
                cache.Servers = list.ToArray();
                cache.ClientCacheId = clientCacheId;
                cache.LoadBalance = loadBalance;
                SaveClientConfiguration(stored);
                xml = File.ReadAllText(ClientPath);
            }
        }

        /// <summary>
        /// A node is a registered client of a cache when it has an entry for it; one that names no
        /// server, or a client cache not registered here, was registered with wrong input. A node
        /// with a client cache has it enabled while the client cache its entry names runs, and
        /// disabled while it is stopped or, once disabled, no longer named but still registered.
        /// </summary>
        public ClientNodeStatusWrapper GetClientNodeStatus(string cacheId)
        {
            lock (_sync)
            {
                CacheConfiguration cache;
                if (!ReadClientConfiguration().CacheConfigurationsMap.TryGetValue(cacheId.ToLower(), out cache))
                    return new ClientNodeStatusWrapper(ClientNodeStatus.NotRegistered);
                if (cache.ServersPriorityList.Count == 0 || !string.IsNullOrEmpty(cache.ClientCacheId) && !_caches.ContainsKey(cache.ClientCacheId))
                    return new ClientNodeStatusWrapper(ClientNodeStatus.RegisteredWithWrongInput);
                if (!string.IsNullOrEmpty(cache.ClientCacheId))
                    return new ClientNodeStatusWrapper(IsRunning(cache.ClientCacheId) ? ClientNodeStatus.Enabled : ClientNodeStatus.Disabled);
                foreach (Alachisoft.GardaRia.Config.NewDom.CacheServerConfig config in _caches.Values)
                {
                    if (config.CacheSettings.CacheTopology.Topology == "client-cache")
                        return new ClientNodeStatusWrapper(ClientNodeStatus.Disabled);
                }
                return new ClientNodeStatusWrapper(ClientNodeStatus.Running);
            }
        }

        /// <summary>The client configuration's bind address, else the client/server channel's.</summary>
        public string GetBindIP()
        {
            lock (_sync)
            {
                string bindIp = ReadClientConfiguration().BindIp;
                return !string.IsNullOrEmpty(bindIp) ? bindIp : Binding().ClientServer;
            }
        }
    }
}
