/*
 * Wraps a connection to a remote cache service for a management client. Each public method
 * forwards one request to the server object that Initialize stores in _server, and converts or
 * unwraps the arguments and results as it goes. User id and password captured from Security are
 * the fallback whenever a caller passes null, and most of these calls encrypt them with
 * EncryptionUtil before sending. Registering with overwrite, unregistering, starting and stopping
 * first call VerifyIdentification, which throws if a cache with that id exists with different
 * identification. FetchCacheSettings merges a cache's configuration, statistics and running state
 * into one config, including per-node status for clustered caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Alachisoft.GardaRia.ManagerApp.Data;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Management;
using Security = Alachisoft.GardaRia.Management.Security;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Management.Management;
using Alachisoft.GardaRia.Management.ClientConfiguration;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;

using Alachisoft.GardaRia.Common.Net;
using System.Text.RegularExpressions;

namespace Alachisoft.GardaRia.ManagerApp.ServiceControl
{
    /// <summary>
    /// The Service Control
    /// It uses Remote Control Protocol to control all 
    /// the services. 
    /// </summary>

    internal class GardaRiaService : CacheServiceClient, IDisposable
    {
        /// <summary>
        /// Runs once per process, before the first instance is created or any static member is
        /// used, so tracing and type registration are in place before any remote call is made.
        /// </summary>
        static GardaRiaService()
        {

            RPCService.EnableTracing = true;
            Alachisoft.GardaRia.Management.CacheServer.RegisterCompactTypes();
        }

        public GardaRiaService(String address)
            : this(address, null)
        { }

        /// <summary>
        /// Field initializers run before the base constructor, so these hold the Security values
        /// from the moment of construction; they stay unchanged until RefreshCredentials runs and
        /// serve as fallbacks wherever a caller passes null credentials.
        /// </summary>
        private string _userId = Security.UserName;
        private string _password = Security.Passwd;

        public GardaRiaService(String address, Action<CredentialsEventArgs> action)
            : base(address, action)
        {
        }

        /// <summary>
        /// base.Initialize must run first because base.CacheServer is what gets stored in _server;
        /// every later call in this class goes through that object, tagged with the source
        /// "Manager".
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            _server = base.CacheServer;
            _server.Source = "Manager";
        }

        /// <summary>
        /// Without this call, later requests keep using the credentials read when the object was
        /// built, even after the Security values have changed.
        /// </summary>
        public void RefreshCredentials()
        {
            _userId = Security.UserName;
            _password = Security.Passwd;
        }

        public string GetLocalHostName()
        {
            return _server.GetHostName();
        }

        public string Address
        {
            get { return _address; }
        }

        /// <summary>
        /// The address the service serves clients on, as the service reports it.
        /// </summary>
        public string BindIP
        {
            get { return _server.GetBindIP(); }
        }

        /// <summary>
        /// The address the service's cluster channel is bound to, as the service reports it.
        /// </summary>
        public string ClusterIP
        {
            get { return _server.GetClusterIP(); }
        }

        /// <summary>
        /// Only checks that _server is set, so it is true from Initialize until Dispose clears the
        /// field; it does not test the network link.
        /// </summary>
        public bool IsConnected
        {
            get { return _server != null; }
        }

        /// <summary>
        /// Uses the stored credentials, encrypted, and returns the server's verdict without keeping
        /// any state.
        /// </summary>
        public bool Authorize()
        {
            return _server.Authorize(EncryptionUtil.Encrypt(_userId), EncryptionUtil.Encrypt(_password));
        }

        /// <summary>
        /// Uses the given credentials for this one check only; the stored _userId and _password are
        /// not replaced.
        /// </summary>
        public bool AuthorizeWindowsUser(string userId, string password)
        {
            return _server.Authorize(EncryptionUtil.Encrypt(userId), EncryptionUtil.Encrypt(password));
        }

        /// <summary>
        /// Passes null credentials so that the stored ones would apply.
        /// </summary>
        public bool ApplyCacheConfiguration(CacheIdentification ci, string props, bool hotApply)
        {
            return ApplyCacheConfiguration(ci, props, null, null, hotApply);
        }

        public bool ApplyCacheConfiguration(CacheIdentification ci, string props, string userId, string password, bool hotApply)
        {
            try
            {
                return false;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Delegates to the seven-argument overload with a null partId.
        /// </summary>
        public bool RegisterCache(CacheIdentification ci, CacheServerConfig settings, bool overwrite, bool hotApply, string userId, string password)
        {
            return RegisterCache(ci, settings, null, overwrite, hotApply, userId, password);
        }
        /// <summary>
        /// Delegates with a null partId and forwards isLocalNode, which only the eight-argument
        /// overload sends to the server.
        /// </summary>
        public bool RegisterClusterCache(CacheIdentification ci, CacheServerConfig settings, bool overwrite, bool hotApply,
            bool isLocalNode, string userId, string password)
        {
            return RegisterCache(ci,
                settings, null, overwrite, hotApply, isLocalNode, userId, password);
        }


        /// <summary>
        /// With overwrite set, VerifyIdentification runs first so that an existing cache of the
        /// same id but different identification is not replaced; the server's answer is returned as
        /// the result.
        /// </summary>
        public bool RegisterCache(CacheIdentification ci, CacheServerConfig settings, string partId, bool overwrite, bool hotApply,
            bool isLocalNode, string userId, string password)
        {
            try
            {
                if (overwrite)
                {
                    VerifyIdentification(ci);
                }

                // Each credential falls back on its own: with userId "admin" and password null,
                // the request uses "admin" and the stored _password.
                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                // Hands the address this client was built with to the server before the
                // registration request, in the same order in each RegisterCache overload.
                _server.SetLocalCacheIP(Address);
                return _server.RegisterCache(ci.Id, settings, partId, overwrite, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), hotApply, isLocalNode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same steps as the eight-argument overload, but the server call is made without
        /// isLocalNode.
        /// </summary>
        public bool RegisterCache(CacheIdentification ci, CacheServerConfig settings, string partId, bool overwrite, bool hotApply, string userId, string password)
        {
            try
            {
                if (overwrite)
                {
                    VerifyIdentification(ci);
                }

                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                _server.SetLocalCacheIP(Address);
                return _server.RegisterCache(ci.Id, settings, partId, overwrite, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), hotApply);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A null message from the server means the hot configuration can be applied and yields
        /// null; any message is wrapped in an Exception that is returned, not thrown, so the caller
        /// decides how to report it.
        /// </summary>
        public Exception CanApplyHotConfig(CacheIdentification ci, CacheServerConfig config)
        {
            string message = _server.CanApplyHotConfiguration(ci.Id, config);
            if (message != null)
                return new Exception(message);

            return null;
        }

        /// <summary>
        /// Update client's cache config file.
        /// this will enable cache-pooling, with priority based connection establishment.
        /// </summary>
        public void UpdateClientServersList(string cacheId, Dictionary<int, Alachisoft.GardaRia.Management.ClientConfiguration.Dom.CacheServer> serversPriorityList, RtContextValue serverRuntimeContext)
        {
            // The runtime context is sent as a flag: "1" for GARDARIA, "0" for any other value.
            _server.UpdateClientServersList(cacheId, new CacheServerList(serversPriorityList), serverRuntimeContext == RtContextValue.GARDARIA ? "1" : "0");
        }

        /// <summary>
        /// The xml string is passed by ref, so whatever the server call leaves in it is what the
        /// caller sees afterwards.
        /// </summary>
        public void UpdateClientServersList(string cacheId, String[] servers, ref string xml, string clientCacheId, bool loadBalance)
        {
            _server.UpdateClientServersList(cacheId, servers, ref xml, clientCacheId, loadBalance);
        }

        /// <summary>
        /// Update the security configuration of the service, which affects
        /// directory service authentication.
        /// </summary>
        public void UpdateSecurity(bool enabled, Hashtable newSecurityMap, string ldap, string ldapPort)
        {
            _server.UpdateSecurity(enabled, newSecurityMap, ldap, ldapPort);
        }

        /// <summary>
        /// Both arrays are passed by ref and hold what the server call fills in once it returns.
        /// </summary>
        public void GetUserSecurityCredentials(string cacheId, ref string[] users, ref string[] passwords)
        {
            _server.GetUserSecurityCredentials(cacheId, ref users, ref passwords);
        }

        public void UpdUserSecurityCredentials(string cacheId, string[] users, string[] passwords)
        {
            _server.UpdateUserSecurityCredentials(cacheId, users, passwords);
        }


        /// <summary>
        /// Remove the specified cache from the client configuration.
        /// This will disable any connections from the manager to such cache.
        /// </summary>
        public void RemoveCacheFromClientConfig(string cacheId)
        {
            _server.RemoveCacheFromClientConfig(cacheId);
        }

        public void RemoveCacheServerFromClientConfig(string cacheId, string serverName)
        {
            _server.RemoveCacheServerFromClientConfig(cacheId, serverName);
        }

        /// <summary>
        /// Returns only the Map of the server's result, not the wrapper object.
        /// </summary>
        public Hashtable GetNodeInfo()
        {
            return _server.GetNodeInfo().Map;
        }

        public ServerLicenseInfo GetServerLicenseInfo()
        {
            return _server.GetServerLicenseInfo();
        }

        /// <summary>
        /// Sends a null partId and forwards isGraceful; identification is checked first and a
        /// mismatch throws before anything is sent.
        /// </summary>
        public void UnRegisterCache(CacheIdentification ci, bool isGraceful, bool removeServerOnly, string userId, string password)
        {
            try
            {
                VerifyIdentification(ci);

                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                _server.UnregisterCache(ci.Id, null, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), isGraceful, removeServerOnly);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other overload, this one always sends false as the graceful flag.
        /// </summary>
        public void UnRegisterCache(CacheIdentification ci, string partId, bool removeServerOnly, string userId, string password)
        {
            try
            {
                VerifyIdentification(ci);

                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                _server.UnregisterCache(ci.Id, partId, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), false, removeServerOnly);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ReloadSvcConfig()
        {
            _server.ReloadSrvcConfig();
        }

        /// <summary>
        /// Exceptions from the server are rethrown with "throw;", so they reach the caller with
        /// their original stack trace.
        /// </summary>
        public void CopyAssemblies(string cacheName, string fileName, byte[] buffer)
        {
            try
            {
                _server.CopyAssemblies(cacheName, fileName, buffer);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Delegates with a null partId.
        /// </summary>
        public void StartCache(CacheIdentification ci, bool twoPhaseInitialization, string userId, string password)
        {
            StartCache(ci, null, twoPhaseInitialization, userId, password);
        }

        /// <summary>
        /// Checks identification, resolves null credentials to the stored ones, and forwards
        /// twoPhaseInitialization to the server as given.
        /// </summary>
        public void StartCache(CacheIdentification ci, string partId, bool twoPhaseInitialization, string userId, string password)
        {
            try
            {
                VerifyIdentification(ci);

                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                _server.StartCache(ci.Id, partId, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), twoPhaseInitialization);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Makes no identification check and sends no credentials, unlike StartCache.
        /// </summary>
        public void StartCachePhase2(CacheIdentification ci)
        {
            try
            {
                _server.StartCachePhase2(ci.Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public Hashtable DetectNICs()
        {
            return _server.DetectNICs();
        }

        /// <summary>
        /// The hashtable is wrapped in a BindedIpMap for the server call; BindedIp below unwraps
        /// the same type through its Map.
        /// </summary>
        public void BindToIP(Hashtable bindTable)
        {
            _server.BindToIP(new BindedIpMap(bindTable));
        }

        public Hashtable BindedIp()
        {
            return _server.BindedIp().Map;
        }

        public void StopCache(CacheIdentification ci, bool isGracefulShutdown, string userId, string password)
        {
            StopCache(ci, null, isGracefulShutdown, userId, password);
        }

        /// <summary>
        /// A graceful stop can take as long as the server's shutdown timeout, so the request
        /// timeout is raised for that call only; a non-graceful stop uses the client's current
        /// timeout.
        /// </summary>
        public void StopCache(CacheIdentification ci, string partId, bool isGracefulShutdown, string userId, string password)
        {
            try
            {
                VerifyIdentification(ci);

                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                // Worked example: a shutdown timeout of 60 s gives 60 * 0.05 = 3, so the request
                // timeout becomes (60 + 3) * 1000 = 63000 ms; with 30 s the 1.5 is truncated to 1,
                // giving 31000 ms.
                if (isGracefulShutdown)
                {
                    //Get shutdown-timeout from server in seconds and then add 5% in the time to use for
                    //this request
                    int shutdownTimeout = _server.GetShutdownTimeout();

                    // The timeout setting lives on RemoteCacheServer, so _server must be that type
                    // here or the cast throws InvalidCastException.
                    RemoteCacheServer remoteServer = (RemoteCacheServer)_server;
                    int initialTime = remoteServer.RequestTimedout;

                    //Increase the initial timeout by 5% here.
                    float timeout = shutdownTimeout * 0.05f;

                    remoteServer.RequestTimedout = (shutdownTimeout + (int)timeout) * 1000; //converting into ms
                    remoteServer.StopCache(ci.Id, partId, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), isGracefulShutdown);

                    //Reset the initial timeout.
                    remoteServer.RequestTimedout = initialTime;
                }
                else
                    _server.StopCache(ci.Id, partId, EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), isGracefulShutdown);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// The empty string is sent as the partId.
        /// </summary>
        public StatusInfo GetCacheStatus(String cacheName)
        {
            try
            {
                return _server.GetCacheStatus(cacheName, "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public StatusInfo GetCacheStatus(CacheIdentification ci)
        {
            try
            {
                return _server.GetCacheStatus(ci.Id, "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the given partId, where the other two overloads send an empty string.
        /// </summary>
        public StatusInfo GetCacheStatus(CacheIdentification ci, string partId)
        {
            try
            {
                return _server.GetCacheStatus(ci.Id, partId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsCacheRunning(string cacheId)
        {
            return _server.IsRunning(cacheId);
        }
        public bool IsBridgeTargetCache(string cacheId)
        {
            return _server.IsBridgeTargetCache(cacheId);
        }

        public void ClearCache(string cacheId)
        {
            _server.ClearCache(cacheId);
        }

        public Caching.Statistics.CacheStatistics GetCacheStatistics(string cacheId)
        {
            return _server.GetStatistics(cacheId);
        }

        public void MakeCacheActive(string cacheId, bool active)
        {
            _server.MakeCacheActive(cacheId, active);
        }

        /// <summary>
        /// Looks up the entry for the TCP server channel in the bound-IP map; returns null when the
        /// map is null, when it has no such entry, or when the entry is not a string.
        /// </summary>
        public string GetSocketServerIP()
        {
            Hashtable bindTable = _server.BindedIp().Map;

            if (bindTable != null)
            {
                return bindTable[Alachisoft.GardaRia.Management.CacheServer.Channel.TCP_SERVER] as string;
            }
            return null;
        }

        public int GetSocketServerPort()
        {
            return _server.GetSocketServerPort();
        }

        /// <summary>
        /// The server's null result for an unknown id becomes an exception reading "&lt;cacheId&gt;
        /// is not available", so callers never receive null from here.
        /// </summary>
        public CacheServerConfig GetCacheConfiguration(string cacheId)
        {
            try
            {
                CacheServerConfig cacheConfig = _server.GetCacheConfiguration(cacheId);
                if (cacheConfig != null)
                    return cacheConfig;

                throw new Exception(cacheId + " is not available");
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public CacheServerConfig GetCacheConfiguration(CacheIdentification ci)
        {
            return GetCacheConfiguration(ci.Id);
        }

        /// <summary>
        /// The overloads chain down to the three-argument form; here settings are null and
        /// checkSecurity is true.
        /// </summary>
        public CacheServerConfig FetchCacheSettings(string id)
        {
            return FetchCacheSettings(id, null);
        }

        /// <summary>
        /// Passes null project settings, so the identification is built from the id alone.
        /// </summary>
        public CacheServerConfig FetchCacheSettings(string id, bool checkSecurity)
        {
            return FetchCacheSettings(id, null, checkSecurity);
        }
        public CacheServerConfig FetchCacheSettings(string id, CacheServerConfig settings)
        {
            return FetchCacheSettings(id, settings, true);
        }

        /// <summary>
        /// Builds the identification from projectSettings when given, else from the id with an
        /// empty second part, then reads configuration, statistics and running state for the id.
        /// The configuration read throws for an unknown id, so the checks below rely on a non-null
        /// cacheConfig.
        /// </summary>
        public CacheServerConfig FetchCacheSettings(string id, CacheServerConfig projectSettings, bool checkSecurity)
        {
            try
            {
                CacheIdentification ci = null;
                if (projectSettings == null)
                    ci = new CacheIdentification(id, "");
                else
                    ci = new CacheIdentification(projectSettings);

                CacheServerConfig cacheConfig = GetCacheConfiguration(ci);
                Caching.Statistics.CacheStatistics cStats = null;
                cStats = GetCacheStatistics(id);

                bool IsRunning = IsCacheRunning(id);

                Caching.Statistics.ClusterCacheStatistics ccStats = cStats as Caching.Statistics.ClusterCacheStatistics;

                // ToLower makes the type check case-insensitive, so "Clustered-Cache" is treated
                // the same as "clustered-cache".
                if (cacheConfig.CacheType.ToLower() == "clustered-cache")
                {
                    // When live node data is not available, every initial host is listed as
                    // Stopped; otherwise the nodes from the statistics are listed as Running.
                    if (!IsRunning || ccStats == null || ccStats.Nodes == null)
                    {
                        // Create Dictionary as (<Hostname>, CacheStatus) from intialHost property.
                        if (cacheConfig != null)
                        {
                            // For InitialHosts "nodeA[7800],nodeB[7800]" this yields "nodeA" and
                            // "nodeB".
                            ArrayList initialhosts = InitialHostList(cacheConfig.Cluster.Channel.InitialHosts);

                            foreach (object host in initialhosts)
                            {
                                if (cacheConfig.Cluster.Nodes == null)
                                {
                                    cacheConfig.Cluster.Nodes = new System.Collections.Generic.Dictionary<NodeIdentity, StatusInfo>();
                                }
                                NodeIdentity nId = new NodeIdentity((string)host, string.Empty);
                                // Hosts already in Nodes, as NodeIdentity compares keys, keep
                                // their existing status, and a host named twice in the list is
                                // added once.
                                if (!cacheConfig.Cluster.Nodes.ContainsKey(nId))
                                {
                                    cacheConfig.Cluster.Nodes.Add(nId, new StatusInfo(CacheStatus.Stopped));
                                }
                            }

                        }
                    }
                    else
                    {
                        ArrayList nodes = ccStats.Nodes;
                        if (cacheConfig.Cluster.Nodes == null)
                        {
                            cacheConfig.Cluster.Nodes = new System.Collections.Generic.Dictionary<NodeIdentity, StatusInfo>();
                        }
                        // The repeated group records one capture per host written before a
                        // bracketed port, so "nodeA[7800],nodeB[7800]" yields the captures "nodeA"
                        // and "nodeB"; they are copied to an array for Array.Exists.
                        CaptureCollection colleciton = Regex.Match(cacheConfig.Cluster.Channel.InitialHosts, @"(?:([.\w]+)[[]\d+[]],?)+").Groups[1].Captures;
                        Capture[] matches = new Capture[colleciton.Count];
                        colleciton.CopyTo(matches, 0);

                        for (int i = 0; i < nodes.Count; i++)
                        {
                            Predicate<Capture> OnMatch = null;
                            Caching.Statistics.NodeInfo node = (Caching.Statistics.NodeInfo)nodes[i];
                            string subgroup = node.SubgroupName;
                            string ipAddress = node.Address.IpAddress.ToString();

                            string cacheNode = null;
                            try
                            {
                                // The test is an exact, case-sensitive string match against the
                                // captured hosts. When the node's IP is listed there, the IP
                                // becomes the key; otherwise the address is resolved through
                                // DnsCache. A failed resolution is swallowed and leaves cacheNode
                                // null.
                                if (Array.Exists(matches, OnMatch ?? (OnMatch = delegate(Capture cap) { return cap.Value.Equals(ipAddress); })))
                                    cacheNode = ipAddress;

                                else
                                    cacheNode = DnsCache.ResolveAddress(node.Address.IpAddress);
                            }
                            catch (Exception)
                            {
                            }
                            if (cacheNode != null)
                            {
                                // A node is skipped when it is already present under either its IP
                                // or its resolved name; keys are always stored in lower case.
                                if (!cacheConfig.Cluster.Nodes.ContainsKey(new NodeIdentity(ipAddress.ToLower(), null)) && cacheNode != null && !cacheConfig.Cluster.Nodes.ContainsKey(new NodeIdentity(cacheNode.ToLower(), null)))
                                {
                                    cacheConfig.Cluster.Nodes.Add(new NodeIdentity(cacheNode.ToLower(), null), new StatusInfo(CacheStatus.Running));
                                }
                            }
                            else if (!cacheConfig.Cluster.Nodes.ContainsKey(new NodeIdentity(ipAddress.ToLower(), null)))
                            {
                                cacheConfig.Cluster.Nodes.Add(new NodeIdentity(ipAddress.ToLower(), null), new StatusInfo(CacheStatus.Running));
                            }
                        }
                    }
                }
                else
                {
                    // Local caches get the registered flag and the running state; cache types
                    // other than clustered and local are returned as the server gave them.
                    if (cacheConfig.CacheType.ToLower() == "local-cache")
                    {
                        cacheConfig.IsRegistered = true;
                        cacheConfig.IsRunning = IsRunning;
                    }
                }

                return cacheConfig;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Splits on commas and keeps the text before the first '[' or ']' of each part, so ports
        /// are dropped. Spaces are kept, so "nodeA[7800], nodeB[7800]" gives " nodeB" as the second
        /// host, and an empty string gives a single empty host.
        /// </summary>
        private ArrayList InitialHostList(string initialHostsColl)
        {
            ArrayList tcpInitialHost = new ArrayList(5);

            foreach (string host in initialHostsColl.Split(','))
            {
                string[] hostAddress = host.Split('[', ']');
                tcpInitialHost.Add(hostAddress[0]);
            }
            return tcpInitialHost;
        }

        /// <summary>
        /// Uses the stored credentials through the two-argument override.
        /// </summary>
        public override Hashtable GetServerCaches()
        {
            return GetServerCaches(_userId, _password);
        }

        public bool IsCacheRegistered(string cacheId)
        {
            return _server.IsCacheRegistered(cacheId);
        }
        /// <summary>
        /// Null arguments fall back one by one to the stored credentials, and the resolved pair is
        /// passed to the base implementation.
        /// </summary>
        public override Hashtable GetServerCaches(string userId, string password)
        {
            string _userName = userId != null ? userId : _userId;
            string _pass = password != null ? password : _password;
            return base.GetServerCaches(_userName, _pass);
        }

        /// <summary>
        /// Keeps only entries whose value is a CacheServerConfig of type "local-cache" or
        /// "client-cache"; this match is case-sensitive, unlike the ToLower checks in
        /// FetchCacheSettings. Keys are copied from the server's dictionary.
        /// </summary>
        public Hashtable GetLocalCaches()
        {
            try
            {
                Hashtable localCaches = new Hashtable();
                IDictionary caches = _server.GetCacheProps(EncryptionUtil.Encrypt(_userId), EncryptionUtil.Encrypt(_password));
                IDictionaryEnumerator enu = caches.GetEnumerator();
                while (enu.MoveNext())
                {
                    if (enu.Value is CacheServerConfig)
                    {
                        CacheServerConfig settings = (CacheServerConfig)enu.Value;
                        if (settings.CacheType == "local-cache" || settings.CacheType == "client-cache")
                        {
                            localCaches.Add(enu.Key, settings);
                        }
                    }
                }
                return localCaches;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Passes the stored credentials as they are held, without EncryptionUtil.
        /// </summary>
        public ArrayList GetRunningCaches()
        {
            return _server.GetRunningCaches(_userId, _password);
        }

        public bool IsSecurityEnabled()
        {
            return _server.IsSecurityEnabled();
        }

        public bool VerifyWindowsUser(string nodeName, string userName, string password)
        {
            return _server.VerifyWindowsUser(nodeName, userName, password);
        }

        public bool VerifyNodeAdministrator(string userName, string password)
        {
            return _server.VerifyNodeAdministrator(userName, password);
        }

        public void BalanceDataOnCache(string cacheId)
        {
            _server.BalanceDataloadOnCache(cacheId);
        }

        /// <summary>
        /// Get the SecurityMap from the GardaRia Service.
        /// </summary>
        public Hashtable GetSecurityMap()
        {
            return _server.GetSecurityMap();
        }


        /// <summary>
        /// Verifies if the identification supplied by the supplied matches to what on the
        /// server. If a cache with the same name exists but identification does not match
        /// an exception is thrown.
        /// </summary>
        /// <param name="ci"></param>
        private void VerifyIdentification(CacheIdentification ci)
        {
            try
            {
                // A null configuration means no cache has this id, so nothing is compared and the
                // caller's operation goes ahead.
                CacheServerConfig configuration = _server.GetCacheConfiguration(ci.Id);

                if (configuration != null)
                {
                    // The check relies on CacheIdentification's Equals against the server's
                    // configuration object.
                    if (!ci.Equals(configuration))
                    {
                        throw new Exception("A cache exists with the same name but with different identification");
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // An ArgumentOutOfRangeException from the remote call is replaced by a general
                // message; any other exception, including the mismatch above, propagates
                // unchanged.
                throw new Exception("Some error occured on the remote server");
            }
            catch (Exception)
            {
                throw;
            }
        }


        public int GetMaxPort()
        {
            int maxPort = _server.GetMaxPort();
            return maxPort;
        }

        public bool PortIsAvailable(int port)
        {
            bool isAvailable = _server.PortIsAvailable(port);
            return isAvailable;
        }

        /// <summary>
        /// Sends the cluster identification's server port and id to the server.
        /// </summary>
        public bool NodeIsAllowed(ClusterIdentification ci)
        {
            bool isAvailable = _server.NodeIsAllowed(ci.ServerPort, ci.Id);
            return isAvailable;
        }

        /// <summary>
        /// Uses the cache's Name both as the id and for the identification, which has an empty
        /// second part, and sends an empty partId. The server's boolean result is discarded.
        /// </summary>
        internal void RegisterCache(CacheServerConfig localCache, bool overwrite, bool hotApply, string userId, string password)
        {
            //this will throw an exception if a cache exists with the
            //same name but with different identification
            try
            {
                if (overwrite)
                    VerifyIdentification(new CacheIdentification(localCache.Name, ""));

                string _userName = userId != null ? userId : _userId;
                string _pass = password != null ? password : _password;

                _server.SetLocalCacheIP(Address);
                _server.RegisterCache(localCache.Name, localCache, string.Empty, overwrite,
                   EncryptionUtil.Encrypt(_userName), EncryptionUtil.Encrypt(_pass), hotApply);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Gets the client configuration from remote server.
        /// </summary>
        /// <returns>Configuration object</returns>
        internal ClientConfiguration GetClientConfiguration(string clusterID)
        {
            try
            {
                return _server.GetClientConfiguration(clusterID);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal int GetClientConfigurationId()
        {
            try
            {
                return _server.GetClientConfigId();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal string GetClientBindIP()
        {
            try
            {
                return _server.GetBindIP();
            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Unwraps the value field of the server's result.
        /// </summary>
        internal ClientNodeStatus GetClientNodeStatus(string cacheId)
        {
            try
            {
                return _server.GetClientNodeStatus(cacheId).value;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void UpdateClientConfiguration(string cacheId, ClientConfiguration configuration)
        {
            _server.UpdateClientConfiguration(cacheId, configuration);
        }

        /// <summary>
        /// Called when connection to service is closed 
        /// </summary>
        ~GardaRiaService()
        {
            Dispose();
        }

        /// <summary>
        /// Relese remoting resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_server != null)
                {
                    _server.Dispose();
                }
                _server = null;
            }
            catch (System.Exception) { }
        }
    }
}
