using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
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
    ///       CLIENT_NODES "Client Nodes"
    ///         CLIENT_NODE (client node)
    ///       CLIENT_CACHE_ROOT "Client Caches"
    ///         CLIENT_CACHE (client cache name)
    ///   CACHES "Caches"
    ///     CACHE_NODE (node)
    ///       LOCAL_CACHE (cache name)
    ///   BRIDGES "Bridges"
    ///     BRIDGE (bridge id)
    ///       BRIDGE_CACHES "Bridge Caches"
    ///         BRIDGE_CACHE_NODE (cache name)
    ///       BRIDGE_SERVER_NODES "Bridge Nodes"
    ///         BRIDGE_NODE (bridge node)
    /// </code>
    /// A group node's tag is named as its text.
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
