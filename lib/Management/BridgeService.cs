using System;
using System.Collections;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// A connection to the bridge service of one node, of the product of the current runtime
    /// context (<see cref="RuntimeContext.CurrentContext"/>). It connects when made, in
    /// <see cref="Initialize"/>, and throws <see cref="Runtime.Exceptions.ManagementException"/>
    /// when the node does not answer.
    /// </summary>
    public class BridgeService
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private string _serverName;
        private int _serverPort;
        private Action<CredentialsEventArgs> _getCredentials;
        private IBridgeServer _bridgeServer;

        /// <param name="getCredentials">
        /// Asks for the credentials of a node reached over SSH. Every node here is reached through
        /// its bridge service, so it is kept but not asked.
        /// </param>
        public BridgeService(string serverName, int port, Action<CredentialsEventArgs> getCredentials)
        {
            _serverName = serverName;
            _serverPort = port;
            _getCredentials = getCredentials;
            Initialize();
        }

        /// <summary>The node's management interface; null before <see cref="Initialize"/>.</summary>
        public IBridgeServer BridgeServer
        {
            get { return _bridgeServer; }
        }

        /// <summary>Connects to the node's bridge service.</summary>
        protected virtual void Initialize()
        {
            NBridgeService service = RuntimeContext.CurrentContext == RtContextValue.JVCACHE
                ? (NBridgeService)new JvCacheBridgeRPCService(_serverName) : new NCBridgeRPCService(_serverName);
            service.Port = _serverPort;
            _bridgeServer = service.GetBridgeServer(Timeout);
        }

        public BridgeStatus GetBridgeStatus(string bridgeId)
        {
            return _bridgeServer.GetBridgeStatus(bridgeId);
        }

        /// <summary>The node's bridges (<see cref="Bridging.Configuration.BridgeConfiguration"/>), by id.</summary>
        public Hashtable GetBridges()
        {
            return _bridgeServer.GetBridges();
        }

        public bool IsBridgeRegistered(string bridgeId)
        {
            return _bridgeServer.GetBridgeStatus(bridgeId).Status != BridgeStatus.NotRegistered;
        }

        /// <summary>Whether the bridge runs on this node and this node is its active node.</summary>
        public bool IsActiveNode(string bridgeId)
        {
            return _bridgeServer.IsActiveNode(bridgeId);
        }

        /// <summary>
        /// Starts the bridge on this node; a null user or password is that of <see cref="Security"/>.
        /// </summary>
        public void StartBridge(string bridgeId, string userId, string password)
        {
            _bridgeServer.StartBridge(bridgeId, EncryptionUtil.Encrypt(userId ?? Security.UserName), EncryptionUtil.Encrypt(password ?? Security.Passwd));
        }
    }
}
