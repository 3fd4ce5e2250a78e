/*
 * Fills monitoring windows and manages child views from whichever explorer tree node is selected,
 * and answers questions about that node. Each method checks the node's type with
 * TreeViewHelper.VerifyTag. It then reads the ids it needs from the node and its ancestors, and
 * resolves configuration through AppManager. The statistics setup writes its results into the
 * monitor window's MonitorNodes, InProcInstances, Tag, Text and CacheIdentity. Open child windows
 * are found by their string Tag through ViewExists, and SelectView only brings an existing match
 * to the front. Node lookup by name walks the tree depth-first from the first root node.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.Data;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
	internal partial class MainFrame : System.Windows.Forms.Form
	{
        /// <summary>
        /// Initializes the statistics window for cache nodes.
        /// </summary>
        private void InitializeStatisticsWindow(MonitorWindowGardaRia mw, TreeNode selected)
        {         
            CacheIdentification cacheIdentity = null;
            ArrayList nodes = null;          
            TreeNode parent = selected.Parent;
            // The selected node's Tag must be a GardaRiaExplorerControl.NodeTag. Any other tag
            // object makes the cast throw before any branch runs, and a null Tag throws on the
            // property access. This context is used only by the CLIENT_NODE and LOCAL_CACHE
            // branches.
            RtContextValue context = ((GardaRiaExplorerControl.NodeTag)selected.Tag).NodeRuntimeContext;
            string cacheServer = null;
            
            // Exactly one branch runs, chosen by node type. Each branch sets the monitored nodes,
            // a Tag that keys the window by id and node, and the caption Text. A node of any other
            // type leaves mw untouched except for CacheIdentity, which is set to null at the end.
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
            {
                CacheServerConfig cluster = null;
                string nodeName = TreeViewHelper.GetNodeName(selected);
                string clusterId = TreeViewHelper.GetClusterId(selected);
                string cacheId = null;
                NodeIdentity nodeId = null;

                try
                {
                    // The cluster configuration is looked up only when this node sits directly
                    // under a SERVER_NODES group. Otherwise cluster stays null and is passed to
                    // ClusterIdentification as null.
                    if (TreeViewHelper.VerifyTag(parent, GardaRiaExplorerControl.NodeType.SERVER_NODES))
                    {
                        cluster = AppManager.FindCluster(clusterId);
                    }
                    // cacheId is still null at this point, so the node identity carries only the
                    // node name.
                    nodeId = new NodeIdentity(nodeName, cacheId);

                    cacheIdentity = new ClusterIdentification(cluster);

                    nodes = new ArrayList(1);
                    nodes.Add(nodeId);
                    mw.MonitorNodes = nodes;

                    // For clusterId "c1" and nodeName "node1", Tag becomes "c1-node1-Statistics"
                    // and Text becomes "c1@node1".
                    mw.Tag = (cacheServer == null ? clusterId : cacheServer) + "-" + nodeName + "-Statistics";
                    mw.Text = clusterId + "@" + nodeName;
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { UIShell.ErrorBox(this, ex.Message); }
                finally
                { }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
            {
                CacheServerConfig cluster = null;
                string nodeName = TreeViewHelper.GetNodeName(selected);
                string clusterId = TreeViewHelper.GetClusterId(selected);
                NodeIdentity nodeId = null;
                string cacheId = string.Empty;
                CacheServerConfig cache = null;

                try
                {
                    cluster = AppManager.FindCluster(clusterId);
                    // The client cache id comes from the cluster's ClientNodes section. Without
                    // that section cacheId stays empty, and the lookup below runs with it.
                    if (cluster.ClientNodes != null) cacheId = cluster.ClientNodes.ClientCacheId;

                    // A client node is monitored as its local client cache, not as the cluster.
                    // That is why the identity, Tag and Text below are built from cacheId rather
                    // than clusterId.
                    cache = AppManager.FindLocalCache(cacheId, nodeName, context);
                    nodeId = new NodeIdentity(nodeName,null);
                    cacheIdentity = new CacheIdentification(cache);

                    nodes = new ArrayList(1);
                    nodes.Add(nodeId);
                    mw.MonitorNodes = nodes;

                    mw.Tag = cacheId + "-" + nodeName + "-Statistics";
                    mw.Text = cacheId + "@" + nodeName;
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { UIShell.ErrorBox(this, ex.Message); }
                finally
                { }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER))
            {
                CacheServerConfig cluster = null;
                string clusterId = TreeViewHelper.GetClusterId(selected);

                try
                {
                    cluster = AppManager.FindCluster(clusterId);
                    cacheIdentity = new ClusterIdentification(cluster);
                    // Monitored nodes come from AppManager's node list for this cluster, filtered
                    // to CacheStatus.Running. Stopped servers are therefore not monitored.
                    mw.MonitorNodes = AppManager.GetNodeNames(clusterId, Common.Enum.CacheStatus.Running, true, false);
                    mw.Tag = clusterId + "-Statistics";
                    mw.Text = clusterId;
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { UIShell.ErrorBox(this, ex.Message); }
                finally
                { }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
            {
                CacheServerConfig cache = null;
                CacheServerConfig cluster = null;
                string clusterId = TreeViewHelper.GetClusterId(selected);
                string cacheId = string.Empty;

                try
                {
                    // Collects one NodeIdentity per client node whose Status is Running. Stopped
                    // client nodes are skipped, and with no ClientNodes section the list stays
                    // empty.
                    nodes = new ArrayList();
                    cluster = AppManager.FindCluster(clusterId);
                    if (cluster.ClientNodes != null && cluster.ClientNodes.Nodes != null)
                    {
                        cacheId = cluster.ClientNodes.ClientCacheId;
                        foreach (ClientNode clientNode in cluster.ClientNodes.Nodes)
                        {
                            if (clientNode.Status == ClientNodeStatus.Running)
                            {
                                NodeIdentity nodeId = new NodeIdentity(clientNode.Name, null);
                                nodes.Add(nodeId);
                                // The cache configuration is resolved once, from the first running
                                // client node, using that node's own runtime context. If no node
                                // is running, cache stays null and CacheIdentification receives
                                // null.
                                if (cache == null)
                                    cache = AppManager.FindLocalCache(cacheId, clientNode.Name, clientNode.ClientRuntimeContext);
                            }
                        }
                    }

                    cacheIdentity = new CacheIdentification(cache);
                    mw.MonitorNodes = nodes;
                    // The Tag holds only the cache id, because one window covers every running
                    // client node of the cache.
                    mw.Tag = cacheId + "-Statistics";
                    mw.Text = cacheId;
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { }
                finally
                { }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
            {
                nodes = new ArrayList(1);
                // The node's own name is the cache id, and its parent's name is the machine it
                // runs on. For cache "local1" under "node1", Text is "local1@node1" and Tag is
                // "local1-node1-Statistics".
                string cacheId = TreeViewHelper.GetNodeName(selected);
                CacheServerConfig cache = null;

                try
                {
                    cache = AppManager.FindLocalCache(cacheId, TreeViewHelper.GetNodeName(selected.Parent), context);
                    cacheIdentity = new CacheIdentification(cache);
                    nodes.Add(new NodeIdentity(TreeViewHelper.GetNodeName(selected.Parent), null));
                    mw.MonitorNodes = nodes;
                    mw.Text = cacheId + "@" + TreeViewHelper.GetNodeName(selected.Parent);
                    mw.Tag = cacheId + "-" + TreeViewHelper.GetNodeName(selected.Parent) + "-Statistics";
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_RUNNING_INPROCS))
            {
                nodes = new ArrayList(1);
                string clusterId = null;
                // The cluster id is read from the grandparent, and each child of the selected node
                // is one in-proc instance.
                clusterId = TreeViewHelper.GetNodeName(selected.Parent.Parent);

                try
                {
                    cacheIdentity = new CacheIdentification(TreeViewHelper.GetNodeName(selected.Parent), "");

                    ArrayList monInstances = new ArrayList(selected.Nodes.Count);
                    foreach (TreeNode node in selected.Nodes)
                    {
                        // Each instance label is "clusterId - childName", for example "c1 - app1"
                        // for cluster "c1" and child "app1".
                        monInstances.Add(clusterId + " - " + TreeViewHelper.GetNodeName(node));
                    }

                    mw.InProcInstances = monInstances;

                    // MonitorNodes here holds the selected node's name string rather than a
                    // NodeIdentity.
                    nodes.Add(TreeViewHelper.GetNodeName(selected));
                    mw.MonitorNodes = nodes;
                    mw.Text =clusterId;
                    mw.Tag = clusterId + "-Statistics";
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.INPROC_USER_ID) ||
                TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID) ||
                TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID))
            {
                // The three user-id node types sit at different depths. For INPROC_USER_ID the
                // cluster name is two levels up; for the other two it is three levels up.
                nodes = new ArrayList(1);
                string clusterId = null;
                string instance = null;
                string thisNodeIp = null ;
                
                if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.INPROC_USER_ID))
                {
                    instance = TreeViewHelper.GetNodeName(selected);
                    clusterId = TreeViewHelper.GetNodeName(selected.Parent.Parent);
                }
                else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID))
                {
                    instance = TreeViewHelper.GetNodeName(selected);
                    clusterId = TreeViewHelper.GetNodeName(selected.Parent.Parent.Parent);
                    // A CLUSTER_INPROC_USER_ID name is split on '-', and when there are at least
                    // two parts the first becomes thisNodeIp. For "node1-1234", thisNodeIp is
                    // "node1"; a name without '-' leaves it null.
                    string[] instanceInfo = TreeViewHelper.GetNodeName(selected).Split(new char[] { '-' });
                    if (instanceInfo != null && instanceInfo.Length > 1)
                    {
                        thisNodeIp = instanceInfo[0];
                    }
                }
                else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID))
                {
                    instance = TreeViewHelper.GetNodeName(selected);
                    clusterId = TreeViewHelper.GetNodeName(selected.Parent.Parent.Parent);
                }
                try
                {
                    cacheIdentity = new CacheIdentification(TreeViewHelper.GetNodeName(selected.Parent), "");

                    ArrayList monInstances = new ArrayList(1);
                    // Only the selected instance is listed, labelled "clusterId - instanceName" as
                    // in the running-instances branch.
                    monInstances.Add(clusterId + " - " + TreeViewHelper.GetNodeName(selected));
                    mw.InProcInstances = monInstances;

                    if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.INPROC_USER_ID))
                    {
                        // For INPROC_USER_ID the monitored node is the great-grandparent. The
                        // other two types use the direct parent, and only the cluster variant also
                        // passes thisNodeIp.
                        NodeIdentity node = new NodeIdentity(TreeViewHelper.GetNodeName(selected.Parent.Parent.Parent),null);
                        nodes.Add(node);
                    }
                    else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID))
                    {
                        NodeIdentity node = new NodeIdentity(TreeViewHelper.GetNodeName(selected.Parent), thisNodeIp);
                        nodes.Add(node);
                    }
                    else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID))
                    {
                        NodeIdentity node = new NodeIdentity(TreeViewHelper.GetNodeName(selected.Parent), null);
                        nodes.Add(node);
                    }
                    mw.MonitorNodes = nodes;
                    // instance is set from GetNodeName in every sub-branch above, so the fallback
                    // below runs only if that call yields null. For instance "node1-1234" in
                    // cluster "c1", Text is "node1-1234@c1" and Tag is "node1-1234-Statistics".
                    if (instance != null)
                    {
                        mw.Text = instance + "@" + clusterId;
                        mw.Tag = instance + "-Statistics";
                    }
                    else
                    {
                        mw.Text = clusterId + "@" + TreeViewHelper.GetNodeName(selected.Parent);
                        mw.Tag = clusterId + "-Statistics";
                    }
                    mw.SetTitle(statisticsTitle);
                }
                catch (Exception ex)
                { }
            }
           
            if (cacheServer != null )
            {
                cacheIdentity.Id = cacheServer;
            }

            // If a branch threw, cacheIdentity stays null. The
            // window then receives a null identity and may be only partly set up.
            mw.CacheIdentity = cacheIdentity;
        }

        /// <summary>
        /// Initializes the statistics window for bridge nodes.
        /// </summary>
        private void InitializeBridgeStatisticsWindow(MonitorWindowGardaRia mw, TreeNode selected)
        {
            ArrayList nodes = null;
            TreeNode parent = selected.Parent;
            // A single bridge node is monitored by its plain name string. For bridge "b1" and node
            // "node1", Tag is "b1-node1-Statistics" and Text is "b1@node1".
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGE_NODE))
            {
                BridgeConfiguration bridge = null;
                string nodeName = TreeViewHelper.GetNodeName(selected);
                string bridgeId = TreeViewHelper.GetBridgeid(selected);
                try
                {
                    bridge = AppManager.GetBridgeConfiguration(bridgeId);
                    nodes = new ArrayList(1);
                    nodes.Add(nodeName);
                    mw.MonitorNodes = nodes;
                    mw.Tag = bridgeId + "-" + nodeName + "-Statistics";
                    mw.Text = bridgeId + "@" + nodeName;
                    mw.SetTitle("Bridge Performance Test Bed");
                }
                catch (Exception ex)
                { UIShell.ErrorBox(this, ex.Message); }
                finally
                { }
            }

            // This is a separate if, not an else-if, so the BRIDGE check also runs after the
            // BRIDGE_NODE check. A node matching neither type leaves mw untouched.
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.BRIDGE))
            {
                BridgeConfiguration bridge = null;
                string nodeId = TreeViewHelper.GetNodeName(selected);
                string bridgeId = TreeViewHelper.GetBridgeid(selected);
                try
                {
                    bridge = AppManager.GetBridgeConfiguration(bridgeId);
                    // Only the nodes AppManager reports as running are monitored, and the Tag and
                    // Text carry just the bridge id.
                    mw.MonitorNodes = AppManager.GetBridgeRunningNodes(bridgeId);
                    mw.Tag = bridgeId + "-Statistics";
                    mw.Text = bridgeId;
                    mw.SetTitle("Bridge Performance Test Bed");
                }
                catch (Exception ex)
                { }
                finally
                { }
            }
        }
        #region Event Handlers

        private void Exit_Click()
        {
            // Closes the main frame. In Windows Forms, closing an MDI parent also closes its MDI
            // children.
            Close();
        }

        private void Contents_Click()
        {
            // The help location is a fixed application option. HelpBrowser opens it; this handler
            // does not check whether it is reachable.
            string url = AppOptions.GARDARIA_ONLINE_HELP_URL;

            HelpBrowser.OpenHelpContents(url);
        }

        private void About_Click()
        {
            DlgAbout dlg = new DlgAbout();
            // Shown modally with the main frame as owner, so the main window is blocked until the
            // dialog closes.
            dlg.ShowDialog(this);
        }

        #endregion

        #region safe call methods

        /// <summary>
        /// Returns true as soon as one MDI child implements IView and reports IsDirty. Children
        /// that are not IView are ignored, and with no children the result is false.
        /// </summary>
        public bool IsChildDirty
        {
            get
            {
                foreach (Form frm in this.MdiChildren)
                    if (frm is IView && ((IView)frm).IsDirty)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// A plain flag backed by _isHotApplyDirty. Reading or writing it has no other effect here.
        /// </summary>
        public bool IsHotApplyDirty
        {
            get { return _isHotApplyDirty; }
            set { _isHotApplyDirty = value; }
        }
        

        public void SelectedNode(string parentNode, string childNode)
        {
            foreach (TreeNode node in _gardariaExplorerView.GardariaExplorer.Nodes)
            {
                if (TreeViewHelper.GetNodeName(node) == childNode)
                {
                    //Searching for node
                    
                }
            }
        }

        /// <summary>
        /// Selects the tree node with the specified name under the specified parent.
        /// </summary>
        /// <param name="node">Name of the node to select.</param>
        /// <param name="parentNode">Name of its parent node.</param>
        public void SelectNode(string node, string parentNode)
        {

            // The search starts at the children of the first root node, so the tree must have at
            // least one root; Nodes[0] throws on an empty tree. Only that first root's subtree is
            // searched. If nothing matches, the current selection is left unchanged.
            TreeNode selected = SelectNode(_gardariaExplorerView.GardariaExplorer.Nodes[0], node, parentNode);

            if(selected != null)
                _gardariaExplorerView.GardariaExplorer.SelectedNode = selected;

        }

        /// <summary>
        /// Depth-first search with case-insensitive names (both sides are lower-cased). A name
        /// match counts only when the right ancestor also matches: the grandparent for a
        /// CLUSTER_NODE, the direct parent for every other type. For example, node "N1" with parent
        /// "c1" matches a CLUSTER_NODE named "n1" whose grandparent is "C1".
        /// </summary>
        private TreeNode SelectNode(TreeNode atNode, string node, string parent)
        {
            TreeNode toSelect = null;
            string thisNode;
            foreach (TreeNode childNode in atNode.Nodes)
            {
                thisNode = TreeViewHelper.GetNodeName(childNode);
                if (thisNode.ToLower() == node.ToLower())
                {
                    if (TreeViewHelper.VerifyTag(childNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                    {
                        if (TreeViewHelper.GetNodeName(childNode.Parent.Parent).ToLower() == parent.ToLower())
                            return childNode;
                    }
                    else if (TreeViewHelper.GetNodeName(childNode.Parent).ToLower() == parent.ToLower())
                        return childNode;
                }
                else
                {
                    // The search descends only into children whose own name did not match. A child
                    // whose name matched but whose parent did not is neither returned nor searched
                    // below.
                    if (childNode.Nodes.Count > 0)
                        toSelect = SelectNode(childNode, node, parent);

                    // The first match found in a subtree ends the whole search at once, so earlier
                    // siblings take priority over later ones.
                    if (toSelect != null)
                        return toSelect;
                }
            }

            // Every non-null result has already been returned above, so reaching this line means
            // no match and the return value is null.
            return toSelect;
        }


        /// <summary>
        /// Determines if a window with the specified view ID already exists.
        /// </summary>
        /// <param name="viewName">View ID.</param>
        /// <returns>Index of corresponding child window.</returns>
        private int ViewExists(string viewName)
        {
            // Each child's Tag is cast to string and compared by value. A child whose Tag is some
            // other type makes the cast throw, and a null Tag never matches. The returned index is
            // only valid against MdiChildren as read at the same time.
            Form[] childs = this.MdiChildren;
            for (int i = 0; i < childs.Length; i++)
            {
                if ((string)childs[i].Tag == viewName)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Switches to a child window with the specified viewID. 
        /// Prior to switching the window, checks are made to find if window already exists.
        /// </summary>
        /// <param name="selected">var to be tagged with child window.</param>
        public void SelectView(TreeNode selected)
        {
            // A null selection does nothing.
            if (selected == null) return;
            string viewName = null;

            // These are separate ifs, so if a node passed more than one check the last matching
            // one would set viewName. Names look like "Cluster-c1" or "Local Cache-local1".
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER))
            {
                viewName = "Cluster-" + TreeViewHelper.GetNodeName(selected);
            }
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.SERVER_NODES))
            {
                viewName = "Server Node-" + TreeViewHelper.GetNodeName(selected);
            }
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
            {
                viewName = "Client Node-" + TreeViewHelper.GetNodeName(selected);
            }
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
            {
                viewName = "Statistics-" + TreeViewHelper.GetNodeName(selected);
            }
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
            {
                viewName = "Local Cache-" + TreeViewHelper.GetNodeName(selected);
            }

            if (viewName != null)
            {
                int childViewIndex;
                // An existing window with this name is only activated. No new view is created
                // here, and a node of any other type does nothing.
                if ((childViewIndex = ViewExists(viewName)) >= 0)
                {
                    //window with same server node or cluster exists.. switch to the window.
                    ActivateMdiChild(this.MdiChildren[childViewIndex]);
                }
            }
        }



        private void ShowClusterView(string viewName)
        {
            try
            {
                // The cluster is looked up before the view is built, so a failed lookup shows an
                // error box and no view opens.
                CacheServerConfig c = AppManager.FindCluster(viewName);


                ClusterTabbedView v = new ClusterTabbedView(viewName, this);
                v.ID = viewName;
                // Setting MdiParent before Show makes the view open as a child window inside the
                // main frame.
                v.MdiParent = this;
                v.Show();
                // The looked-up configuration is passed on only after the view is shown, and only
                // when ba is set.
                if (ba != null) ba(c);
            }
            catch (Exception ex)
            { UIShell.ErrorBox(this, ex.Message); }
        }

        private void ShowClientNodeView(string clusterId, string nodeName, string viewName, RtContextValue clientViewContext)
        {
            try
            {
                // The client runtime context is handed to the view as-is. Any failure while
                // building or showing the view leaves no window open and shows no message.
                ClientNodeView v = new ClientNodeView(clusterId, nodeName, viewName, this, clientViewContext);
                v.ID = viewName;
                v.MdiParent = this;
                v.Show();
            }
            catch (Exception ex)
            { }
        }

        private void ShowBridgeView(string viewName, string node)
        {
            try
            {
                bool running = false;
                // The running state is read in its own try, so if that check fails the view still
                // opens, treated as not running. A failed configuration lookup on the next line
                // aborts the method with an error box.
                try
                {
                    running = AppManager.IsBridgeRunning(viewName);
                }
                catch (Exception) { }
                BridgeConfiguration bridge = AppManager.GetBridgeConfiguration(viewName);

                BridgeTabbedView v = new BridgeTabbedView(viewName, running);
                v.ID = viewName;
                v.MdiParent = this;
                v.Show();
            }
            catch (Exception ex)
            { UIShell.ErrorBox(this, ex.Message); }
        }

        private void ShowLocalCacheView(string cacheName, string atNode, RtContextValue rtContext)
        {
            try
            {
                // The local cache is looked up by name, node and runtime context before the view
                // is created. A missing cache therefore shows an error box and opens no view.
                CacheServerConfig cache = AppManager.FindLocalCache(cacheName, atNode, rtContext);


                LocalCacheView childView = new LocalCacheView(cacheName, atNode, this, rtContext);

                childView.MdiParent = this;
                // ID holds only the cache name, while the caption combines both names. For node
                // "node1" and cache "local1", the caption is "node1-local1".
                childView.ID = cacheName;
                childView.Text = atNode + "-" + cacheName;

                childView.Show();
                if (ba != null) ba(cache);
            }
            catch (Exception ex)
            { UIShell.ErrorBox(this, ex.Message); }
        }


        private bool IsOutProc(TreeNode selected)
        {
            // The context defaults to the current runtime context and is replaced by the node
            // tag's context when a node is given. Only the LOCAL_CACHE branch uses it.
            RtContextValue nodeContext = RuntimeContext.CurrentContext;

            if (selected != null)
                nodeContext = ((GardaRiaExplorerControl.NodeTag)selected.Tag).NodeRuntimeContext;

            bool outProc = false;

            // For a cluster or cluster node the answer is simply the negation of the cluster's
            // InProc flag. Lookup errors in these branches are not caught and reach the caller.
            if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER))
            {
                string clusterId = TreeViewHelper.GetClusterId(selected);
                CacheServerConfig cluster = AppManager.FindCluster(clusterId);
                if (!cluster.InProc)
                    outProc = true;
                else
                    outProc = false;
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
            {
                CacheServerConfig cluster = null;
                string clusterId = TreeViewHelper.GetClusterId(selected);
                cluster = AppManager.FindCluster(clusterId);
                if (!cluster.InProc)
                    outProc = true;
                else
                    outProc = false;
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
            {
                // The local cache is resolved with the node's runtime context. Any node type not
                // handled by these branches returns false.
                string cacheId = TreeViewHelper.GetNodeName(selected);

                CacheServerConfig cache = AppManager.FindLocalCache(cacheId, TreeViewHelper.GetNodeName(selected.Parent), nodeContext);

                if (!cache.InProc)
                    outProc = true;
                else
                    outProc = false;
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
            {
                // The client node's out-of-proc state comes from the cluster's client cache
                // configuration on that node. Without a ClientNodes section or a client cache id,
                // the result stays false.
                string cacheId = string.Empty;
                string nodeName = TreeViewHelper.GetNodeName(selected);
                string clusterId = TreeViewHelper.GetClusterId(selected);
                CacheServerConfig cluster = AppManager.FindCluster(clusterId);
                if (cluster.ClientNodes != null)
                {
                    cacheId = cluster.ClientNodes.ClientCacheId;
                    if (!string.IsNullOrEmpty(cacheId))
                    {
                        CacheServerConfig cache = null;
                        try
                        {
                            // The lookup first uses the cluster's own runtime context. If that
                            // throws, it retries once with the other context, GARDARIA or JVCACHE.
                            // If both fail, outProc stays false.
                            try
                            {
                                // This branch uses the cluster's runtime context, not the context
                                // stored on the tree node.
                                cache = AppManager.FindLocalCache(cacheId, nodeName, cluster.RuntimeContext);
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    cache = AppManager.FindLocalCache(cacheId, nodeName, ((cluster.RuntimeContext == RtContextValue.JVCACHE) ? RtContextValue.GARDARIA : RtContextValue.JVCACHE));
                                }
                                catch (Exception) { }
                            }
                        }
                        finally
                        {
                            // outProc changes only when one of the two lookups found the cache, so
                            // a double failure is reported as in-proc.
                            if (cache != null)
                                outProc = !cache.InProc;
                        }
                    }
                }
            }
            else if (TreeViewHelper.VerifyTag(selected, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
            {
                string cacheId = string.Empty;
                // The first child node stands in for the whole client group. With no children the
                // method returns false without any lookup.
                string nodeName = selected.Nodes.Count > 0 ? TreeViewHelper.GetNodeName(selected.Nodes[0]) : string.Empty;
                if (!string.IsNullOrEmpty(nodeName))
                {
                    string clusterId = TreeViewHelper.GetClusterId(selected);
                    CacheServerConfig cluster = AppManager.FindCluster(clusterId);
                    if (cluster.ClientNodes != null)
                    {
                        cacheId = cluster.ClientNodes.ClientCacheId;
                        if (!string.IsNullOrEmpty(cacheId))
                        {
                            CacheServerConfig cache = null;
                            try
                            {
                                try
                                {
                                    // Same two-step lookup as the CLIENT_NODE branch, keyed by the
                                    // first child's name: the cluster's runtime context first,
                                    // then the other context once.
                                    cache = AppManager.FindLocalCache(cacheId, nodeName, cluster.RuntimeContext);
                                }
                                catch (Exception)
                                {
                                    try
                                    {
                                        cache = AppManager.FindLocalCache(cacheId, nodeName, ((cluster.RuntimeContext == RtContextValue.JVCACHE) ? RtContextValue.GARDARIA : RtContextValue.JVCACHE));
                                    }
                                    catch (Exception) { }
                                }
                            }
                            finally
                            {
                                if (cache != null)
                                    outProc = !cache.InProc;
                            }
                        }
                    }

                }

            }

            return outProc;
            }

        /// <summary>
        /// Checks if the given cluster is running.
        /// </summary>
        /// <param name="node">Node in the treeview.</param>
        /// <returns>True if given id corresponds to a running cluster.</returns>
        private bool IsClusterStatusRunning(TreeNode node)
        {

            // A null or empty cluster id returns false without a lookup. Lookup errors are
            // rethrown to the caller unchanged.
            string clusterId = GetClusterIDFromNode(node);
            if (clusterId != null && clusterId.CompareTo("") != 0)
            {
                try
                {
                    CacheServerConfig cluster = AppManager.FindCluster(clusterId);
                    if (cluster.IsRunning) return true;
                }
                catch (Exception ex)
                { throw; }
            }

            return false;
        }

        /// <summary>
        /// Check if nodes of a cluster are empty
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsClusterEmpty(TreeNode node, bool isDataOnly)
        {

            // A null or empty cluster id gives false, so a node without a cluster id is reported
            // as not empty.
            string clusterId = GetClusterIDFromNode(node);
            if (clusterId != null && clusterId.CompareTo("") != 0)
            {
                try
                {
                    CacheServerConfig cluster = AppManager.FindCluster(clusterId);

                    // Empty means the cluster's node list has zero entries. Lookup errors are
                    // rethrown to the caller.
                    bool isEmpty = cluster.Cluster.Nodes.Count == 0;
                    return isEmpty;
                }
                catch (Exception ex)
                { throw; }
            }

            return false;
        }

        #endregion
	}
}
