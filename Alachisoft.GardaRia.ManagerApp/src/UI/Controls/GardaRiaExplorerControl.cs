using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.Utility;
using UnixServiceController;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    /// <summary>
    /// The explorer tree of the main window. Every node carries a <see cref="NodeTag"/> in its Tag
    /// that tells what the node stands for; the node's icon is picked by index from the tree's
    /// image list (see TreeViewHelper.SetNodeIcon). The tree is laid out as:
    /// <code>
    /// ROOT "Cache Explorer"
    ///   CLUSTERS "Clustered Caches"
    ///     CLUSTER (cache name)
    ///       SERVER_NODES "Server Nodes"
    ///         CLUSTER_NODE (server node)
    ///       CLUSTER_INPROC_CACHES "InProc Instances" (an in-process cache)
    ///         CLUSTER_RUNNING_INPROCS (server node)
    ///           CLUSTER_INPROC_USER_ID (process, "address:port")
    ///       CLIENT_NODES "Client Nodes"
    ///         CLIENT_NODE (client node)
    ///       CLIENT_CACHE_ROOT "Client Caches"
    ///         CLIENT_CACHE (client cache name)
    ///       INPROC_CLIENT_CACHES "InProc Instances" (an in-process client cache)
    ///         CLUSTER_RUNNING_INPROCS (client node)
    ///           CLIENTCACHE_INPROC_USER_ID (process)
    ///   CACHES "Caches"
    ///     CACHE_NODE (node)
    ///       LOCAL_CACHE (cache name; client caches too)
    ///         INPROC_CACHES "InProc Instances" (an in-process cache)
    ///           INPROC_USER_ID (process)
    ///   BRIDGES "Bridges"
    ///     BRIDGE (bridge id)
    ///       BRIDGE_CACHES "Bridge Caches"
    ///         BRIDGE_CACHE_NODE (cache name)
    ///       BRIDGE_SERVER_NODES "Bridge Nodes"
    ///         BRIDGE_NODE (bridge node)
    /// </code>
    /// A node's text is the name its tag holds. A group node's tag is named as its text, except
    /// the "InProc Instances" groups, whose tag names the cache they list the processes of (the
    /// statistics of a process read the cache from there).
    /// </summary>
    internal class GardaRiaExplorerControl : TreeView
    {
        /// <summary>
        /// What a node of the explorer stands for.
        /// </summary>
        public enum NodeType
        {
            ROOT,
            CLUSTERS,
            CLUSTER,
            SERVER_NODES,
            CLUSTER_NODE,
            CLIENT_NODES,
            CLIENT_NODE,
            CLIENT_CACHE_ROOT,
            CLIENT_CACHE,
            CLUSTER_INPROC_CACHES,
            CLUSTER_RUNNING_INPROCS,
            CLUSTER_INPROC_USER_ID,
            CLIENTCACHE_INPROC_USER_ID,
            CACHES,
            CACHE_NODE,
            LOCAL_CACHE,
            INPROC_CACHES,
            INPROC_CLIENT_CACHES,
            INPROC_USER_ID,
            BRIDGES,
            BRIDGE,
            BRIDGE_CACHES,
            BRIDGE_CACHE_NODE,
            BRIDGE_SERVER_NODES,
            BRIDGE_NODE
        }

        /// <summary>
        /// What a node stands for: its type, the name of the cache, node or group it shows, and
        /// the product (runtime context) it belongs to; with the tip shown over it and, for a
        /// server node, its operating system.
        /// </summary>
        public class NodeTag
        {
            private NodeType _type;
            private string _name;
            private RtContextValue _nodeRuntimeContext;
            private string _toolTip = "";
            private NodeOSInfo _osInfo;

            public NodeTag(NodeType type, string name, RtContextValue nodeRuntimeContext)
            {
                _type = type;
                _name = name;
                _nodeRuntimeContext = nodeRuntimeContext;
            }

            public NodeType Type
            {
                get { return _type; }
            }

            public string Name
            {
                get { return _name; }
            }

            public RtContextValue NodeRuntimeContext
            {
                get { return _nodeRuntimeContext; }
            }

            public string ToolTip
            {
                get { return _toolTip; }
                set { _toolTip = value; }
            }

            /// <summary>
            /// The operating system of a server node; null while it is not known.
            /// </summary>
            public NodeOSInfo OSInfo
            {
                get { return _osInfo; }
                set { _osInfo = value; }
            }
        }

        #region	/                 --- private data ---           /

        /// <summary>
        /// Number of icons in the image list; TreeViewHelper.SetNodeIcon uses indexes 0 to 82.
        /// </summary>
        private const int IMAGE_COUNT = 83;

        private const string ROOT_TEXT = "Cache Explorer";
        private const string CLUSTERS_TEXT = "Clustered Caches";
        private const string CACHES_TEXT = "Caches";
        private const string BRIDGES_TEXT = "Bridges";
        private const string SERVER_NODES_TEXT = "Server Nodes";
        private const string CLIENT_NODES_TEXT = "Client Nodes";
        private const string CLIENT_CACHES_TEXT = "Client Caches";
        private const string INPROC_TEXT = "InProc Instances";
        private const string BRIDGE_CACHES_TEXT = "Bridge Caches";
        private const string BRIDGE_NODES_TEXT = "Bridge Nodes";

        private System.ComponentModel.IContainer components;
        private ImageList _imageList;

        #endregion

        public GardaRiaExplorerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The icons are blank placeholders, one per index TreeViewHelper.SetNodeIcon uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this._imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._imageList.ImageSize = new System.Drawing.Size(16, 16);
            for (int i = 0; i < IMAGE_COUNT; i++)
                this._imageList.Images.Add(new Bitmap(16, 16));
            this.ImageList = this._imageList;
            this.ShowNodeToolTips = true;
        }

        /// <summary>
        /// The root of the tree; null while the tree is empty (no project is open).
        /// </summary>
        public TreeNode RootNode
        {
            get { return Nodes.Count > 0 ? Nodes[0] : null; }
        }

        /// <summary>
        /// Brings a clustered cache's branch in line with its settings: its server nodes and
        /// their status when <paramref name="serverNodes"/> is set, otherwise its client nodes and
        /// client cache. A node listed in <paramref name="failedNodes"/> (keyed by its NodeIdentity
        /// or name, valued by the error or its message) shows the error as its tip. The root and
        /// the cluster's branch are made if they are missing; nodes the settings no longer hold are
        /// removed, other nodes are kept with what hangs below them. The cluster's node is found
        /// by the name its settings give, which <paramref name="clusterId"/> also names. Without
        /// settings (the cluster could not be found) the tree is left as it is.
        /// </summary>
        public void RefreshCluster(string clusterId, CacheServerConfig settings, Hashtable failedNodes, bool serverNodes)
        {
            if (settings == null) return;

            BeginUpdate();
            try
            {
                TreeNode cluster = FindOrAddCluster(settings);

                if (serverNodes)
                {
                    TreeNode group = FindOrAdd(cluster.Nodes, NodeType.SERVER_NODES, SERVER_NODES_TEXT, settings.RuntimeContext);
                    TreeViewHelper.SetNodeIcon(group, "nodes", settings.IsRunning ? CacheStatus.Running : CacheStatus.Stopped);

                    List<string> names = new List<string>();
                    foreach (KeyValuePair<NodeIdentity, StatusInfo> entry in settings.Cluster.Nodes)
                    {
                        string name = entry.Key.NodeName;
                        names.Add(name);
                        TreeNode node = TreeViewHelper.FindNode(group.Nodes, name);
                        if (node == null)
                        {
                            node = NewNode(NodeType.CLUSTER_NODE, name, settings.RuntimeContext);
                            ((NodeTag)node.Tag).OSInfo = new NodeOSInfo(OSDetector.DetectOS(name));
                            group.Nodes.Add(node);
                        }
                        TreeViewHelper.SetNodeIcon(node, "cluster-node", entry.Value);
                        SetNodeToolTip(node, TreeViewHelper.GetStatusTip(entry.Value, FailureOf(failedNodes, entry.Key, name)));
                    }
                    RemoveOthers(group.Nodes, names);

                    ShowInprocGroup(cluster, NodeType.CLUSTER_INPROC_CACHES, settings.Name, settings.RuntimeContext, settings.InProc);
                }
                else
                {
                    TreeNode group = FindOrAdd(cluster.Nodes, NodeType.CLIENT_NODES, CLIENT_NODES_TEXT, settings.RuntimeContext);
                    TreeViewHelper.SetNodeIcon(group, "clientnodes");

                    List<string> names = new List<string>();
                    if (settings.ClientNodes != null)
                    {
                        foreach (ClientNode client in settings.ClientNodes.NodesList)
                        {
                            names.Add(client.Name);
                            TreeNode node = ShowClientNode(group, client);
                            string failure = FailureOf(failedNodes, null, client.Name);
                            if (failure != "")
                                SetNodeToolTip(node, failure);
                        }
                    }
                    RemoveOthers(group.Nodes, names);

                    TreeNode cacheGroup = FindOrAdd(cluster.Nodes, NodeType.CLIENT_CACHE_ROOT, CLIENT_CACHES_TEXT, settings.RuntimeContext);
                    TreeViewHelper.SetNodeIcon(cacheGroup, "client-cache-root");

                    List<string> caches = new List<string>();
                    if (settings.ClientNodes != null && !string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId))
                    {
                        string cacheId = settings.ClientNodes.ClientCacheId;
                        caches.Add(cacheId);
                        TreeNode cache = FindOrAdd(cacheGroup.Nodes, NodeType.CLIENT_CACHE, cacheId, settings.RuntimeContext);
                        TreeViewHelper.SetNodeIcon(cache, "client-cache");
                    }
                    RemoveOthers(cacheGroup.Nodes, caches);

                    // The client cache is kept on each client node; its settings there tell
                    // whether it runs in-process.
                    CacheServerConfig clientCache = null;
                    if (caches.Count > 0 && settings.ClientNodes.Nodes != null)
                        clientCache = AppManager.FindAnyLocalCache(caches[0], settings.ClientNodes.Nodes, settings.RuntimeContext);
                    ShowInprocGroup(cluster, NodeType.INPROC_CLIENT_CACHES, caches.Count > 0 ? caches[0] : "", settings.RuntimeContext, clientCache != null && clientCache.InProc);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Shows the current status of one client node of a clustered cache. The status is the
        /// one the cluster's settings hold for that node (by name and runtime context); the node
        /// passed in is used only when the settings do not list it.
        /// </summary>
        public void RefreshClientNode(ClientNode clientNode, CacheServerConfig settings)
        {
            ClientNode current = clientNode;
            if (settings.ClientNodes != null)
            {
                int index = settings.ClientNodes.NodesList.IndexOf(clientNode);
                if (index >= 0) current = settings.ClientNodes.NodesList[index];
            }

            TreeNode cluster = FindOrAddCluster(settings);
            TreeNode group = FindOrAdd(cluster.Nodes, NodeType.CLIENT_NODES, CLIENT_NODES_TEXT, settings.RuntimeContext);
            TreeViewHelper.SetNodeIcon(group, "clientnodes");
            ShowClientNode(group, current);
        }

        /// <summary>
        /// Brings the "Caches" branch in line with the project's caches: one node per server node
        /// (and runtime context) the project keeps caches of, and below it one node per cache,
        /// client caches too, with the icon of its state. A cache listed in
        /// <paramref name="failedCaches"/> (keyed by the node's LocalNodeConfig, valued by a table
        /// of cache name to error message, as AppManager.RefreshAllCaches gives it) shows the error
        /// as its tip; other tips are left as they are. The root is made if it is missing; nodes
        /// and caches the project no longer holds are removed, other nodes are kept with what hangs
        /// below them.
        /// </summary>
        public void RefreshLocalCaches(Hashtable failedCaches)
        {
            BeginUpdate();
            try
            {
                TreeNode group = FindOrAdd(FindOrAddRoot().Nodes, NodeType.CACHES, CACHES_TEXT, RtContextValue.GARDARIA);
                List<TreeNode> shown = new List<TreeNode>();

                foreach (KeyValuePair<LocalNodeConfig, Dictionary<string, CacheServerConfig>> entry in AppManager.LocalCacheNodes)
                {
                    // The same node may keep caches under each runtime context, each its own node.
                    TreeNode node = TreeViewHelper.FindNode(group.Nodes, entry.Key.IpAddress, entry.Key.RuntimeContext);
                    if (node == null)
                    {
                        node = NewNode(NodeType.CACHE_NODE, entry.Key.IpAddress, entry.Key.RuntimeContext);
                        group.Nodes.Add(node);
                    }
                    TreeViewHelper.SetNodeIcon(node, "node");
                    shown.Add(node);

                    Hashtable failures = failedCaches != null ? failedCaches[entry.Key] as Hashtable : null;
                    List<string> names = new List<string>();
                    foreach (CacheServerConfig cache in entry.Value.Values)
                    {
                        names.Add(cache.Name);
                        // The cache is found again by its node's runtime context, which the
                        // project keys it by.
                        TreeNode cacheNode = FindOrAdd(node.Nodes, NodeType.LOCAL_CACHE, cache.Name, entry.Key.RuntimeContext);
                        TreeViewHelper.SetNodeIcon(cacheNode, "local-cache", cache.IsRunning ? CacheStatus.Running : CacheStatus.Stopped);
                        string failure = FailureOf(failures, null, cache.Name);
                        if (failure != "")
                            SetNodeToolTip(cacheNode, failure);
                        ShowInprocGroup(cacheNode, NodeType.INPROC_CACHES, cache.Name, entry.Key.RuntimeContext, cache.InProc);
                    }
                    RemoveOthers(node.Nodes, names);
                }

                for (int i = group.Nodes.Count - 1; i >= 0; i--)
                {
                    if (!shown.Contains(group.Nodes[i]))
                        group.Nodes.RemoveAt(i);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Brings a bridge's branch in line with the project: the bridge with the icon of its
        /// topology and state, its caches with the icon of their cluster's topology and their role
        /// (master, connected or not), and its nodes with their status. A node listed in
        /// <paramref name="status"/> (keyed by node name, valued by the status AppManager.RefreshBridge
        /// read) shows that status as its icon and tip; any other node the status the project last
        /// read. The root is made if it is missing; a bridge the project no longer holds is removed.
        /// </summary>
        public void RefreshBridge(string bridgeId, Hashtable status)
        {
            BeginUpdate();
            try
            {
                TreeNode bridges = FindOrAdd(FindOrAddRoot().Nodes, NodeType.BRIDGES, BRIDGES_TEXT, RtContextValue.GARDARIA);
                BridgeConfiguration config = AppManager.GetBridgeConfiguration(bridgeId);
                if (config == null)
                {
                    TreeNode removed = TreeViewHelper.FindNode(bridges.Nodes, bridgeId);
                    if (removed != null) removed.Remove();
                    return;
                }

                RtContextValue context = config.RuntimeContext;
                // A bridge runs while any of its nodes runs, as last read.
                CacheStatus state = AppManager.Document.GetBridgeStatus(bridgeId) == CacheStatus.Running ? CacheStatus.Running : CacheStatus.Stopped;
                TreeNode bridge = FindOrAdd(bridges.Nodes, NodeType.BRIDGE, bridgeId, context);
                TreeViewHelper.SetNodeIcon(bridge, config.Topology, state);

                // The caches come first: TreeViewHelper.GetBridgeNodeId takes the nodes from the
                // bridge's second group.
                TreeNode cacheGroup = FindOrAdd(bridge.Nodes, NodeType.BRIDGE_CACHES, BRIDGE_CACHES_TEXT, context);
                TreeViewHelper.SetNodeIcon(cacheGroup, "clusters");
                List<string> names = new List<string>();
                if (config.TargetCacheConfigList != null)
                {
                    foreach (TargetCacheCofiguration target in config.TargetCacheConfigList)
                    {
                        names.Add(target.CacheID);
                        TreeNode cache = FindOrAdd(cacheGroup.Nodes, NodeType.BRIDGE_CACHE_NODE, target.CacheID, context);
                        if (AppManager.ClusterMap.ContainsKey(target.CacheID.ToLower()))
                        {
                            string role = !target.IsConnected ? "-disconnected" : target.IsMaster ? "-master" : "-active";
                            TreeViewHelper.SetNodeIcon(cache, AppManager.FindCluster(target.CacheID).Cluster.Topology.ToLower() + role + "-bridge-cache");
                        }
                    }
                }
                RemoveOthers(cacheGroup.Nodes, names);

                TreeNode nodeGroup = FindOrAdd(bridge.Nodes, NodeType.BRIDGE_SERVER_NODES, BRIDGE_NODES_TEXT, context);
                TreeViewHelper.SetNodeIcon(nodeGroup, "nodes", state);
                names = new List<string>();
                foreach (string name in config.GetBridgeNodeList())
                {
                    if (string.IsNullOrEmpty(name)) continue;
                    names.Add(name);
                    TreeNode node = TreeViewHelper.FindNode(nodeGroup.Nodes, name);
                    if (node == null)
                    {
                        node = NewNode(NodeType.BRIDGE_NODE, name, context);
                        ((NodeTag)node.Tag).OSInfo = new NodeOSInfo(OSDetector.DetectOS(name));
                        nodeGroup.Nodes.Add(node);
                    }
                    BridgeServiceBase.StatusInfo info = status != null ? status[name] as BridgeServiceBase.StatusInfo : null;
                    if (info != null)
                    {
                        TreeViewHelper.SetNodeIcon(node, "bridge-node", info);
                        SetNodeToolTip(node, TreeViewHelper.GetStatusTip(info, ""));
                    }
                    else
                        TreeViewHelper.SetNodeIcon(node, "bridge-node", AppManager.Document.GetBridgeNodeStatus(bridgeId, name));
                }
                RemoveOthers(nodeGroup.Nodes, names);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Lists again the processes that run a cache in-process, below one of its "InProc
        /// Instances" groups: for a clustered cache one node per server node, for its client cache
        /// one node per client node, each with one node per process ("address:port") that node's
        /// performance counters name for the cache; for a cache the processes on its node, right
        /// below the group. A node with no such process shows why as its tip.
        /// </summary>
        public void RefreshInprocCaches(TreeNode group)
        {
            string cacheId = TreeViewHelper.GetNodeName(group);
            RtContextValue context = TreeViewHelper.GetNodeContext(group);
            group.Nodes.Clear();

            if (TreeViewHelper.VerifyTag(group, NodeType.INPROC_CACHES))
            {
                ShowInprocInstances(group, TreeViewHelper.GetNodeName(group.Parent.Parent), cacheId, NodeType.INPROC_USER_ID);
                return;
            }

            CacheServerConfig settings = AppManager.FindCluster(TreeViewHelper.GetNodeName(group.Parent));
            List<string> machines = new List<string>();
            NodeType instanceType = NodeType.CLUSTER_INPROC_USER_ID;
            if (TreeViewHelper.VerifyTag(group, NodeType.CLUSTER_INPROC_CACHES))
            {
                foreach (NodeIdentity identity in settings.Cluster.NodeIdentities)
                    machines.Add(identity.NodeName);
            }
            else
            {
                instanceType = NodeType.CLIENTCACHE_INPROC_USER_ID;
                if (settings.ClientNodes != null)
                {
                    foreach (ClientNode client in settings.ClientNodes.NodesList)
                        machines.Add(client.Name);
                }
            }

            foreach (string name in machines)
            {
                TreeNode machine = NewNode(NodeType.CLUSTER_RUNNING_INPROCS, name, context);
                TreeViewHelper.SetNodeIcon(machine, "inProcInstances");
                group.Nodes.Add(machine);
                ShowInprocInstances(machine, name, cacheId, instanceType);
            }
        }

        /// <summary>
        /// Sets the tip shown over a node: the node's host name, when known, and the text.
        /// </summary>
        public void SetNodeToolTip(TreeNode node, string toolTip)
        {
            TreeViewHelper.SetToolTip(node, toolTip);
            node.ToolTipText = TreeViewHelper.GetToolTip(node.Tag);
        }

        #region	/                 --- private helpers ---           /

        private static TreeNode NewNode(NodeType type, string name, RtContextValue context)
        {
            TreeNode node = new TreeNode(name);
            node.Tag = new NodeTag(type, name, context);
            return node;
        }

        /// <summary>
        /// The child of the given type and name (the name compared without regard to case),
        /// added at the end when there is none.
        /// </summary>
        private static TreeNode FindOrAdd(TreeNodeCollection nodes, NodeType type, string name, RtContextValue context)
        {
            foreach (TreeNode node in nodes)
            {
                if (TreeViewHelper.VerifyTag(node, type) && string.Compare(TreeViewHelper.GetNodeName(node), name, true) == 0)
                    return node;
            }
            TreeNode added = NewNode(type, name, context);
            nodes.Add(added);
            return added;
        }

        /// <summary>
        /// The root and its three groups, made when the tree is empty.
        /// </summary>
        private TreeNode FindOrAddRoot()
        {
            if (RootNode != null) return RootNode;

            TreeNode root = NewNode(NodeType.ROOT, ROOT_TEXT, RtContextValue.GARDARIA);
            Nodes.Add(root);
            TreeViewHelper.SetNodeIcon(root, "root");
            TreeViewHelper.SetNodeIcon(FindOrAdd(root.Nodes, NodeType.CLUSTERS, CLUSTERS_TEXT, RtContextValue.GARDARIA), "clusters");
            TreeViewHelper.SetNodeIcon(FindOrAdd(root.Nodes, NodeType.CACHES, CACHES_TEXT, RtContextValue.GARDARIA), "caches");
            TreeViewHelper.SetNodeIcon(FindOrAdd(root.Nodes, NodeType.BRIDGES, BRIDGES_TEXT, RtContextValue.GARDARIA), "bridges");
            root.Expand();
            return root;
        }

        /// <summary>
        /// The node of a clustered cache below "Clustered Caches", made when missing, with the
        /// icon of its topology and state.
        /// </summary>
        private TreeNode FindOrAddCluster(CacheServerConfig settings)
        {
            TreeNode root = FindOrAddRoot();
            TreeNode clusters = FindOrAdd(root.Nodes, NodeType.CLUSTERS, CLUSTERS_TEXT, RtContextValue.GARDARIA);
            TreeNode cluster = FindOrAdd(clusters.Nodes, NodeType.CLUSTER, settings.Name, settings.RuntimeContext);
            TreeViewHelper.SetNodeIcon(cluster, settings.Cluster.Topology, settings.IsRunning ? CacheStatus.Running : CacheStatus.Stopped);
            return cluster;
        }

        /// <summary>
        /// The node of a client node (by name and runtime context), made when missing, with the
        /// icon and tip of its status.
        /// </summary>
        private TreeNode ShowClientNode(TreeNode group, ClientNode client)
        {
            TreeNode node = null;
            foreach (TreeNode child in group.Nodes)
            {
                if (string.Compare(TreeViewHelper.GetNodeName(child), client.Name, true) == 0
                    && TreeViewHelper.GetNodeContext(child) == client.ClientRuntimeContext)
                {
                    node = child;
                    break;
                }
            }
            if (node == null)
            {
                node = NewNode(NodeType.CLIENT_NODE, client.Name, client.ClientRuntimeContext);
                group.Nodes.Add(node);
            }
            TreeViewHelper.SetNodeIcon(node, client.Status);
            SetNodeToolTip(node, client.Status.ToString());
            return node;
        }

        /// <summary>
        /// Shows below the node the "InProc Instances" group of the given type, named as the
        /// cache, while the cache runs in-process; removes it otherwise or when it names another
        /// cache. A group kept keeps the processes listed below it.
        /// </summary>
        private static void ShowInprocGroup(TreeNode parent, NodeType type, string cacheId, RtContextValue context, bool inProc)
        {
            TreeNode[] groups = TreeViewHelper.FindNodes(parent.Nodes, type);
            TreeNode group = groups != null ? groups[0] : null;
            if (group != null && (!inProc || string.Compare(TreeViewHelper.GetNodeName(group), cacheId, true) != 0))
            {
                group.Remove();
                group = null;
            }
            if (inProc && group == null)
            {
                group = NewNode(type, cacheId, context);
                group.Text = INPROC_TEXT;
                TreeViewHelper.SetNodeIcon(group, "inProcInstances");
                parent.Nodes.Add(group);
            }
        }

        /// <summary>
        /// Adds below the node one node of the given type per process of the machine that runs
        /// the cache in-process, or shows as the node's tip why there is none.
        /// </summary>
        private void ShowInprocInstances(TreeNode parent, string machine, string cacheId, NodeType type)
        {
            try
            {
                Hashtable caches = AppManager.BuildInProcCacheList(machine);
                Hashtable instances = null;
                foreach (DictionaryEntry entry in caches)
                {
                    if (string.Compare(Convert.ToString(entry.Key), cacheId, true) == 0)
                        instances = entry.Value as Hashtable;
                }
                if (instances == null)
                {
                    SetNodeToolTip(parent, caches.Contains("error_tip") ? caches["error_tip"].ToString() : "No inproc instance running");
                    return;
                }
                foreach (object instance in instances.Values)
                    parent.Nodes.Add(NewNode(type, instance.ToString(), TreeViewHelper.GetNodeContext(parent)));
            }
            catch (Exception e)
            {
                SetNodeToolTip(parent, e.Message);
                ErrorLogger.WriteToLog(e);
            }
        }

        /// <summary>
        /// Removes the nodes whose names are not in the list (compared without regard to case).
        /// </summary>
        private static void RemoveOthers(TreeNodeCollection nodes, List<string> names)
        {
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                string name = TreeViewHelper.GetNodeName(nodes[i]);
                if (!names.Exists(delegate(string n) { return string.Compare(n, name, true) == 0; }))
                    nodes.RemoveAt(i);
            }
        }

        /// <summary>
        /// The error a failed-node table holds for a node, looked up by its identity and then by
        /// its name; an empty string when it holds none. A table entry is an exception or a
        /// message.
        /// </summary>
        private static string FailureOf(Hashtable failedNodes, NodeIdentity identity, string name)
        {
            if (failedNodes == null) return "";

            object failure = identity != null ? failedNodes[identity] : null;
            if (failure == null) failure = failedNodes[name];
            if (failure == null) return "";
            if (failure is Exception) return ((Exception)failure).Message;
            return failure.ToString();
        }

        #endregion
    }
}
