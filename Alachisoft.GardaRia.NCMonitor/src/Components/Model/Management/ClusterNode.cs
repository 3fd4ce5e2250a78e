using System;
using System.Collections;
using System.Collections.Generic;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.NCMonitor.Components.Model.Management
{
    /// <summary>
    /// A server node of the monitored cache: its cache service, and the SNMP agent of the cache
    /// on it that the counters are read from. The service is reached, and the agent's port asked
    /// for, the first time the counters are read, and again after a read fails, so that a node
    /// that starts the cache later, or again, is read once it does.
    /// </summary>
    public class ClusterNode : IDisposable
    {
        private static readonly TimeSpan CONNECTION_TIMEOUT = new TimeSpan(0, 0, 10);

        private string _name;
        private string _cacheName;
        private string _ipAddress;
        private string _machineName;
        private ICacheServer _cacheServer;
        private SnmpMessenger _messenger;

        internal ClusterNode(string name, string cacheName, ICacheServer cacheServer)
        {
            _name = name;
            _cacheName = cacheName;
            _ipAddress = name;
            _machineName = name;
            if (cacheServer != null)
            {
                SetCacheServer(cacheServer);
            }
        }

        /// <summary>
        /// The node as the cache's configuration names it.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The address the node's cache service is bound to; its name until it was reached.
        /// </summary>
        public string IPAddress
        {
            get { return _ipAddress; }
        }

        /// <summary>
        /// The name of the node's machine; its name in the configuration until it was reached.
        /// </summary>
        public string MachineName
        {
            get { return _machineName; }
        }

        /// <summary>
        /// The cache service of a node of the current runtime context; throws ManagementException
        /// when it does not answer.
        /// </summary>
        internal static ICacheServer Connect(string node)
        {
            CacheService cacheService;
            if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
            {
                cacheService = new Alachisoft.GardaRia.Management.ServiceControl.JvCacheRPCService(node);
            }
            else
            {
                cacheService = new Alachisoft.GardaRia.Management.ServiceControl.GardaRiaRPCService(node);
            }

            return cacheService.GetCacheServer(CONNECTION_TIMEOUT);
        }

        /// <summary>
        /// The values of the counters with these OIDs in the cache's agent on the node, in the same
        /// order; throws when the node or the agent cannot be read.
        /// </summary>
        internal IList<CountersViewModel> GetValues(IList<string> oids)
        {
            if (_messenger == null)
            {
                if (_cacheServer == null)
                {
                    SetCacheServer(Connect(_name));
                }

                Hashtable snmpPorts = _cacheServer.GetSnmpPorts();
                if (snmpPorts == null || !snmpPorts.ContainsKey(_cacheName))
                {
                    throw new ManagementException("Cache '" + _cacheName + "' is not running on " + _name + ".");
                }

                _messenger = new SnmpMessenger(_ipAddress, (int)snmpPorts[_cacheName]);
            }

            try
            {
                return _messenger.GetValuesAgainstOids(oids);
            }
            catch (Exception)
            {
                // The port is asked for again at the next reading: the cache may have been
                // restarted on another one.
                _messenger.Dispose();
                _messenger = null;
                throw;
            }
        }

        private void SetCacheServer(ICacheServer cacheServer)
        {
            _cacheServer = cacheServer;
            _ipAddress = cacheServer.GetClusterIP();
            _machineName = cacheServer.GetHostName();
        }

        public void Dispose()
        {
            if (_messenger != null)
            {
                _messenger.Dispose();
                _messenger = null;
            }

            _cacheServer = null;
        }
    }
}
