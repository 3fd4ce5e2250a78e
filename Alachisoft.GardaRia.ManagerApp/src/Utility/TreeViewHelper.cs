/*
 * Supports the manager's explorer tree. It finds nodes by name, type, runtime context or parent,
 * and picks each node's image index from a type string plus a status. It reads cluster and bridge
 * ids from where a node sits in the tree, and it builds the right-click popup for a node. Most
 * helpers read the NodeTag kept in TreeNode.Tag: VerifyTag, GetToolTip and GetNodeName handle a
 * missing tag, but several others cast it directly, so they need every node they touch to carry
 * one. CreateContextMenu adds a popup to the command bars and fills it through the nested
 * ContextMenuBuilder, whose methods append buttons identified by integer command ids. A static
 * flag set while a local cache menu is built is read later in that same build by CreateCommonMenu.
 */
using System;
using System.Collections;
using System.ServiceProcess;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;
using AxXtremeCommandBars;
using XtremeCommandBars;
using UnixServiceController;
using Alachisoft.GardaRia.Common.Enum;
namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    /// <summary>
    /// All members are static and there is no instance state; the only shared state is the
    /// graceFullVisibilityForClientCache flag declared near the end of the class.
    /// </summary>
    class TreeViewHelper
    {
        
        /// <summary>
        /// Scans only the given level, without descending, and returns the first node whose name
        /// matches, or null when none does. A null name throws when it is lowercased.
        /// </summary>
        public static TreeNode FindNode(TreeNodeCollection tree, string name)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                string nodeName = GetNodeName(tree[i]);
                // Both names are lowercased before CompareTo is tested for zero, so "Cache1" and
                // "cache1" match; the node name comes from the tag when there is one, otherwise
                // from the text.
                if (nodeName.ToLower().CompareTo(name.ToLower()) == 0)
                    return tree[i];
            }
            return null;
        }


        /// <summary>
        /// Same one-level scan, but a match also needs an equal runtime context, so a cache with
        /// the same name under another context is passed over.
        /// </summary>
        public static TreeNode FindNode(TreeNodeCollection tree, string name, RtContextValue nodeRtContext)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                string nodeName = GetNodeName(tree[i]);
                // The context is read for every node before the name is compared, so each node in
                // the collection must carry a NodeTag, even the ones that do not match.
                RtContextValue rtConextValue = GetNodeContext(tree[i]);
                if (nodeName.ToLower().CompareTo(name.ToLower()) == 0 && rtConextValue == nodeRtContext)
                    return tree[i];
            }
            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search of the whole subtree: each popped node is tested, then all
        /// of its descendants are searched by a recursive call before the next sibling is popped.
        /// Returns null when nothing in the subtree matches.
        /// </summary>
        public static TreeNode FindNodeRecursive(TreeNodeCollection tree, string name)
        {
            TreeNode retNode = null;
            // The non-generic Stack holds objects, hence the "as TreeNode" cast when popping.
            System.Collections.Stack nodeStack = new System.Collections.Stack();

            for (int i = tree.Count - 1; i >= 0; i--)
            {
                nodeStack.Push(tree[i]);
            }
            
            // The loop stops once a recursive call returns a match, so the first hit in tree
            // order wins; children are pushed in reverse and popped in order, so a clustered cache
            // is found before a bridge's cache of the same name.
            while (nodeStack.Count != 0 && retNode == null)
            {
                TreeNode trNode = nodeStack.Pop() as TreeNode;
                string nodeName = GetNodeName(trNode);
                // Nodes whose parent is titled "Caches" are skipped so a cache name is not
                // mistaken for a server node of the same name. This reads Parent, which is null
                // for top-level nodes, so the collection passed in must not be the tree's root
                // level.
                if (nodeName.ToLower().CompareTo(name.ToLower()) == 0 && trNode.Parent.Text != "Caches")
                    return trNode;
                retNode = FindNodeRecursive(trNode.Nodes, name);
            } 

            return retNode;
        }

        /// <summary>
        /// All nodes in one collection share a parent, so the partition test gives the same answer
        /// for each of them: when the parent's name differs from partId the result is null even
        /// though a name matched. The parent is read, so a root-level collection, whose Parent is
        /// null, makes GetNodeName throw.
        /// </summary>
        public static TreeNode FindNode(TreeNodeCollection tree, string name, string partId)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                string nodeName = GetNodeName(tree[i]);
                if (nodeName.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    // Matches only when the parent's name equals partId, letting the same node
                    // name under different partitions be told apart.
                    if (GetNodeName(tree[i].Parent).ToLower().CompareTo(partId.ToLower()) == 0)
                        return tree[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only one level below each node in the collection, not the collection itself or
        /// deeper. Returns null rather than an empty array when nothing matches.
        /// </summary>
        public static TreeNode[] FindNodes(TreeNodeCollection tree, string name)
        {
            // Matches are gathered in tree order, level by level. For example, two cluster nodes
            // that each have a child "host1" give a two-element array holding the first cluster's
            // child, then the second's.
            ArrayList list = new ArrayList();
            // Only the children of each node are compared; the nodes of the collection itself are
            // never tested against the name.
            foreach (TreeNode node in tree)
            {
                TreeNodeCollection subTree = node.Nodes;
                for (int i = 0; i < subTree.Count; i++)
                {
                    string nodeName = GetNodeName(subTree[i]);
                    if (nodeName.ToLower().CompareTo(name.ToLower()) == 0)
                        list.Add(subTree[i]);
                }
            }
            // The untyped list is copied into a TreeNode array; callers must test for null rather
            // than for an empty array.
            if (list.Count > 0)
            {
                TreeNode[] retNodes = new TreeNode[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    retNodes[i] = list[i] as TreeNode;
                }
                return retNodes;
            }
            return null;
        }

        /// <summary>
        /// Checks only the nodes in the given collection, without descending. Returns null when
        /// none has the type.
        /// </summary>
        public static TreeNode[] FindNodes(TreeNodeCollection tree, GardaRiaExplorerControl.NodeType nodeType)
        {
            // Uses VerifyTag, so nodes without a NodeTag are simply left out rather than throwing.
            ArrayList list = new ArrayList();
            foreach (TreeNode node in tree)
            {
                if (VerifyTag(node, nodeType))
                    list.Add(node);
            }
            if (list.Count > 0)
            {
                TreeNode[] retNodes = new TreeNode[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    retNodes[i] = list[i] as TreeNode;
                }
                return retNodes;
            }
            return null;
        }

        /// <summary>
        /// Without a status the icon is drawn as stopped and not active.
        /// </summary>
        public static void SetNodeIcon(TreeNode node, string nodeType)
        {
            SetNodeIcon(node, nodeType, CacheStatus.Stopped);
        }

        /// <summary>
        /// Client node icons do not use an offset; each status has its own index, and a status not
        /// listed here leaves the icon unchanged.
        /// </summary>
        public static void SetNodeIcon(TreeNode node, ClientNodeStatus status)
        {
            switch (status)
            {
                case ClientNodeStatus.Connected:
                    // Each case sets ImageIndex and SelectedImageIndex to the same value, so the
                    // icon stays the same when the node is selected.
                    node.ImageIndex = node.SelectedImageIndex = 35;
                    break;
                case ClientNodeStatus.Reconnecting:
                    node.ImageIndex = node.SelectedImageIndex = 36;
                    break;

                case ClientNodeStatus.Disconnected:
                    node.ImageIndex = node.SelectedImageIndex = 37;
                    break;
                case ClientNodeStatus.Disconnecting:
                    node.ImageIndex = node.SelectedImageIndex = 38;
                    break;
                case ClientNodeStatus.Isolated:
                    node.ImageIndex = node.SelectedImageIndex = 40;
                    break;
                case ClientNodeStatus.NeverConnected:
                    node.ImageIndex = node.SelectedImageIndex = 41;
                    break;
            }
        }
        /// <summary>
        /// Forwards with isActiveNode false, so a running mirror node in a running mirror cluster
        /// gets the passive image 24, and a running bridge node's icon depends only on the bridge
        /// lookup.
        /// </summary>
        public static void SetNodeIcon(TreeNode node, string nodeType, CacheStatus status)
        {
            SetNodeIcon(node, nodeType, status, false);
        }       

        /// <summary>
        /// The coordinator flag of the status is used as the active-node flag, so a running
        /// coordinator in a running mirror cluster gets image 23.
        /// </summary>
        public static void SetNodeIcon(TreeNode node, string nodeType, StatusInfo info)
        {
            SetNodeIcon(node, nodeType, info.Status, info.IsCoordinator);
        }

        /// <summary>
        /// A type string that no case lists leaves the node's icon as it was. GARDARIA-context
        /// caches use the lower icon groups and other contexts a second set: a stopped replicated
        /// cache in another context gets 61 + 0 = 61, and a running one gets 62.
        /// </summary>
        public static void SetNodeIcon(TreeNode node, string nodeType, CacheStatus status, bool isActiveNode)
        {
            int offset = 0;

            // The cast throws if the tag is not a NodeTag, so this overload requires every node
            // passed in to carry one, unlike GetNodeName and VerifyTag.
            RtContextValue rtContext = ((GardaRiaExplorerControl.NodeTag)node.Tag).NodeRuntimeContext;

            // Offset picks the state variant within an icon group: 0 for Stopped and any unlisted
            // status, 1 for Running, 2 for Disposed or Stopping. For a running GARDARIA partitioned
            // cache the index is 2 + 1 = 3.
            switch (status)
            {
                case CacheStatus.Running:
                    offset = 1;
                    break;
                case CacheStatus.Disposed:
                case CacheStatus.Stopping:
                    offset = 2;
                    break;
            }

            // The switch compares strings exactly, so the type must be given in the same case as
            // the labels, for example "root", not "Root".
            switch (nodeType)
            {
                // Root, clusters, caches, node, partitionId, bridges and the two client cache
                // types have fixed icons that ignore status and context.
                case "root":
                    node.ImageIndex = 48;
                    node.SelectedImageIndex = 48;
                    break;
                case "clusters":
                    node.ImageIndex = 64;
                    node.SelectedImageIndex = 64;
                    break;
                case "partitioned-replicas-server":
                case "partitioned-replicas-client":
                    if (rtContext == RtContextValue.GARDARIA)
                    {
                        // A stopped GARDARIA partitioned-replicas cache gets 27, a running one 28,
                        // and a stopping or disposed one 29.
                        node.ImageIndex = node.SelectedImageIndex = 27 + offset;
                    }
                    else 
                    {
                        node.ImageIndex = node.SelectedImageIndex = 58 + offset;
                    }
                    break;
                case "partitioned-server":
                case "partitioned-client":
                    if (rtContext == RtContextValue.GARDARIA)
                    {
                        node.ImageIndex = node.SelectedImageIndex = 2 + (offset);
                    }
                    else
                    {
                        node.ImageIndex = 55 + offset;
                        node.SelectedImageIndex = 55 + offset;
                    }
                    break;
                case "replicated-server":
                case "replicated-client":
                    if (rtContext == RtContextValue.GARDARIA)
                    {
                        node.ImageIndex = node.SelectedImageIndex = 5 + offset;
                    }
                    else
                    {
                        node.ImageIndex = 61 + offset;
                        node.SelectedImageIndex = 61 + offset;
                    }
                    break;
                case "mirror-server":
                    if (rtContext == RtContextValue.GARDARIA)
                    {
                        node.ImageIndex = node.SelectedImageIndex = 20 + offset;
                    }
                    else
                    {
                        node.ImageIndex = node.SelectedImageIndex = 49 + offset;
                    }
                    break;
                case "nodes":
                    // The server nodes group shows the cluster status: 8 stopped, 9 running, 10
                    // stopping or disposed.
                    node.ImageIndex = node.SelectedImageIndex = 8 + offset;
                    break;
                case "clientnodes":
                    // The client nodes group has a single fixed icon whatever the status.
                    node.ImageIndex = node.SelectedImageIndex = 39;
                    break;
                case "cluster-node":
                    string clusterid;
                    // GetClusterId dereferences Parent.Parent, which is null for a node not yet
                    // placed at its usual depth, so that case falls through with an empty id to
                    // the plain server icon.
                    try
                    {
                        // GetClusterId decides by the tag's node type, not by the type string, so
                        // a node whose tag type is not one of its listed types also gets an empty
                        // id and the plain server icon.
                        clusterid = GetClusterId(node);
                    }
                    catch (NullReferenceException)
                    {
                        clusterid = string.Empty;
                    }
                    if (clusterid != string.Empty)
                    {
                        // The mirror rules need the cluster's configuration, looked up by the id
                        // read from the tree layout.
                        CacheServerConfig clusterCacheconfig = AppManager.FindCluster(clusterid);

                        // Only the mirror topology has active and passive server icons; a node of
                        // any other topology goes on to the OS-based icon.
                        if (clusterCacheconfig.Cluster.Topology.ToLower() == "mirror-server")
                        {
                            // In a running mirror cluster only Running and Stopped nodes get
                            // mirror icons; a stopping or disposed node falls through and ends on
                            // the generic 9 + 2 = 11.
                            if (clusterCacheconfig.IsRunning)
                            {
                                if (status == CacheStatus.Running)
                                {
                                    node.ImageIndex = node.SelectedImageIndex = isActiveNode ? 23 : 24;
                                    // This break leaves the whole switch, so the OS-based icon
                                    // below is applied only when no mirror rule matched.
                                    break;
                                }
                                else if (status == CacheStatus.Stopped)
                                {
                                    node.ImageIndex = node.SelectedImageIndex = isActiveNode ? 25 : 26;
                                    break;
                                }
                            }
                            else
                            {

                                // While the cluster is not running, the active mirror is taken
                                // from the configuration rather than from the coordinator flag
                                // passed in.
                                if (status == CacheStatus.Stopped)
                                {
                                    // For example, if the configuration names "hostA" as the
                                    // active mirror, a stopped hostA gets 25 and a stopped hostB
                                    // gets 26.
                                    node.ImageIndex = node.SelectedImageIndex = clusterCacheconfig.Cluster.ActiveMirrorNode == GetNodeName(node) ? 25 : 26;
                                    break;
                                }
                            }
                        }
                    }
                    // A null OSInfo means the host OS is not known, and the generic icon is used.
                    NodeOSInfo info = ((GardaRiaExplorerControl.NodeTag)node.Tag).OSInfo;
                    // Linux nodes get their own icon group only for Stopped and Running; Disposed
                    // or Stopping (offset 2) falls back to the generic 9 + 2 = 11, since the Linux
                    // group at 65 has only two entries here.
                    if (info != null && info.HostOS == OSInfo.Linux && offset != 2)
                    {
                        // A running Linux node gets 65 + 1 = 66, a stopped one 65.
                        node.ImageIndex = 65 + offset;
                        node.SelectedImageIndex = 65 + offset;
                    }
                    else
                    {

                    // Generic server node icon: 9 stopped, 10 running, 11 stopping or disposed.
                    node.ImageIndex = 9 + (offset);
                        node.SelectedImageIndex = 9 + (offset);
                    }

                    break;
                case "caches":
                    node.ImageIndex = 12;
                    node.SelectedImageIndex = 12;
                    break;
                case "node":
                    // The single node type always shows image 10, the same index the generic
                    // running server node uses.
                    node.ImageIndex = 10;
                    node.SelectedImageIndex = 10;
                    break;
                case "local-cache":
                    if (rtContext == RtContextValue.GARDARIA)
                    {
                        // A running GARDARIA local cache gets 13 + 1 = 14; in other contexts it
                        // gets 52 + 1 = 53.
                        node.ImageIndex = 13 + (offset);
                        node.SelectedImageIndex = 13 + (offset);
                    }
                    else
                    {
                        node.ImageIndex = 52 + (offset);
                        node.SelectedImageIndex = 52 + (offset);
                    }
                    break;
                case "partitionId":
                    node.ImageIndex = 19;
                    node.SelectedImageIndex = 19;
                    break;
                case "bridges":
                    node.ImageIndex = 30;
                    node.SelectedImageIndex = 30;
                    break;
                case "active-active":
                    // Bridge topology icons follow the same three-step offset; a running star
                    // bridge, for example, gets 46 + 1 = 47.
                    node.ImageIndex = 42 + offset;
                    node.SelectedImageIndex = 42 + offset;
                    break;
                case "active-passive":
                    node.ImageIndex = 44 + offset;
                    node.SelectedImageIndex = 44 + offset;
                    break;
                case "star":
                    node.ImageIndex = 46 + offset;
                    node.SelectedImageIndex = 46 + offset;
                    break;
                case "hub-spoke":
                    // Hub-spoke uses 31 to 33, the same group that the bridge status overload uses
                    // for a "bridge" node.
                    node.ImageIndex = 31 + offset;
                    node.SelectedImageIndex = 31 + offset;
                    break;
                case "bridge-node":
                    // Bridge nodes ask the bridge whether this node is the active one; only
                    // Running and Stopped have active and passive variants, other states use the
                    // generic server node icons.
                    if (status == CacheStatus.Running)
                    {
                        // The bridge id comes from the tree layout via GetBridgeid, so the node
                        // must carry a BRIDGE_NODE tag two levels below its bridge; the
                        // active-node check runs each time the icon is set.
                        node.ImageIndex = node.SelectedImageIndex = AppManager.GetBridgeActiveNode(TreeViewHelper.GetBridgeid(node), TreeViewHelper.GetNodeName(node))
                            ? 23 : 24;
                    }
                    else if (status == CacheStatus.Stopped)
                    {
                        node.ImageIndex = node.SelectedImageIndex = AppManager.GetBridgeActiveNode(TreeViewHelper.GetBridgeid(node), TreeViewHelper.GetNodeName(node))
                            ? 25 : 26;
                    }
                    else
                    {
                        node.ImageIndex = node.SelectedImageIndex = 9 + (offset);
                    }
                    break;
                case "mirror-server-active-bridge-cache":
                    // Bridge cache icons are fixed, three per topology (active, disconnected,
                    // master), from 67 to 78, and ignore the status offset.
                    node.ImageIndex = node.SelectedImageIndex = 67;
                    break;
                case "mirror-server-disconnected-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 68;
                    break;
                case "mirror-server-master-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 69;
                    break;
                case "partitioned-server-active-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 70;
                    break;
                case "partitioned-server-disconnected-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 71;
                    break;
                case "partitioned-server-master-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 72;
                    break;
                case "partitioned-replicas-server-active-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 73;
                    break;
                case "partitioned-replicas-server-disconnected-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 74;
                    break;
                case "partitioned-replicas-server-master-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 75;
                    break;
                case "replicated-server-active-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 76;
                    break;
                case "replicated-server-disconnected-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 77;
                    break;
                case "replicated-server-master-bridge-cache":
                    node.ImageIndex = node.SelectedImageIndex = 78;
                    break;
                case "client-cache-root":
                    node.ImageIndex = 33;
                    node.SelectedImageIndex = 33;
                    break;
                case "client-cache":
                    node.ImageIndex = 34;
                    node.SelectedImageIndex = 34;
                    break;
                case "inProcInstances":

                    // In-process instance icons also take the status offset from a base that
                    // depends on the runtime context.
                    if (rtContext == RtContextValue.GARDARIA)
                    {
                        node.ImageIndex = 79 + (offset);
                        node.SelectedImageIndex = 79 + (offset);
                    }
                    else
                    {
                        node.ImageIndex = 80 + (offset);
                        node.SelectedImageIndex = 80 + (offset);
                    }

                    break;
            }
        }

        public static void SetNodeIcon(TreeNode node, string nodeType, BridgeServiceBase.StatusInfo info)
        {
            // Forwards the bridge service's coordinator flag as the active-node flag to the
            // overload keyed on the bridge service status.
            SetNodeIcon(node, nodeType, info.Status, info.IsCoordinator);
        }
        /// <summary>
        /// Same scheme as the cache overload, keyed on the bridge service status. It does not read
        /// the node tag, so nodes without a NodeTag are accepted here.
        /// </summary>
        public static void SetNodeIcon(TreeNode node, string nodeType, BridgeServiceBase.CacheStatus status, bool isActiveNode)
        {
            // Same offset mapping as the cache overload: 0 for Stopped and any unlisted status, 1
            // for Running, 2 for Disposed or Stopping.
            int offset = 0;
            switch (status)
            {
                case BridgeServiceBase.CacheStatus.Running:
                    offset = 1;
                    break;
                case BridgeServiceBase.CacheStatus.Disposed:
                case BridgeServiceBase.CacheStatus.Stopping:
                    offset = 2;
                    break;
            }

            switch (nodeType)
            {
                case "root":
                    // The root icon here is 0, unlike the 48 used by the cache overload for
                    // "root".
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                    break;
                case "bridges":
                    node.ImageIndex = 30;
                    node.SelectedImageIndex = 30;
                    break;
                case "bridge":
                    // A running bridge gets 31 + 1 = 32.
                    node.ImageIndex = 31 + offset;
                    node.SelectedImageIndex = 31 + offset;
                    break;
                case "bridge-node":
                    // GetBridgeid casts the node's tag even though this overload itself never
                    // reads it, so a bridge-node given here with Running or Stopped must still
                    // carry a NodeTag.
                    if (status == BridgeServiceBase.CacheStatus.Running)
                    {
                        node.ImageIndex = node.SelectedImageIndex = AppManager.GetBridgeActiveNode(TreeViewHelper.GetBridgeid(node), TreeViewHelper.GetNodeName(node))
                            ? 23 : 24;
                    }
                    else if (status == BridgeServiceBase.CacheStatus.Stopped)
                    {
                        node.ImageIndex = node.SelectedImageIndex = AppManager.GetBridgeActiveNode(TreeViewHelper.GetBridgeid(node), TreeViewHelper.GetNodeName(node))
                            ? 25 : 26;

                    }
                    else
                    {
                        node.ImageIndex = node.SelectedImageIndex = 9 + (offset);
                    }
                    break;
            }
        }
               
        /// <summary>
        /// Never throws: a null node, a missing tag or a tag of another class all give false, which
        /// lets callers pass node.Parent without checking it first.
        /// </summary>
        public static bool VerifyTag(TreeNode node, GardaRiaExplorerControl.NodeType type)
        {
            if (node == null) return false;
            if (node.Tag is GardaRiaExplorerControl.NodeTag)
            {
                return (((GardaRiaExplorerControl.NodeTag)node.Tag).Type == type);
            }
            return false;
        }

        /// <summary>
        /// Takes the tag rather than the node, and returns an empty string for null or for any
        /// object that is not a NodeTag.
        /// </summary>
        public static string GetToolTip(object tag)
        {
            if (tag is GardaRiaExplorerControl.NodeTag)
            {
                return ((GardaRiaExplorerControl.NodeTag)tag).ToolTip;
            }
            return "";
        }

        /// <summary>
        /// The tip is stored on the tag as the host name for the node text followed by the tip in
        /// parentheses; a null tip becomes an empty pair of parentheses. For a node without a
        /// NodeTag nothing is stored.
        /// </summary>
        public static void SetToolTip(TreeNode node, string tip)
        {
            if (tip == null) tip = "";
            if (node.Tag is GardaRiaExplorerControl.NodeTag)
            {
                ((GardaRiaExplorerControl.NodeTag)node.Tag).ToolTip = AppManager.GetHostName(node.Text) + " (" + tip + ")";
            }
        }

        /// <summary>
        /// A tooltip that is already set wins; only a null or empty one falls back to the status
        /// text built for the given node name.
        /// </summary>
        public static string GetStatusTip(StatusInfo status, string toolTip, string nodeName)
        {
            if (toolTip != null && toolTip.CompareTo("") != 0)
                return toolTip;
            else
                return status.Info(nodeName);
        }
        
        /// <summary>
        /// Same precedence, but the status text is built with an empty node name.
        /// </summary>
        public static string GetStatusTip(StatusInfo status, string toolTip)
        {
            if (toolTip != null && toolTip.CompareTo("") != 0)
                return toolTip;
            else
                return status.Info("");
        }

        /// <summary>
        /// Same precedence for a bridge service status.
        /// </summary>
        public static string GetStatusTip(BridgeServiceBase.StatusInfo status, string toolTip)
        {
            if (toolTip != null && toolTip.CompareTo("") != 0)
                return toolTip;
            else
                return status.Info("");
        }

        public static CommandBar CreateContextMenu(AxCommandBars commandBars, TreeNode node)
        {
            // Running in-process cluster nodes get no context menu; callers must handle a null
            // result.
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_RUNNING_INPROCS))
                return null;
            // The popup is created before any type check, so a node whose type matches none of the
            // checks below yields an empty popup, not null.
            CommandBar popup = commandBars.Add("Popup", XTPBarPosition.xtpBarPopup);
            // The root node's menu joins the clusters, local caches and bridges menus in that
            // order.
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.ROOT))
                ContextMenuBuilder.CreateClusterManagementMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTERS))
                ContextMenuBuilder.CreateClustersMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER))
            {
                // Each of these checks is independent, so a node gets every menu whose type
                // matches; one tag type normally matches only one block.
                ContextMenuBuilder.CreateClusterMenu(popup, isPartitionedReplicaCluster(GetClusterId(node)));
            }
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGES))
                ContextMenuBuilder.CreateBridgesMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE_NODE))
            {
                // When the tag has no cached OS info, the host is probed by name each time the
                // menu opens.
                OSInfo info = OSInfo.Windows;
                if (((GardaRiaExplorerControl.NodeTag)node.Tag).OSInfo == null)
                    info = OSDetector.DetectOS(GetNodeName(node));
                else
                    info = ((GardaRiaExplorerControl.NodeTag)node.Tag).OSInfo.HostOS;

                // The popup is created before this check, and the bridge node entries are added
                // below whatever the OS.
                if (info == OSInfo.Windows)
                {
                    // The Make Active entry is offered only when the Windows bridge service on
                    // that host is reachable and running; a lookup failure surfaces as an
                    // exception from the service controller.
                    ServiceController controller = new ServiceController(MainFrame.GetServiceNameByContext(node), GetNodeName(node));
                    // ServiceController caches the status it read, so Refresh makes the check
                    // below use the service's current state.
                    controller.Refresh();
                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        string bridgeguid = GetBridgeid(node);
                        string bridgenode = GetNodeName(node);
                        bool isActiveNode = false;
                        // A running bridge reports its coordinator live; otherwise the active node
                        // comes from the stored bridge configuration.
                        if (AppManager.IsBridgeRunning(bridgeguid))
                            isActiveNode = AppManager.GetBridgeCoordinatorNode(bridgeguid, bridgenode);
                        else
                            isActiveNode = bridgenode == AppManager.GetBridgeConfiguration(bridgeguid).BridgeActive;

                        if (!isActiveNode)
                            popup.Controls.Add(XTPControlType.xtpControlButton, 1110, "M&ake Active Node");
                    }
                }
                else
                {
                    RPCBridgeService rpcService = new JvCacheBridgeRPCService(GetNodeName(node));
                }
                // The bridge node's standard entries always follow, whichever OS branch ran.
                ContextMenuBuilder.CreateBridgeNodeMenu(popup);
            }
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE))
                ContextMenuBuilder.CreateBridgeIDMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES))
                ContextMenuBuilder.CreateBridgeServerNodeMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE_CACHES))
                ContextMenuBuilder.CreateBridgeCacheNodeMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE))
                ContextMenuBuilder.BridgeCacheMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.SERVER_NODES))
                ContextMenuBuilder.CreateServerNodeMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENT_CACHE_ROOT))
                ContextMenuBuilder.CreateClientCacheRootMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
                ContextMenuBuilder.CreateClientNodesMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENT_CACHE))
                ContextMenuBuilder.CreateClientCacheMenu(popup);
            // Several in-process and process node types share the same builders, so their menus
            // are identical.
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_CACHES))
                ContextMenuBuilder.CreateInprocMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.INPROC_CLIENT_CACHES))
                ContextMenuBuilder.CreateInprocMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID))
                ContextMenuBuilder.CreateProcessNodeMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
                ContextMenuBuilder.CreateClientNodeMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.INPROC_CACHES))
                ContextMenuBuilder.CreateInprocMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.INPROC_USER_ID))
                ContextMenuBuilder.CreateProcessNodeMenu(popup);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID))
                ContextMenuBuilder.CreateProcessNodeMenu(popup);


            // The caches group gets Create and Add without Refresh; a cache node also gets Refresh
            // with a separator before Create.
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CACHES))
                ContextMenuBuilder.CreateLocalCachesMenu(popup, false, false);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CACHE_NODE))
                ContextMenuBuilder.CreateLocalCachesMenu(popup, false, true);
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.LOCAL_CACHE))
            {
                // Sets the shared flag read by CreateCommonMenu, so it must run before
                // CreateLocalCacheMenu; client caches then get no Graceful Stop entry.
                CacheServerConfig config = AppManager.FindEditableLocalCache(node.Text, node.Parent.Text, GetNodeContext(node));

                if (config.CacheType.CompareTo("client-cache") == 0)
                {
                    graceFullVisibilityForClientCache = false;
                }
                else
                {
                    graceFullVisibilityForClientCache = true;
                }

                ContextMenuBuilder.CreateLocalCacheMenu(popup);
            }
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
            {
                // Load balancing and license entries appear only for cluster nodes listed under
                // the server nodes group.
                if (VerifyTag(node.Parent, GardaRiaExplorerControl.NodeType.SERVER_NODES)) 
                {
                    if(isPartitionedCluster(GetClusterId(node)))
                    {
                        ContextMenuBuilder.CreateLoadBalanceMenu(popup);
                    }
                    ContextMenuBuilder.CreateShowServerLicenseInfoMenu(popup);
                }
            }
            // Cluster nodes and cache nodes both end with the startable node entries, after any
            // load balance or license entries added above.
            if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_NODE) || VerifyTag(node, GardaRiaExplorerControl.NodeType.CACHE_NODE))
            {
                if (VerifyTag(node, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                {
                    // Each right-click on a cluster node looks the cluster configuration up again.
                    CacheServerConfig config = AppManager.FindCluster(GetClusterId(node));
                    if (config.Cluster.Topology.ToLower() == "mirror-server")
                    {
                        // Make Active is offered on every mirror node except the one the
                        // configuration names as active.
                        if (GetNodeName(node) != config.Cluster.ActiveMirrorNode)
                            popup.Controls.Add(XTPControlType.xtpControlButton, 1086, "M&ake Active Node");
                    }
                }
                ContextMenuBuilder.CreateStartableNodeMenu(popup);
            }
            // The returned popup holds every block whose type matched, in the order of the checks
            // above.
            return popup;
        }

        /// <summary>
        /// Falls back to the first space-separated word of the text, so "host (info)" yields
        /// "host".
        /// </summary>
        public static string GetNodeName(TreeNode node)
        {
            // Example: with no tag, "host1 (Running)" gives "host1", text without spaces is
            // returned whole, and empty text gives an empty string. A null node throws.
            if (node.Tag is GardaRiaExplorerControl.NodeTag)
                return ((GardaRiaExplorerControl.NodeTag)node.Tag).Name;
            else
                return node.Text.Split(' ')[0];
        }

        public static RtContextValue GetNodeContext(TreeNode node)
        {
            // Performs no type check: a missing tag throws NullReferenceException and a tag of
            // another class throws InvalidCastException.
            return ((GardaRiaExplorerControl.NodeTag)node.Tag).NodeRuntimeContext;
        }

        /// <summary>
        /// The id is read from the tree layout: cluster nodes, client nodes and client caches sit
        /// two levels below their cluster, the group nodes one level below. Other types yield an
        /// empty string.
        /// </summary>
        public static string GetClusterId(TreeNode selectedNode)
        {
            // A null node gives an empty string, but a non-null node must carry a NodeTag, because
            // the cast result is used without a check.
            if (selectedNode != null)
            {
                GardaRiaExplorerControl.NodeTag tag = (GardaRiaExplorerControl.NodeTag)selectedNode.Tag;
                switch (tag.Type)
                {
                    case GardaRiaExplorerControl.NodeType.CLIENT_CACHE:
                    case GardaRiaExplorerControl.NodeType.CLUSTER_NODE:
                    case GardaRiaExplorerControl.NodeType.CLIENT_NODE:
                        // Example: cluster "c1", its server nodes group, then cluster node
                        // "host1"; host1.Parent.Parent is c1, so the result is "c1".
                        return GetNodeName(selectedNode.Parent.Parent);
                    case GardaRiaExplorerControl.NodeType.CLUSTER:
                        return GetNodeName(selectedNode);
                    case GardaRiaExplorerControl.NodeType.SERVER_NODES:
                    case GardaRiaExplorerControl.NodeType.CLIENT_NODES:
                    case GardaRiaExplorerControl.NodeType.CLIENT_CACHE_ROOT:
                        return GetNodeName(selectedNode.Parent);
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Both partitioned topologies count, so load balancing applies to partitioned replicas as
        /// well. Throws if the cluster is not found.
        /// </summary>
        public static bool isPartitionedCluster(string clusterId)
        {
            // For example, "Partitioned-Server" is lowercased before the comparison and counts as
            // partitioned.
            CacheServerConfig clusterConfig = AppManager.FindCluster(clusterId);
            string topology = clusterConfig.Cluster.Topology.ToLower();
            return topology == "partitioned-server" ||topology ==  "partitioned-replicas-server" ;
        }
        /// <summary>
        /// Compares the lowercased topology with the partitioned-replicas label only, so a plain
        /// partitioned cluster gives false.
        /// </summary>
        public static bool isPartitionedReplicaCluster(string clusterId)
        {
            CacheServerConfig clusterConfig = AppManager.FindCluster(clusterId);
            return clusterConfig.Cluster.Topology.ToLower() == "partitioned-replicas-server";
        }
        /// <summary>
        /// Reads the bridge id from the layout: bridge, then its server node and cache groups, then
        /// bridge nodes and bridge caches under them. A null node or any other tag type gives an
        /// empty string.
        /// </summary>
        public static string GetBridgeid(TreeNode selectedNode)
        {
            if (selectedNode != null)
            {
                GardaRiaExplorerControl.NodeTag tag = (GardaRiaExplorerControl.NodeTag)selectedNode.Tag;
                switch (tag.Type)
                {
                    case GardaRiaExplorerControl.NodeType.BRIDGE_NODE:
                        // A bridge node sits two levels below its bridge, so Parent.Parent is the
                        // bridge node itself.
                        return GetNodeName(selectedNode.Parent.Parent);
                    case GardaRiaExplorerControl.NodeType.BRIDGE:
                        return GetNodeName(selectedNode);
                    case GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES:
                        return GetNodeName(selectedNode.Parent);
                    case GardaRiaExplorerControl.NodeType.BRIDGE_CACHES:
                        return GetNodeName(selectedNode.Parent);
                    case GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE:
                        return GetNodeName(selectedNode.Parent.Parent);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// For a bridge, the first node of its second child group is used; an empty string comes
        /// back when that group or its first node is missing.
        /// </summary>
        public static string GetBridgeNodeId(TreeNode selectedNode)
        {
            if (selectedNode != null)
            {
                // As in GetBridgeid, a non-null node must carry a NodeTag.
                GardaRiaExplorerControl.NodeTag tag = (GardaRiaExplorerControl.NodeTag)selectedNode.Tag;
                switch (tag.Type)
                {
                    case GardaRiaExplorerControl.NodeType.BRIDGE_NODE:
                        return GetNodeName(selectedNode);
                    case GardaRiaExplorerControl.NodeType.BRIDGE:
                        // The bridge must have at least one child group, since FirstNode.NextNode
                        // is read before the null checks apply.
                        if (selectedNode.FirstNode.NextNode == null || selectedNode.FirstNode.NextNode.FirstNode == null)
                            return "";
                        else
                            return GetNodeName(selectedNode.FirstNode.NextNode.FirstNode);
                    case GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES:
                        // The server nodes group must have at least one child, since GetNodeName
                        // on a null FirstNode throws.
                        return GetNodeName(selectedNode.FirstNode);
                    case GardaRiaExplorerControl.NodeType.BRIDGE_CACHES:
                        return GetNodeName(selectedNode);
                    case GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE:
                        // A bridge cache node must have at least one child for the same reason.
                        return GetNodeName(selectedNode.FirstNode);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Builds the key that identifies a view for the selected node; a null node or any unlisted
        /// type gives an empty string.
        /// </summary>
        internal static string GetViewName(TreeNode selected)
        {
            string viewName = string.Empty;
            if (selected != null)
            {
                GardaRiaExplorerControl.NodeTag tag = (GardaRiaExplorerControl.NodeTag)selected.Tag;
                switch (tag.Type)
                {
                    case GardaRiaExplorerControl.NodeType.CLUSTER:
                        // A cluster's key is its own name with its case kept, unlike a client
                        // cache's key, which is lowercased.
                        viewName = GetClusterId(selected);
                        break;
                    case GardaRiaExplorerControl.NodeType.CLIENT_CACHE:
                        viewName = GetNodeName(selected).ToLower();
                        break;
                    case GardaRiaExplorerControl.NodeType.CLIENT_NODE:
                        // Client views are keyed by node, cluster and runtime context, so the same
                        // client under two contexts gets separate views.
                        viewName = GetNodeName(selected) + "@" + GetClusterId(selected).ToLower() + "_" + GetNodeContext(selected).ToString();
                        break;
                    case GardaRiaExplorerControl.NodeType.LOCAL_CACHE:
                        // Local caches are keyed by cache and host name because the same cache
                        // name can exist on several hosts.
                        viewName = GetNodeName(selected) + "-" + GetNodeName(selected.Parent);
                        break;
                    case GardaRiaExplorerControl.NodeType.BRIDGE:
                        viewName = GetBridgeid(selected);
                        break;
                }
            }
            return viewName;
        }


        /// <summary>
        /// Shared across calls; it is set only when a local cache menu is built, and other menus
        /// reusing CreateCommonMenu with 2 see the last value.
        /// </summary>
        static bool graceFullVisibilityForClientCache = true;

        /// <summary>
        /// Provides API for all the context menus which can be constructed for Server explorer
        /// </summary>
        internal class ContextMenuBuilder
        {
            private static string _expressEditionNote = "Feature not available in express edition";

            /// <summary>
            /// Order: Refresh, then Start, Stop, optional Graceful Stop and Restart, then
            /// statistics, then Clear Contents and Remove in their own group, then the cache
            /// configuration trio.
            /// </summary>
            public static void CreateLocalCacheMenu(CommandBar menu)
            {
                menu.Controls.Add(XTPControlType.xtpControlButton, 1044, "Re&fresh");

                // Reads graceFullVisibilityForClientCache, so CreateContextMenu must set it before
                // calling this method.
                CreateCommonMenu(menu, 2);
                CommandBarControl configuration = menu.Controls.Add(XTPControlType.xtpControlButton, 1231, "Cl&ear Contents");
                configuration.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1032, "&Remove");
                CreateCacheCfgMenu(menu);
            }

            public static void CreateClusterManagementMenu(CommandBar menu)
            {
                // Local caches are added with a separator so each of the three blocks stands apart
                // in the root menu.
                CreateClustersMenu(menu);
                CreateLocalCachesMenu(menu, true, false);
                CreateBridgesMenu(menu);
            }

            public static void CreateClustersMenu(CommandBar menu)
            {
                menu.Controls.Add(XTPControlType.xtpControlButton, 1001, "&Create New Clustered Cache...");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1002, "&Add Existing Clustered Cache...");
            }

            public static void CreateBridgesMenu(CommandBar menu)
            {
                // The separator goes on Create New Bridge, so at the root the bridge entries form
                // their own group after the local cache entries.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1100, "&Create New Bridge...");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1101, "&Add Existing Bridge...");
                c.BeginGroup = true;
            }

            public static void CreateBridgeNodeMenu(CommandBar menu)
            {
                // Common entries for a bridge node are Start 1105, Stop 1106 and Graceful Stop
                // 1111, followed by the bridge statistics entries.
                CreateCommonMenu(menu, 5);

                menu.Controls.Add(XTPControlType.xtpControlButton, 1120, "Star&t Bridge Service");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1121, "Sto&p Bridge Service");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1122, "R&estart Bridge Service");

                menu.Controls.Add(XTPControlType.xtpControlButton, 1107, "&Remove");
            }

            public static void CreateBridgeIDMenu(CommandBar menu)
            {

                // Bridge Refresh uses id 1109, while clusters use 1043 and local caches 1044.
                menu.Controls.Add(XTPControlType.xtpControlButton, 1109, "Re&fresh");
                // Adds the bridge Start and Stop entries, then statistics with the bridge id for a
                // new window.
                CreateCommonMenu(menu, 4);

                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1108, "&Add Bridge Node...");
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1131, "&Add Cluster Cache...");
                c.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1102, "&Remove Bridge...");
                c.BeginGroup = true;

                // Bridges use the cluster configuration ids 1226, 1027 and 1355, not the local
                // cache ids.
                CreateCfgMenu(menu);

            }

            public static void CreateBridgeServerNodeMenu(CommandBar menu)
            {
                menu.Controls.Add(XTPControlType.xtpControlButton, 1108, "&Add Bridge Node...");
            }

            public static void CreateBridgeCacheNodeMenu(CommandBar menu)
            {
                menu.Controls.Add(XTPControlType.xtpControlButton, 1131, "&Add Clustered Cache...");
            }

            public static void BridgeCacheMenu(CommandBar menu)
            {
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1136, "&Make Master");
                // Both toggles read static flags on BridgeCacheMenuUtil, which must be set for the
                // selected cache before this menu is built; each toggle offers the opposite of the
                // current state.
                if (!BridgeCacheMenuUtil.IsActiveBridgeCache)
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1133, "&Make Active");
                else
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1139, "&Make Passive");

                if (!BridgeCacheMenuUtil.IsBridgeCacheConnected)
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1137, "&Connect");
                else
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1138, "&Disconnect");

                // The separator goes before Make Master, the first entry, after the toggles are
                // added.
                c.BeginGroup = true;
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1135, "&Force State Transfer");
                c.BeginGroup = true;
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1132, "&Remove");
                c.BeginGroup = true;
            }

            public static void CreateLocalCachesMenu(CommandBar menu, bool insertSeparator, bool atLocalNode)
            {
                if (atLocalNode)
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1047, "Re&fresh");
                // Create New Cache and Add Existing Cache carry the same ids at the root and on a
                // local node; only the local node gets Refresh 1047.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1009, "C&reate New Cache...");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1010, "A&dd Existing Cache...");
                // A separator is needed before Create when the menu follows other entries: at the
                // root, or after Refresh on a local node.
                c.BeginGroup = insertSeparator ? true : atLocalNode;
            }

            public static void CreateServerNodeMenu(CommandBar menu)
            {
                // Adds only one entry, with id 1021; the client nodes group uses 1022 for its Add
                // Node entry.
                menu.Controls.Add(XTPControlType.xtpControlButton, 1021, "&Add Node...");
            }

            public static void CreateClientNodesMenu(CommandBar menu)
            {
                // Client nodes Refresh uses id 1159, and a client node's Refresh uses 1160.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1159, "&Refresh");
                c.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1022, "&Add Node...");

                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1147, "Enable Client Cache");
                c.BeginGroup = true;
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1149, "Disable Client Cache");

                // The client cache statistics entries reuse ids 1039 and 1042, the same ids as the
                // general statistics entries.
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1039, "Client Cache Statistics");
                c.BeginGroup = true;
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1042, "Client Cache Statistics in New Window");
            }

            public static void CreateClientNodeMenu(CommandBar menu)
            {
                // Entries are grouped as Refresh and Remove, then the enable, disable and clear
                // actions, then configuration, then statistics, each group opened with a
                // separator.
                CommandBarControl client = menu.Controls.Add(XTPControlType.xtpControlButton, 1160, "&Refresh");
                client.BeginGroup = true;
                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1144, "Re&move");

                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1145, "Enable Client Cache");
                client.BeginGroup = true;
                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1146, "Disable Client Cache");

                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1152, "Clear Cache Content");

                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1027, "Apply Configuration");
                client.BeginGroup = true;
                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1026, "Reset Configuration");


                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1039, "Client Cache Statistics");
                client.BeginGroup = true;
                client = menu.Controls.Add(XTPControlType.xtpControlButton, 1042, "Client Cache Statistics in New Window");

            }

            public static void CreateClientCacheRootMenu(CommandBar menu)
            {
                menu.Controls.Add(XTPControlType.xtpControlButton, 1143, "C&reate New Cache...");
            }

            public static void CreateClientCacheMenu(CommandBar menu)
            {

                // Apply Configuration stays in the first group with Remove and Clear; the
                // separator falls on Hot Apply, which starts a group with Reset.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1150, "Remove Cache");
                c.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1152, "Clear Cache Content");
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1034, "Apply Configuration");
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1355, "Hot Apply Configuration");
                c.BeginGroup = true;
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1033, "Reset Configuration");
            }

            public static void CreateInprocMenu(CommandBar menu)
            {
                // In-process groups get only a Refresh entry, id 1062.
                menu.Controls.Add(XTPControlType.xtpControlButton, 1062, "Re&fresh");
            }

            public static void CreateProcessNodeMenu(CommandBar menu)
            {
                // Process nodes get only the statistics entries, with the non-bridge new-window id
                // 1042.
                CreateStatMenu(menu, false);
            }

            public static void CreateStartableNodeMenu(CommandBar menu)
            {
                // The in-process node set: Start 1045, Stop 1046, Graceful Stop 1064 and Restart
                // 1400, always including Graceful Stop, then statistics.
                CreateCommonMenu(menu, 3);
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1071, "Star&t Cache Service");
                c.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1072, "Sto&p Cache Service");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1073, "R&estart Cache Service");
                // The network card and service config reload entries form their own group, and
                // Remove is set apart at the end.
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1080, "Select Network &Interface Card");
                c.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1148, "&Reload Service Config");
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1023, "Re&move");
                c.BeginGroup = true;
            }

            public static void CreateParentNodeMenu(CommandBar menu)
            {
                // Adds a single entry with id 1063.
                menu.Controls.Add(XTPControlType.xtpControlButton, 1063, "Add &Replica Node");
            }

            public static void CreateLoadBalanceMenu(CommandBar menu)
            {
                // The separator keeps Balance Data Load apart from the entries added before it.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1065, "&Balance Data Load");
                c.BeginGroup = true;
            }

            public static void CreateNodeCfgMenu(CommandBar menu)
            {
                // BeginGroup is a property of the Reset control itself, so setting it after the
                // two later entries still puts the separator before Reset.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1061, "&Reset Configuration");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1027, "A&pply Configuration");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1355, "&Hot Apply Configuration");
                c.BeginGroup = true;
            }
            public static void CreateShowServerLicenseInfoMenu(CommandBar menu)
            {
                // The license entry always opens its own group, whether or not the load balance
                // entry came before it.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 2500, "Show Server License Info");
                c.BeginGroup = true;
            }

            public static void CreateClusterMenu(CommandBar menu, bool isPartitionedReplicaCluster)
            {
                // Order: Refresh, Start, Stop and Restart, statistics, Monitor Cluster and View
                // Cluster Connectivity, then the server node, clear and remove entries, then the
                // configuration trio.
                menu.Controls.Add(XTPControlType.xtpControlButton, 1043, "Re&fresh");
                CreateCommonMenu(menu, 1);

                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1221, "&Add Server Node...");
                c.BeginGroup = true;
                c = menu.Controls.Add(XTPControlType.xtpControlButton, 1224, "Cl&ear Contents");
                c.BeginGroup = true;
                menu.Controls.Add(XTPControlType.xtpControlButton, 1025, "&Remove");
                c.BeginGroup = true;

                c.BeginGroup = true;
                
                CreateCfgMenu(menu);
            }

            public static void CreateCfgMenu(CommandBar menu)
            {
                // Uses ids 1226, 1027 and 1355; CreateCacheCfgMenu gives the same labels the ids
                // 1233, 1034 and 1356, so cluster and cache configuration commands stay distinct.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1226, "Rese&t Configuration");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1027, "A&pply Configuration");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1355, "&Hot Apply Configuration");
                c.BeginGroup = true;
            }

            public static void CreateCacheCfgMenu(CommandBar menu)
            {
                // The local cache variant of the configuration trio, opened with a separator
                // before Reset.
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1233, "Rese&t Configuration");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1034, "A&pply Configuration");
                menu.Controls.Add(XTPControlType.xtpControlButton, 1356, "&Hot Apply Configuration");
                c.BeginGroup = true;
            }
            /// <summary>
            /// createFor picks the entry set: 1 cluster, 2 node, 3 in-process node, 4 bridge, 5
            /// bridge node. Any other value adds only the statistics entries.
            /// </summary>
            public static void CreateCommonMenu(CommandBar menu, int createFor)
            {

                CommandBarControl c;
                // Each set begins with a separator on Start, and each uses its own Start and Stop
                // ids, so one Start label maps to five different commands.
                switch (createFor)
                {
                    case 1:	// 1=Cluster
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1019, "&Start");
                        c.BeginGroup = true;
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1020, "St&op");
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1097, "Restart");
                        break;
                    case 2:	// 2=Node
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1029, "&Start");
                        c.BeginGroup = true;
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1030, "St&op");
                        // Graceful Stop 1357 is added only while the shared flag is true;
                        // CreateContextMenu sets that flag false for a client cache.
                        if (graceFullVisibilityForClientCache) c = menu.Controls.Add(XTPControlType.xtpControlButton, 1357, "Graceful Stop");
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1096, "Restart");
                        break;
                    case 3:	// 3=InprocNode
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1045, "&Start");
                        c.BeginGroup = true;
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1046, "St&op");
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1064, "Graceful Stop");
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1400, "Restart");
                        break;
                    case 4: // Bridge
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1103, "&Start");
                        c.BeginGroup = true;
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1104, "St&op");
                        break;
                    case 5: // Bridge Node
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1105, "&Start");
                        c.BeginGroup = true;
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1106, "St&op");
                        c = menu.Controls.Add(XTPControlType.xtpControlButton, 1111, "Graceful Stop");
                        break;
                }

                // Bridge menus use a distinct command id for opening statistics in a new window.
                if (createFor == 4 || createFor == 5)
                    CreateStatMenu(menu, true);
                else
                    CreateStatMenu(menu, false);

                // Only the cluster menu adds the monitoring and connectivity entries, after its
                // statistics entries.
                if (createFor == 1)
                {
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1090, "&Monitor Cluster");
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1099, "&View Cluster Connectivity");
                }
            }

            /// <summary>
            /// Statistics always opens a new group with id 1039; only the new-window entry changes,
            /// 1130 for bridges and 1042 for everything else.
            /// </summary>
            public static void CreateStatMenu(CommandBar menu, bool IsBridge)
            {
                CommandBarControl c = menu.Controls.Add(XTPControlType.xtpControlButton, 1039, "Statisti&cs");
                c.BeginGroup = true;
                if (IsBridge)
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1130, "Statistics in New &Window");
                else
                    menu.Controls.Add(XTPControlType.xtpControlButton, 1042, "Statistics in New &Window");
            }
        }
    }
}
