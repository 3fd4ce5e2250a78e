using System;
using System.Collections;
using Alachisoft.GardaRia.Caching.Statistics;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Management.Management;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The management interface of a cache server, reached over the network through
    /// <see cref="GardaRia.ServiceControl.CacheService.GetCacheServer"/>. Credentials travel as
    /// <see cref="EncryptionUtil.Encrypt"/> made them; while the server's node security is
    /// enabled, a call that takes credentials throws <see cref="Runtime.Exceptions.SecurityException"/>
    /// unless they are an administrator's.
    /// </summary>
    public interface ICacheServer : IDisposable
    {
        /// <summary>The address the cache server is bound to.</summary>
        string GetClusterIP();

        /// <summary>The name of the machine the cache server runs on.</summary>
        string GetHostName();

        /// <summary>Who makes the requests that follow, such as "Manager".</summary>
        string Source { set; }

        /// <summary>Whether these credentials may change this node.</summary>
        bool Authorize(byte[] userId, byte[] password);

        bool IsRunning(string cacheId);

        bool IsCacheRegistered(string cacheId);

        /// <summary>The configuration of a registered cache; null when it is not registered.</summary>
        CacheServerConfig GetNewConfiguration(string cacheId);

        /// <summary>
        /// The configuration of a registered cache as the manager works with it, marked registered
        /// and running or not; null when it is not registered.
        /// </summary>
        Config.Dom.CacheServerConfig GetCacheConfiguration(string cacheId);

        /// <summary>Every registered cache (<see cref="Config.Dom.CacheServerConfig"/>), by id.</summary>
        IDictionary GetCacheProps(byte[] userId, byte[] password);

        /// <summary>The ids of the caches running on this server.</summary>
        ArrayList GetRunningCaches(string userId, string password);

        /// <summary>
        /// Registers a cache with the given configuration, or replaces the configuration of a
        /// registered one when <paramref name="overwrite"/> is set.
        /// </summary>
        bool RegisterCache(string cacheId, CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply);

        /// <summary>
        /// Registers a cache from the manager's configuration, or replaces the configuration of a
        /// registered one when <paramref name="overwrite"/> is set; false when it is registered
        /// and not to be overwritten. A local cache is placed on this server.
        /// </summary>
        bool RegisterCache(string cacheId, Config.Dom.CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply);

        /// <summary>
        /// As the other overload; <paramref name="isLocalNode"/> says this server is one of the
        /// cache's server nodes, which a clustered cache's configuration must then name.
        /// </summary>
        bool RegisterCache(string cacheId, Config.Dom.CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply, bool isLocalNode);

        /// <summary>
        /// Stops the cache if it runs and forgets it; unless <paramref name="removeServerOnly"/>
        /// is set, this node's client configuration forgets it too.
        /// </summary>
        void UnregisterCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool isGraceful, bool removeServerOnly);

        /// <summary>
        /// The address a local cache registered next runs on; the server's own when none is set.
        /// </summary>
        void SetLocalCacheIP(string ip);

        /// <summary>
        /// Null when <paramref name="config"/> may replace the cache's configuration while it
        /// runs; otherwise why not.
        /// </summary>
        string CanApplyHotConfiguration(string cacheId, Config.Dom.CacheServerConfig config);

        /// <summary>
        /// Starts a registered cache. A two-phase start leaves it starting until
        /// <see cref="StartCachePhase2"/>, so that every node of a cluster starts before any runs.
        /// </summary>
        void StartCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool twoPhaseInitialization);

        void StartCachePhase2(string cacheId);

        void StopCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool isGracefulShutdown);

        /// <summary>
        /// The cache's state on this server, and whether this server coordinates its cluster.
        /// </summary>
        StatusInfo GetCacheStatus(string cacheId, string partitionId);

        /// <summary>
        /// What the server reports about a running cache
        /// (<see cref="ClusterCacheStatistics"/> for a clustered one); null when it does not run.
        /// </summary>
        CacheStatistics GetStatistics(string cacheId);

        /// <summary>
        /// The UDP port of the SNMP agent of each cache running on this server (an int), by cache
        /// id; <see cref="Common.Snmp.SnmpMessenger"/> reads the cache's counters there.
        /// </summary>
        Hashtable GetSnmpPorts();

        /// <summary>Removes every item of a running cache.</summary>
        void ClearCache(string cacheId);

        /// <summary>Spreads a running partitioned cache's data evenly over its nodes.</summary>
        void BalanceDataloadOnCache(string cacheId);

        /// <summary>Makes a cache connected to a bridge its active or its passive cache.</summary>
        void MakeCacheActive(string cacheId, bool active);

        /// <summary>Whether the cache is the passive cache of its bridge.</summary>
        bool IsBridgeTargetCache(string cacheId);

        /// <summary>Stores an assembly a cache's providers need, beside the cache's other assemblies.</summary>
        void CopyAssemblies(string cacheName, string assemblyFileName, byte[] buffer);

        /// <summary>The passwords of the users of a cache whose security is enabled.</summary>
        void GetUserSecurityCredentials(string cacheId, ref string[] users, ref string[] passwords);

        void UpdateUserSecurityCredentials(string cacheId, string[] users, string[] passwords);

        /// <summary>Reads the server's stored configuration again.</summary>
        void ReloadSrvcConfig();

        /// <summary>
        /// This node's configuration as a client: its connection settings and, if it is a client
        /// of the cache, how it reaches the cache.
        /// </summary>
        ClientConfiguration.Dom.ClientConfiguration GetClientConfiguration(string cacheId);

        /// <summary>
        /// Takes the connection settings and the cache's entry of <paramref name="configuration"/>
        /// as this node's.
        /// </summary>
        void UpdateClientConfiguration(string cacheId, ClientConfiguration.Dom.ClientConfiguration configuration);

        /// <summary>The version of this node's client configuration; each change raises it.</summary>
        int GetClientConfigId();

        void RemoveCacheFromClientConfig(string cacheId);

        void RemoveCacheServerFromClientConfig(string cacheId, string serverName);

        /// <summary>
        /// The servers this node reaches the cache on, in order of priority;
        /// <paramref name="serverRuntimeContext"/> is "1" for GardaRia servers, "0" for JvCache ones.
        /// </summary>
        void UpdateClientServersList(string cacheId, CacheServerList serversPriorityList, string serverRuntimeContext);

        /// <summary>
        /// The servers (first first), client cache and load balancing this node reaches the cache
        /// with; <paramref name="xml"/> receives the client configuration as now stored.
        /// </summary>
        void UpdateClientServersList(string cacheId, string[] servers, ref string xml, string clientCacheId, bool loadBalance);

        /// <summary>How this node stands as a client of the cache.</summary>
        ClientNodeStatusWrapper GetClientNodeStatus(string cacheId);

        /// <summary>The address this node's clients bind to.</summary>
        string GetBindIP();

        /// <summary>This machine's network cards: each address with the card's name.</summary>
        Hashtable DetectNICs();

        /// <summary>
        /// Binds the cluster and client/server channels (<see cref="CacheServer.Channel"/>) to
        /// the given addresses; an empty one binds none. It takes effect when the service restarts.
        /// </summary>
        void BindToIP(BindedIpMap bindIPMap);

        /// <summary>The address each channel (<see cref="CacheServer.Channel"/>) is bound to.</summary>
        BindedIpMap BindedIp();

        /// <summary>This node's addresses, by channel (<see cref="CacheServer.Channel"/>).</summary>
        NodeInfoMap GetNodeInfo();

        /// <summary>The port clients reach the caches on.</summary>
        int GetSocketServerPort();

        /// <summary>The highest cluster port the registered caches use; 0 when none does.</summary>
        int GetMaxPort();

        /// <summary>Whether no registered cache uses the port and it can be opened.</summary>
        bool PortIsAvailable(int port);

        /// <summary>Whether no other registered cache uses the cluster port.</summary>
        bool NodeIsAllowed(int port, string id);

        /// <summary>How long, in seconds, a graceful stop may take.</summary>
        int GetShutdownTimeout();

        ServerLicenseInfo GetServerLicenseInfo();

        /// <summary>Whether the user is an administrator of this node, with this password.</summary>
        bool VerifyNodeAdministrator(string userId, string password);

        /// <summary>Whether the user's account on the given node has this password and may administer it.</summary>
        bool VerifyWindowsUser(string nodeName, string userId, string password);

        bool IsSecurityEnabled();

        /// <summary>
        /// The node's security settings; "administrators" holds the administrators' names
        /// (an ArrayList of strings).
        /// </summary>
        Hashtable GetSecurityMap();

        /// <summary>
        /// Turns node security on or off and keeps the administrators of <paramref name="securityMap"/>.
        /// </summary>
        void UpdateSecurity(bool securityEnabled, Hashtable securityMap, string domainController, string ldapPort);
    }
}
