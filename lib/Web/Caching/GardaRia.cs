using System;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.Web.Caching
{
    /// <summary>
    /// Opens caches for a client by cache id.
    /// </summary>
    public static class GardaRia
    {
        private static readonly TimeSpan Timeout = new TimeSpan(0, 0, 30);

        /// <summary>
        /// Opens the cache <paramref name="cacheId"/> on this machine's cache service; null when
        /// the service does not run it. Throws when the service does not answer.
        /// </summary>
        public static Cache InitializeCache(string cacheId)
        {
            GardaRiaRPCService service = new GardaRiaRPCService(string.Empty);
            using (ICacheServer server = service.GetCacheServer(Timeout))
            {
                if (!server.IsRunning(cacheId)) return null;
            }
            return RemotingClient.Connect<Cache>(service.ServerName, service.Port, Cache.ObjectUri(cacheId), Timeout, cache => { long count = cache.Count; });
        }
    }
}
