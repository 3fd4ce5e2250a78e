using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Management.ClientConfiguration.Dom
{
    /// <summary>
    /// How a client node reaches one cache: the servers in order of priority, the client cache it
    /// keeps in front of it, and its default providers.
    /// </summary>
    [Serializable]
    public class CacheConfiguration
    {
        private string _cacheId;
        private string _bindIp;
        private string _clientCacheId;
        private bool _clientCacheIsOptimistic;
        private bool _loadBalance;
        private string _defaultReadThruProvider = string.Empty;
        private string _defaultWriteThruProvider = string.Empty;
        private RtContextValue _serverRuntimeContext;
        private Dictionary<int, CacheServer> _serversPriorityList = new Dictionary<int, CacheServer>();

        /// <summary>The cache's id.</summary>
        [ConfigurationAttribute("id")]
        public string CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        /// <summary>The address the client binds to; kept with the node, not here.</summary>
        public string BindIp
        {
            get { return _bindIp; }
            set { _bindIp = value; }
        }

        /// <summary>The client cache kept in front of the cache; empty for none.</summary>
        [ConfigurationAttribute("client-cache-id")]
        public string ClientCacheId
        {
            get { return _clientCacheId; }
            set { _clientCacheId = value; }
        }

        /// <summary>Whether the client cache is synchronized optimistically rather than pessimistically.</summary>
        [ConfigurationAttribute("client-cache-syncmode-optimistic")]
        public bool ClientCacheIsOptimistic
        {
            get { return _clientCacheIsOptimistic; }
            set { _clientCacheIsOptimistic = value; }
        }

        /// <summary>Whether the client spreads its connections over the servers rather than following their order.</summary>
        [ConfigurationAttribute("load-balance")]
        public bool LoadBalance
        {
            get { return _loadBalance; }
            set { _loadBalance = value; }
        }

        /// <summary>The read-thru provider the client uses by default; empty for none.</summary>
        [ConfigurationAttribute("default-readthru-provider")]
        public string DefaultReadThruProvider
        {
            get { return _defaultReadThruProvider; }
            set { _defaultReadThruProvider = value; }
        }

        /// <summary>The write-thru provider the client uses by default; empty for none.</summary>
        [ConfigurationAttribute("default-writethru-provider")]
        public string DefaultWriteThruProvider
        {
            get { return _defaultWriteThruProvider; }
            set { _defaultWriteThruProvider = value; }
        }

        /// <summary>The product of the cache's servers.</summary>
        [ConfigurationAttribute("server-runtime-context")]
        public RtContextValue ServerRuntimeContext
        {
            get { return _serverRuntimeContext; }
            set { _serverRuntimeContext = value; }
        }

        /// <summary>The servers, keyed by their priority; never null.</summary>
        public Dictionary<int, CacheServer> ServersPriorityList
        {
            get { return _serversPriorityList; }
            set { _serversPriorityList = value ?? new Dictionary<int, CacheServer>(); }
        }

        /// <summary>
        /// The servers in order of priority, made afresh from <see cref="ServersPriorityList"/>;
        /// setting it keys each server by its priority.
        /// </summary>
        [ConfigurationSection("server")]
        public CacheServer[] Servers
        {
            get
            {
                List<int> priorities = new List<int>(_serversPriorityList.Keys);
                priorities.Sort();
                return priorities.ConvertAll(priority => _serversPriorityList[priority]).ToArray();
            }
            set
            {
                _serversPriorityList = new Dictionary<int, CacheServer>();
                if (value != null)
                    foreach (CacheServer server in value)
                        _serversPriorityList[server.Priority] = server;
            }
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
