using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Management.ClientConfiguration.Dom
{
    /// <summary>
    /// A node's configuration as a client of caches: the address it binds to, how it connects
    /// (<see cref="NodeConfiguration"/>) and, for each cache it is a client of, how it reaches that
    /// cache. A cache server keeps its node's in client.ncconf.
    /// </summary>
    [Serializable]
    [ConfigurationRoot("client-configuration")]
    public class ClientConfiguration
    {
        private int _configID;
        private string _bindIp;
        private NodeConfiguration _nodeConfiguration;
        private Dictionary<string, CacheConfiguration> _cacheConfigurationsMap = new Dictionary<string, CacheConfiguration>();

        /// <summary>The version of the configuration; each change the server stores raises it.</summary>
        [ConfigurationAttribute("config-id")]
        public int ConfigID
        {
            get { return _configID; }
            set { _configID = value; }
        }

        /// <summary>The address the client binds to; empty for any.</summary>
        [ConfigurationAttribute("bind-ip")]
        public string BindIp
        {
            get { return _bindIp; }
            set { _bindIp = value; }
        }

        [ConfigurationSection("client-node")]
        public NodeConfiguration NodeConfiguration
        {
            get { return _nodeConfiguration; }
            set { _nodeConfiguration = value; }
        }

        /// <summary>The caches' entries, keyed by the cache id in lower case.</summary>
        public Dictionary<string, CacheConfiguration> CacheConfigurationsMap
        {
            get { return _cacheConfigurationsMap; }
            set { _cacheConfigurationsMap = value; }
        }

        /// <summary>
        /// The caches' entries, made afresh from <see cref="CacheConfigurationsMap"/>; setting it
        /// keys each entry by its cache id.
        /// </summary>
        [ConfigurationSection("cache")]
        public CacheConfiguration[] CacheConfigurations
        {
            get { return _cacheConfigurationsMap != null ? new List<CacheConfiguration>(_cacheConfigurationsMap.Values).ToArray() : null; }
            set
            {
                _cacheConfigurationsMap = new Dictionary<string, CacheConfiguration>();
                if (value != null)
                    foreach (CacheConfiguration cache in value)
                        _cacheConfigurationsMap[cache.CacheId.ToLower()] = cache;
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
