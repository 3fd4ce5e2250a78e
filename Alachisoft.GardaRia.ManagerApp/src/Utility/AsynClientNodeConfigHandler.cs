/*
 * Runs one client-cache operation against each client node in parallel on the thread pool. The
 * operations are register, enable, disable, remove, status query, server-list update and clear.
 * Each public method stores the caller's callback in a field and then calls Start, which queues
 * one work item per node carrying the node and the operation argument. Most workers hold a static
 * lock while they switch the process-wide runtime and security context and contact the node, so
 * those steps run one node at a time. Each node's outcome reaches its callback on a pool thread,
 * together with the shared _data object and any exception.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    class AsynClientNodeConfigHandler
    {
        /// <summary>
        /// Immutable pair of one client node and the per-call argument, such as cache settings or a
        /// cache or cluster id, handed to each work item.
        /// </summary>
        internal class ClientData
        {
            private object _data;
            private Config.Dom.ClientNode _clientNode;
            public ClientData(Config.Dom.ClientNode clientNode, object data)
            {
                _clientNode = clientNode;
                _data = data;
            }

            public object Data
            {
                get { return _data; }
            }

            public Config.Dom.ClientNode Node
            {
                get { return _clientNode; }
            }
        }

        /// <summary>
        /// Passed back unchanged to every callback. The server-list and status workers also read it
        /// as a server map and as the cluster's CacheServerConfig.
        /// </summary>
        private object _data;
        private Config.Dom.ClientNode[] _clientNodes;

        /// <summary>
        /// Static, so work from every handler instance is serialized, not only work from this one.
        /// </summary>
        private static object lockObject = new object();

        //event handlers variables
        RegisterClientCache _registerClientCache;
        /// <summary>
        /// One callback field per operation. Calling the same public method again on this instance
        /// replaces the field that queued work items still read when they finish.
        /// </summary>
        EnableClientCache _enableClientCache;
        DisableClientCache _disableClientCache;
        RemoveClientCache _removeClientCache;
        GetClientNodeStatus _getClientNodeStatus;
        UpdateServerList _updateServerList;
        ClearCache _clearCache;
        BindIP _bindIP;

        /// <summary>
        /// Parent window for dialogs raised from worker threads.
        /// </summary>
        IWin32Window _owner = null;

        public AsynClientNodeConfigHandler(Config.Dom.ClientNode[] clientNodes, object data, IWin32Window owner)
        {
            _clientNodes = clientNodes;
            _data = data;
            _owner = owner;
        }
        /// <summary>
        /// Queues one work item per node and returns immediately; an empty node array queues
        /// nothing and no callback ever fires.
        /// </summary>
        private void Start(System.Threading.WaitCallback waitCallBack, object obj)
        {
            foreach (Config.Dom.ClientNode clientNode in _clientNodes)
            {
                ThreadPool.QueueUserWorkItem(waitCallBack, new ClientData(clientNode, obj));
            }
        }
        private void OnRegisterClientCache(object clientData)
        {
            ClientData nodeData = clientData as ClientData;
            Config.Dom.CacheServerConfig config = nodeData.Data as Config.Dom.CacheServerConfig;

            try
            {
                lock (lockObject)
                {
                    // The global runtime context and the security context are switched inside the
                    // lock, so the node call below sees this node's context rather than another
                    // worker's.
                    RuntimeContext.CurrentContext = nodeData.Node.ClientRuntimeContext;
                    RefreshSecurity(RuntimeContext.CurrentContext);
                    AppManager.CreateLocalCache(nodeData.Node.Name.ToLower(), nodeData.Data as Config.Dom.CacheServerConfig, this._owner);
                    // The success callback runs while the lock is still held, so a slow callback
                    // delays the other nodes; the failure callback below runs outside it.
                    _registerClientCache(nodeData.Node, _data, null);
                }
            }
            catch (Exception ex)
            {
                _registerClientCache(nodeData.Node, _data, ex);
            }
        }

        /// <summary>
        /// Refreshes security only when the context actually changes, so consecutive nodes sharing
        /// a context skip the refresh.
        /// </summary>
        void RefreshSecurity(RtContextValue _context)
        {
            if (Management.Security.Context != _context)
            {
                Management.Security.Context = _context;
                Management.Security.Refresh();
            }
        }

        public void RegisterClientCache(Config.Dom.CacheServerConfig cacheSettings, RegisterClientCache registerClientCache)
        {
            _registerClientCache = registerClientCache;
            Start(new System.Threading.WaitCallback(OnRegisterClientCache), cacheSettings);
        }


        private void OnEnableClientCache(object clientData)
        {
            ClientData nodeData = clientData as ClientData;
            GardaRiaService serviceControl;

            try
            {
                lock (lockObject)
                {
                    RuntimeContext.CurrentContext = nodeData.Node.ClientRuntimeContext;
                    RefreshSecurity(RuntimeContext.CurrentContext);
                    serviceControl = new GardaRiaService(nodeData.Node.Name.ToLower());
                    // The client cache id and the node name are both lowercased before the node's
                    // service is asked to start the cache.
                    serviceControl.StartCache(new Data.CacheIdentification(nodeData.Data.ToString().ToLower(), "client-cache"), false, null,null);
                    _enableClientCache(nodeData.Node, _data, null);
                }
            }
            catch (Exception ex)
            {
                _enableClientCache(nodeData.Node, _data, ex);
            }

        }
        public void EnableClientCacheOnAll(string clientCacheID, EnableClientCache enableClientCache)
        {
            _enableClientCache = enableClientCache;
            Start(new System.Threading.WaitCallback(OnEnableClientCache), clientCacheID);
        }

        public void UpdateServerList(string clusterId, UpdateServerList updateServerList)
        {
            _updateServerList = updateServerList;
            Start(new System.Threading.WaitCallback(OnUpdateServerList), clusterId);
        }
        private void OnUpdateServerList(object clientData)
        {
            ClientData nodeData = clientData as ClientData;
            try
            {
                // Stopped nodes are reported back at once with no error and are never contacted,
                // without taking the lock.
                if (nodeData.Node.Status == Common.Enum.ClientNodeStatus.Stopped)
                {
                    _updateServerList(nodeData.Node, nodeData.Node.Status, nodeData.Data, null);
                    return;
                }
                lock (lockObject)
                {
                    // _data is read as a map from node name to the server list for that node. A
                    // node missing from the map gets no update but still a success callback.
                    Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>> servers = _data as Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>>;
                    Config.Dom.CacheServerConfig config = AppManager.FindCluster(Convert.ToString(nodeData.Data));

                    RuntimeContext.CurrentContext = nodeData.Node.ClientRuntimeContext;
                    GardaRiaService cService = new GardaRiaService(nodeData.Node.Name);
                    if (servers.ContainsKey(nodeData.Node.Name))
                    {
                        // The cluster is looked up by the id in the work item, and its own runtime
                        // context is passed to the node along with the new server list.
                        cService.UpdateClientServersList(nodeData.Data.ToString(), servers[nodeData.Node.Name], config.RuntimeContext);
                    }
                    _updateServerList(nodeData.Node, nodeData.Node.Status, nodeData.Data, null);

                }
            }
            catch (Exception exp)
            {
                _updateServerList(nodeData.Node, nodeData.Node.Status, nodeData.Data, exp);
            }

        }

        private void OnDisableClientCache(object clientData)
        {
            ClientData nodeData = clientData as ClientData;
            Action<CredentialsEventArgs> credentialCallback;
            GardaRiaService serviceControl;
            
            try
            {
                lock (lockObject)
                {
                    RuntimeContext.CurrentContext = nodeData.Node.ClientRuntimeContext;
                    RefreshSecurity(RuntimeContext.CurrentContext);
                    credentialCallback = new Action<CredentialsEventArgs>(Alachisoft.GardaRia.ManagerApp.AppManager.OnGetCredentials);
                    // The credential callback lets the service ask for credentials when it needs
                    // them.
                    serviceControl = new GardaRiaService(nodeData.Node.Name.ToLower(), credentialCallback);
                    try
                    {
                        serviceControl.StopCache(new Data.CacheIdentification(nodeData.Data.ToString().ToLower(), "client-cache"), null, false, null, null);
                    }
                    catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException exp)
                    {
                        // A security failure opens a credentials dialog owned by _owner and
                        // retries the stop once with what the user enters.
                        DlgUserNamePassword passwordDialog = new DlgUserNamePassword(nodeData.Node.Name.ToLower());
                        passwordDialog.Label.Text = "This operation requires administrative rights";
                        passwordDialog.ShowDialog(this._owner);
                        if (passwordDialog.result == DialogResult.OK)
                        {
                            serviceControl.StopCache(new Data.CacheIdentification(nodeData.Data.ToString().ToLower(), "client-cache"), null, false, passwordDialog.UserName, passwordDialog.Password);
                            // Stored only after the retried stop returns, so later operations
                            // reuse credentials that have already worked.
                            Management.Security.UpdateCredentials(passwordDialog.UserName, passwordDialog.Password);
                        }
                        else
                            throw exp;
                    }
                    _disableClientCache(nodeData.Node, _data, null);
                }
            }
            catch (Exception ex)
            {
                _disableClientCache(nodeData.Node, _data, ex);
            }
        }

        public void DisableClientCacheOnAllClientNodes(string clientCacheID, DisableClientCache disableClientCache)
        {
            _disableClientCache = disableClientCache;
            Start(new System.Threading.WaitCallback(OnDisableClientCache), clientCacheID);
        }

        private void OnRemoveClientCache(object clientData)
        {
            ClientData nodeData = clientData as ClientData;
            try
            {

                // Runs without the lock and without setting the global runtime context; the node's
                // context is passed to RemoveCache explicitly instead.
                RefreshSecurity(nodeData.Node.ClientRuntimeContext);
                AppManager.RemoveCache(nodeData.Data.ToString().ToLower(), nodeData.Node.Name.ToLower(), true, nodeData.Node.ClientRuntimeContext, false, _owner);
                _removeClientCache(nodeData.Node, _data, null);
            }
            catch (Exception ex)
            {
                _removeClientCache(nodeData.Node, _data, ex);
            }
        }

        public void RemoveClientCache(string clientCacheID, RemoveClientCache removeClientCache)
        {
            _removeClientCache = removeClientCache;
            Start(new System.Threading.WaitCallback(OnRemoveClientCache), clientCacheID);
        }


        private void OnGetClientNodeStatus(object clientData)
        {
            // The whole query, including the callback, runs under the lock. If the query fails,
            // the callback still receives the initial Stopped status along with the exception.
            lock (lockObject)
            {
                ClientData nodeData = clientData as ClientData;

                Common.Enum.ClientNodeStatus status = Common.Enum.ClientNodeStatus.Stopped;
                Config.Dom.CacheServerConfig serverConfig = _data as Config.Dom.CacheServerConfig;

                try
                {
                    RuntimeContext.CurrentContext = nodeData.Node.ClientRuntimeContext;
                    Action<CredentialsEventArgs> credentialCallback = new Action<CredentialsEventArgs>(Alachisoft.GardaRia.ManagerApp.AppManager.OnGetCredentials);
                    GardaRiaService serviceControl = new GardaRiaService(nodeData.Node.Name.ToLower(), credentialCallback);

                    // The client cache status is looked up by the cluster's client cache id, while
                    // the node status uses the id passed in the work item.
                    StatusInfo cacheStatus = serviceControl.GetCacheStatus(serverConfig.ClientNodes.ClientCacheId);
                    status = serviceControl.GetClientNodeStatus(nodeData.Data as string);
                    // A node that reports Running while its client cache is not running is shown
                    // as PendingRestart. For example, a Running node with a stopped cache becomes
                    // PendingRestart.
                    if (status == Common.Enum.ClientNodeStatus.Running && cacheStatus.Status != Alachisoft.GardaRia.Common.Enum.CacheStatus.Running)
                    {
                        status = Common.Enum.ClientNodeStatus.PendingRestart;
                    }

                    _getClientNodeStatus(nodeData.Node, _data, null, status);

                }
                catch (Exception ex)
                {
                    _getClientNodeStatus(nodeData.Node, _data, ex, status);
                }

            }

        }


        public void GetClientNodeStatus(string clusterId, GetClientNodeStatus getClientNodeStatus)
        {
            _getClientNodeStatus = getClientNodeStatus;
            Start(new System.Threading.WaitCallback(OnGetClientNodeStatus), clusterId);
        }

        private void OnClearClientCache(object clientData)
        {

            ClientData nodeData = clientData as ClientData;
            try
            {
                // Runs without the lock; the node's runtime context is passed to ResetCache
                // explicitly.
                AppManager.ResetCache(nodeData.Data.ToString(), nodeData.Node.Name, nodeData.Node.ClientRuntimeContext);
                _clearCache(nodeData.Node, _data, null);
            }
            catch (Exception ex)
            {
                _clearCache(nodeData.Node, _data, ex);
            }
        }

        public void ClearClientCache(string clientCacheID, ClearCache clearCache)
        {
            _clearCache = clearCache;
            Start(new System.Threading.WaitCallback(OnClearClientCache), clientCacheID);
        }
    }
}
