using System;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.ServiceControl
{
    /// <summary>
    /// The cache service of one server node, and the way to its management interface. The service
    /// itself is the node's Windows service <see cref="ServiceName"/>, started and stopped through
    /// the Service Control Manager of the node.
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

        /// <summary>
        /// Asks for the credentials of a node reached over SSH. Every node here is reached through
        /// its Service Control Manager, which takes the caller's own account, so none is asked.
        /// </summary>
        public event EventHandler<CredentialsEventArgs> OnGetSecurityCredentials;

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

        /// <summary>The name of the Windows service that is the cache service.</summary>
        protected abstract string ServiceName { get; }

        /// <summary>
        /// Connects to the cache server at <see cref="ServerName"/>:<see cref="Port"/>; throws when
        /// it does not answer within <paramref name="timeout"/>. The result can be cast to
        /// <see cref="RemoteCacheServer"/>, and each request through it may take as long as
        /// <paramref name="timeout"/> until its <see cref="RemoteCacheServer.RequestTimedout"/> says otherwise.
        /// </summary>
        public ICacheServer GetCacheServer(TimeSpan timeout)
        {
            return RemotingClient.Connect<ICacheServer>(_serverName, _port, "CacheServer", typeof(RemoteCacheServer), timeout, server => server.GetClusterIP());
        }

        /// <summary>
        /// Starts the service unless it runs, and waits until it does; throws
        /// <see cref="System.ServiceProcess.TimeoutException"/> when that takes longer than
        /// <paramref name="timeout"/>.
        /// </summary>
        public void Start(TimeSpan timeout)
        {
            WindowsService.Start(ServiceName, _serverName, timeout);
        }

        /// <summary>
        /// Stops the service if it runs, and waits until it has; throws
        /// <see cref="System.ServiceProcess.TimeoutException"/> when that takes longer than
        /// <paramref name="timeout"/>.
        /// </summary>
        public void Stop(TimeSpan timeout)
        {
            WindowsService.Stop(ServiceName, _serverName, timeout);
        }

        /// <summary>
        /// Restarts the service after the node's network cards changed. Until the restart binds
        /// the new address the node answers on its previous one, so the node is reached as
        /// <paramref name="previousServerNode"/>; <paramref name="timeout"/> is for the whole restart.
        /// </summary>
        public void RestartSvcAfterNICChanged(TimeSpan timeout, string previousServerNode)
        {
            WindowsService.Restart(ServiceName, previousServerNode, timeout);
        }

        /// <summary>
        /// Nothing to release: connections share one client channel for the life of the process.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
