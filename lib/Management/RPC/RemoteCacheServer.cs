using System;

namespace Alachisoft.GardaRia.Management.RPC
{
    /// <summary>
    /// A cache server as its clients reach it over the network. A cache server publishes itself as
    /// one (that also implements <see cref="ICacheServer"/>);
    /// <see cref="GardaRia.ServiceControl.CacheService.GetCacheServer"/> returns a proxy to it that can be
    /// cast to this class, and each request made through that proxy fails when the server has not
    /// answered within <see cref="RequestTimedout"/>.
    /// </summary>
    public abstract class RemoteCacheServer : MarshalByRefObject
    {
        private int _requestTimedout;

        /// <summary>
        /// How long, in milliseconds, a request may take; at first the time the connection was
        /// given. The client's proxy keeps it: the server never sees it.
        /// </summary>
        public int RequestTimedout
        {
            get { return _requestTimedout; }
            set { _requestTimedout = value; }
        }

        /// <summary>
        /// Stops the cache on this server; <paramref name="isGracefulShutdown"/> lets it finish the
        /// requests under way first.
        /// </summary>
        public abstract void StopCache(string cacheId, string partitionId, byte[] userId, byte[] password, bool isGracefulShutdown);
    }
}
