/*
 * Handles the explorer menu actions that control the cache and bridge services, and the actions
 * that start, stop, reset or reset the configuration of whatever tree node is selected. The
 * service actions take the server name from the selected node, or from the caller for the
 * NIC-change restart. Each one builds a JvCache or a GardaRia/NCBridge RPC proxy according to
 * RuntimeContext.CurrentContext and attaches AppManager.OnGetCredentials to the proxy. It then
 * calls Stop, Start or a combined restart with a timeout and reports through the status bar and
 * message boxes. A restart stops first and then starts on a second proxy. Start, Stop, Reset and
 * ResetConfiguration branch on the selected node's tag, and Reset also sets the shared _isDirty
 * flag.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using Win32 = Microsoft.Win32;
using Microsoft.Win32;
using System.Management;
using System.Security.Cryptography;
using System.Security.Policy;
using System.ServiceProcess;
using System.ComponentModel.Design;

using AuthenticationException = System.Security.Authentication.AuthenticationException;
using AxXtremeCommandBars;
using AxXtremeSkinFramework;
using XtremeCommandBars;
using XtremeDockingPane;
using XtremeSkinFramework;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Resources;
using Alachisoft.GardaRia.Common.Logger;
using Alachisoft.GardaRia.Caching;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.ManagerApp.Cache;
using Alachisoft.GardaRia.ManagerApp.ClientActivity;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    internal partial class MainFrame : Form
    {
        #region Action Handlers

        /// <summary>
        /// Restarts the cache service on the server of the selected node. It asks for confirmation
        /// only when caches are running there. It then stops and starts the service, each with a
        /// 20-second timeout. It finishes by refreshing the cluster when that cluster uses a
        /// mirror-server topology.
        /// </summary>
        private void RestartService()
        {
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string server = Utility.TreeViewHelper.GetNodeName(node);

            // clusterId can be null, for example when the node is not under a cluster. A failed
            // lookup is swallowed and leaves clusterConfig null. In both cases the only effect is
            // that the mirror-server refresh after the restart is skipped.
            string clusterId = GetClusterIDFromNode(node);
            CacheServerConfig clusterConfig = null;
            if (clusterId != null)
            {
                try
                {
                    clusterConfig = AppManager.FindCluster(clusterId);
                }
                catch (Exception) { }
            }

            ArrayList caches;
            try
            {
                // If listing the running caches throws, for example because the server cannot be
                // reached, the error is shown and logged. The method then returns before anything
                // is stopped, so a failed check never leaves the service half restarted.
                caches = AppManager.RunningCaches(server);
                if (caches.Count > 0)
                {
                    // Example: caches "a" and "b" on "srv1" give "Following caches are running on
                    // srv1:\r\na, b\r\nAre you sure you want to restart … Service?". A single
                    // cache uses the word "cache". With no running caches no question is asked at
                    // all.
                    string msg = string.Format(
                    "Following {0} are running on {1}:\r\n{2}\r\nAre you sure you want to restart " + RuntimeContext.CurrentContextName + " Service?",
                    (caches.Count == 1) ? "cache" : "caches",
                    server,
                    ToCommaSeparatedList(caches)
                    );

                    DialogResult result = UIShell.AskYesNo(this, msg);
                    // Only No or Cancel aborts. Any other dialog result continues with the
                    // restart.
                    if (result == DialogResult.No || result == DialogResult.Cancel)
                        return;
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
                return;
            }

            // The busy cursor is disposed when the using block ends, so it is restored even when
            // one of the catch blocks below handles a failure.
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Restarting " + RuntimeContext.CurrentContextName + " service on " + server);

                    CacheService cacheService;

                    // The runtime context picks the proxy type. Any context other than JVCACHE
                    // falls back to the GardaRia service.
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        // Any context other than JVCACHE gets the GardaRia proxy, so a new context
                        // value would silently be treated as GardaRia here and in every other
                        // proxy choice below.
                        cacheService = new JvCacheRPCService(server);
                    }
                    else
                    {
                        cacheService = new GardaRiaRPCService(server);
                    }

                    cacheService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    // Stop waits up to 20 seconds. If it throws, control jumps to the catches:
                    // Start never runs, setNodeStatus(true) has not been called yet, and the
                    // cluster is not refreshed.
                    cacheService.Stop(new TimeSpan(0, 0, 0, 20));
                    setNodeStatus(true);

                    // Start runs on a newly built proxy rather than the one that was stopped. The
                    // credentials handler therefore has to be attached again, because the earlier
                    // subscription belongs to the old instance.
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        cacheService = new JvCacheRPCService(server);
                    }
                    else
                    {
                        cacheService = new GardaRiaRPCService(server);
                    }
                    cacheService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    cacheService.Start(new TimeSpan(0, 0, 0, 20));

                    // Topology is lowercased before the comparison, so "Mirror-Server" in the
                    // config also matches. Every other topology restarts without a cluster
                    // refresh.
                    if (clusterConfig != null && clusterConfig.Cluster.Topology.ToLower() == "mirror-server") AppManager.RefreshCluster(clusterId, true);

                    setNodeStatus(false);
                    SetStatusBarText(RuntimeContext.CurrentContextName + " service restarted successfully");
                }
                catch (InvalidOperationException ex)
                {
                    // All three catch blocks do the same thing: show the message under a "Restart
                    // … Service" title and set the status bar back to "Ready". None of them logs,
                    // unlike the failure during the running-cache check.
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
            }
        }

        /// <summary>
        /// Same confirmation and cluster handling as RestartService. Here, though, the node name
        /// and cluster id come from the caller rather than from the selected tree node. The restart
        /// is a single RPC call that also receives previousServerNode, instead of a Stop/Start
        /// pair.
        /// </summary>
        private void RestartSvcAfterNICChanged(string previousServerNode, string nodeName, string clusterID)
        {
            CacheServerConfig clusterConfig = null;
            if (clusterID != null)
            {
                try
                {
                    // As in RestartService, a failed cluster lookup only means the mirror-server
                    // refresh is skipped later.
                    clusterConfig = AppManager.FindCluster(clusterID);
                }
                catch (Exception) { }
            }

            ArrayList caches;
            try
            {
                // Running caches are listed on nodeName, the server passed in, not on
                // previousServerNode.
                caches = AppManager.RunningCaches(nodeName);
                if (caches.Count > 0)
                {
                    string msg = string.Format(
                    "Following {0} are running on {1}:\r\n{2}\r\nAre you sure you want to restart " + RuntimeContext.CurrentContextName + " Service?",
                    (caches.Count == 1) ? "cache" : "caches",
                    nodeName,
                    ToCommaSeparatedList(caches)
                    );

                    DialogResult result = UIShell.AskYesNo(this, msg);
                    if (result == DialogResult.No || result == DialogResult.Cancel)
                        return;
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
                return;
            }

            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Restarting " + RuntimeContext.CurrentContextName + " service after NIC change on " + nodeName);

                    CacheService cacheService;
                    // The proxy is chosen by runtime context, the same way as in RestartService.
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        cacheService = new JvCacheRPCService(nodeName);
                    }
                    else
                    {
                        cacheService = new GardaRiaRPCService(nodeName);
                    }

                    cacheService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    // A single call with a 45-second timeout replaces the separate 20-second stop
                    // and start. Because the service is never stopped separately,
                    // setNodeStatus(true) is not called in this method, only setNodeStatus(false)
                    // afterwards.
                    cacheService.RestartSvcAfterNICChanged(new TimeSpan(0, 0, 0, 45), previousServerNode);

                    // Same mirror-server refresh rule as in RestartService, applied to the
                    // clusterID argument.
                    if (clusterConfig != null && clusterConfig.Cluster.Topology.ToLower() == "mirror-server") AppManager.RefreshCluster(clusterID, true);

                    setNodeStatus(false);
                    SetStatusBarText(RuntimeContext.CurrentContextName + " service restarted successfully after NIC change. ");
                }
                catch (InvalidOperationException ex)
                {
                    // Failures are shown under a title ending in "after NIC change." and the
                    // status bar goes back to "Ready". Nothing is logged.
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Service after NIC change.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Service after NIC change.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Service after NIC change. ", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
            }
        }

        /// <summary>
        /// Joins the items' ToString() values with ", ", leaving the separator off the last one.
        /// Example: ["x","y","z"] gives "x, y, z", one item gives "x" and an empty list gives "".
        /// The list itself must be non-null, and a null element throws from ToString().
        /// </summary>
        private string ToCommaSeparatedList(ArrayList list)
        {
            StringBuilder list1 = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                // The last index appends the bare value. Every earlier index appends the value
                // followed by ", ".
                if (i == list.Count - 1) list1.Append(list[i].ToString());
                else list1.AppendFormat("{0}, ", list[i].ToString());
            }
            return list1.ToString();
        }

        /// <summary>
        /// Starts the bridge service on the selected node's server with a 7-second timeout. The
        /// proxy is JvCacheBridgeRPCService in the JVCACHE context and NCBridgeRPCService
        /// otherwise. No confirmation is asked.
        /// </summary>
        private void StartBridgeService()
        {
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string server = Utility.TreeViewHelper.GetNodeName(node);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting " + RuntimeContext.CurrentContextName + " Bridge Service on " + Utility.TreeViewHelper.GetNodeName(node));

                    NBridgeService bridgeService;
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        bridgeService = new JvCacheBridgeRPCService(server);
                    }
                    else
                    {
                        bridgeService = new NCBridgeRPCService(server);
                    }

                    bridgeService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    // On success setNodeStatus(false) is called, the same call the cache-service
                    // restart makes after Start.
                    bridgeService.Start(new TimeSpan(0, 0, 0, 7));
                    setNodeStatus(false);
                    SetStatusBarText(RuntimeContext.CurrentContextName + "Bridge service started successfully" + server);
                }
                catch (System.OperationCanceledException ex)
                {
                    // A cancelled operation is only reported in the status bar and logged; no
                    // message box is shown. This differs from the other failures below.
                    SetStatusBarText(ex.Message);
                    ErrorLogger.WriteToLog(ex);
                }
                catch (InvalidOperationException ex)
                {
                    MessageBox.Show(ex.Message, "Start " + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    MessageBox.Show(ex.Message, "Restart" + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (Exception ex)
                {
                    // Only this general catch and the cancellation catch log the exception. The
                    // InvalidOperationException and timeout catches just show a box and reset the
                    // status bar.
                    MessageBox.Show(ex.Message, "Start " + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    ErrorLogger.WriteToLog(ex);
                    SetStatusBarText("Ready");
                }
            }
        }

        /// <summary>
        /// Stops the bridge service on the selected node's server with a 20-second timeout.
        /// StopBridgeNode(false) runs first, before any proxy is created. It runs regardless of
        /// whether the later service stop succeeds.
        /// </summary>
        private void StopBridgeService()
        {
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            // The node is read before StopBridgeNode runs, so the server name below comes from the
            // node that was selected when the action began.
            StopBridgeNode(false);

            string server = Utility.TreeViewHelper.GetNodeName(node);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping " + RuntimeContext.CurrentContextName + " Bridge service on " + server);

                    NBridgeService bridgeService;
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        bridgeService = new JvCacheBridgeRPCService(server);
                    }
                    else
                    {
                        bridgeService = new NCBridgeRPCService(server);
                    }

                    bridgeService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    // setNodeStatus(true) follows the stop, the same call the restarts make
                    // between their stop and start steps.
                    bridgeService.Stop(new TimeSpan(0, 0, 0, 20));
                    SetStatusBarText(RuntimeContext.CurrentContextName + "Bridge service stopped successfully");
                    setNodeStatus(true);
                }

                catch (InvalidOperationException ex)
                {
                    MessageBox.Show(ex.Message, "Stop" + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    MessageBox.Show(ex.Message, "Stop" + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (Exception ex)
                {
                    // Only this general catch logs. The two specific catches show a box and reset
                    // the status bar.
                    MessageBox.Show(ex.Message, "Stop " + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    ErrorLogger.WriteToLog(ex);
                    SetStatusBarText("Ready");
                }
            }
        }

        /// <summary>
        /// Restarts the bridge service as two steps, each with a 20-second timeout: stop on one
        /// proxy, then start on a new one. The credentials handler is attached to each proxy.
        /// </summary>
        private void RestartBridgeService()
        {
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string server = Utility.TreeViewHelper.GetNodeName(node);
            using (new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Restarting " + RuntimeContext.CurrentContextName + "  Bridge service on " + server);

                    NBridgeService bridgeService;
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        bridgeService = new JvCacheBridgeRPCService(server);
                    }
                    else
                    {
                        bridgeService = new NCBridgeRPCService(server);
                    }

                    bridgeService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    bridgeService.Stop(new TimeSpan(0, 0, 0, 20));
                    setNodeStatus(true);

                    // A new proxy is built for Start, so the credentials handler is attached again
                    // on the next lines.
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        bridgeService = new JvCacheBridgeRPCService(server);
                    }
                    else
                    {
                        bridgeService = new NCBridgeRPCService(server);
                    }
                    bridgeService.OnGetSecurityCredentials += new EventHandler<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                    bridgeService.Start(new TimeSpan(0, 0, 0, 20));
                    setNodeStatus(false);
                    SetStatusBarText(RuntimeContext.CurrentContextName + "  Bridge service restarted successfully");
                }
                catch (InvalidOperationException ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Restart " + RuntimeContext.CurrentContextName + " Bridge Service", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetStatusBarText("Ready");
                }
                // RefreshBridge sits after the try/catch but inside the using block. It therefore
                // runs whether the restart succeeded or failed, while the busy cursor is still
                // shown.
                RefreshBridge();
            }
        }

        /// <summary>
        /// Returns whatever AppManager.DetectNICs reports for the selected node's server name. No
        /// selection check is made here.
        /// </summary>
        private System.Collections.Hashtable DetectMultipleCards()
        {
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            return AppManager.DetectNICs(Utility.TreeViewHelper.GetNodeName(node));
        }

        /// <summary>
        /// The bool returned by Start is discarded here. Callers that need to know the outcome call
        /// Start directly.
        /// </summary>
        public void _menuStart_Click(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>
        /// Dispatches on the selected node's tag, and the first matching tag decides the action.
        /// CLUSTER, CLUSTER_NODE and LOCAL_CACHE return the result of the matching start method.
        /// Any other tag returns false without doing anything.
        /// </summary>
        public bool Start()
        {
            TreeNode selectedNode;

            using (new BusyCursor())
            {
                // The busy cursor is already shown while the selection is read and the delegated
                // start runs, and it is restored when the early return leaves the using block.
                selectedNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER))
                {
                    return StartCluster();
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                {
                    return StartClusterNode();
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
                {
                    return StartCache();
                }
            }

            return false;
        }

        private void _menuStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Mirrors Start for the same three tags. It passes fixed arguments to the stop methods:
        /// StopCluster(null, false, false), StopClusterNode(false) and StopCache(false). Any other
        /// tag returns false.
        /// </summary>
        public bool Stop()
        {
            TreeNode selectedNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            using (new BusyCursor())
            {
                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER))
                {
                    return StopCluster(null, false,false);
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                {
                    return StopClusterNode(false);
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
                {
                    return StopCache(false);
                }
            }
            return false;
        }

        private void _menuReset_Click(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Resetting the data loaded from server.
        /// </summary>
        private void Reset()
        {
            DialogResult result = UIShell.AskYesNo(this, "Do you really want to empty the cache?");
            if (result == DialogResult.No) return;

            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            Form childForm;

            using (new BusyCursor())
            {
                if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER))
                {
                    ResetCluster();
                }

                if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
                {
                    ResetCache();
                }

                // CLIENT_NODE and CLIENT_CACHE nodes both go through ResetClientCache.
                if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
                {
                    ResetClientCache();
                }

                if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENT_CACHE))
                {
                    ResetClientCache();
                }

                if (TreeViewHelper.VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE))
                {
                    ResetBridge();
                }
                // Every MDI child that implements IView has its settings reset. This happens
                // whatever the node type, even if no tag above matched.
                foreach (Form frm in MdiChildren)
                {
                    childForm = frm;
                    if (childForm is IView)
                    {
                        ((IView)childForm).ResetSettings();
                    }
                }
                // _isDirty is set after every confirmed reset, including one where no branch
                // matched.
                _isDirty = true;
            }
        }

        private void _menuResetConfig_Click(object sender, EventArgs e)
        {
            ResetConfiguration();
        }

        /// <summary>
        /// Resets the configuration of the selected node by tag. Most branches return right after
        /// handling. SERVER_NODES, CLIENT_NODES and CLIENT_CACHE_ROOT delegate to their parent
        /// cluster node. CLUSTER_NODE delegates its grandparent to ResetNodeConfiguration.
        /// </summary>
        private void ResetConfiguration()
        {
            TreeNode selectedNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            using (new BusyCursor())
            {
                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER))
                {
                    ResetClusterConfiguration(selectedNode);
                    return;
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.SERVER_NODES))
                {
                    ResetClusterConfiguration(selectedNode.Parent);
                    return;
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
                {
                    ResetClusterConfiguration(selectedNode.Parent);
                    return;
                }

                // For a client cache, every client node listed in the cluster config gets the
                // cache configuration reset. Each client's tree tooltip is then updated. A cluster
                // with no ClientNodes, or no Nodes list, does nothing and returns.
                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE))
                {
                    string clusterId = TreeViewHelper.GetClusterId(selectedNode);
                    string cacheId = TreeViewHelper.GetNodeName(selectedNode);
                    // FindCluster is not wrapped in a try here, so a failed lookup propagates out
                    // of ResetConfiguration.
                    CacheServerConfig clsConfig = AppManager.FindCluster(clusterId);
                    if (clsConfig.ClientNodes != null && clsConfig.ClientNodes.Nodes != null)
                    {
                        foreach (ClientNode clrConfig in clsConfig.ClientNodes.Nodes)
                        {
                            // The CLIENT_NODES group is looked up under the selected node's
                            // grandparent, and tn[0] is expected to exist. The client's tree node
                            // is then found by its configured name.
                            TreeNode[] tn = TreeViewHelper.FindNodes(selectedNode.Parent.Parent.Nodes, GardaRiaExplorerControl.NodeType.CLIENT_NODES);
                            TreeNode node = TreeViewHelper.FindNode(tn[0].Nodes, clrConfig.Name);

                            try
                            {
                                // The tooltip follows StatusString: "disabled" gives "<name>
                                // Disabled", "enabled" gives "<name> Enabled" and anything else
                                // gives "Unavailable". Example: client "c1" with "enabled" shows
                                // "c1 Enabled".
                                ResetCacheConfiguration(cacheId, clrConfig.Name, true, clrConfig.ClientRuntimeContext);
                                if (clrConfig.StatusString == "disabled")
                                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(node, clrConfig.Name + " Disabled");
                                else if (clrConfig.StatusString == "enabled")
                                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(node, clrConfig.Name + " Enabled");
                                else
                                    _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(node, clrConfig.Name + " Unavailable");
                            }
                            catch (Exception ex)
                            {
                                // A failure for one client replaces that client's tooltip with the
                                // error message and logs it. The loop then continues with the
                                // remaining clients.
                                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(node, ex.Message);
                                ErrorLogger.WriteToLog(ex);
                            }
                        }
                    }
                    return;
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE_ROOT))
                {
                    ResetClusterConfiguration(selectedNode.Parent);
                    return;
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
                {
                    // For a single client node, the configuration is reset with an empty cache id
                    // and false. Then the views for that client server are reset with the same
                    // empty cache id.
                    string clusterId = TreeViewHelper.GetClusterId(selectedNode);
                    string clientServer = TreeViewHelper.GetNodeName(selectedNode);
                    ResetClientNodeConfiguration(clusterId, "", clientServer, false);
                    ResetClientViews(clientServer, "", false, clusterId);
                    return;
                }

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                {
                    ResetNodeConfiguration(selectedNode.Parent.Parent);
                    return;
                }

                // The LOCAL_CACHE and BRIDGE checks have no return between them, so both checks
                // are evaluated.
                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
                    ResetCacheConfiguration();

                if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE))
                {
                    ResetBridge();
                }
            }
        }

        /// <summary>
        /// Saves the contents to the legacy XML config file, from the legacy config editors.
        /// Must not be used anywhere else.
        /// </summary>
        /// <returns></returns>
        public bool SaveSettings()
        {
            if (_isNewProject)
            {
                // The save dialog is owned by the command bar control.
                if (this._saveFileDialog.ShowDialog(this._commandBar) == DialogResult.OK)
                {
                    // last configuration used by manager app. either started locally or remotely
                    AppManager.LastOpenedFile = _saveFileDialog.FileName;
                    _isNewProject = false;
                    return true;
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The plain Apply menu item calls ApplyConfiguration with no argument.
        /// </summary>
        private void _menuApply_Click(object sender, EventArgs e)
        {
            ApplyConfiguration();
        }

        /// <summary>
        /// Hot apply differs from the Apply menu item only by passing true to ApplyConfiguration.
        /// </summary>
        private void _menuHotApply_Click(object sender, EventArgs e)
        {
            ApplyConfiguration(true);
        }

        #endregion Action Handlers
    }
}
