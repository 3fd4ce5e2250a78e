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
        private bool _autoStart;
        private CacheTopology _cacheTopology;
        private Dom.CacheLoader _cacheLoader;
        private Dom.DataSharing _dataSharing;
        private Dom.Security _security;

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Whether the cache server starts the cache when the server starts.</summary>
        [ConfigurationAttribute("auto-start")]
        public bool AutoStartCacheOnServiceStartup
        {
            get { return _autoStart; }
            set { _autoStart = value; }
        }

        [ConfigurationSection("cache-topology")]
        public CacheTopology CacheTopology
        {
            get { return _cacheTopology; }
            set { _cacheTopology = value; }
        }

        /// <summary>"local-cache", "client-cache" or "clustered-cache".</summary>
        public string CacheType
        {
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
    }
}
