using System;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.ServiceControl
{
    /// <summary>
    /// The cache service of one server node, and the way to its management interface.
    /// </summary>
    public abstract class CacheService : IDisposable
    {
        private string _serverName;
        private long _port;
        private bool _useTcp = true;

        protected CacheService(string serverName, long port)
        {
            _serverName = serverName;
            _port = port;
        }

        /// <summary>The server node; empty means this machine.</summary>
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public long Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool UseTcp
        {
            get { return _useTcp; }
        }

        /// <summary>
        /// Connects to the cache server at <see cref="ServerName"/>:<see cref="Port"/>; throws when
        /// it does not answer within <paramref name="timeout"/>.
        /// </summary>
        public ICacheServer GetCacheServer(TimeSpan timeout)
        {
            return RemotingClient.Connect<ICacheServer>(_serverName, _port, "CacheServer", timeout, server => server.GetClusterIP());
        }

        /// <summary>
        /// Nothing to release: connections share one client channel for the life of the process.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
