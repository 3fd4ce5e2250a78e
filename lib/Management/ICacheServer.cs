using System;
using System.Collections;
using Alachisoft.GardaRia.Config.NewDom;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The management interface of a cache server, reached over the network through
    /// <see cref="ServiceControl.CacheService.GetCacheServer"/>.
    /// </summary>
    public interface ICacheServer : IDisposable
    {
        /// <summary>The address the cache server is bound to.</summary>
        string GetClusterIP();

        bool IsRunning(string cacheId);

        /// <summary>The configuration of a registered cache; null when it is not registered.</summary>
        CacheServerConfig GetNewConfiguration(string cacheId);

        /// <summary>
        /// Registers a cache with the given configuration, or replaces the configuration of a
        /// registered one when <paramref name="overwrite"/> is set.
        /// </summary>
        bool RegisterCache(string cacheId, CacheServerConfig config, string partId, bool overwrite, byte[] userId, byte[] password, bool isHotApply);

        /// <summary>Stores an assembly a cache's providers need, beside the cache's other assemblies.</summary>
        void CopyAssemblies(string cacheName, string assemblyFileName, byte[] buffer);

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
