using System;
using System.Net;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The bridge service of one server node, and the way to its management interface. The
    /// service itself is the node's Windows service <see cref="ServiceName"/>, started and stopped
    /// through the Service Control Manager of the node.
    /// </summary>
    public abstract class NBridgeService : IDisposable
    {
        private string _serverName;
        private long _port;
        private bool _useTcp = true;

        protected NBridgeService(string serverName, long port)
        {
            _serverName = serverName;
            _port = port;
        }

        /// <summary>
        /// Asks for the credentials of a node reached over SSH. Every node here is reached through
        /// its Service Control Manager, which takes the caller's own account, so none is asked.
        /// </summary>
        public event EventHandler<CredentialsEventArgs> OnGetSecurityCredentials;

        /// <summary>
        /// The server node; empty means this machine, which reads as the loopback address it is
        /// reached on.
        /// </summary>
        public string ServerName
        {
            get { return string.IsNullOrEmpty(_serverName) ? IPAddress.Loopback.ToString() : _serverName; }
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

        /// <summary>The name of the Windows service that is the bridge service.</summary>
        protected abstract string ServiceName { get; }

        /// <summary>
        /// Connects to the bridge server at <see cref="ServerName"/>:<see cref="Port"/>; throws when
        /// it does not answer within <paramref name="timeout"/>. The result can be cast to
        /// <see cref="RemoteBridgeServer"/>, and each request through it may take as long as
        /// <paramref name="timeout"/> until its <see cref="RemoteBridgeServer.RequestTimedout"/> says otherwise.
        /// </summary>
        public IBridgeServer GetBridgeServer(TimeSpan timeout)
        {
            return RemotingClient.Connect<IBridgeServer>(_serverName, _port, "BridgeServer", typeof(RemoteBridgeServer), timeout, server => server.GetBridgeServerPort());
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
        /// Nothing to release: connections share one client channel for the life of the process.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
