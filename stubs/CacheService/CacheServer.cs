// Stand-in for the GardaRia cache service: the server side of ICacheServer, answering from the
// caches it holds. Registered caches live in config.ncconf in the data folder (a user registers one
// by writing that file); running caches are kept in memory, and a cache whose configuration says
// auto-start runs from the moment the service starts. Deployed assemblies go to deploy/<cache>/.
// Node security and the node's administrators live in security.ncconf; while security is enabled,
// a change that carries credentials is refused unless they are an administrator's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Alachisoft.GardaRia.Common;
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
        private NodeSecurity _security = new NodeSecurity();

        public CacheServer(string bindAddress, string dataFolder)
        {
            _bindAddress = bindAddress;
            _dataFolder = dataFolder;
            foreach (CacheServerConfig config in Read(ConfigPath, typeof(CacheServerConfig)))
            {
                _caches[config.CacheSettings.Name] = config;
                if (config.CacheSettings.AutoStartCacheOnServiceStartup)
                    _running.Add(config.CacheSettings.Name);
            }
            foreach (NodeSecurity security in Read(SecurityPath, typeof(NodeSecurity)))
                _security = security;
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

        /// <summary>
        /// While node security is enabled, only an administrator's credentials may change the node.
        /// </summary>
        private void CheckRights(byte[] userId, byte[] password)
        {
            if (_security.Enabled && !_security.IsAdministrator(EncryptionUtil.Decrypt(userId), EncryptionUtil.Decrypt(password)))
                throw new SecurityException("You do not have sufficient rights to perform this operation on " + _bindAddress + ".");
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
                CheckRights(userId, password);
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

        public bool VerifyNodeAdministrator(string userId, string password)
        {
            lock (_sync) return _security.IsAdministrator(userId, password);
        }

        /// <summary>This node's accounts are its administrators.</summary>
        public bool VerifyWindowsUser(string nodeName, string userId, string password)
        {
            return VerifyNodeAdministrator(userId, password);
        }

        public bool IsSecurityEnabled()
        {
            lock (_sync) return _security.Enabled;
        }

        public Hashtable GetSecurityMap()
        {
            lock (_sync)
            {
                ArrayList administrators = new ArrayList();
                if (_security.Administrators != null)
                    foreach (Administrator administrator in _security.Administrators)
                        administrators.Add(administrator.Name);
                Hashtable map = new Hashtable();
                map["administrators"] = administrators;
                return map;
            }
        }

        /// <summary>
        /// Administrators that stay keep their passwords; new ones have none until their account
        /// is set up, so they cannot be verified yet.
        /// </summary>
        public void UpdateSecurity(bool securityEnabled, Hashtable securityMap, string domainController, string ldapPort)
        {
            lock (_sync)
            {
                List<Administrator> administrators = new List<Administrator>();
                ArrayList names = securityMap != null ? securityMap["administrators"] as ArrayList : null;
                if (names != null)
                {
                    foreach (string name in names)
                    {
                        Administrator existing = _security.Administrators == null ? null
                            : Array.Find(_security.Administrators, a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
                        administrators.Add(existing ?? new Administrator { Name = name });
                    }
                }
                _security.Enabled = securityEnabled;
                _security.DomainController = domainController;
                _security.LdapPort = ldapPort;
                _security.Administrators = administrators.ToArray();
                new ConfigurationBuilder(SecurityPath).WriteConfiguration(new object[] { _security });
            }
        }

        /// <summary>A client is done with the server; nothing is held for it.</summary>
        public void Dispose()
        {
        }
    }
}
