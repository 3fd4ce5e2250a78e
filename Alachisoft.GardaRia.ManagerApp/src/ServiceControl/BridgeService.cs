/*
 * Gives the manager application a client for a remote bridge server, built on the connection logic
 * of BridgeServiceBase. After Initialize runs, the server handle from the base class is cached in
 * _server. Every operation then forwards to that handle, so none of them can be used before
 * Initialize has run. Credentials are encrypted with EncryptionUtil before they are sent. They
 * come either from the caller or from the management Security defaults captured when the object is
 * created.
 */
using System;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;


using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.ManagerApp.ServiceControl
{
    class BridgeService:BridgeServiceBase
    {

        #region Member Variables


        IBridgeServer                       _server = null;

        String                              _address;

        int                                 _port;

        /// <summary>
        /// These defaults are read once, when the object is constructed. StartBridge and Authorize
        /// use them whenever no credentials are supplied.
        /// </summary>
        string                              _userId = Alachisoft.GardaRia.Management.Security.UserName;
        string                              _password = Alachisoft.GardaRia.Management.Security.Passwd;

        #endregion

        #region Constructors

        /// <summary>
        /// The default port depends on the runtime context: JvCache contexts use the JvCache TCP
        /// port, all others the GardaRia port.
        /// </summary>
        public BridgeService(string address): this(address, (RuntimeContext.CurrentContext == RtContextValue.JVCACHE) ? BridgeConfigurationManager.JvCacheTcpPort :
                            BridgeConfigurationManager.GardaRiaTcpPort)
        { }

        /// <summary>
        /// Forwards a null credentials callback to the base class. The three-argument constructor
        /// is the one that supplies a callback.
        /// </summary>
        public BridgeService(string address, int port): base(address, port, null)
        {
            _address = address;
            _port = port;
        }
        
        public BridgeService(string address, int port, Action<CredentialsEventArgs> action) : base(address, port, action)
        {
            _address = address;
            _port = port;
        }

        #endregion


       /// <summary>
        /// Retrieves the basic configuration settings and available caches from bridge server.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // Caches the handle the base class obtained. IsConnected reports connected only once
            // this value is non-null.
            _server = base.BridgeServer;
        }


        #region / Service Properties      /

        public string Address
        {
            get { return _address; }
        }

        public bool IsConnected
        {
            get { return _server != null; }
        }
        #endregion

        /// <summary>
        /// Starts the bridge service
        /// </summary>
        public void StartBridge(string bridgeID, string userId ,string password)
        {
            // Only a null value falls back to the default. An empty string is encrypted and sent
            // as it is.
            string tmpUserId = userId ?? _userId;
            string tmpPassword = password ?? _password;
            _server.StartBridge(bridgeID, EncryptionUtil.Encrypt(tmpUserId), EncryptionUtil.Encrypt(tmpPassword));
        }

        /// <summary>
        /// Stops the bridge service
        /// </summary>
        public void StopBridge(string bridgeID, bool isGracefulDown)
        {
            if (isGracefulDown)
            {
                // The graceful path queries the server's shutdown timeout first, using the current
                // request timeout. It also requires _server to be a RemoteBridgeServer, because
                // the timeout it adjusts belongs to that type.
                int shutdownTimmeout = GetShutdownTimeout();
                Alachisoft.GardaRia.Management.RPC.RemoteBridgeServer bridgeServer = _server as Alachisoft.GardaRia.Management.RPC.RemoteBridgeServer;

                int oldRequestTimeout = bridgeServer.RequestTimedout;

                //Get request timeout for server to prepare each client.
                const int requestTimeoutBuffer = 0;
                // Converts the shutdown timeout from seconds to milliseconds so the stop call can
                // wait out the whole graceful shutdown. For example, a timeout of 30 gives (30 +
                // 0) * 1000 = 30000 ms.
                bridgeServer.RequestTimedout = (shutdownTimmeout + requestTimeoutBuffer) * 1000;
                bridgeServer.StopBridge(bridgeID, isGracefulDown);

                //Restoring old value
                bridgeServer.RequestTimedout = oldRequestTimeout;
            }
            else
            _server.StopBridge(bridgeID, isGracefulDown);
        }

        /// <summary>
        /// The third argument is always false here. The overwrite flag comes from the caller,
        /// unlike ApplyConfiguration.
        /// </summary>
        public void RegisterBridge(BridgeConfiguration config, bool overwrite)
        {
            _server.RegisterBridge(config, overwrite, false);
        }

        public void UnRegisterBridge(string bridgeID)
        {
            _server.UnRegisterBridge(bridgeID);
        }
        public void ApplyConfiguration(BridgeConfiguration config)
        {
            // Behaves the same as RegisterBridge with overwrite forced to true, so an existing
            // registration for the bridge is replaced.
            _server.RegisterBridge(config, true, false);
        }

        public BridgeConfiguration GetBridgeConfiguration(string bridgeID)
        {
            return _server.GetBridgeConfiguration(bridgeID);
        }

       public bool Authorize()
        {
           // Checks the default credentials captured at construction. AuthorizeWindowsUser checks
           // caller-supplied credentials instead.
           return _server.Authorize(EncryptionUtil.Encrypt(_userId), EncryptionUtil.Encrypt(_password));
        }

       public int GetBridgeServerPort()
        {
            return _server.GetBridgeServerPort();
        }

       public void StartStateTransfer(string bridgeId, string cacheID)
       {
           _server.StartStateTransfer(bridgeId, cacheID);
       }
       public void ReplicatorRoleChange(string bridgeId, string cacheId, int bridgeReplicatorRoleValue)
       {
           _server.ReplicatorRoleChange(bridgeId, cacheId, bridgeReplicatorRoleValue);
       }

       public int GetShutdownTimeout()
       {
           return _server.GetShutdownTimeout();
       }

       public bool AuthorizeWindowsUser(string userId, string password)
       {
           // Sends both values through the same Authorize call as the default path, encrypting
           // them in the same way.
           return _server.Authorize(EncryptionUtil.Encrypt(userId), EncryptionUtil.Encrypt(password));
       }
    }
}
