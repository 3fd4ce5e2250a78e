/*
 * Connects to a node's management server, reads the SNMP port assigned to one instance and builds
 * an SnmpMessenger for that node and port. When bridgeEnabled is set the bridge server is used,
 * otherwise the cache server, and the runtime context picks which RPC service is created. Port
 * lookup and status checks rely on the server reference set by InitializeManagementServer, so it
 * must run first, as the constructor does. Failure reports the messenger's exception state, and
 * Dispose releases the messenger on a pool thread.
 */
using System;
using System.Collections;
using System.Threading;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Net;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Snmp
{

    internal class SnmpCounterService : IDisposable
    {
        public readonly string nodeName;
        public bool bridgeEnabled;
        public bool replicaEnabled;
        private readonly string partitionId;
        public int activeNodeSnmpPort;
        public string InstanceName;
        /// <summary>
        /// Service or server controller.
        /// </summary>
        private Alachisoft.GardaRia.ServiceControl.CacheService cacheService;
        /// <summary>
        /// Ports for snmp service.
        /// </summary>
        private Hashtable snmpPorts;
        /// <summary>
        /// Server controller.
        /// </summary>
        private ICacheServer cacheServer;

        /// <summary>
        /// Service or server controller for bridge
        /// </summary>
        private NBridgeService bridgeService;
        /// <summary>
        /// server controller for bridge
        /// </summary>
        private IBridgeServer bridgeServer;
        /// <summary>
        /// Messenger for the active node.
        /// </summary>
        private SnmpMessenger _activeMessenger;

        /// <summary>
        /// Null before construction finishes and again once disposal has run on the pool thread.
        /// </summary>
        public SnmpMessenger MessengerActive
        {
            get
            {
                return _activeMessenger;
            }
        }

        /// <summary>
        /// Flag which determines whether the counter service
        /// encountered an error or not.
        /// </summary>
        public bool Failure
        {
            // Counts a missing messenger as a failure, so callers also see failure after disposal.
            get
            {
                if (MessengerActive != null)
                    return MessengerActive.ExceptionOccurred;
                return true;
            }
        }

        ///  <summary>
        /// Initialize the management server depending upon server platform.
        /// </summary>
        public void InitializeManagementServer()
        {
            // Only one of the bridge and cache pairs is set, so later calls check bridgeEnabled
            // again to pick the reference that was set.
            if (bridgeEnabled)
            {
                if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                {
                    bridgeService = new Alachisoft.GardaRia.Management.JvCacheBridgeRPCService(nodeName);
                }
                else
                {
                    bridgeService = new Alachisoft.GardaRia.Management.NCBridgeRPCService(nodeName);
                }
                // The TimeSpan is a 30-second timeout for obtaining the server.
                this.bridgeServer = bridgeService.GetBridgeServer(new TimeSpan(0, 0, 0, 30));
            }
            else
            {
                if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                {
                    cacheService = new Alachisoft.GardaRia.Management.ServiceControl.JvCacheRPCService(nodeName);
                }
                else
                {
                    cacheService = new Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService(nodeName);
                }
                cacheServer = cacheService.GetCacheServer(new TimeSpan(0, 0, 0, 30));
            }
        }

        /// <summary>
        /// Get the snmp ports from the server.
        /// </summary>
        /// <returns></returns>
        public Hashtable GetSnmpPorts()
        {
            // Any error, including a null server reference when the parameterless constructor was
            // used, is turned into a null result, which UpdateActivePorts treats as no ports.
            try
            {
                if (bridgeEnabled)
                {
                    return this.bridgeServer.GetSnmpPorts();
                }
                else
                {
                    return cacheServer.GetSnmpPorts();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Returns false on any exception, so an unreachable server reads as not running.
        /// </summary>
        public bool IsRunning()
        {
            bool isRunning = false;
            try
            {
                if (bridgeEnabled)
                {
                    BridgeStatus bridgeStatus = bridgeServer.GetBridgeStatus(this.InstanceName);
                    // A bridge counts as running only when its status equals BridgeStatus.Running.
                    if(bridgeStatus.Status == BridgeStatus.Running) isRunning = true;
                }
                else
                {
                    isRunning = cacheServer.GetCacheStatus(this.InstanceName, this.partitionId).IsRunning;
                }
            }
            catch { }
            return isRunning;

        }
        /// <summary>
        /// Updates the active ports for the current node
        /// </summary>
        /// <returns></returns>
        public bool UpdateActivePorts()
        {
            // Example: with a table holding the key InstanceName mapped to 8250,
            // activeNodeSnmpPort becomes 8250 and true is returned; with no table or no such key,
            // the port keeps its prior value and false is returned.
            bool result = false;
            snmpPorts = GetSnmpPorts();

            if (snmpPorts != null)
                if (snmpPorts.ContainsKey(InstanceName))
                {
                    // The table value is unboxed as int.
                    activeNodeSnmpPort = (int)snmpPorts[InstanceName];
                    result = true;
                }
            return result;
        }

        #region [Constructors]

        /// <summary>
        /// Leaves every reference null, so port and status calls return null or false until servers
        /// are set up.
        /// </summary>
        public SnmpCounterService() { }

        /// <summary>
        /// Constructor for the SNMP Counter Service.
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="instanceName"></param>
        /// <param name="replicaEnabled"></param>
        /// <param name="bridgeEnable"></param>
        public SnmpCounterService(NodeIdentity Node, string instanceName, bool replicaEnabled, bool bridgeEnable)
        {
            this.nodeName = Node.NodeName;
            this.InstanceName = instanceName;
            this.replicaEnabled = replicaEnabled;
            this.bridgeEnabled = bridgeEnable;
            // Must precede UpdateActivePorts, which reads the server reference set here.
            InitializeManagementServer();
            //Sets the activePort
            UpdateActivePorts();

            //Set up the SnmpMessenger.
            _activeMessenger = new SnmpMessenger(nodeName, activeNodeSnmpPort);
        }

        #endregion

        private bool disposed = false;

        /// <summary>
        /// implementations of IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set at once, so a second call does not queue another disposal.
            if (!disposed)
            {
                // The messenger is disposed on a thread-pool thread, so Dispose returns before
                // that work ends and MessengerActive may stay non-null briefly.
                ThreadPool.QueueUserWorkItem((object c) =>
                {
                    if (_activeMessenger != null)
                    {
                        _activeMessenger.Dispose();
                        _activeMessenger = null;
                    }
                });

                cacheService = null;
                bridgeService = null;
                bridgeServer = null;
                cacheServer = null;
                disposed = true;
            }
        }

    }
}
