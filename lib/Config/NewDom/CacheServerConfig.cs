using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// The configuration of one cache, as a cache server keeps it: what the cache is
    /// (<see cref="CacheSettings"/>) and where it runs (<see cref="CacheDeployment"/>).
    /// </summary>
    [Serializable]
    [ConfigurationRoot("cache-config")]
    public class CacheServerConfig
    {
        private CacheServerConfigSetting _cacheSettings;
        private CacheDeployment _cacheDeployment;

        [ConfigurationSection("cache-settings")]
        public CacheServerConfigSetting CacheSettings
        {
            get { return _cacheSettings; }
            set { _cacheSettings = value; }
        }

        [ConfigurationSection("cache-deployment")]
        public CacheDeployment CacheDeployment
        {
            get { return _cacheDeployment; }
            set { _cacheDeployment = value; }
        }
    }
}
