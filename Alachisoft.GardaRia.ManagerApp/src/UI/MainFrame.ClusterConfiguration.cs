/*
 * Handles cluster-level commands from the explorer tree: removing a node, balancing data load,
 * resetting cluster data and configuration, applying configuration, and refreshing the cluster and
 * its client nodes. Most commands take the cluster id from the selected tree node and call
 * AppManager to act on the cluster. They then redraw the explorer tree and the open MDI views,
 * whose names are built from the cluster id and node name. Failures are shown in an error box and
 * written to the error log, and several paths set _isDirty. Removing a server node also rebuilds
 * every remaining server's and client's prioritized server list and pushes it out. Server lists
 * are sent directly, and client updates go through AsynClientNodeConfigHandler with a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Schema;
using System.Diagnostics;
using System.Security.Principal;

using T = System.Timers;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Config;

using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Common.Monitoring;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Web;

using Alachisoft.GardaRia.Web.Statistics;

using ZedGraph;

using Alachisoft.GardaRia.Common.Util;
using Alachisoft.GardaRia.Common.Net;

using Alachisoft.GardaRia.ServiceControl;

using X = Alachisoft.GardaRia.ManagerApp.UI;
using D = Alachisoft.GardaRia.ManagerApp.Data;
using M = Alachisoft.GardaRia.Management;
using O = Alachisoft.GardaRia.ManagerApp.Objects;
using A = Alachisoft.GardaRia.ManagerApp.Analysis;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.ManagerApp.Reporting;

using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using SelectAuthJDLG = Alachisoft.GardaRia.ManagerApp.UI.Forms.SelectAuthJDLG;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    internal partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Removes a node from the cluster.
        /// </summary>
        /// 
        private void RemoveNode()
        {
            // Set by a failure in the removal step or in pushing server lists. When set, the
            // client-node server-list update at the end is skipped. A failed explorer refresh does
            // not set it.
            bool isError = false;

            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string  clusterId       = TreeViewHelper.GetClusterId(selected);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);
            string nodeName = TreeViewHelper.GetNodeName(selected);
            // strIp stays null throughout, so the node is identified by name only, both in
            // NodeIdentity and in the AppManager.RemoveNode calls.
            string strIp = null;

            ArrayList activeNodes = null;

            // Starts true and is cleared only when the node is missing from the list of registered
            // nodes.
            bool isAlive = true;
            bool isServer = false;
            // The tag of the parent tree node decides the kind. Under SERVER_NODES it is a server
            // node, and under CLIENT_NODES a client node. Under any other parent the method does
            // nothing.
            if (TreeViewHelper.VerifyTag(selected.Parent, GardaRiaExplorerControl.NodeType.SERVER_NODES))
            {
                isServer = true;
            }
            else if (!TreeViewHelper.VerifyTag(selected.Parent, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
            {
                return;
            }
            // A client node has no entry in the server-node map; it is removed as a client node.
            if (!isServer)
            {
                RemoveClientNode();
                return;
            }
            // Key used both to look up the node's StatusInfo in settings.Cluster.Nodes and to test
            // membership in activeNodes.
            NodeIdentity nodeIdentity = new NodeIdentity(nodeName, strIp);

            try
            {
                DialogResult result = DialogResult.None;

                // isRunning decides whether the prompted removal block further down runs. isAsking
                // is passed to AppManager.RemoveNode and is cleared only when the user picks Yes
                // (forceful stop).
                bool isRunning = true;
                bool isAsking = true;

                activeNodes = AppManager.GetNodeNames(clusterId, Alachisoft.GardaRia.Common.Enum.CacheStatus.Registered, isServer, true);

                StringBuilder sMessage = new StringBuilder("");

                StatusInfo nodeStatus = (StatusInfo)settings.Cluster.Nodes[nodeIdentity];
                
                // A node whose cache is not running is removed at once, without a prompt. result
                // stays None and isRunning becomes false, so the checks below neither return nor
                // run the removal a second time.
                if (!nodeStatus.IsRunning)
                {
                    // A node absent from the list of registered and running nodes is treated as
                    // unreachable, and RemoveNode is told so through isAlive.
                    if (!activeNodes.Contains(nodeIdentity))
                        isAlive = false;

                    AppManager.RemoveNode(clusterId, nodeName, strIp, isServer, isAlive, false, this);

                    // Brings the document's editable and applied cluster maps for this cluster
                    // back in step after the node is gone.
                    AppManager.Document.SynEditableToAppliedClusterMap(clusterId);

                    _isDirty = true;
                    // Closes the views tied to the removed node. For cluster "demo" and node
                    // "srv1" these are "demo-srv1-Statistics" and "demo.srv1".
                    CloseAssociatedView(clusterId + "-" + nodeName + "-Statistics");
                    CloseAssociatedView(clusterId + "." + nodeName);                    

                    selected.Remove();
                    
                    // Only the mirror-server topology triggers a refresh of the cluster from the
                    // servers and a rebuild of its explorer branch at this point.
                    if (settings.Cluster.Topology.ToLower() == "mirror-server")
                    {
                        AppManager.RefreshCluster(clusterId, true);
                        this.RefreshGardaRiaExplorer(clusterId, null, true);
                    }
                    isRunning = false;
                }
                else if (settings.IsRunning)
                {
                    // Runs when both the node and the cluster are running. In the Yes/No/Cancel
                    // prompt, Yes means a forceful stop and No a graceful one.
                    sMessage.Append("'" + clusterId +"' is running on the node '" + nodeName + "'. Cache will be stopped before it is removed from cluster.");
                    sMessage.Append("\r\n\nTo forcefully stop cache, press 'Yes' or press 'No' to stop it gracefully. ");
                    result = MessageBox.Show(this, sMessage.ToString(), "GardaRia Manager", System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                    isRunning = true;
                }
                else
                {
                    // The node reports running but the cluster settings do not, so a plain Yes/No
                    // confirmation is asked instead.
                    sMessage.Append("Are you sure you want to remove the node '" + nodeName + "' from cluster '" + clusterId + "'");
                    result = MessageBox.Show(this, sMessage.ToString(), "GardaRia Manager", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    isRunning = false;
                }


                // Trace of the answers: Cancel returns. Yes sets isRunning true and isAsking
                // false. No with isRunning false is a declined confirmation and returns. No with
                // isRunning true is a graceful stop, which keeps isAsking true and proceeds to
                // removal.
                if (result == DialogResult.Cancel)
                    return;

                if (result == DialogResult.Yes)
                {
                    isRunning = true;
                    isAsking = false;
                }

                if (result == DialogResult.No && isRunning == false)
                    return;

                // Recomputed for the prompted path, which did not pass through the earlier check.
                if (!activeNodes.Contains(nodeIdentity))
                    isAlive = false;

                if (isRunning)
                {
                    using (BusyCursor cursor = new BusyCursor())
                    {
                        AppManager.RemoveNode(clusterId, nodeName, strIp, isServer, isAlive, isAsking, this);

                        AppManager.Document.SynEditableToAppliedClusterMap(clusterId);

                        _isDirty = true;
                        CloseAssociatedView(clusterId + "-" + nodeName + "-Statistics");
                        CloseAssociatedView(clusterId + "." + nodeName);
                        
                        selected.Remove();                        
                        
                        if (settings.Cluster.Topology.ToLower() == "mirror-server")
                        {
                            AppManager.RefreshCluster(clusterId, true);
                            this.RefreshGardaRiaExplorer(clusterId, null, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isError = true;
                UIShell.ErrorBox(this, ex.Message);
                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, ex.Message);
                ErrorLogger.WriteToLog(ex);
            }

            // The explorer is refreshed even when removal failed, so the tree matches the actual
            // cluster state. A failure here is shown but does not set isError.
            try
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    RefreshGardaRiaExplorer(clusterId, null, isServer);
                    this._isDirty = true;
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            // Maps a node name to that node's priority-ordered server list (priority index to
            // CacheServer). It is filled first for the remaining server nodes and later for client
            // nodes.
            Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>> prioritizedServerList = new Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>>();
            try
            {
                List<NodeIdentity> nodeIdentities = settings.Cluster.NodeIdentities;
                ArrayList clients = new ArrayList();
                foreach (NodeIdentity identity in settings.Cluster.NodeIdentities)
                {
                    // Dictionary.Add throws on a duplicate node name. That exception lands in the
                    // catch below and sets isError.
                    prioritizedServerList.Add(identity.NodeName, this.GetPrioritizedServerListForClient(identity.NodeName, clusterId, settings, false, true));
                }
                // The runtime context is switched to the cluster's context for the service calls
                // and restored afterwards, also when a node fails.
                RtContextValue currentContext = Common.RuntimeContext.CurrentContext;
                Common.RuntimeContext.CurrentContext = settings.RuntimeContext;
                try
                {
                    // Each remaining server node gets its own list through
                    // UpdateClientServersList. A failure on one node stops the loop for the nodes
                    // after it and sets isError in the outer catch.
                    for (int i = 0; i < settings.Cluster.NodeIdentities.Count; i++)
                    {
                        
                        // Each GardaRiaService connection gets AppManager.OnGetCredentials so a node
                        // that needs credentials can prompt for them.
                        Action<Management.ServiceControl.CredentialsEventArgs> listenerForCredentials = new Action<Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                        GardaRiaService nCS = new GardaRiaService(settings.Cluster.NodeIdentities[i].NodeName, listenerForCredentials);
                        nCS.UpdateClientServersList(clusterId, prioritizedServerList[settings.Cluster.NodeIdentities[i].NodeName], settings.RuntimeContext);
                    }
                }
                finally
                {
                    Common.RuntimeContext.CurrentContext = currentContext;
                }
            }
            catch (Exception e)
            {
                isError = true;
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }

            // Client configurations are touched only when removal and the server-side list update
            // both succeeded.
            if (!isError)
            {
                List<NodeIdentity> nodeIdentities = settings.Cluster.NodeIdentities;
                List<ClientNode> clientNodes;
                // A cluster without ClientNodes is treated as having an empty client list.
                if (settings.ClientNodes == null)
                {
                    clientNodes = new List<ClientNode>();
                }
                else
                {
                    clientNodes = settings.ClientNodes.NodesList;
                }
                ArrayList clients = new ArrayList();
                foreach (NodeIdentity identity in nodeIdentities)
                {
                    ClientNode node = new ClientNode();
                    node.Name = identity.NodeName;
                    if (!clientNodes.Contains(node))
                        clients.Add(identity);
                }
                
                // A client that is also a server node (same name) reuses the list built above. Any
                // other client gets its own list, computed with different flags.
                foreach (ClientNode node in clientNodes)
                {
                    if (!prioritizedServerList.ContainsKey(node.Name))
                    {
                        prioritizedServerList.Add(node.Name, this.GetPrioritizedServerListForClient(node.Name, clusterId, settings, true, false));
                    }

                    // The client's configuration is found in the document by name plus runtime
                    // context. The cluster's cache entry gets the new list and is written back
                    // into both maps under the same keys. The applied map is then synced to the
                    // editable one.
                    D.ClientNodeConfig key = new D.ClientNodeConfig(node.Name, node.ClientRuntimeContext);
                    M.ClientConfiguration.Dom.ClientConfiguration clientNode = AppManager.Document.ClientNodesMap[key];
                    M.ClientConfiguration.Dom.CacheConfiguration copyCache = clientNode.CacheConfigurationsMap[clusterId];
                    copyCache.ServersPriorityList = prioritizedServerList[node.Name];
                    clientNode.CacheConfigurationsMap[clusterId] = copyCache;
                    AppManager.Document.ClientNodesMap[key] = clientNode;
                    AppManager.Document.SynAppliedToEditableClientNodesMap(clusterId, node.Name, node.ClientRuntimeContext);
                }

                // The asynchronous handler works on clones, so it does not share objects with the
                // live list. Each client is marked Busy and its tree node redrawn before the
                // update starts, and OnUpdateServerList is the callback for the result.
                ClientNode[] freshCloneObject = new ClientNode[clientNodes.Count];

                for (int i = 0; i < clientNodes.Count; i++)
                {
                    freshCloneObject[i] = clientNodes[i].Clone() as ClientNode;
                    AppManager.Document.UpdateClientNodeStatus(clusterId, clientNodes[i], ClientNodeStatus.Busy);
                    _gardariaExplorerView.GardariaExplorer.RefreshClientNode(clientNodes[i], AppManager.FindCluster(clusterId));
                }

                AsynClientNodeConfigHandler asyncClientNodeConfigHandler
                    = new AsynClientNodeConfigHandler(freshCloneObject, prioritizedServerList, this);
                asyncClientNodeConfigHandler.UpdateServerList(clusterId, new UpdateServerList(OnUpdateServerList));
                RefreshClientNodes();
            }
        }

        /// <summary>
        /// Balances the data load of the cache.
        /// </summary>
        private void BalanceDataLoad()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string clusterId   = TreeViewHelper.GetClusterId(selected);
                
            // The IP is passed as empty, so the node is identified to AppManager by name only.
            string strIp       = string.Empty;
            string nodeName     = string.Empty;

            nodeName = TreeViewHelper.GetNodeName(selected);

            // A failure is traced, shown, logged and also set as the selected node's tooltip.
            try
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    AppManager.BalanceDataLoad(clusterId, strIp, nodeName);
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("ManagerApp.UI.MainFrame.BalanceDataLoad(): " + e.ToString());
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(selected, e.Message);
            }
        }


       
        /// <summary>
        /// Closes the view of the specified name.
        /// </summary>
        /// <param name="viewName">A unique name specified for the view while it was created.</param>
        private void CloseAssociatedView(string viewName)
        {
            int index;

            // ViewExists gives the view's index in MdiChildren, or a negative value when no view
            // has that name.
            if ((index = ViewExists(viewName)) >= 0)
            {
                Form view = this.MdiChildren[index];

                // IsDirty is cleared before Close, so the view is closed as unmodified.
                if (view is Views.IView)
                    ((Views.IView)view).IsDirty = false;
                
                view.Close();
            }
        }


        /// <summary>
        /// Resets the cluster.
        /// </summary>
        private void ResetCluster()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string clusterId = TreeViewHelper.GetClusterId(selected);

            Hashtable modified = null;

            // Node state is refreshed from the servers before the reset, so the explorer and the
            // reset work on current status.
            using (BusyCursor cursor = new BusyCursor())
            {
                modified = AppManager.RefreshCluster(clusterId, true);
                RefreshGardaRiaExplorer(clusterId, modified, true);

                modified = null;
            }

            CacheServerConfig settings = null;

            try
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    settings = AppManager.FindCluster(clusterId);
                    // ResetCluster returns a table of failed nodes and their errors, which
                    // GetNodesErrorString turns into text.
                    modified = AppManager.ResetCluster(clusterId);

                    if (modified != null && modified.Count > 0)
                    {
                        StringBuilder sbError = new StringBuilder("");
                        ArrayList activeServerNodes = AppManager.GetNodeNames(clusterId, Alachisoft.GardaRia.Common.Enum.CacheStatus.Running, true, true);

                        // The message depends on how many nodes failed. With 3 running server
                        // nodes, 3 failures give "Failed to reset the cluster", while 1 failure
                        // gives "Cluster cleared but attempt failed".
                        if (modified.Count == activeServerNodes.Count)
                        {
                            sbError.Append("Failed to reset the cluster,\r\n");
                            sbError.Append("The following errors occured on nodes:\r\n");
                            sbError.Append(GetNodesErrorString(modified));
                        }
                        else
                        {
                            sbError.Append("Cluster cleared but attempt failed on following nodes:\r\n");
                            sbError.Append(GetNodesErrorString(modified));
                        }
                        // Thrown only to reach the catch below, which shows and logs the message.
                        throw new Exception(sbError.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, e.Message);
                ErrorLogger.WriteToLog(e);
            }
            finally
            {
                // Runs whether or not the reset succeeded. settings and modified can still be null
                // if the try block failed before assigning them.
                _gardariaExplorerView.GardariaExplorer.RefreshCluster(clusterId, settings, modified, true);
            }
        }


        private void ResetNodeConfiguration(TreeNode selected)
        {
        }


        /// <summary>
        /// Resets the cluster configuration.
        /// </summary>
        private void ResetClusterConfiguration(TreeNode selected)
        {
            // Acts only on a tree node tagged as a cluster; any other selection is ignored.
            if (!TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER)) return;

            string clusterID = TreeViewHelper.GetClusterId(selected);

            ResetClusterConfiguration(clusterID);
        }


        private void ResetClusterConfiguration(string clusterID)
        {
            Hashtable modified = null;

            using (BusyCursor cursor = new BusyCursor())
            {
                // Both sides are refreshed before the reset, server side (true) first and then
                // client side (false), each followed by its explorer redraw.
                modified = AppManager.RefreshCluster(clusterID, true);
                RefreshGardaRiaExplorer(clusterID, modified, true);
                modified = AppManager.RefreshCluster(clusterID, false);
                RefreshGardaRiaExplorer(clusterID, modified, false);

                modified = null;
            }

            try
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    // The configuration is reset for the server side and then for the client side.
                    // A failure in either skips the view resets below and is reported as a node
                    // error.
                    AppManager.ResetClusterConfiguration(clusterID, true);

                    AppManager.ResetClusterConfiguration(clusterID, false);

                    this._isDirty = true;

                    int index;
                    Views.IView view;

                    // The cluster's own view, if open, is reloaded and its settings reset. After
                    // that, each node's "<cluster>.<node>" view gets the same treatment.
                    if ((index = ViewExists(clusterID)) >= 0)
                    {
                        view = (Views.IView)MdiChildren[index];
                        view.Refresh(false);
                        view.ResetSettings();
                    }
                    //change in cluster config
                    
                    CacheServerConfig settings = AppManager.FindCluster(clusterID);

                    if (settings != null)
                    {
                        foreach (KeyValuePair<NodeIdentity, StatusInfo> pair in settings.Cluster.Nodes)
                        {
                            if ((index = ViewExists(clusterID + "." + pair.Key.NodeName)) >= 0)
                            {
                                view = (Views.IView)MdiChildren[index];
                                view.Refresh(false);
                                view.ResetSettings();
                            }
                        }
                    }
                    //change in client node config
                    if (settings != null && settings.ClientNodes != null)
                    {
                        // A cluster without a client cache has no ClientCacheId; it counts as empty.
                        string cacheId = (settings.ClientNodes.ClientCacheId ?? string.Empty).ToLower();
                        bool isClientCache = !String.IsNullOrEmpty(cacheId);
                        foreach (ClientNode node in settings.ClientNodes.Nodes)
                        {
                            ClientNode cNode = node;
                            string cNodeName = cNode.Name;

                            // Resets the configuration of each client node for this cluster's
                            // client cache, if it has one.
                            ResetClientNodeConfiguration(clusterID, cacheId, cNodeName, isClientCache);
                        }
                    }


                    // A second pass resets the open client views. isClientCache is passed as true
                    // only for the first client node and then forced to false, so three client
                    // nodes get true, false, false.
                    if (settings != null && settings.ClientNodes != null)
                    {
                        string cacheId = (settings.ClientNodes.ClientCacheId ?? string.Empty).ToLower();
                        bool isClientCache = !String.IsNullOrEmpty(cacheId);
                        foreach (ClientNode node in settings.ClientNodes.Nodes)
                        {
                            ClientNode cNode = node;


                            ResetClientViews(cNode.Name,cacheId,isClientCache,clusterID);
                            if (isClientCache) isClientCache = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "Operation failed due to following errors on nodes:\r\n" +e.Message);
                ErrorLogger.WriteToLog(e);
            }
        }


        /// <summary>
        /// Applies cluster configuration.
        /// </summary>
        /// <param name="selected">Tree node whose configuration is to be updated.</param>
        private void ApplyClusterConfiguration(TreeNode selected, bool hotApply)
        {
            string clusterId = TreeViewHelper.GetClusterId(selected);
            CacheServerConfig settings = AppManager.FindCluster(clusterId);

            if (settings != null)
            {
                // Stops here if the user declines to overwrite the configuration held on the
                // servers.
                if (!SyncClusterConfig(clusterId, settings))
                    return;
                // A running cluster without hot apply needs a restart to use the new
                // configuration. Yes stops it forcefully and No gracefully, and either applies
                // only if StopCluster returns true. Cancel applies without stopping.
                if (settings.IsRunning && !hotApply)
                {
                    string message = "New configurations will take effect only after the cluster is restarted.\nDo you want to stop the cache now? Yes(Forceful Stop) No(Graceful Stop) Cancel(Don't Stop Now)";
                    DialogResult result = MessageBox.Show(this, message, "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                    if (result == DialogResult.Yes)
                    {
                        if (StopCluster(clusterId, false, false))
                        {                            
                            ApplyConfigurationInternal(clusterId, hotApply);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        if (StopCluster(clusterId, false, true))
                        {
                            
                            ApplyConfigurationInternal(clusterId, hotApply);
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        ApplyConfigurationInternal(clusterId, hotApply);
                    }
                }
                else
                    ApplyConfigurationInternal(clusterId, hotApply);


                //start to apply config to clients
                if (settings.ClientNodes != null && !String.IsNullOrEmpty(settings.ClientNodes.ClientCacheId))
                {
                    string cacheId = settings.ClientNodes.ClientCacheId.ToLower();

                    if (settings.ClientNodes.Nodes != null)
                    {
                        ClientNode[] nodes = settings.ClientNodes.Nodes.Clone() as ClientNode[];

                        foreach (ClientNode node in nodes)
                        {
                            // Each client node's tree node gets its own text as tooltip on
                            // success, or the error message on failure. A failure on one client
                            // does not stop the others.
                            TreeNode[] result = TreeViewHelper.FindNodes(selected.Nodes, node.Name);
                            try
                            {
                                ApplyCacheConfiguration(true, cacheId, node.Name);
                                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(result[0], result[0].Text);
                            }
                            catch (Exception e)
                            {
                                _gardariaExplorerView.GardariaExplorer.SetNodeToolTip(result[0], e.Message);
                                ErrorLogger.WriteToLog(e);
                            }
                        }
                    }
                }
                     
            }
            // Runs even when the cluster was not found.
            this.RefreshCluster();
        }

        private bool SyncClusterConfig(string clusterID, CacheServerConfig settings)
        {
            double serverCacheConfigId;


            // A comparison result of 0 asks the user whether to overwrite. This method returns
            // false only when the user declines, and every other result returns true.
            int comparisonResult = AppManager.CompareConfig(clusterID, out serverCacheConfigId);

            if (comparisonResult == 0)
            {
                if (!AskOverWriteConfig())
                    return false;
            }
            return true;

        }

        private void ApplyConfigurationInternal(string clusterID, bool hotApply)
        {
            // Applies in two phases, server nodes (true) and then client nodes (false), with an
            // explorer refresh after each.
            Hashtable modified = null;
            try
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    modified = AppManager.ApplyClusterConfiguration(clusterID, true, hotApply,this);
                }
                // A non-empty table lists nodes that failed. It is turned into an exception so
                // that success and failure share one view update below.
                if (modified != null && modified.Count > 0)
                {
                    StringBuilder sb = new StringBuilder("");
                    sb.Append("Failed to apply configuration on following Server Nodes:\r\n");
                    string errorString = this.GetNodesErrorString(modified);
                    sb.Append(errorString);

                    throw new Exception(sb.ToString());
                }
                else
                    UpdateClusterCfgView(clusterID);
            }
            catch (Exception exc)
            {
                // A failed hot apply resets the configuration. In this server phase the failure is
                // logged but not shown in an error box.
                if (hotApply)
                {
                    this.ResetConfiguration();
                }
                UpdateClusterCfgView(clusterID);
                ErrorLogger.WriteToLog(exc);
            }

            // modified may still hold the server-phase failure table, which the explorer uses when
            // redrawing the nodes.
            this.RefreshGardaRiaExplorer(clusterID, modified, true);

            try
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    modified = AppManager.ApplyClusterConfiguration(clusterID, false, hotApply, this);
                }

                // Same failure handling for the client phase, except that here the error is also
                // shown to the user.
                if (modified != null && modified.Count > 0)
                {
                    StringBuilder sb = new StringBuilder("");
                    sb.Append("Failed to apply configuration on following client nodes:\r\n");
                    string errorString = this.GetNodesErrorString(modified);
                    sb.Append(errorString);

                    throw new Exception(sb.ToString());
                }
                else
                    UpdateClusterCfgView(clusterID);
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, exc.Message);
                ErrorLogger.WriteToLog(exc);
            }

            this.RefreshGardaRiaExplorer(clusterID, modified, false);
        }

        private void UpdateClusterConfigID(string clusterID, double newConfigID)
        {
        }

        private void UpdateCacheConfigID(string cacheId, string nodeName, double newConfigID)
        {
        }

        /// <summary>
        /// Refreshes the tree node.
        /// </summary>
        private void RefreshCluster()
        {
            TreeNode selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            // The in-process caches node has its own refresh path and has no cluster to refresh.
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_CACHES))
            {
                RefreshInprocCaches();
                return;
            }


            string clusterId = TreeViewHelper.GetClusterId(selected);

            ArrayList statsStatus = AppManager.GetHealthStatistics(clusterId);

                    
            Hashtable modified;
            using (BusyCursor cursor = new BusyCursor())
            {
                modified = AppManager.RefreshCluster(clusterId, true);

                SetStatusBarText("Ready");

                // AddRunningNodes returns true when it changed the cluster, which marks the
                // document as modified.
                if (AppManager.AddRunningNodes(clusterId)) _isDirty = true;

                RefreshGardaRiaExplorer(clusterId, modified, true);

                // Redraws any open view for the cluster after the tree is refreshed.
                RefreshView(clusterId, false);
            }
        }


        /// <summary>
        /// Refreshes the tree node.
        /// </summary>
        private void RefreshClientNode(string clusterId , bool refreshAllNodes)
        {
            string nodeName = "";
            RtContextValue rtContext = ((GardaRiaExplorerControl.NodeTag)_gardariaExplorerView.GardariaExplorer.SelectedNode.Tag).NodeRuntimeContext;
            TreeNode selected;
            // In single-node mode the clusterId argument is replaced by the cluster of the
            // selected tree node, and the node is taken from the selection.
            if (!refreshAllNodes)
            {
                selected = _gardariaExplorerView.GardariaExplorer.SelectedNode;
                nodeName = ((GardaRiaExplorerControl.NodeTag)_gardariaExplorerView.GardariaExplorer.SelectedNode.Tag).Name;
                rtContext = ((GardaRiaExplorerControl.NodeTag)selected.Tag).NodeRuntimeContext;
                clusterId = TreeViewHelper.GetClusterId(selected);
            }
            CacheServerConfig settings = (CacheServerConfig)AppManager.FindCluster(clusterId);
            if (settings != null && settings.ClientNodes != null)
            {
                List<ClientNode> clientNodes = new List<ClientNode>();
                if (!refreshAllNodes)
                {
                    // The client node is matched by both name and runtime context, and the first
                    // match is taken.
                    foreach (ClientNode curNode in settings.ClientNodes.Nodes)
                    {
                        ClientNode cNode = curNode;
                        if (cNode.Name == nodeName && cNode.ClientRuntimeContext == rtContext)
                        {
                            clientNodes.Add(cNode);
                            break;
                        }
                    }
                    // The status update uses a new ClientNode that carries only the name and
                    // runtime context.
                    ClientNode client = new ClientNode();
                    client.Name = clientNodes[0].Name;
                    client.ClientRuntimeContext = rtContext;
                    AppManager.Document.UpdateClientNodeStatus(clusterId, client, ClientNodeStatus.Busy);

                    _gardariaExplorerView.GardariaExplorer.RefreshClientNode(client, AppManager.FindCluster(clusterId));
                    SetStatusBarText("Ready");
                    this._isDirty = true;
                }

                else
                {
                    // In all-nodes mode every client node of the cluster is marked Busy and
                    // redrawn.
                    clientNodes = settings.ClientNodes.NodesList;

                    foreach (ClientNode curNode in clientNodes)
                    {
                        ClientNode cNode = curNode;
                        ClientNode client = new ClientNode();
                        client.Name = cNode.Name;
                        client.ClientRuntimeContext = cNode.ClientRuntimeContext;
                        AppManager.Document.UpdateClientNodeStatus(clusterId, cNode, ClientNodeStatus.Busy);

                        _gardariaExplorerView.GardariaExplorer.RefreshClientNode(cNode, AppManager.FindCluster(clusterId));
                        SetStatusBarText("Ready");
                        this._isDirty = true;
                    }
                }

                // The selected nodes' status is then fetched asynchronously, with
                // OnRefreshClientNode as the callback for the result.
                AsynClientNodeConfigHandler asyncClientNodeConfigHandler
                    = new AsynClientNodeConfigHandler(clientNodes.ToArray(), settings, this);
                asyncClientNodeConfigHandler.GetClientNodeStatus(clusterId, new GetClientNodeStatus(OnRefreshClientNode));
            }
        }



    }
}
