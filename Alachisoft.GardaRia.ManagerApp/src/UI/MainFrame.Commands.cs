using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using XtremeCommandBars;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Management.ServiceControl;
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
        #region	Event Handler ( CommandBars_Execute )

        /// <summary>
        /// The execute event of the command bars we have: a menu item, toolbar button or tree
        /// popup item was clicked. The explorer view's toolbar sends its clicks here as well.
        /// </summary>
        /// <param name="sender">The command bars the control belongs to.</param>
        /// <param name="e">Event arguments, has the clicked control.</param>
        public void CommandBars_Execute(object sender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent e)
        {
            ExecuteCommand(e.control.Id);
        }

        /// <summary>
        /// Runs the command with the given id on the node selected in the explorer. Ids strictly
        /// between 1200 and 1300 are the command 200 below them, as in the update handler. A
        /// command with no handler does nothing. A failure is shown to the user and logged.
        /// </summary>
        private void ExecuteCommand(int id)
        {
            if (id > 1200 && id < 1300)
            {
                id -= 200;
            }

            try
            {
                // The four Recent Projects slots open the project listed in that place.
                if (id >= CommandIDs.RECENTFILES && id < CommandIDs.RECENTFILES + 4)
                {
                    OpenProject(MruFileList.GetFile(id - CommandIDs.RECENTFILES + 1));
                    return;
                }

                switch (id)
                {
                    #region File

                    case CommandIDs.ID_FILE_NEW_PROJECT:
                        NewProject();
                        break;

                    case CommandIDs.ID_FILE_OPEN_PROJECT:
                        OpenProject(null);
                        break;

                    case CommandIDs.ID_FILE_CLOSE_PROJECT:
                        CloseProject();
                        break;

                    case CommandIDs.ID_FILE_SAVE:
                        SaveProject();
                        break;

                    case CommandIDs.ID_FILE_SAVE_AS:
                        SaveProjectAs();
                        break;

                    case CommandIDs.ID_APP_EXIT:
                        Exit_Click();
                        break;

                    case CommandIDs.ID_FILE_NEW_CLUSTER:
                        CreateCluster();
                        break;

                    case CommandIDs.ID_FILE_NEW_CACHE:
                        CreateLocalCache();
                        break;

                    case CommandIDs.ID_FILE_OPEN_CLUSTER:
                        AddExistingCluster();
                        break;

                    case CommandIDs.ID_FILE_OPEN_CACHE_FROM_NODE:
                        AddExistingCache();
                        break;

                    case CommandIDs.ID_FILE_NEW_BRIDGE:
                        CreateBridge();
                        break;

                    case CommandIDs.ID_FILE_OPEN_BRIDGE_FROM_NODE:
                        AddExistingBridge();
                        break;

                    #endregion

                    #region View

                    case CommandIDs.ID_VIEW_CACHE_EXPLORER:
                        _paneClusterExplorer.Hidden = !_paneClusterExplorer.Hidden;
                        break;

                    case CommandIDs.ID_VIEW_STANDARD:
                        _standardBar.Visible = !_standardBar.Visible;
                        break;

                    case CommandIDs.ID_VIEW_CLUSTER:
                        _clusterBar.Visible = !_clusterBar.Visible;
                        break;

                    case CommandIDs.ID_VIEW_CACHE:
                        _cacheBar.Visible = !_cacheBar.Visible;
                        break;

                    case CommandIDs.ID_VIEW_CACHE_SERVICE:
                        _serviceBar.Visible = !_serviceBar.Visible;
                        break;

                    case CommandIDs.ID_VIEW_OPTIONS:
                        _monitorBar.Visible = !_monitorBar.Visible;
                        break;

                    case CommandIDs.ID_VIEW_BRIDGE:
                        _bridgeBar.Visible = !_bridgeBar.Visible;
                        break;

                    case CommandIDs.ID_VIEW_BRIDGE_SERVICE:
                        _bridgeServiceBar.Visible = !_bridgeServiceBar.Visible;
                        break;

                    // Statistics of a cluster, cache, node or bridge: in the tab workspace, or in a
                    // window of its own (1130 is the bridges' entry for that).
                    case CommandIDs.ID_VIEW_PERFORMANCE:
                        ShowStatistics(false);
                        break;

                    case CommandIDs.ID_CLUSTER_PERFORMANCE:
                    case 1130:
                        ShowStatistics(true);
                        break;

                    #endregion

                    #region Clusters, caches and their nodes

                    // Start, Stop and Restart act on whatever the selection is: a cluster, a
                    // local cache, or a server node (1045, 1046, 1400).
                    case CommandIDs.ID_CLUSTER_START:
                    case CommandIDs.ID_CACHE_START:
                    case 1045:
                        Start();
                        break;

                    case CommandIDs.ID_CLUSTER_STOP:
                    case CommandIDs.ID_CACHE_STOP:
                    case 1046:
                        Stop();
                        break;

                    case CommandIDs.ID_CLUSTER_RESTART:
                    case CommandIDs.ID_CACHE_RESTART:
                    case 1400:
                        if (Stop())
                            Start();
                        break;

                    case CommandIDs.ID_CACHE_GRACEFULSTOP:
                        StopCache(true);
                        break;

                    case 1064:
                        StopClusterNode(true);
                        break;

                    case CommandIDs.ID_CLUSTER_REFRESH:
                        RefreshClusters();
                        break;

                    case 1062:
                        RefreshInprocCaches();
                        break;

                    // Remove a server node (1023) or a client node (1144).
                    case 1023:
                        string clusterOfNode = TreeViewHelper.GetClusterId(_gardariaExplorerView.GardariaExplorer.SelectedNode);
                        RemoveNode();
                        // The cluster's editable copy was replaced; its open view takes the new one.
                        ResetView(clusterOfNode);
                        break;

                    case 1144:
                        RemoveClientNode();
                        break;

                    // Clear the contents of a cluster (1024), a local cache (1031) or a client
                    // cache (1152).
                    case 1024:
                    case 1031:
                    case 1152:
                        Reset();
                        break;

                    case CommandIDs.ID_CLUSTER_RESET_CONFIGURATION:
                    case CommandIDs.ID_CACHE_RESET_CONFIGURATION:
                        ResetConfiguration();
                        break;

                    case CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION:
                    case CommandIDs.ID_CACHE_APPLY_CONFIGURATION:
                        ApplyConfiguration();
                        break;

                    case CommandIDs.ID_CLUSTER_HOT_APPLY_CONFIGURATION:
                    case CommandIDs.ID_CACHE_HOT_APPLY_CONFIGURATION:
                        ApplyConfiguration(true);
                        break;

                    case 1065:
                        BalanceDataLoad();
                        break;

                    case CommandIDs.ID_ADD_NODE:
                        AddServerNode();
                        break;

                    case CommandIDs.ID_CLUSTER_REMOVE:
                        RemoveCluster();
                        break;

                    // Remove a local cache (1032, the Cache menu's 1232).
                    case 1032:
                        RemoveCache();
                        break;

                    // Refresh the selected cache (1044), or the caches of the selected server
                    // (1047).
                    case CommandIDs.ID_CACHE_REFRESH:
                    case 1047:
                        RefreshCaches();
                        break;

                    // Make the selected mirror node the active one.
                    case 1086:
                        MakeActiveNode();
                        break;

                    case CommandIDs.ID_CLUSTER_MONITOR:
                        MonitorCluster();
                        break;

                    case CommandIDs.ID_CLUSTER_VIEW_CONNECTIVITY:
                        ViewClusterConnectivity();
                        break;

                    // Show the licence a server node reports.
                    case 2500:
                        ShowServerLicenseInfo();
                        break;

                    // Add a client node to a cluster.
                    case 1022:
                        AddClientNode();
                        break;

                    // Create a client cache on the cluster's client nodes.
                    case 1143:
                        CreateClientCache();
                        break;

                    // Remove the client cache from every client node.
                    case 1150:
                        RemoveClientCacheFromNodes();
                        break;

                    // Enable the client cache on the selected client node (1145) or on all of
                    // them (1147); disable it on all of them (1149).
                    case 1145:
                        EnableClientCacheOnNodes(false);
                        break;

                    case 1147:
                        EnableClientCacheOnNodes(true);
                        break;

                    case 1149:
                        DisableClientCacheOnAllNodes();
                        break;

                    // Refresh all client nodes of a cluster (1159), or the selected one (1160).
                    case 1159:
                        RefreshClientNode(TreeViewHelper.GetClusterId(_gardariaExplorerView.GardariaExplorer.SelectedNode), true);
                        break;

                    case 1160:
                        RefreshClientNode(TreeViewHelper.GetClusterId(_gardariaExplorerView.GardariaExplorer.SelectedNode), false);
                        break;

                    // Disable the client cache on the selected client node.
                    case 1146:
                        {
                            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
                            string clusterId = TreeViewHelper.GetClusterId(selected);
                            CacheServerConfig cluster = AppManager.FindCluster(clusterId);
                            DisableClientCache(TreeViewHelper.GetNodeName(selected), cluster.ClientNodes.ClientCacheId, clusterId, false, true, TreeViewHelper.GetNodeContext(selected));
                        }
                        break;

                    #endregion

                    #region Services

                    case CommandIDs.ID_SERVICE_START:
                        StartService();
                        break;

                    case CommandIDs.ID_SERVICE_STOP:
                        StopService();
                        break;

                    case CommandIDs.ID_SERVICE_RESTART:
                        RestartService();
                        break;

                    case CommandIDs.ID_BRIDGESERVICE_START:
                        StartBridgeService();
                        break;

                    case CommandIDs.ID_BRIDGESERVICE_STOP:
                        StopBridgeService();
                        break;

                    case CommandIDs.ID_BRIDGESERVICE_RESTART:
                        RestartBridgeService();
                        break;

                    case CommandIDs.ID_SERVICE_SETNIC:
                        SelectNIC();
                        break;

                    // Reload the service configuration on the selected server.
                    case 1148:
                        ReloadServiceConfig();
                        break;

                    #endregion

                    #region Bridges

                    case CommandIDs.ID_BRIDGE_START:
                        StartBridge();
                        break;

                    case CommandIDs.ID_BRIDGE_STOP:
                        StopBridge();
                        break;

                    case 1105:
                        StartBridgeNode();
                        break;

                    case 1106:
                        StopBridgeNode(false);
                        break;

                    case 1111:
                        StopBridgeNode(true);
                        break;

                    case CommandIDs.ID_BRIDGE_REFRESH:
                        RefreshBridge();
                        break;

                    case 1102:
                        RemoveBridge();
                        break;

                    case CommandIDs.ID_BRIDGE_REMOVE_NODE:
                        RemoveBridgeNode();
                        break;

                    case CommandIDs.ID_BRIDGE_ADD_NODE:
                        AddBridgeNode();
                        break;

                    // Make the selected bridge node the active one.
                    case 1110:
                        MakeBridgeActiveNode();
                        break;

                    case CommandIDs.ID_BRIDGE_ADD_CLUSTEREDCACHE:
                        AddBridgeCache();
                        break;

                    case CommandIDs.ID_BRIDGE_REMOVE_CLUSTEREDCACHE:
                        RemoveBridgeCache();
                        break;

                    case 1133:
                        MakeBridgeCacheActive();
                        break;

                    case 1139:
                        MakeBridgeCachePassive();
                        break;

                    case 1136:
                        MakeBridgeCacheMaster();
                        break;

                    case 1137:
                        ConnectBridgeCache();
                        break;

                    case 1138:
                        DisconnectBridgeCache();
                        break;

                    case 1135:
                        StartBridgeStateTransfer();
                        break;

                    #endregion

                    #region Tools, Security and Help

                    case 1040:
                        using (DlgMainSettings dlg = new DlgMainSettings())
                        {
                            dlg.ShowDialog(this);
                        }
                        break;

                    case CommandIDs.ID_CONFIGURE_SECURITY:
                        using (WizSecuritySettings wizard = new WizSecuritySettings(this))
                        {
                            wizard.ShowDialog(this);
                        }
                        break;

                    case CommandIDs.ID_SECURITY_CREDENTIALS:
                        using (DlgSecurityCredentials dlg = new DlgSecurityCredentials())
                        {
                            dlg.ShowDialog(this);
                        }
                        break;

                    case CommandIDs.ID_HELP_CONTENTS:
                        Contents_Click();
                        break;

                    case CommandIDs.ID_VIEW_START_PAGE:
                        ShowStartPage();
                        break;

                    case CommandIDs.ID_APP_ABOUT:
                        About_Click();
                        break;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
                SetStatusBarText("Ready");
            }
        }

        #endregion

        #region Explorer tree

        /// <summary>
        /// A click on a node of the explorer selects it. The right button opens the node's popup
        /// menu at the mouse, whose commands come back through CommandBars_Execute; the left
        /// button shows the node's view, opening it when it is not open yet.
        /// </summary>
        private void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            GardaRiaExplorerControl explorer = _gardariaExplorerView.GardariaExplorer;
            TreeNode node = explorer.GetNodeAt(e.X, e.Y);
            if (node == null) return;

            explorer.SelectedNode = node;
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // A bridge's cache offers Make Passive or Make Active, Disconnect or Connect,
                    // by the role it has now.
                    if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE))
                    {
                        BridgeCacheMenuUtil.IsActiveBridgeCache = isActiveBridgeCache();
                        BridgeCacheMenuUtil.IsBridgeCacheConnected = isConnectedBridgeCache();
                    }
                    // Nodes that have no popup (running in-process caches) get null.
                    CommandBar popup = TreeViewHelper.CreateContextMenu(_commandBar, node);
                    if (popup != null)
                    {
                        Point point = explorer.PointToScreen(new Point(e.X, e.Y));
                        popup.ShowPopup(null, point.X, point.Y);
                    }
                }
                else if (e.Button == MouseButtons.Left)
                {
                    ShowView(node);
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
            }
        }

        /// <summary>
        /// Brings up the view of a clustered cache, local cache, client node or bridge; an open
        /// one is found by the name TreeViewHelper gives it. Other nodes have no view.
        /// </summary>
        private void ShowView(TreeNode node)
        {
            string viewName = TreeViewHelper.GetViewName(node);
            if (viewName == string.Empty) return;

            int index = ViewExists(viewName);
            if (index >= 0)
            {
                ActivateMdiChild(this.MdiChildren[index]);
                return;
            }

            switch (((GardaRiaExplorerControl.NodeTag)node.Tag).Type)
            {
                case GardaRiaExplorerControl.NodeType.CLUSTER:
                    ShowClusterView(viewName);
                    break;
                case GardaRiaExplorerControl.NodeType.LOCAL_CACHE:
                    ShowLocalCacheView(TreeViewHelper.GetNodeName(node), TreeViewHelper.GetNodeName(node.Parent), TreeViewHelper.GetNodeContext(node));
                    break;
                case GardaRiaExplorerControl.NodeType.CLIENT_NODE:
                    ShowClientNodeView(TreeViewHelper.GetClusterId(node), TreeViewHelper.GetNodeName(node), viewName, TreeViewHelper.GetNodeContext(node));
                    break;
                case GardaRiaExplorerControl.NodeType.CLIENT_CACHE:
                    ShowClientCacheView(TreeViewHelper.GetNodeName(node), TreeViewHelper.GetClusterId(node), viewName);
                    break;
                case GardaRiaExplorerControl.NodeType.BRIDGE:
                    ShowBridgeView(viewName, TreeViewHelper.GetBridgeNodeId(node));
                    break;
            }
        }

        /// <summary>
        /// Shows the view of a clustered cache's client cache, opened on the first client node that
        /// holds it; its edits reach the copies of every client node. A cluster whose client nodes
        /// hold none has no view to show.
        /// </summary>
        private void ShowClientCacheView(string cacheId, string clusterId, string viewName)
        {
            CacheServerConfig cluster = AppManager.FindCluster(clusterId);
            foreach (ClientNode node in cluster.ClientNodes.NodesList)
            {
                try
                {
                    AppManager.FindLocalCache(cacheId, node.Name, node.ClientRuntimeContext);
                }
                catch (Exceptions.SettingsNotFoundException)
                {
                    continue;
                }
                ClientCacheView view = new ClientCacheView(cacheId, node.Name, this, clusterId, node.ClientRuntimeContext);
                view.ID = viewName;
                view.MdiParent = this;
                view.Show();
                if (ba != null) ba(cluster);
                return;
            }
        }

        /// <summary>
        /// Shows the statistics of the selected node. In the tab workspace an open statistics
        /// window of the same node is brought up instead; a separate window is always new.
        /// </summary>
        private void ShowStatistics(bool separateWindow)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            if (selected == null) return;

            MonitorWindowGardaRia mw;
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGE)
                || TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGE_NODE))
            {
                mw = new MonitorWindowGardaRia(true, TreeViewHelper.GetBridgeid(selected));
                InitializeBridgeStatisticsWindow(mw, selected);
            }
            else
            {
                mw = new MonitorWindowGardaRia();
                InitializeStatisticsWindow(mw, selected);
            }

            int index;
            if (!separateWindow && mw.Tag != null && (index = ViewExists((string)mw.Tag)) >= 0)
            {
                mw.Dispose();
                ActivateMdiChild(this.MdiChildren[index]);
                return;
            }

            if (!separateWindow)
                mw.MdiParent = this;
            mw.Show();
        }

        #endregion

        #region Clustered caches and server nodes

        /// <summary>
        /// Adds a clustered cache that is registered on a server, picked with the Add Existing
        /// Clustered Cache wizard, to the project and the explorer.
        /// </summary>
        private void AddExistingCluster()
        {
            WizAddCluster wizard = new WizAddCluster(_gardariaExplorerView);
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            AddExistingCluster(wizard.ClusterSettings);
        }

        /// <summary>
        /// Adds a clustered cache read from its servers to the project, with the status its nodes
        /// and client nodes report, and shows it in the explorer.
        /// </summary>
        private void AddExistingCluster(CacheServerConfig settings)
        {
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Adding clustered cache " + settings.Name);
                    string clusterId = AppManager.AddCluster(settings);
                    _isDirty = true;

                    RefreshGardaRiaExplorer(clusterId, null, true);
                    RefreshGardaRiaExplorer(clusterId, null, false);
                    SelectNode(settings.Name, TreeViewHelper.GetNodeName(_gardariaExplorerView.GardariaExplorer.RootNode.FirstNode));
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
        /// Adds a server node, picked with the Add Node wizard, to the selected clustered cache:
        /// the cache is registered on it and the cluster's configuration applied to all its nodes.
        /// </summary>
        private void AddServerNode()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            WizAddNode wizard = new WizAddNode(clusterId, true, null);
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            AddServerNode(clusterId, wizard.NodeName);
        }

        /// <summary>
        /// Registers a clustered cache on one more server node and shows the node in the explorer.
        /// </summary>
        private void AddServerNode(string clusterId, string nodeName)
        {
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Adding node " + nodeName + " to " + clusterId);
                    AppManager.AddNode(clusterId, nodeName, this);
                    AppManager.Document.SynEditableToAppliedClusterMap(clusterId);
                    _isDirty = true;
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshGardaRiaExplorer(clusterId, null, true);
            ResetView(clusterId);
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Removes the selected clustered cache from the project, and, when the user says so, first
        /// unregisters it from its server nodes. Nodes it cannot be unregistered from stay in the
        /// project and show the error.
        /// </summary>
        private void RemoveCluster()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            DialogResult result = MessageBox.Show(this, "Do you also want to unregister the clustered cache '" + clusterId + "' from its server nodes?",
                "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.Cancel) return;

            RemoveCluster(clusterId, result == DialogResult.Yes);
        }

        /// <summary>
        /// Removes a clustered cache from the project, its views and the explorer; with unRegister
        /// it is unregistered from its server nodes first.
        /// </summary>
        private void RemoveCluster(string clusterId, bool unRegister)
        {
            Hashtable errors = null;
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Removing clustered cache " + clusterId);
                    if (unRegister)
                    {
                        errors = AppManager.RemoveCluster(clusterId, true, true, this);
                        if (errors != null && errors.Count > 0)
                            throw new Exception("Failed to unregister the clustered cache on following nodes:\r\n" + GetNodesErrorString(errors));
                    }
                    AppManager.RemoveCluster(clusterId, true, false, this);
                    _isDirty = true;

                    CloseAssociatedView(clusterId);
                    CloseAssociatedView(clusterId + "-Statistics");
                    TreeNode cluster = FindClusterNode(clusterId);
                    if (cluster != null) cluster.Remove();
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
                if (errors != null)
                {
                    _isDirty = true;
                    RefreshGardaRiaExplorer(clusterId, errors, true);
                }
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// The explorer's node of a clustered cache; null when it does not show it.
        /// </summary>
        private TreeNode FindClusterNode(string clusterId)
        {
            TreeNode root = _gardariaExplorerView.GardariaExplorer.RootNode;
            TreeNode[] clusters = root != null ? TreeViewHelper.FindNodes(root.Nodes, GardaRiaExplorerControl.NodeType.CLUSTERS) : null;
            return clusters != null ? TreeViewHelper.FindNode(clusters[0].Nodes, clusterId) : null;
        }

        /// <summary>
        /// Makes the selected node of a mirror cluster its active node; the configuration that
        /// names it is applied to the cluster's nodes.
        /// </summary>
        private void MakeActiveNode()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string clusterId = GetClusterIDFromNode(selected);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            Hashtable errors = null;
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Making " + nodeName + " the active node of " + clusterId);
                    AppManager.ChangeActiveNode(clusterId, nodeName, this);
                    _isDirty = true;
                    errors = AppManager.RefreshCluster(clusterId, true);
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshGardaRiaExplorer(clusterId, errors, true);
            RefreshView(clusterId, false);
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Opens the cache monitor (NCMonitor, beside this program) on the selected clustered
        /// cache, connected through its first server node.
        /// </summary>
        private void MonitorCluster()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (settings.Cluster.NodeIdentities.Count == 0)
            {
                UIShell.ErrorBox(this, "The clustered cache '" + clusterId + "' has no server node to monitor.");
                return;
            }

            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NCMonitor.exe"),
                string.Format("\"{0}\" \"{1}\" {2}", settings.Name, settings.Cluster.NodeIdentities[0].NodeName,
                    settings.RuntimeContext == RtContextValue.JVCACHE ? "JvCache" : "GardaRia"));
            info.UseShellExecute = false;
            Process.Start(info);
        }

        /// <summary>
        /// Shows how each server node of the selected clustered cache is connected to the others.
        /// </summary>
        private void ViewClusterConnectivity()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            SetStatusBarText("Checking the connectivity of " + clusterId);
            ArrayList statistics = AppManager.GetHealthStatistics(clusterId);
            SetStatusBarText("Ready");
            if (statistics == null) return;

            StringBuilder sb = new StringBuilder("Connectivity of the clustered cache '" + clusterId + "':\r\n");
            foreach (NodeStatistics node in statistics)
            {
                sb.Append("\r\n" + node._nodeName + ": " + node._status);
                if (node._subNodesConnected.Count > 0)
                    sb.Append(" (connected to " + string.Join(", ", (string[])node._subNodesConnected.ToArray(typeof(string))) + ")");
            }
            UIShell.InfoBox(this, sb.ToString());
        }

        #endregion

        #region Local caches

        /// <summary>
        /// Adds a cache that is registered on a server, picked with the Add Existing Cache wizard,
        /// to the project. From a server of the explorer the wizard starts at that server.
        /// </summary>
        private void AddExistingCache()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            WizAddCache wizard = TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CACHE_NODE)
                ? new WizAddCache(TreeViewHelper.GetNodeName(selected)) : new WizAddCache();
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            AddExistingCache(wizard.NodeName, wizard.CacheSettings);
        }

        /// <summary>
        /// Refreshes the selected clustered cache, or each one when the Clustered Caches group is
        /// selected.
        /// </summary>
        private void RefreshClusters()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            if (!TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTERS))
            {
                RefreshCluster();
                return;
            }
            foreach (TreeNode cluster in selected.Nodes)
            {
                _gardariaExplorerView.GardariaExplorer.SelectedNode = cluster;
                RefreshCluster();
            }
            _gardariaExplorerView.GardariaExplorer.SelectedNode = selected;
        }

        /// <summary>
        /// Adds a cache registered on a node to the project, with the status the node reports.
        /// </summary>
        private void AddExistingCache(string node, CacheServerConfig cache)
        {
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Adding cache " + cache.Name + " on " + node);
                    AppManager.AddLocalCache(node, cache, false, cache.RuntimeContext);
                    _isDirty = true;
                    AppManager.RefreshCache(cache.Name, node, cache.RuntimeContext);
                    _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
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
        /// Removes the selected cache from the project, and, when the user says so, first
        /// unregisters it from its node.
        /// </summary>
        private void RemoveCache()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            DialogResult result = MessageBox.Show(this, "Do you also want to unregister the cache '" + TreeViewHelper.GetNodeName(selected) + "' from '" + TreeViewHelper.GetNodeName(selected.Parent) + "'?",
                "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.Cancel) return;

            RemoveCache(selected, result == DialogResult.Yes);
        }

        /// <summary>
        /// Removes the cache a node of the explorer shows from the project, its views and the
        /// explorer; with unRegister it is unregistered from its server first.
        /// </summary>
        private void RemoveCache(TreeNode cacheNode, bool unRegister)
        {
            string cacheId = TreeViewHelper.GetNodeName(cacheNode);
            string atNode = TreeViewHelper.GetNodeName(cacheNode.Parent);
            RtContextValue context = TreeViewHelper.GetNodeContext(cacheNode);
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Removing cache " + cacheId + " from " + atNode);
                    if (unRegister)
                        AppManager.RemoveCache(cacheId, atNode, true, context, false, this);
                    AppManager.RemoveCache(cacheId, atNode, false, context, false, this);
                    _isDirty = true;

                    CloseAssociatedView(cacheId + "-" + atNode);
                    CloseAssociatedView(cacheId + "-" + atNode + "-Statistics");
                    cacheNode.Remove();
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(cacheNode, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Reads again from the servers the status of the selected cache, of the caches of the
        /// selected server, or of every cache of the project, and shows it.
        /// </summary>
        private void RefreshCaches()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            using (new BusyCursor())
            {
                if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
                {
                    try
                    {
                        AppManager.RefreshCache(TreeViewHelper.GetNodeName(selected), TreeViewHelper.GetNodeName(selected.Parent), TreeViewHelper.GetNodeContext(selected));
                    }
                    catch (Exception e)
                    {
                        _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
                        ErrorLogger.WriteToLog(e);
                    }
                    ShowCacheStatus(selected);
                }
                else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CACHE_NODE))
                {
                    RefreshNodeCaches(selected);
                }
                else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CACHES))
                {
                    foreach (TreeNode node in selected.Nodes)
                        RefreshNodeCaches(node);
                }
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Reads again the status of the caches of a server of the explorer and shows it; a cache
        /// that could not be read shows why as its tip.
        /// </summary>
        private void RefreshNodeCaches(TreeNode serverNode)
        {
            Hashtable errors;
            try
            {
                RuntimeContext.CurrentContext = TreeViewHelper.GetNodeContext(serverNode);
                errors = AppManager.RefreshNodeCaches(TreeViewHelper.GetNodeName(serverNode));
            }
            catch (Exception e)
            {
                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(serverNode, e.Message);
                ErrorLogger.WriteToLog(e);
                return;
            }

            foreach (TreeNode cacheNode in serverNode.Nodes)
            {
                ShowCacheStatus(cacheNode);
                string error = errors != null ? errors[TreeViewHelper.GetNodeName(cacheNode)] as string : null;
                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(cacheNode, error != null ? error : "");
            }
        }

        #endregion

        #region Client nodes and client caches

        /// <summary>
        /// Adds a client node, picked with the Add Client Node wizard, to the selected clustered
        /// cache.
        /// </summary>
        private void AddClientNode()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            WizAddClientNode wizard = new WizAddClientNode(clusterId, false, null);
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            AddClientNode(clusterId, wizard.NodeName, wizard.ClientRuntimeContext);
        }

        /// <summary>
        /// Makes a node, under the given product, a client node of a clustered cache: the cluster's
        /// servers learn of it, it gets the cluster's client cache if there is one, and it is told
        /// the cluster's servers; then its client configuration is read into the project
        /// (OnClientNodeAdded).
        /// </summary>
        private void AddClientNode(string clusterId, string nodeName, RtContextValue context)
        {
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Adding client node " + nodeName + " to " + clusterId);
                    RuntimeContext.CurrentContext = context;
                    CacheServerConfig settings = AppManager.AddClientNode(clusterId, nodeName, this);
                    _isDirty = true;
                    RefreshGardaRiaExplorer(clusterId, null, false);

                    ClientNode clientNode = null;
                    foreach (ClientNode node in settings.ClientNodes.NodesList)
                    {
                        if (string.Compare(node.Name, nodeName, true) == 0 && node.ClientRuntimeContext == context)
                            clientNode = node;
                    }
                    Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>> servers = new Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>>();
                    servers[clientNode.Name] = GetPrioritizedServerListForClient(clientNode.Name, clusterId, settings, true, false);
                    AsynClientNodeConfigHandler handler = new AsynClientNodeConfigHandler(new ClientNode[] { clientNode.Clone() as ClientNode }, servers, this);
                    handler.UpdateServerList(clusterId, new UpdateServerList(OnClientNodeAdded));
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
        /// Removes the selected client node from its clustered cache when the user confirms: the
        /// cluster's client cache is unregistered from the node, the node's client configuration
        /// no longer names the cluster, and the cluster's servers and the project forget the node.
        /// </summary>
        private void RemoveClientNode()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string clusterId = GetClusterIDFromNode(selected);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            RtContextValue context = TreeViewHelper.GetNodeContext(selected);
            if (UIShell.AskYesNo(this, "Are you sure you want to remove the client node '" + nodeName + "' from '" + clusterId + "'?") != DialogResult.Yes)
                return;

            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Removing client node " + nodeName + " from " + clusterId);
                    CacheServerConfig settings = AppManager.FindCluster(clusterId);
                    foreach (ClientNode node in settings.ClientNodes.Nodes)
                    {
                        if (string.Compare(node.Name, nodeName, true) == 0 && node.ClientRuntimeContext == context
                            && !string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId)
                            && AppManager.FindAnyLocalCache(settings.ClientNodes.ClientCacheId, new ClientNode[] { node }, context) != null)
                        {
                            AppManager.RemoveCache(settings.ClientNodes.ClientCacheId, nodeName, true, context, false, this);
                            AppManager.RemoveCache(settings.ClientNodes.ClientCacheId, nodeName, false, context, false, this);
                        }
                    }
                    RuntimeContext.CurrentContext = context;
                    new GardaRiaService(nodeName, new Action<CredentialsEventArgs>(AppManager.OnGetCredentials)).RemoveCacheFromClientConfig(clusterId);
                    AppManager.RemoveClientNode(clusterId, nodeName, context, this);
                    _isDirty = true;

                    CloseAssociatedView(TreeViewHelper.GetViewName(selected));
                    selected.Remove();
                    _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
                }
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
        /// Reports that a new client node has the cluster's server list (data is the clustered
        /// cache's id): its client configuration is read into the project and its status shown.
        /// </summary>
        private void OnClientNodeAdded(ClientNode clientNode, ClientNodeStatus prevStatus, object data, Exception exception)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateServerList(OnClientNodeAdded), new object[] { clientNode, prevStatus, data, exception });
                return;
            }
            if (exception == null)
            {
                try
                {
                    AppManager.AddClientConfiguration(Convert.ToString(data), clientNode.Name, clientNode.ClientRuntimeContext);
                }
                catch (Exception e)
                {
                    exception = e;
                }
            }
            OnUpdateServerList(clientNode, prevStatus, data, exception);
        }

        /// <summary>
        /// Creates a client cache, set up with the New Client Cache wizard, on every client node of
        /// the selected clustered cache; a dialog shows how each node fares.
        /// </summary>
        private void CreateClientCache()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (settings.ClientNodes == null || settings.ClientNodes.NodesList.Count == 0)
            {
                UIShell.ErrorBox(this, "The clustered cache '" + clusterId + "' has no client node to create a client cache on.");
                return;
            }

            WizNewClientCache wizard = new WizNewClientCache(settings.ClientNodes.Nodes, clusterId);
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            CreateClientCache(clusterId, wizard.CacheSettings, wizard.ClientCacheConfiguration);
        }

        /// <summary>
        /// Registers a client cache on every client node of a clustered cache while a dialog shows
        /// how each node fares (OnClientCacheRegistered); when all have answered, the clustered
        /// cache names it (OnClientCacheCreated).
        /// </summary>
        private void CreateClientCache(string clusterId, CacheServerConfig cache, Management.ClientConfiguration.Dom.CacheConfiguration configuration)
        {
            _clientCacheSettings = cache;
            _clientCacheConfiguration = configuration;
            ClientNode[] nodes = AppManager.FindCluster(clusterId).ClientNodes.Nodes;
            using (ClientCacheCreationStatus status = new ClientCacheCreationStatus(nodes, clusterId,
                new RegisterClientCache(OnClientCacheRegistered), new RegisterCreateClientCacheComplete(OnClientCacheCreated), cache))
            {
                status.ShowDialog(this);
            }
        }

        /// <summary>
        /// The client cache being created on the client nodes, and its entry in their client
        /// configuration.
        /// </summary>
        private CacheServerConfig _clientCacheSettings;
        private Management.ClientConfiguration.Dom.CacheConfiguration _clientCacheConfiguration;

        /// <summary>
        /// Reports that the client cache was registered on a client node (data is the clustered
        /// cache's id), or why not: on success the node holds it in the project and its client
        /// configuration names it.
        /// </summary>
        private void OnClientCacheRegistered(ClientNode clientNode, object data, Exception exception)
        {
            string clusterId = Convert.ToString(data);
            try
            {
                if (exception == null)
                {
                    AppManager.AddLocalCache(clientNode.Name, _clientCacheSettings, true, clientNode.ClientRuntimeContext);
                    AppManager.UpdateClientCacheInformation(clusterId, clientNode.Name, _clientCacheConfiguration, clientNode.ClientRuntimeContext);
                    AppManager.UpdateClientConfigurationOnServer(clusterId, clientNode.Name, clientNode.ClientRuntimeContext);
                    // Registered, not yet started: Enable Client Cache starts it.
                    AppManager.Document.UpdateClientNodeStatus(clusterId, clientNode, ClientNodeStatus.Disabled);
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            ShowClientNode(clusterId, clientNode, exception);
            _isDirty = true;
        }

        /// <summary>
        /// Reports that every client node has answered: the clustered cache names its new client
        /// cache, and its servers get that configuration.
        /// </summary>
        private void OnClientCacheCreated(object data, ClientNode clientNode)
        {
            string clusterId = Convert.ToString(data);
            try
            {
                AppManager.FindCluster(clusterId).ClientNodes.ClientCacheId = _clientCacheSettings.Name;
                AppManager.FindEditableCluster(clusterId).ClientNodes.ClientCacheId = _clientCacheSettings.Name;
                AppManager.ApplyClusterOnlyConfiguration(clusterId, true, false, this);
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshGardaRiaExplorer(clusterId, null, false);
            _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
            _isDirty = true;
        }

        /// <summary>
        /// Removes the selected clustered cache's client cache: it is disabled on every client node
        /// and unregistered from them, and the cluster names none any more.
        /// </summary>
        private void RemoveClientCacheFromNodes()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            string cacheId = settings.ClientNodes.ClientCacheId;
            if (UIShell.AskYesNo(this, "Are you sure you want to remove the client cache '" + cacheId + "' from the client nodes of '" + clusterId + "'?") != DialogResult.Yes)
                return;

            RemoveClientCacheFromNodes(clusterId, cacheId);
        }

        /// <summary>
        /// Disables a clustered cache's client cache on every client node, unregisters it from
        /// them (OnClientCacheRemoved reports each) and takes it out of the cluster's settings.
        /// </summary>
        private void RemoveClientCacheFromNodes(string clusterId, string cacheId)
        {
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            ClientNode[] nodes = settings.ClientNodes.Nodes;
            Hashtable errors = new Hashtable();
            using (new BusyCursor())
            {
                foreach (ClientNode node in nodes)
                {
                    try
                    {
                        SetStatusBarText("Disabling client cache on " + node.Name);
                        DisableClientCache(node.Name, cacheId, clusterId, true, false, node.ClientRuntimeContext);
                    }
                    catch (Exception e)
                    {
                        errors[node.Name] = e;
                        ErrorLogger.WriteToLog(e);
                    }
                }

                settings.ClientNodes.ClientCacheId = string.Empty;
                AppManager.FindEditableCluster(clusterId).ClientNodes.ClientCacheId = string.Empty;
                try
                {
                    AppManager.ApplyClusterOnlyConfiguration(clusterId, true, false, this);
                }
                catch (Exception e)
                {
                    errors[clusterId] = e;
                    ErrorLogger.WriteToLog(e);
                }

                ClientNode[] clones = new ClientNode[nodes.Length];
                for (int i = 0; i < nodes.Length; i++)
                    clones[i] = nodes[i].Clone() as ClientNode;
                new AsynClientNodeConfigHandler(clones, cacheId, this).RemoveClientCache(cacheId, new Utility.RemoveClientCache(OnClientCacheRemoved));
            }
            CloseAssociatedView(cacheId.ToLower());
            RefreshGardaRiaExplorer(clusterId, null, false);
            _isDirty = true;
            if (errors.Count > 0)
                UIShell.ErrorBox(this, "Failed to remove the client cache on following nodes:\r\n" + GetNodesErrorString(errors));
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Reports that a client cache (data is its id) was unregistered from a client node, or
        /// why not; on success the node no longer holds it in the project or the explorer.
        /// </summary>
        private void OnClientCacheRemoved(ClientNode clientNode, object data, Exception exception)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Utility.RemoveClientCache(OnClientCacheRemoved), new object[] { clientNode, data, exception });
                return;
            }
            if (exception != null)
            {
                ErrorLogger.WriteToLog(exception);
                return;
            }
            AppManager.RemoveCache(Convert.ToString(data), clientNode.Name, false, clientNode.ClientRuntimeContext, false, this);
            _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
        }

        /// <summary>
        /// Starts the selected clustered cache's client cache on the selected client node, or on
        /// all its client nodes; OnClientCacheEnabled reports each.
        /// </summary>
        private void EnableClientCacheOnNodes(bool allNodes)
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string clusterId = GetClusterIDFromNode(selected);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (settings.ClientNodes == null || string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId))
            {
                UIShell.ErrorBox(this, "The clustered cache '" + clusterId + "' has no client cache.");
                return;
            }

            List<ClientNode> nodes = new List<ClientNode>();
            foreach (ClientNode node in settings.ClientNodes.NodesList)
            {
                if (allNodes || (string.Compare(node.Name, TreeViewHelper.GetNodeName(selected), true) == 0
                    && node.ClientRuntimeContext == TreeViewHelper.GetNodeContext(selected)))
                {
                    // The copy keeps the status the node had, which it gets back if it fails.
                    nodes.Add(node.Clone() as ClientNode);
                    AppManager.Document.UpdateClientNodeStatus(clusterId, node, ClientNodeStatus.Busy);
                    _gardariaExplorerView.GardariaExplorer.RefreshClientNode(node, settings);
                }
            }
            new AsynClientNodeConfigHandler(nodes.ToArray(), clusterId, this).EnableClientCacheOnAll(settings.ClientNodes.ClientCacheId, new Utility.EnableClientCache(OnClientCacheEnabled));
            _isDirty = true;
        }

        /// <summary>
        /// Reports that the client cache of a clustered cache (data is its id) started on a client
        /// node, or why not: on success the node's client configuration names the client cache
        /// again.
        /// </summary>
        private void OnClientCacheEnabled(ClientNode clientNode, object data, Exception exception)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Utility.EnableClientCache(OnClientCacheEnabled), new object[] { clientNode, data, exception });
                return;
            }
            string clusterId = Convert.ToString(data);
            ClientNodeStatus status = clientNode.Status;
            if (exception == null)
            {
                try
                {
                    string cacheId = AppManager.FindCluster(clusterId).ClientNodes.ClientCacheId;
                    Management.ClientConfiguration.Dom.ClientConfiguration configuration = AppManager.FindEditableClientNodeConfiguration(clusterId, clientNode.Name, clientNode.ClientRuntimeContext);
                    Management.ClientConfiguration.Dom.CacheConfiguration cacheConfiguration = configuration.CacheConfigurationsMap[clusterId.ToLower()];
                    cacheConfiguration.ClientCacheId = cacheId;
                    AppManager.UpdateClientCacheInformation(clusterId, clientNode.Name, cacheConfiguration, clientNode.ClientRuntimeContext);
                    AppManager.UpdateClientConfigurationOnServer(clusterId, clientNode.Name, clientNode.ClientRuntimeContext);
                    AppManager.FindLocalCache(cacheId, clientNode.Name, clientNode.ClientRuntimeContext).IsRunning = true;
                    status = ClientNodeStatus.Enabled;
                }
                catch (Exception e)
                {
                    exception = e;
                }
            }
            AppManager.Document.UpdateClientNodeStatus(clusterId, clientNode, status);
            ShowClientNode(clusterId, clientNode, exception);
            if (ba != null) ba(AppManager.FindCluster(clusterId));
        }

        /// <summary>
        /// Disables the selected clustered cache's client cache on all its client nodes; the nodes
        /// that failed are named to the user.
        /// </summary>
        private void DisableClientCacheOnAllNodes()
        {
            string clusterId = GetClusterIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            if (settings.ClientNodes == null || string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId)) return;

            Hashtable errors = new Hashtable();
            using (new BusyCursor())
            {
                foreach (ClientNode node in settings.ClientNodes.Nodes)
                {
                    try
                    {
                        SetStatusBarText("Disabling client cache on " + node.Name);
                        DisableClientCache(node.Name, settings.ClientNodes.ClientCacheId, clusterId, false, true, node.ClientRuntimeContext);
                    }
                    catch (Exception e)
                    {
                        errors[node.Name] = e;
                        ErrorLogger.WriteToLog(e);
                    }
                }
            }
            if (errors.Count > 0)
                UIShell.ErrorBox(this, "Failed to disable the client cache on following nodes:\r\n" + GetNodesErrorString(errors));
            SetStatusBarText("Ready");
        }

        #endregion

        #region Servers

        /// <summary>
        /// Binds the selected server's service to the network cards the user picks; the server
        /// node of a clustered cache is renamed to its new address in the cluster's configuration,
        /// and the service restarts.
        /// </summary>
        private void SelectNIC()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string nodeName = TreeViewHelper.GetNodeName(selected);
            string clusterId = TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_NODE) ? GetClusterIDFromNode(selected) : null;

            DlgAvailableNICs dlg = new DlgAvailableNICs();
            dlg.Node = nodeName;
            dlg.ConnectedNICs = DetectMultipleCards();
            dlg.ShowDialog(this);
            // The dialog disposes itself when its OK button is pressed, which under Mono leaves
            // this window disabled.
            Enabled = true;
            if (!dlg.DlgResult) return;

            if (clusterId != null)
            {
                Hashtable errors = null;
                try
                {
                    using (new BusyCursor())
                    {
                        errors = AppManager.UpdateIPInConfig(clusterId, dlg, nodeName);
                        _isDirty = true;
                    }
                    if (errors != null && errors.Count > 0)
                        throw new Exception("Failed to register the clustered cache on following nodes:\r\n" + GetNodesErrorString(errors));
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                RefreshGardaRiaExplorer(clusterId, errors, true);
            }
            RestartSvcAfterNICChanged(nodeName, nodeName, clusterId);
        }

        /// <summary>
        /// Has the selected server's service read its configuration again.
        /// </summary>
        private void ReloadServiceConfig()
        {
            string nodeName = TreeViewHelper.GetNodeName(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            using (new BusyCursor())
            {
                SetStatusBarText("Reloading the service configuration on " + nodeName);
                AppManager.ReloadSvcConfig(nodeName);
            }
            SetStatusBarText("Service configuration reloaded on " + nodeName);
        }

        /// <summary>
        /// Shows the licence the selected server reports.
        /// </summary>
        private void ShowServerLicenseInfo()
        {
            string nodeName = TreeViewHelper.GetNodeName(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            Management.Management.ServerLicenseInfo info;
            using (new BusyCursor())
            {
                GardaRiaService service = new GardaRiaService(nodeName, new Action<CredentialsEventArgs>(AppManager.OnGetCredentials));
                info = service.GetServerLicenseInfo();
            }
            UIShell.InfoBox(this, string.IsNullOrEmpty(info._editionID)
                ? "No license is installed on " + nodeName + "."
                : "License installed on " + nodeName + ": " + info._editionID);
        }

        #endregion

        #region Bridges

        /// <summary>
        /// Creates a bridge with the New Bridge wizard on the nodes it names and adds it to the
        /// project, with the clustered cache the wizard picked as its first cache.
        /// </summary>
        private void CreateBridge()
        {
            WizNewBridge wizard = new WizNewBridge();
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            CreateBridge(wizard.BridgeSettings, wizard.TargetCacheSettings);
        }

        /// <summary>
        /// Registers a bridge on its nodes and adds it to the project; a given clustered cache
        /// joins it as its active cache.
        /// </summary>
        private void CreateBridge(BridgeConfiguration config, CacheServerConfig targetCache)
        {
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Creating bridge " + config.ID);
                    AppManager.CreateBridge(config);
                    _isDirty = true;
                }
                if (targetCache != null)
                    AddCacheToBridge(config.ID, targetCache, true);
                RefreshBridge(config.ID);
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
        }

        /// <summary>
        /// Adds a bridge that is registered on a server, picked with the Add Existing Bridge
        /// wizard, to the project.
        /// </summary>
        private void AddExistingBridge()
        {
            WizAddBridge wizard = new WizAddBridge();
            if (wizard.ShowDialog(this) != DialogResult.OK || wizard.BridgeSettings == null) return;

            AddExistingBridge(wizard.BridgeSettings);
        }

        /// <summary>
        /// Adds a bridge read from a server to the project, with the status its nodes report.
        /// </summary>
        private void AddExistingBridge(BridgeConfiguration config)
        {
            try
            {
                SetStatusBarText("Adding bridge " + config.ID);
                AppManager.AddBridge(config.ID, config, false);
                _isDirty = true;
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshBridge(config.ID);
        }

        /// <summary>
        /// Adds a node, picked with the Add Bridge Node wizard, to the selected bridge.
        /// </summary>
        private void AddBridgeNode()
        {
            string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            WizAddBridgeNode wizard = new WizAddBridgeNode(bridgeId, false);
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            AddBridgeNode(bridgeId, wizard.NodeName);
        }

        /// <summary>
        /// Registers a bridge on one more node, and gives the bridge's caches its new node list.
        /// </summary>
        private void AddBridgeNode(string bridgeId, string nodeName)
        {
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Adding node " + nodeName + " to bridge " + bridgeId);
                    AppManager.RegisterBridgeNode(bridgeId, nodeName);
                    _isDirty = true;

                    BridgeConfiguration config = AppManager.GetBridgeConfiguration(bridgeId);
                    if (config.TargetCacheConfigList != null)
                    {
                        foreach (TargetCacheCofiguration target in config.TargetCacheConfigList)
                        {
                            CacheServerConfig serverConf = AppManager.FindEditableCluster(target.CacheID);
                            serverConf.Bridge.Servers = config.BridgeNodes;
                            AppManager.Document.SynEditableToAppliedClusterMap(serverConf.Name);
                            AppManager.ApplyClusterConfiguration(serverConf.Name, true, false, serverConf, false, this);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshBridge(bridgeId);
        }

        /// <summary>
        /// Starts the bridge on the selected bridge node.
        /// </summary>
        private void StartBridgeNode()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string bridgeId = GetBridgeIDFromNode(selected);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting bridge " + bridgeId + " on " + nodeName);
                    AppManager.StartBridgeNode(bridgeId, nodeName, this);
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
        /// Makes the selected bridge node the bridge's active node, and gives all its nodes that
        /// configuration.
        /// </summary>
        private void MakeBridgeActiveNode()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string bridgeId = GetBridgeIDFromNode(selected);
            try
            {
                using (new BusyCursor())
                {
                    SetStatusBarText("Making " + TreeViewHelper.GetNodeName(selected) + " the active node of bridge " + bridgeId);
                    AppManager.ChangeBridgeActiveNode(bridgeId, TreeViewHelper.GetNodeName(selected));
                    AppManager.Document.SynchronizeBridgeConfiguration(bridgeId);
                    ApplyBridgeConfiguration(selected);
                    _isDirty = true;
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshBridge(bridgeId);
        }

        /// <summary>
        /// Adds a clustered cache, picked with the Add Clustered Cache wizard, to the selected
        /// bridge, as an active or passive cache as the wizard says.
        /// </summary>
        private void AddBridgeCache()
        {
            string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
            WizAddCluster wizard = new WizAddCluster(false, true, false);
            if (wizard.ShowDialog(this) != DialogResult.OK) return;

            try
            {
                AddCacheToBridge(bridgeId, wizard.ClusterSettings, wizard.IsActiveBridgeCache);
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            RefreshBridge(bridgeId);
        }

        /// <summary>
        /// Makes a clustered cache one of a bridge's caches: the bridge's nodes get it in the
        /// bridge's configuration, and the cluster, added to the project when it is not in it,
        /// names the bridge in its own configuration. The bridge's first cache is its master.
        /// Failures go to the caller.
        /// </summary>
        private void AddCacheToBridge(string bridgeId, CacheServerConfig cluster, bool isActive)
        {
            using (new BusyCursor())
            {
                SetStatusBarText("Adding " + cluster.Name + " to bridge " + bridgeId);
                BridgeConfiguration config = AppManager.GetBridgeConfiguration(bridgeId);

                TargetCacheCofiguration target = new TargetCacheCofiguration();
                target.CacheID = cluster.Name;
                target.IsConnected = true;
                target.IsMaster = config.TargetCacheConfigList == null || config.TargetCacheConfigList.Count == 0;
                target.Status = isActive ? "active" : "passive";
                // The values the Bridge Caches tab starts from.
                target.BulkSize = 500;
                target.ConnectionRetryInterval = 3;
                config = AppManager.AddBridgeCache(bridgeId, target);
                AppManager.RegisterBridge(config, true);

                Bridge bridge = new Bridge();
                bridge.Id = bridgeId;
                bridge.Servers = config.BridgeNodes;
                bridge.IsBridgeTargetCache = true;
                bridge.Status = target.Status;
                cluster.Bridge = bridge;

                if (!AppManager.ClusterMap.ContainsKey(cluster.Name.ToLower()))
                    AddExistingCluster(cluster);
                AppManager.ApplyClusterConfiguration(cluster.Name, true, false, cluster, false, this);
                _isDirty = true;
            }
            SetStatusBarText("Ready");
        }

        #endregion

        #region Project

        /// <summary>
        /// Starts an empty project: the document is emptied, the explorer keeps only its root and
        /// empty groups, as for an opened empty project, and the project menus are shown.
        /// </summary>
        private void NewProject()
        {
            if (!AskSaveProject()) return;

            ShowEmpty();
            AppManager.InitializeDocument();
            AppManager.LastOpenedFile = "";
            // Under Mono, Nodes.Clear leaves a node below the top level selected.
            _gardariaExplorerView.GardariaExplorer.SelectedNode = null;
            _gardariaExplorerView.GardariaExplorer.Nodes.Clear();
            _gardariaExplorerView.GardariaExplorer.RefreshLocalCaches(null);
            _isNewProject = true;
            _isDirty = false;
            _isHotApplyDirty = false;
            ShowOpenProject();
            _paneClusterExplorer.Hidden = false;
        }

        /// <summary>
        /// Opens a project file; with no file name, the user picks one. The views of the project
        /// open until now close, and the explorer is emptied, so a project that fails to load
        /// leaves the window empty; one that loads shows its menus and the explorer.
        /// </summary>
        private void OpenProject(string fileName)
        {
            if (!AskSaveProject()) return;

            if (fileName == null)
            {
                if (_openFileDialog.ShowDialog(this) != DialogResult.OK) return;
                fileName = _openFileDialog.FileName;
            }

            ShowEmpty();
            _gardariaExplorerView.GardariaExplorer.SelectedNode = null;
            _gardariaExplorerView.GardariaExplorer.Nodes.Clear();
            SetStatusBarText("Loading " + fileName);
            if (!LoadDocument(fileName))
                SetStatusBarText("Error loading " + fileName);
            else
            {
                MruFileList.SetMRUFile(fileName);
                _isNewProject = false;
                ShowOpenProject();
                _paneClusterExplorer.Hidden = false;
            }
            SetStatusBarText("Ready");
        }

        /// <summary>
        /// Closes the project and leaves the window empty.
        /// </summary>
        private void CloseProject()
        {
            if (!AskSaveProject()) return;

            ShowEmpty();
            AppManager.InitializeDocument();
            AppManager.LastOpenedFile = "";
            _gardariaExplorerView.GardariaExplorer.SelectedNode = null;
            _gardariaExplorerView.GardariaExplorer.Nodes.Clear();
            _isNewProject = false;
            _isDirty = false;
            _isHotApplyDirty = false;
            _paneClusterExplorer.Hidden = true;
        }

        /// <summary>
        /// Takes the edits of the open views into the project and writes it to its file; a new
        /// project asks for the file first. Returns false when the user cancels.
        /// </summary>
        private bool SaveProject()
        {
            SaveViews();
            if (!SaveSettings()) return false;

            AppManager.SaveAllSettings();
            MruFileList.SetMRUFile(AppManager.LastOpenedFile);
            _isDirty = false;
            return true;
        }

        /// <summary>
        /// Writes the project to a file the user picks. Returns false when the user cancels.
        /// </summary>
        private bool SaveProjectAs()
        {
            SaveViews();
            if (_saveFileDialog.ShowDialog(this) != DialogResult.OK) return false;

            AppManager.SaveAllSettings(_saveFileDialog.FileName);
            MruFileList.SetMRUFile(_saveFileDialog.FileName);
            _isNewProject = false;
            _isDirty = false;
            return true;
        }

        /// <summary>
        /// Has each open view with unsaved edits write them into the project.
        /// </summary>
        private void SaveViews()
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm is IView && ((IView)frm).IsDirty)
                    ((IView)frm).SaveSettings();
            }
        }

        /// <summary>
        /// When the project or an open view has unsaved changes, asks whether to save them. Yes
        /// saves, No drops them. Returns false when the user cancels, or cancels the save.
        /// </summary>
        private bool AskSaveProject()
        {
            if (!(_isDirty || IsChildDirty)) return true;

            DialogResult result = MessageBox.Show(this, "Do you want to save the changes to the project?", "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel) return false;
            if (result == DialogResult.Yes) return SaveProject();

            // The open views are told their edits are dropped, so they do not ask again when
            // they close.
            foreach (Form frm in this.MdiChildren)
            {
                if (frm is IView)
                    ((IView)frm).IsDirty = false;
            }
            _isDirty = false;
            return true;
        }

        /// <summary>
        /// Shows the start page, in the start page view already open if there is one.
        /// </summary>
        private void ShowStartPage()
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm is HTMLView)
                {
                    ActivateMdiChild(frm);
                    return;
                }
            }

            HTMLView view = new HTMLView();
            view.MdiParent = this;
            view.Show();
            view.ShowStartPage();
        }

        #endregion

        #region Form events

        /// <summary>
        /// The main window's MDI client, in which the views open.
        /// </summary>
        private MdiClient FindMDIClient()
        {
            foreach (Control c in Controls)
            {
                if (c is MdiClient)
                    return (MdiClient)c;
            }
            return null;
        }

        /// <summary>
        /// The first time the window shows, the start page and the dialog that offers to create a
        /// cache come up, as the start-up options say.
        /// </summary>
        private void MainFrame_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible || _startPageLoaded) return;

            _startPageLoaded = true;
            if (StartupDialogShowOption.ShowStartupPage)
                ShowStartPage();
            if (StartupDialogShowOption.ShowDialog)
            {
                using (DlgApplicationStartup dlg = new DlgApplicationStartup(this))
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// A window closed before opens where it was closed. InitializeComponent reads the size
        /// and place before the window is shown, but the default start position ignores the place
        /// and loading scales the size to the font; so both are set again once loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Properties.Settings.Default.StartupNo > 0)
                Bounds = new Rectangle(Properties.Settings.Default.MainWindowLocation, new Size(Properties.Settings.Default.MainWindowSize));
        }

        /// <summary>
        /// Closing the window asks to save unsaved changes first; Cancel keeps it open. A close an
        /// open view has cancelled already asks nothing more. The window's size and place are kept
        /// for the next start (OnLoad), and the start is counted.
        /// </summary>
        private void MainFrame_Closing(object sender, CancelEventArgs e)
        {
            if (e.Cancel) return;
            if (!AskSaveProject())
            {
                e.Cancel = true;
                return;
            }
            // A minimized window's place is off the screen: it keeps the one it restores to.
            Rectangle bounds = WindowState == FormWindowState.Minimized ? RestoreBounds : Bounds;
            Properties.Settings.Default.MainWindowSize = new Point(bounds.Width, bounds.Height);
            Properties.Settings.Default.MainWindowLocation = bounds.Location;
            Properties.Settings.Default.StartupNo++;
            Properties.Settings.Default.Save();
        }

        #endregion

        #region Context menu handlers

        // The handlers of the WinForms context menu run the matching commands.

        private void _menuRefresh_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_CLUSTER_REFRESH);
        }

        private void _menuMonitor_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_VIEW_PERFORMANCE);
        }

        private void _menuSeparatePerfmon_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_CLUSTER_PERFORMANCE);
        }

        private void _menuRemoveNode_Click(object sender, EventArgs e)
        {
            ExecuteCommand(1023);
        }

        private void CreateCluster_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_FILE_NEW_CLUSTER);
        }

        private void AddCluster_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_FILE_OPEN_CLUSTER);
        }

        private void _menuRemoveCluster_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_CLUSTER_REMOVE);
        }

        private void _menuCreateCache_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_FILE_NEW_CACHE);
        }

        private void _menuAddCache_Click(object sender, EventArgs e)
        {
            ExecuteCommand(CommandIDs.ID_FILE_OPEN_CACHE_FROM_NODE);
        }

        #endregion
    }
}
