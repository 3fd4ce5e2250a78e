using System;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The bridge service of one server node, and the way to its management interface.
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
        /// Connects to the bridge server at <see cref="ServerName"/>:<see cref="Port"/>; throws when
        /// it does not answer within <paramref name="timeout"/>.
        /// </summary>
        public IBridgeServer GetBridgeServer(TimeSpan timeout)
        {
            return RemotingClient.Connect<IBridgeServer>(_serverName, _port, "BridgeServer", timeout, server => server.GetBridgeServerPort());
        }

        /// <summary>
        /// Nothing to release: connections share one client channel for the life of the process.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
