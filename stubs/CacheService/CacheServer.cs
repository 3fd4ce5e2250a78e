// Stand-in for the GardaRia cache service: the server side of ICacheServer, answering from the
// caches it holds. Registered caches live in config.ncconf in the data folder (a user registers one
// by writing that file); running caches are kept in memory, and a cache whose configuration says
// auto-start runs from the moment the service starts. Deployed assemblies go to deploy/<cache>/.
using System;
using System.Collections.Generic;
using System.IO;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Runtime.Exceptions;

namespace CacheServiceStub
{
    internal class CacheServer : MarshalByRefObject, ICacheServer
    {
        private readonly object _sync = new object();
        private readonly string _bindAddress;
        private readonly string _dataFolder;
        private readonly Dictionary<string, CacheServerConfig> _caches = new Dictionary<string, CacheServerConfig>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _running = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public CacheServer(string bindAddress, string dataFolder)
        {
            _bindAddress = bindAddress;
            _dataFolder = dataFolder;
            string path = ConfigPath;
            if (File.Exists(path))
            {
                ConfigurationBuilder builder = new ConfigurationBuilder(path);
                builder.RegisterRootConfigurationObject(typeof(CacheServerConfig));
                builder.ReadConfiguration();
                if (builder.Configuration != null)
                {
                    foreach (CacheServerConfig config in builder.Configuration)
                    {
                        _caches[config.CacheSettings.Name] = config;
                        if (config.CacheSettings.AutoStartCacheOnServiceStartup)
                            _running.Add(config.CacheSettings.Name);
                    }
                }
            }
        }

        private string ConfigPath
        {
            get { return Path.Combine(_dataFolder, "config.ncconf"); }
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

        public string GetClusterIP()
        {
            return _bindAddress;
        }

        public bool IsRunning(string cacheId)
        {
            lock (_sync) return _running.Contains(cacheId);
        }

        public CacheServerConfig GetNewConfiguration(string cacheId)
        {
            lock (_sync)
            {
                CacheServerConfig config;
                return _caches.TryGetValue(cacheId, out config) ? config : null;
            }
        }

        public bool RegisterCache(string cacheId, CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply)
        {
            lock (_sync)
            {
                if (_caches.ContainsKey(cacheId) && !overwrite)
                    throw new ManagementException("Cache '" + cacheId + "' is already registered on " + _bindAddress + ".");
                config.CacheSettings.Name = cacheId;
                _caches[cacheId] = config;
                SaveCaches();
                return true;
            }
        }

        public void CopyAssemblies(string cacheName, string assemblyFileName, byte[] buffer)
        {
            string folder = Path.Combine(_dataFolder, "deploy", cacheName.ToLowerInvariant());
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(assemblyFileName)), buffer);
        }

        /// <summary>A client is done with the server; nothing is held for it.</summary>
        public void Dispose()
        {
        }
    }
}
