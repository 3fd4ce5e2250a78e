using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    internal partial class MainFrame : System.Windows.Forms.Form
    {
        #region Status and messages

        /// <summary>
        /// Shows text in the message pane of the status bar. Before the main window has built its
        /// status bar the text goes nowhere.
        /// </summary>
        public static void SetStatusBarText(string text)
        {
            if (_statusBar != null)
                _statusBar.IdleText = text;
        }

        /// <summary>
        /// The message of an exception followed by those of the exceptions it wraps, one a line; for
        /// example "Failed to stop the cache" and then the reason the server gave.
        /// </summary>
        public static string ExceptionMessage(Exception exception)
        {
            StringBuilder message = new StringBuilder(exception.Message);
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
                message.Append("\r\n" + inner.Message);
            return message.ToString();
        }

        /// <summary>
        /// One line per failed node, "node: error", from a table keyed by NodeIdentity or node name
        /// whose values are exceptions or messages.
        /// </summary>
        private string GetNodesErrorString(Hashtable errors)
        {
            StringBuilder sb = new StringBuilder("");
            IDictionaryEnumerator ide = errors.GetEnumerator();
            while (ide.MoveNext())
            {
                string node = ide.Key is NodeIdentity ? ((NodeIdentity)ide.Key).NodeName : Convert.ToString(ide.Key);
                string error = ide.Value is Exception ? ((Exception)ide.Value).Message : Convert.ToString(ide.Value);
                sb.Append(node + ": " + error + "\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Asked when the servers hold a newer configuration than the project; true means the
        /// project's copy may replace it.
        /// </summary>
        private bool AskOverWriteConfig()
        {
            DialogResult result = UIShell.AskYesNo(this, "The configuration on the cache servers is newer than the one in this project.\r\nDo you want to overwrite it?");
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Asks the user for an account with administrative rights on the node.
        /// </summary>
        private DlgUserNamePassword ProvideWindowsCredentials(string node, MainFrame owner)
        {
            DlgUserNamePassword dlgCredentials = new DlgUserNamePassword(node);
            dlgCredentials.Label.Text = "This operation requires administrative rights";
            dlgCredentials.ShowDialog(owner);
            return dlgCredentials;
        }

        /// <summary>
        /// Makes the security settings of the given product current; they are read again only when
        /// the product changes.
        /// </summary>
        private void RefreshSecurity(RtContextValue context)
        {
            if (Alachisoft.GardaRia.Management.Security.Context != context)
            {
                Alachisoft.GardaRia.Management.Security.Context = context;
                Alachisoft.GardaRia.Management.Security.Refresh();
            }
        }

        /// <summary>
        /// The handlers of OnCacheStatusModified. The views hear through it the status of the cache
        /// they show, when they are opened and when the cache starts or stops.
        /// </summary>
        private CacheStatusModified ba
        {
            get { return _cacheStatusModified; }
        }

        /// <summary>
        /// Tells the bridge tabs that the bridge configuration was put back, while ResetBridge
        /// resets its view.
        /// </summary>
        public bool IsBridgeReset
        {
            get { return isBridgeReset; }
        }

        #endregion

        #region Project

        /// <summary>
        /// Opens a project file: the caches, client nodes and bridges it names are read with their
        /// status from the servers, and the explorer shows them. On failure the user is told why and
        /// false comes back.
        /// </summary>
        private bool LoadDocument(string fileName)
        {
            try
            {
                using (new BusyCursor())
                {
                    AppManager.LoadDocument(fileName);

                    Hashtable errors = AppManager.RefreshAll();
                    AppManager.RefreshClientNodes();

                    _gardariaExplorerView.GardariaExplorer.Nodes.Clear();
                    Hashtable clusterErrors = errors["clusters"] as Hashtable;
                    foreach (string clusterId in AppManager.ClusterMap.Keys)
                    {
                        // The client nodes' status was read into the applied copy only; the
                        // editable copy, which the next apply makes the applied one, takes it too.
                        CacheServerConfig settings = AppManager.FindCluster(clusterId);
                        if (settings.ClientNodes != null)
                        {
                            foreach (ClientNode node in settings.ClientNodes.Nodes)
                                AppManager.Document.UpdateClientNodeStatus(clusterId, node, node.Status);
                        }
                        Hashtable failedNodes = null;
                        if (clusterErrors != null && clusterErrors.Contains(clusterId))
                            failedNodes = ((Hashtable)clusterErrors[clusterId])["data"] as Hashtable;
                        RefreshGardaRiaExplorer(clusterId, failedNodes, true);
                        RefreshGardaRiaExplorer(clusterId, null, false);
                    }
                    _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(errors["caches"] as Hashtable);
                    // RefreshBridge may store a bridge's configuration again, so the ids are
                    // copied before any is refreshed.
                    foreach (string bridgeId in new ArrayList(AppManager.Document.BridgesMap.Keys))
                        RefreshBridge(bridgeId);
                }

                _isNewProject = false;
                _isDirty = false;
                return true;
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "Unable to open " + fileName + "\r\n" + e.Message);
                ErrorLogger.WriteToLog(e);
                return false;
            }
        }

        #endregion

        #region Clustered caches

        /// <summary>
        /// Creates a clustered cache with the New Clustered Cache wizard, registers it on its server
        /// nodes and adds it to the project and the explorer; it starts it too when the wizard asked
        /// for that.
        /// </summary>
        public void CreateCluster()
        {
            WizNewCluster wizard = new WizNewCluster();
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            CacheServerConfig settings = wizard.Settings;
            // The wizard's node pages chose the product the cache belongs to.
            settings.RuntimeContext = RuntimeContext.CurrentContext;
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Creating clustered cache " + settings.Name);
                    string clusterId = AppManager.AddCluster(settings);
                    Hashtable errors = AppManager.RegisterCluster(clusterId, true, this);
                    _isDirty = true;

                    RefreshGardaRiaExplorer(clusterId, errors, true);
                    RefreshGardaRiaExplorer(clusterId, null, false);
                    SelectNode(settings.Name, TreeViewHelper.GetNodeName(_gardariaExplorerView.GardariaExplorer.RootNode.FirstNode));

                    if (errors != null && errors.Count > 0)
                        throw new Exception("Failed to register the clustered cache on following nodes:\r\n" + GetNodesErrorString(errors));
                }

                if (wizard._startCacheAtFinish)
                    StartCluster();
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Starts the selected clustered cache on its server nodes. A node that fails shows the
        /// error as its tip and the user is told. True when every node started.
        /// </summary>
        private bool StartCluster()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            Hashtable errors = null;

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting clustered cache " + clusterId);
                    errors = AppManager.StartCluster(clusterId, true, this);
                    if (errors != null && errors.Count > 0)
                        throw new Exception("Failed to start the clustered cache on following nodes:\r\n" + GetNodesErrorString(errors));
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                ShowClusterStatus(clusterId, errors);
            }
            // An in-process cluster is not started from here and gives no table.
            return errors != null && errors.Count == 0;
        }

        /// <summary>
        /// Stops a clustered cache, the selected one when clusterId is null, on its running nodes,
        /// at once or gracefully. True when every node stopped.
        /// </summary>
        private bool StopCluster(string clusterId, bool isServerNodes, bool isGracefulDown)
        {
            if (clusterId == null)
                clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            Hashtable errors = null;
            bool stopped = false;

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping clustered cache " + clusterId);
                    errors = AppManager.StopCluster(clusterId, isServerNodes, isGracefulDown, this);
                    if (errors != null && errors.Count > 0)
                        throw new Exception("Failed to stop the clustered cache on following nodes:\r\n" + GetNodesErrorString(errors));
                    // No table means no node was running.
                    stopped = true;
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                ShowClusterStatus(clusterId, errors);
            }
            return stopped;
        }

        /// <summary>
        /// Starts the clustered cache on the selected server node. True when it started.
        /// </summary>
        private bool StartClusterNode()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string clusterId = GetClusterIDFromNode(selected);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            Hashtable errors = null;

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting " + clusterId + " on " + nodeName);
                    AppManager.StartClusterNode(clusterId, nodeName, true, this);
                }
                catch (Exception e)
                {
                    errors = new Hashtable();
                    errors[nodeName] = e;
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                ShowClusterStatus(clusterId, errors);
            }
            return errors == null;
        }

        /// <summary>
        /// Stops the clustered cache on the selected server node, at once or gracefully. True when
        /// it stopped.
        /// </summary>
        private bool StopClusterNode(bool isGracefulShutDown)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string clusterId = GetClusterIDFromNode(selected);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            Hashtable errors = null;

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping " + clusterId + " on " + nodeName);
                    AppManager.StopClusterNode(clusterId, nodeName, true, isGracefulShutDown, this);
                }
                catch (Exception e)
                {
                    errors = new Hashtable();
                    errors[nodeName] = e;
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                ShowClusterStatus(clusterId, errors);
            }
            return errors == null;
        }

        /// <summary>
        /// Shows a clustered cache's new status after a start or stop: in the explorer, where a
        /// failed node shows its error, to the views that hear the cache's status, and in the
        /// cluster's own view.
        /// </summary>
        private void ShowClusterStatus(string clusterId, Hashtable failedNodes)
        {
            RefreshGardaRiaExplorer(clusterId, failedNodes, true);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (ba != null) ba(settings);
            RefreshView(clusterId, settings.IsRunning);
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Marks the service of the selected server node as stopped or started: its clustered
        /// cache node, the caches under a cache server, or its bridge node.
        /// </summary>
        private void setNodeStatus(bool isServiceStopped)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string nodeName = TreeViewHelper.GetNodeName(selected);

            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
            {
                string clusterId = GetClusterIDFromNode(selected);
                AppManager.SetNodeStatus(clusterId, null, nodeName, isServiceStopped);
                RefreshGardaRiaExplorer(clusterId, null, true);
                if (ba != null) ba(AppManager.FindCluster(clusterId));
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CACHE_NODE))
            {
                // The caches of a node stop with its service; a started service starts none.
                foreach (TreeNode cacheNode in selected.Nodes)
                {
                    CacheServerConfig cache = AppManager.FindLocalCache(TreeViewHelper.GetNodeName(cacheNode), nodeName, TreeViewHelper.GetNodeContext(cacheNode));
                    if (isServiceStopped) cache.IsRunning = false;
                    TreeViewHelper.SetNodeIcon(cacheNode, "local-cache", cache.IsRunning ? CacheStatus.Running : CacheStatus.Stopped);
                    if (ba != null) ba(cache);
                }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGE_NODE))
            {
                string bridgeId = GetBridgeIDFromNode(selected);
                AppManager.Document.UpdateBridgeNodeStatus(bridgeId, nodeName, isServiceStopped ? CacheStatus.Stopped : CacheStatus.Registered);
                TreeViewHelper.SetNodeIcon(selected, "bridge-node", isServiceStopped ? BridgeServiceBase.CacheStatus.Stopped : BridgeServiceBase.CacheStatus.Registered, false);
            }
        }

        /// <summary>
        /// Brings the explorer's branch of a clustered cache in line with the project: its server
        /// nodes (isServerNodes) or its client nodes and client cache. A node in failedNodes shows
        /// the error as its tip. The cluster counts as running while any of its server nodes runs,
        /// and that is recorded here, since the tree shows it.
        /// </summary>
        private void RefreshGardaRiaExplorer(string clusterId, Hashtable failedNodes, bool isServerNodes)
        {
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (isServerNodes)
            {
                bool running = false;
                foreach (StatusInfo status in settings.Cluster.Nodes.Values)
                    if (status.IsRunning) running = true;
                settings.IsRunning = AppManager.FindEditableCluster(clusterId).IsRunning = running;
            }
            _gardariaExplorerView.GardariaExplorer.RefreshCluster(clusterId, settings, failedNodes, isServerNodes);
        }

        /// <summary>
        /// Shows the applied configuration in the clustered cache's open view.
        /// </summary>
        private void UpdateClusterCfgView(string clusterId)
        {
            RefreshView(clusterId, false);
        }

        /// <summary>
        /// True when a clustered cache of that name shows below the given group node of the
        /// explorer (the "Clustered Caches" group).
        /// </summary>
        private bool CheckNCExplorerCluster(string clusterId, TreeNode clustersNode)
        {
            foreach (TreeNode node in clustersNode.Nodes)
            {
                if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER)
                    && string.Compare(TreeViewHelper.GetNodeName(node), clusterId, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lists again the processes that run the selected cache in-process, below the selected
        /// "InProc Instances" group of a clustered cache, its client cache or a cache.
        /// </summary>
        private void RefreshInprocCaches()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            using (new BusyCursor())
            {
                _gardariaExplorerView.GardariaExplorer.RefreshInprocCaches(selected);
                selected.Expand();
            }
        }

        /// <summary>
        /// The servers a node of the cluster uses, by priority from 0 in the cluster's order; each
        /// is named by the address its service is bound to, or by its node name when it reports
        /// none. With bringLocalServerToTop the node's own server comes first. isClientNode tells
        /// that the list is for a node that is only a client; the order does not depend on it.
        /// </summary>
        private Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> GetPrioritizedServerListForClient(string clientNode, string clusterId, CacheServerConfig clusterSettings, bool isClientNode, bool bringLocalServerToTop)
        {
            List<Management.ClientConfiguration.Dom.CacheServer> servers = new List<Management.ClientConfiguration.Dom.CacheServer>();
            int localIndex = -1;

            foreach (NodeIdentity identity in clusterSettings.Cluster.NodeIdentities)
            {
                Management.ClientConfiguration.Dom.CacheServer server = new Management.ClientConfiguration.Dom.CacheServer();
                server.ServerName = identity.NodeName;
                try
                {
                    Hashtable binding = AppManager.BindedIp(identity.NodeName);
                    if (binding.Contains(Management.CacheServer.Channel.TCP) && !string.IsNullOrEmpty(Convert.ToString(binding[Management.CacheServer.Channel.TCP])))
                        server.ServerName = binding[Management.CacheServer.Channel.TCP].ToString();
                }
                catch (Exception e)
                {
                    ErrorLogger.WriteToLog(e);
                }
                if (string.Compare(identity.NodeName, clientNode, true) == 0)
                    localIndex = servers.Count;
                servers.Add(server);
            }

            if (bringLocalServerToTop && localIndex > 0)
            {
                Management.ClientConfiguration.Dom.CacheServer local = servers[localIndex];
                servers.RemoveAt(localIndex);
                servers.Insert(0, local);
            }

            Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> serversPriorityList = new Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>();
            for (int i = 0; i < servers.Count; i++)
            {
                servers[i].Priority = i;
                serversPriorityList[i] = servers[i];
            }
            return serversPriorityList;
        }

        #endregion

        #region Local caches

        /// <summary>
        /// Creates a cache with the New Cache wizard on the node it names and adds it to the
        /// project; it starts it too when the wizard asked for that.
        /// </summary>
        public void CreateLocalCache()
        {
            WizNewCache wizard = new WizNewCache();
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            CacheServerConfig cache = wizard.CacheSettings;
            string node = wizard.NodeName;
            cache.RuntimeContext = RuntimeContext.CurrentContext;
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Creating cache " + cache.Name + " on " + node);
                    AppManager.CreateLocalCache(node, cache, this);
                    AppManager.AddLocalCache(node, cache, false, cache.RuntimeContext);
                    _isDirty = true;
                    _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
                    SelectNode(cache.Name, node);

                    if (wizard._bStartCache)
                    {
                        SetStatusBarText("Starting cache " + cache.Name + " on " + node);
                        AppManager.StartCache(cache.Name, node, cache.RuntimeContext, this);
                        _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
                    }
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Starts the selected cache on its node. True when it started.
        /// </summary>
        public bool StartCache()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            bool started = false;

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting cache " + TreeViewHelper.GetNodeName(selected) + " on " + TreeViewHelper.GetNodeName(selected.Parent));
                    AppManager.StartCache(TreeViewHelper.GetNodeName(selected), TreeViewHelper.GetNodeName(selected.Parent), TreeViewHelper.GetNodeContext(selected), this);
                    started = true;
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                ShowCacheStatus(selected);
            }
            return started;
        }

        /// <summary>
        /// Stops the selected cache on its node, at once or gracefully. True when it stopped.
        /// </summary>
        public bool StopCache(bool isGracefulShutDown)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            bool stopped = false;

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping cache " + TreeViewHelper.GetNodeName(selected) + " on " + TreeViewHelper.GetNodeName(selected.Parent));
                    AppManager.StopCache(TreeViewHelper.GetNodeName(selected), TreeViewHelper.GetNodeName(selected.Parent), TreeViewHelper.GetNodeContext(selected), isGracefulShutDown, this);
                    stopped = true;
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, ExceptionMessage(e));
                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                ShowCacheStatus(selected);
            }
            return stopped;
        }

        /// <summary>
        /// Shows a cache's new status after a start or stop: as its icon, to the views that hear
        /// the cache's status, and in its own view.
        /// </summary>
        private void ShowCacheStatus(TreeNode cacheNode)
        {
            string cacheId = TreeViewHelper.GetNodeName(cacheNode);
            string atNode = TreeViewHelper.GetNodeName(cacheNode.Parent);
            CacheServerConfig cache = AppManager.FindLocalCache(cacheId, atNode, TreeViewHelper.GetNodeContext(cacheNode));

            TreeViewHelper.SetNodeIcon(cacheNode, "local-cache", cache.IsRunning ? CacheStatus.Running : CacheStatus.Stopped);
            if (ba != null) ba(cache);
            RefreshView(cacheId + "-" + atNode, true);
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Empties the selected cache.
        /// </summary>
        private void ResetCache()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            try
            {
                SetStatusBarText("Clearing cache " + TreeViewHelper.GetNodeName(selected));
                AppManager.ResetCache(TreeViewHelper.GetNodeName(selected), TreeViewHelper.GetNodeName(selected.Parent), TreeViewHelper.GetNodeContext(selected));
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Drops the edits made to the selected cache and reads its configuration again from its
        /// node.
        /// </summary>
        private void ResetCacheConfiguration()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            ResetCacheConfiguration(TreeViewHelper.GetNodeName(selected), TreeViewHelper.GetNodeName(selected.Parent), false, TreeViewHelper.GetNodeContext(selected));
        }

        /// <summary>
        /// Drops the edits made to a cache on a node, a client cache too, and reads its
        /// configuration again from that node; its open view shows it. With throwException a
        /// failure goes to the caller, otherwise to the user.
        /// </summary>
        private void ResetCacheConfiguration(string cacheId, string node, bool throwException, RtContextValue rtContext)
        {
            try
            {
                CacheServerConfig cache;
                using (new BusyCursor())
                {
                    cache = AppManager.ResetCacheConfiguration(cacheId, node, rtContext);
                }
                _isDirty = true;

                // A client cache's view is named by the client cache alone.
                ResetView(cache.CacheType == "client-cache" ? cacheId.ToLower() : cacheId + "-" + node);
            }
            catch (Exception e)
            {
                if (throwException) throw;
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
        }

        /// <summary>
        /// True while the cache the node shows runs.
        /// </summary>
        private bool IsCacheStatusRunning(TreeNode node)
        {
            CacheServerConfig cache = AppManager.FindLocalCache(TreeViewHelper.GetNodeName(node), TreeViewHelper.GetNodeName(node.Parent), TreeViewHelper.GetNodeContext(node));
            return cache.IsRunning;
        }

        #endregion

        #region Client nodes and client caches

        /// <summary>
        /// Applies a client cache's configuration on one of its client nodes, or hot-applies it.
        /// Failures go to the caller.
        /// </summary>
        private void ApplyCacheConfiguration(bool hotApply, string cacheId, string nodeName)
        {
            AppManager.ApplyCacheConfiguration(cacheId, nodeName, hotApply, GetClientCacheContext(cacheId, nodeName), this);
        }

        /// <summary>
        /// The product under which a client node keeps a client cache: the one the cluster of that
        /// client cache gives the node.
        /// </summary>
        private RtContextValue GetClientCacheContext(string cacheId, string nodeName)
        {
            foreach (CacheServerConfig cluster in AppManager.ClusterMap.Values)
            {
                if (cluster.ClientNodes == null || string.Compare(cluster.ClientNodes.ClientCacheId, cacheId, true) != 0)
                    continue;
                foreach (ClientNode node in cluster.ClientNodes.NodesList)
                {
                    if (string.Compare(node.Name, nodeName, true) == 0)
                        return node.ClientRuntimeContext;
                }
            }
            return RuntimeContext.CurrentContext;
        }

        /// <summary>
        /// Empties the client cache: on the selected client node, or on every client node when the
        /// client cache itself is selected. The nodes that failed are named to the user.
        /// </summary>
        private void ResetClientCache()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            bool oneNode = TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODE);
            CacheServerConfig settings = AppManager.FindCluster(GetClusterIDFromNode(selected));
            if (settings.ClientNodes == null || string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId)) return;

            Hashtable errors = new Hashtable();
            foreach (ClientNode node in settings.ClientNodes.NodesList)
            {
                if (oneNode && (string.Compare(node.Name, TreeViewHelper.GetNodeName(selected), true) != 0
                    || node.ClientRuntimeContext != TreeViewHelper.GetNodeContext(selected)))
                    continue;
                try
                {
                    SetStatusBarText("Clearing client cache on " + node.Name);
                    AppManager.ResetCache(settings.ClientNodes.ClientCacheId, node.Name, node.ClientRuntimeContext);
                }
                catch (Exception e)
                {
                    errors[node.Name] = e;
                    ErrorLogger.WriteToLog(e);
                }
            }
            if (errors.Count > 0)
                UIShell.ErrorBox(this, "Failed to clear the client cache on following nodes:\r\n" + GetNodesErrorString(errors));
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Reads again from the node the client configuration a client node of the cluster holds,
        /// under each product it is a client for; when the cluster has a client cache
        /// (isClientCache), that client cache's configuration on the node too. Failures go to the
        /// caller.
        /// </summary>
        private void ResetClientNodeConfiguration(string clusterId, string cacheId, string clientNode, bool isClientCache)
        {
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (settings.ClientNodes == null) return;

            foreach (ClientNode node in settings.ClientNodes.NodesList)
            {
                if (string.Compare(node.Name, clientNode, true) != 0) continue;

                AppManager.ResetClientNodeConfiguration(clusterId, node.Name, node.ClientRuntimeContext);
                if (isClientCache)
                    ResetCacheConfiguration(cacheId, node.Name, true, node.ClientRuntimeContext);
            }
            _isDirty = true;
        }

        /// <summary>
        /// Makes the open views of a client node show its configuration as now held, and, when
        /// isClientCache, the view of the cluster's client cache too.
        /// </summary>
        private void ResetClientViews(string clientNode, string cacheId, bool isClientCache, string clusterId)
        {
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            List<string> viewNames = new List<string>();
            if (settings.ClientNodes != null)
            {
                // Named as TreeViewHelper.GetViewName names a client node's view.
                foreach (ClientNode node in settings.ClientNodes.NodesList)
                {
                    if (string.Compare(node.Name, clientNode, true) == 0)
                        viewNames.Add(node.Name + "@" + clusterId.ToLower() + "_" + node.ClientRuntimeContext.ToString());
                }
            }
            if (isClientCache)
                viewNames.Add(cacheId.ToLower());

            foreach (string viewName in viewNames)
                ResetView(viewName);
        }

        /// <summary>
        /// Reads again the status of every clustered cache's client nodes and shows it.
        /// </summary>
        private void RefreshClientNodes()
        {
            using (new BusyCursor())
            {
                AppManager.RefreshClientNodes();
                foreach (string clusterId in AppManager.ClusterMap.Keys)
                    RefreshGardaRiaExplorer(clusterId, null, false);
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Reports that a client node has its new server list (data is the clustered cache's id):
        /// the node gets back the status it had before, or shows the error.
        /// </summary>
        private void OnUpdateServerList(ClientNode clientNode, ClientNodeStatus prevStatus, object data, Exception exception)
        {
            // The report comes from a pool thread; the tree is changed on the window's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateServerList(OnUpdateServerList), new object[] { clientNode, prevStatus, data, exception });
                return;
            }
            string clusterId = Convert.ToString(data);
            AppManager.Document.UpdateClientNodeStatus(clusterId, clientNode, prevStatus);
            ShowClientNode(clusterId, clientNode, exception);
        }

        /// <summary>
        /// Reports the status a client node of a clustered cache (data is its configuration) now
        /// has, or the error met while reading it.
        /// </summary>
        private void OnRefreshClientNode(ClientNode clientNode, object data, Exception exception, ClientNodeStatus status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GetClientNodeStatus(OnRefreshClientNode), new object[] { clientNode, data, exception, status });
                return;
            }
            string clusterId = ((CacheServerConfig)data).Name;
            AppManager.Document.UpdateClientNodeStatus(clusterId, clientNode, status);
            ShowClientNode(clusterId, clientNode, exception);
        }

        /// <summary>
        /// Shows a client node's status in the explorer, or the error as its tip.
        /// </summary>
        private void ShowClientNode(string clusterId, ClientNode clientNode, Exception exception)
        {
            GardaRiaExplorerControl explorer = _gardariaExplorerView.GardariaExplorer;
            explorer.RefreshClientNode(clientNode, AppManager.FindCluster(clusterId));
            if (exception == null) return;

            ErrorLogger.WriteToLog(exception);
            TreeNode[] clusters = TreeViewHelper.FindNodes(explorer.RootNode.Nodes, GardaRiaExplorerControl.NodeType.CLUSTERS);
            TreeNode cluster = TreeViewHelper.FindNode(clusters[0].Nodes, clusterId);
            TreeNode[] groups = TreeViewHelper.FindNodes(cluster.Nodes, GardaRiaExplorerControl.NodeType.CLIENT_NODES);
            TreeNode node = TreeViewHelper.FindNode(groups[0].Nodes, clientNode.Name, clientNode.ClientRuntimeContext);
            if (node != null)
                explorer.SetNodeToolTip(node, exception.Message);
        }

        #endregion

        #region Apply

        /// <summary>
        /// Applies the configuration of the selected clustered cache, cache, client node, client
        /// cache or bridge to its nodes. The open views' edits are taken into the project first.
        /// </summary>
        private void ApplyConfiguration()
        {
            ApplyConfiguration(false);
        }

        /// <summary>
        /// As ApplyConfiguration(), but with hotApply the caches take the changes while they run.
        /// </summary>
        private void ApplyConfiguration(bool hotApply)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            try
            {
                if (IsChildDirty)
                {
                    SaveViews();
                    _isDirty = true;
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                return;
            }

            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER))
            {
                ApplyClusterConfiguration(selected, hotApply);
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
            {
                string cacheId = TreeViewHelper.GetNodeName(selected);
                string atNode = TreeViewHelper.GetNodeName(selected.Parent);
                try
                {
                    using (new BusyCursor())
                    {
                        SetStatusBarText("Applying configuration of " + cacheId + " on " + atNode);
                        AppManager.ApplyCacheConfiguration(cacheId, atNode, hotApply, TreeViewHelper.GetNodeContext(selected), this);
                    }
                    // The isolation may have changed: the explorer shows or drops its InProc group.
                    _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
                    RefreshView(cacheId + "-" + atNode, false);
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
            {
                string clusterId = GetClusterIDFromNode(selected);
                string clientNode = TreeViewHelper.GetNodeName(selected);
                try
                {
                    using (new BusyCursor())
                    {
                        SetStatusBarText("Applying client configuration on " + clientNode);
                        AppManager.UpdateClientConfigurationOnServer(clusterId, clientNode, TreeViewHelper.GetNodeContext(selected));
                    }
                    ResetClientViews(clientNode, "", false, clusterId);
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_CACHE))
            {
                CacheServerConfig settings = AppManager.FindCluster(GetClusterIDFromNode(selected));
                string cacheId = TreeViewHelper.GetNodeName(selected);
                // Each client node shows its own outcome as its tip.
                TreeNode[] groups = TreeViewHelper.FindNodes(selected.Parent.Parent.Nodes, GardaRiaExplorerControl.NodeType.CLIENT_NODES);
                using (new BusyCursor())
                {
                    foreach (ClientNode node in settings.ClientNodes.NodesList)
                    {
                        TreeNode clientNode = TreeViewHelper.FindNode(groups[0].Nodes, node.Name, node.ClientRuntimeContext);
                        try
                        {
                            SetStatusBarText("Applying configuration of " + cacheId + " on " + node.Name);
                            ApplyCacheConfiguration(hotApply, cacheId, node.Name);
                            if (clientNode != null) _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(clientNode, clientNode.Text);
                        }
                        catch (Exception e)
                        {
                            if (clientNode != null) _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(clientNode, e.Message);
                            ErrorLogger.WriteToLog(e);
                        }
                    }
                }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGE))
            {
                string bridgeId = GetBridgeIDFromNode(selected);
                try
                {
                    using (new BusyCursor())
                    {
                        SetStatusBarText("Applying configuration of bridge " + bridgeId);
                        AppManager.Document.SynchronizeBridgeConfiguration(bridgeId);
                        ApplyBridgeConfiguration(selected);
                    }
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
            }

            if (hotApply) _isHotApplyDirty = false;
            SetStatusBarText("Ready");
        }

        #endregion

        #region Bridges

        /// <summary>
        /// Starts the selected bridge on its nodes, its active node first.
        /// </summary>
        public void StartBridge()
        {
            string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting bridge " + bridgeId);
                    Hashtable errors = AppManager.StartBridge(bridgeId, this);
                    if (errors != null && errors.Count > 0)
                        throw new Exception("Failed to start the bridge on following nodes:\r\n" + GetNodesErrorString(errors));
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                RefreshBridge(bridgeId);
            }
        }

        /// <summary>
        /// Stops the selected bridge on all its nodes.
        /// </summary>
        public void StopBridge()
        {
            string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping bridge " + bridgeId);
                    Hashtable errors = AppManager.StopBridge(bridgeId);
                    if (errors != null && errors.Count > 0)
                        throw new Exception("Failed to stop the bridge on following nodes:\r\n" + GetNodesErrorString(errors));
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                RefreshBridge(bridgeId);
            }
        }

        /// <summary>
        /// Stops the bridge on the selected bridge node, at once or gracefully.
        /// </summary>
        private void StopBridgeNode(bool isGracefulDown)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string bridgeId = GetBridgeIDFromNode(selected);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping bridge " + bridgeId + " on " + nodeName);
                    AppManager.StopBridgeNode(bridgeId, nodeName, isGracefulDown);
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                RefreshBridge(bridgeId);
            }
        }

        /// <summary>
        /// Reads again the status of the selected bridge's nodes and its caches' roles, and shows
        /// them.
        /// </summary>
        private void RefreshBridge()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGES))
            {
                // The Bridges group refreshes every bridge of the project.
                foreach (string bridgeId in new ArrayList(AppManager.RefreshAllBridges().Keys))
                    RefreshBridge(bridgeId);
                return;
            }
            RefreshBridge(GetBridgeIDFromNode(selected));
        }

        /// <summary>
        /// Reads again the status of a bridge's nodes and its caches' roles; its tree nodes and its
        /// open view show them. Nothing is done for a selection that is no bridge's.
        /// </summary>
        private void RefreshBridge(string bridgeId)
        {
            if (string.IsNullOrEmpty(bridgeId)) return;

            using (new BusyCursor())
            {
                Hashtable status = AppManager.RefreshBridge(bridgeId);
                bool running = AppManager.Document.GetBridgeStatus(bridgeId) == CacheStatus.Running;

                _gardariaExplorerView.GardariaExplorer.RefreshBridge(bridgeId, status);
                RefreshView(bridgeId, running);
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Puts back the bridge configuration the selected bridge had before it was edited, and
        /// shows it in its open view.
        /// </summary>
        private void ResetBridge()
        {
            string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            // The bridge views edit the applied copy; the editable one keeps what was last applied.
            AppManager.Document.ResetBridgeConfiguration(bridgeId);

            int index;
            if ((index = ViewExists(bridgeId)) >= 0 && MdiChildren[index] is IView)
            {
                isBridgeReset = true;
                try
                {
                    ((IView)MdiChildren[index]).ResetSettings();
                }
                finally
                {
                    isBridgeReset = false;
                }
            }
            _isDirty = true;
        }

        /// <summary>
        /// Sends the configuration of the bridge the node belongs to to all the bridge's nodes.
        /// Failures go to the caller.
        /// </summary>
        private void ApplyBridgeConfiguration(TreeNode node)
        {
            BridgeConfiguration config = AppManager.GetBridgeConfiguration(GetBridgeIDFromNode(node));
            BridgeManager manager = new BridgeManager();
            manager.ApplyBridgeConfiguration(config, config.GetBridgeNodeList());
        }

        /// <summary>
        /// The name of the bridge service of the node's product.
        /// </summary>
        public static string GetServiceNameByContext(TreeNode node)
        {
            if (TreeViewHelper.GetNodeContext(node) == RtContextValue.JVCACHE)
                return "JvCacheBridgeSvc";
            return bridgeServiceName;
        }

        #endregion

        #region Tree queries

        /// <summary>
        /// The clustered cache the node belongs to; empty for a node of no clustered cache.
        /// </summary>
        private string GetClusterIDFromNode(TreeNode node)
        {
            return TreeViewHelper.GetClusterId(node);
        }

        /// <summary>
        /// The bridge the node belongs to; empty for a node of no bridge.
        /// </summary>
        private string GetBridgeIDFromNode(TreeNode node)
        {
            return TreeViewHelper.GetBridgeid(node);
        }

        /// <summary>
        /// True while the clustered cache runs on the server node.
        /// </summary>
        private bool IsNodeStatusRunning(TreeNode node)
        {
            CacheServerConfig settings = AppManager.FindCluster(GetClusterIDFromNode(node));
            string nodeName = TreeViewHelper.GetNodeName(node);
            foreach (KeyValuePair<NodeIdentity, StatusInfo> entry in settings.Cluster.Nodes)
            {
                if (string.Compare(entry.Key.NodeName, nodeName, true) == 0)
                    return entry.Value.IsRunning;
            }
            return false;
        }

        /// <summary>
        /// True while the bridge runs on any of its nodes, as last read.
        /// </summary>
        private bool IsBridgeRunning(TreeNode node)
        {
            return AppManager.Document.GetBridgeStatus(GetBridgeIDFromNode(node)) == CacheStatus.Running;
        }

        /// <summary>
        /// True while the bridge runs on the bridge node, as last read.
        /// </summary>
        private bool IsBridgeNodeRunning(TreeNode node)
        {
            return AppManager.Document.GetBridgeNodeStatus(GetBridgeIDFromNode(node), TreeViewHelper.GetNodeName(node)) == CacheStatus.Running;
        }

        /// <summary>
        /// True when the bridge has no node.
        /// </summary>
        private bool IsBridgeEmpty(TreeNode node)
        {
            BridgeConfiguration config = AppManager.GetBridgeConfiguration(GetBridgeIDFromNode(node));
            return config == null || config.GetBridgeNodeList().Count == 0;
        }

        /// <summary>
        /// Statistics come from performance counters; false when nothing is selected or the
        /// selected cache or bridge has its counters turned off.
        /// </summary>
        private bool StatsEnabled(TreeNode node)
        {
            if (node == null) return false;

            if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE)
                || TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE_NODE))
            {
                BridgeConfiguration bridge = AppManager.GetBridgeConfiguration(GetBridgeIDFromNode(node));
                return bridge != null && bridge.PerfCounterConfig.PerfEnabled;
            }

            CacheServerConfig config = null;
            if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER)
                || TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                config = AppManager.FindCluster(GetClusterIDFromNode(node));
            else if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
                config = AppManager.FindLocalCache(TreeViewHelper.GetNodeName(node), TreeViewHelper.GetNodeName(node.Parent), TreeViewHelper.GetNodeContext(node));

            return config == null || config.PerfCounters == null || config.PerfCounters.Enabled;
        }

        /// <summary>
        /// False when the selected clustered cache is a mirror that has its two nodes already.
        /// </summary>
        private bool MirrorAddNodeEnabled()
        {
            CacheServerConfig settings = AppManager.FindCluster(GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode));
            return settings.Cluster.Topology.ToLower() != "mirror-server" || settings.Cluster.Nodes.Count < 2;
        }

        /// <summary>
        /// Makes the open view of that name show the project's data again; with statusOnly (for a
        /// clustered cache view: started) only the running state.
        /// </summary>
        private void RefreshView(string viewName, bool statusOnly)
        {
            int index;
            if ((index = ViewExists(viewName)) >= 0 && MdiChildren[index] is IView)
                ((IView)MdiChildren[index]).Refresh(statusOnly);
        }

        /// <summary>
        /// Has the open view of that name, if any, reload and edit the configuration the document
        /// now holds, after that was read again or replaced.
        /// </summary>
        private void ResetView(string viewName)
        {
            int index;
            if ((index = ViewExists(viewName)) >= 0 && MdiChildren[index] is IView)
            {
                IView view = (IView)MdiChildren[index];
                view.Refresh(false);
                view.ResetSettings();
            }
        }

        #endregion
    }
}
