/*
 * Sets whether each command-bar control is enabled, checked or visible, based on the node selected
 * in the explorer tree and on the frame's own state. The single handler runs once per control on
 * every update pass. It normalizes the control's Id, reads the selected node, and refreshes the
 * general menus and the most-recent list when the event does not come from the explorer view. A
 * switch on the Id then combines node-type checks from TreeViewHelper.VerifyTag with runtime
 * predicates such as IsClusterStatusRunning. It also reads shared fields: the dirty and
 * new-project flags, toolbar visibility and the service-enabled flags.
 */
using System.Windows.Forms;

using XtremeCommandBars;
using XtremeDockingPane;
using XtremeSkinFramework;

using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.EventArguments;
using Alachisoft.GardaRia.ManagerApp.Popups;
using Alachisoft.GardaRia.ManagerApp.Models;
using Alachisoft.GardaRia.ManagerApp.ClientCache;
using System.ServiceProcess;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    partial class MainFrame
    {

        #region	Event Handler ( _commandBar_UpdateEvent )

        /// <summary>
        /// The update event of the commandbars we have.
        /// Based on the selected element of the explorer tree, a the menu item availability is updated
        /// </summary>
        /// <param name="sender">Element which has triggered the event, either command bar of explorerview user control</param>
        /// <param name="e">Event arguments provided by the system on update, has the specific controle</param>
        public void _commandBar_UpdateEvent(object sender, AxXtremeCommandBars._DCommandBarsEvents_UpdateEvent e)
        {
            int controlId = e.control.Id;
            // Ids strictly between 1200 and 1300 are shifted down by 200, so a second set of
            // controls reuses the same cases. For example, Id 1250 becomes 1050 and is handled by
            // whichever case matches 1050. Ids of exactly 1200 or 1300 are not shifted.
            if (controlId > 1200 && controlId < 1300)
            {
                controlId -= 200;
            }

            // Stays null when no explorer view has been created. Every check below then receives
            // that null node.
            TreeNode selectedNode = null;

            if (_gardariaExplorerView != null)
                selectedNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            // The broad menu and toolbar refresh, and the recent-items check, run only for updates
            // raised by the command bars themselves and not for those forwarded by the explorer
            // view.
            if (!(sender is GardaRiaExplorerView))
            {
                MenuAndToolbarUpdate();

                // The comparison uses the shifted Id, so a control in the 1201–1299 range whose
                // shifted value equals the recent-list Id also refreshes that list.
                if (controlId == (int)Constants.CommandId.ID_MRU_LIST)//Most recent items
                    this.UpdateMRU(e);
            }



            //Checking whether process is out-proc or not, based on this we will show/hide certain
            //menu items. Default value is true and if the element selected does not have out-proc process
            //then we will set it to false.
            bool isOutProc = this.IsOutProc(selectedNode);
            // Ids with no matching case leave the control untouched. Each case sets only the
            // properties it names, so Visible or Checked keep their previous values wherever a
            // case assigns only Enabled.
            switch (controlId)
            {
                #region Assign Update Event

                case (int)Constants.CommandId.ID_STANDARD_BAR_CMD:
                    // The check mark mirrors the toolbar's current visibility, so the menu item
                    // follows the bar without any separate flag.
                    e.control.Checked = this._standardBar.Visible;
                    break;

                case (int)Constants.CommandId.ID_MONITOR_BAR_CMD:
                    // Enabled only for server-nodes or bridge-node selections. The check mark
                    // below still reflects the bar's visibility while the item is disabled.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.SERVER_NODES)
                         || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE)
                        );
                    e.control.Checked = this._monitorBar.Visible;
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_BAR_CMD:
                    // Checked while the cluster explorer pane is open, meaning not closed.
                    e.control.Checked = !this._paneClusterExplorer.Closed;
                    break;

                case (int)Constants.CommandId.ID_BTN_CLUSTER_START:
                    // Starting a cluster needs all four: a cluster node, a cluster that is not
                    // running, a cluster that IsClusterEmpty does not report as empty when passed
                    // true, and an out-proc selection. Failing any one disables the button.
                    e.control.Enabled = (
                        (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                            && !this.IsClusterStatusRunning(selectedNode)
                            && !this.IsClusterEmpty(selectedNode, true)
                        ) && isOutProc
                        );
                    break;

                case (int)Constants.CommandId.ID_BTN_CLUSTER_STOP:
                    // Stop depends only on the node type, not on whether the cluster is running.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER);
                    break;

                case (int)Constants.CommandId.ID_BTN_CLUSTER_RESTART_MENU:
                    // Restart is enabled only on a cluster-node selection.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE);
                    break;

                case (int)Constants.CommandId.ID_BTN_CACHE_REFRESH_TOPOLOGY_CMD:
                case (int)Constants.CommandId.ID_Install_As_Service:
                case (int)Constants.CommandId.ID_Uninstall_Service:
                    CommandBarControl ctrl = e.control;
                    // The three commands share one rule. StatsEnabled gates it first, and when it
                    // returns false the control is disabled whatever the node type.
                    if (StatsEnabled(selectedNode))
                    {
                        // Enabled when any branch matches. A cluster node needs a server-nodes
                        // parent or grandparent and a running node. A cluster, local cache, bridge
                        // or bridge node must be running. The four in-proc tags match with no
                        // status check. Client nodes depend on the client-cache predicates.
                        // Example: a running cluster node under a server-nodes grandparent gives
                        // true; the same node stopped matches no branch and gives false.
                        ctrl.Enabled = (
                                            TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                                            && (TreeViewHelper.VerifyTag(selectedNode.Parent, GardaRiaExplorerControl.NodeType.SERVER_NODES)
                                                || (selectedNode.Parent.Parent != null && TreeViewHelper.VerifyTag(selectedNode.Parent.Parent, GardaRiaExplorerControl.NodeType.SERVER_NODES))
                                               )
                                            && this.IsNodeStatusRunning(selectedNode)
                                      )
                                    || (
                                         TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                       && this.IsClusterStatusRunning(selectedNode)
                                   )
                                    || (
                                         TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                                       && this.IsCacheStatusRunning(selectedNode)
                                   )
                                    || (
                                         TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.INPROC_USER_ID)
                                       || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID)
                                       || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_RUNNING_INPROCS)
                                       || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID)
                                   )
                                    || (
                                         TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODE)
                                      && this.ClientCacheIsEnabledOnNode()
                                    )
                                    || (
                                         TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODES)
                                      && this.ClientCacheIsEnabledOnAnyNode()
                                    )
                                    || (
                                         TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE)
                                       && this.IsBridgeRunning(selectedNode)
                                    )
                                    || (
                                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE)
                                        && this.IsBridgeNodeRunning(selectedNode)
                                    );
                    }
                    else
                        ctrl.Enabled = false;
                    break;

                case (int)Constants.CommandId.ID_FILE_SAVE_PROJECT_CMD:
                    // When the active MDI child is an IView, its own dirty flag or the frame's
                    // dirty flag decides. The new-project flag is only consulted when no such view
                    // is active.
                    if (this.ActiveMdiChild is IView)
                        e.control.Enabled = (((IView)this.ActiveMdiChild).IsDirty || _isDirty);
                    else
                        e.control.Enabled = (_isDirty || _isNewProject);
                    break;

                case (int)Constants.CommandId.ID_FILE_SAVE_ALL:
                    // Save All is enabled when any child, the frame, or a new unsaved project
                    // needs saving.
                    e.control.Enabled = (IsChildDirty || _isDirty || _isNewProject);
                    break;

                case (int)Constants.CommandId.ID_FILE_NEW_PROJECT_CMD:
                case (int)Constants.CommandId.ID_FILE_OPEN_PROJECT_CMD:
                    // New and Open are available only from the root or the clusters node.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.ROOT)//Root is selected
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTERS);
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_SAVE_CONFIG:
                case (int)Constants.CommandId.ID_CLUSTER_CLEAR_CONFIG:
                    // Saving or clearing configuration is allowed from the root, the caches group
                    // or a single cache node.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.ROOT)//Root is selected
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHES)
                        ) || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHE_NODE);
                    break;

                case (int)Constants.CommandId.ID_CLIENT_CACHE_NEW:
                    // A new client cache needs the client-cache root selected, client nodes
                    // available, and ClientCacheIsUnavailable returning true. All three must hold.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE_ROOT)
                                        && this.VerifyClientNodesAvailablity()
                                        && this.ClientCacheIsUnavailable();
                    break;

                case (int)Constants.CommandId.ID_VIEW_CONFIGURATION:
                    // Viewing configuration is enabled for cluster nodes and cache nodes.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE))
                                         || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHE_NODE);

                    break;

                case (int)Constants.CommandId.ID_VIEW_LOGS:
                case (int)Constants.CommandId.ID_VIEW_EVENT_LOG:
                    // Logs and the event log follow the same rule as configuration viewing:
                    // cluster node or cache node.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHE_NODE);
                    break;

                case (int)Constants.CommandId.ID_CLEAN_INPROC:
                case (int)Constants.CommandId.ID_CLEAN_CLUSTER_INPROC:



                    // Starts enabled and is switched off afterwards. Any selection, including
                    // nodes that are not cluster related, keeps it enabled unless one of the three
                    // conditions below matches.
                    e.control.Enabled = true;

                    // A running-inprocs node, a cluster in-proc user node, or a running cluster
                    // disables the cleanup commands.
                    if (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_RUNNING_INPROCS)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID)
                        || this.IsClusterStatusRunning(selectedNode))
                        e.control.Enabled = false;

                    break;

                case (int)Constants.CommandId.ID_BTN_CLUSTER_PERSIST_RUNTIME:
                case (int)Constants.CommandId.ID_BTN_CLUSTER_SAVE_AS:
                case (int)Constants.CommandId.ID_BTN_CLUSTER_ANALYSIS:
                    // Persisting runtime settings, Save As and analysis need a cluster node whose
                    // status is running.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                            && this.IsClusterStatusRunning(selectedNode));
                    break;

                case (int)Constants.CommandId.ID_ADD_MENU:
                    // Visibility depends only on node type, while Enabled also requires
                    // MirrorAddNodeEnabled. The menu can therefore appear but stay disabled.
                    e.control.Visible = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.SERVER_NODES);

                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.SERVER_NODES)
                                            || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER))
                                            && this.MirrorAddNodeEnabled();
                    break;

                case (int)Constants.CommandId.ID_CLIENT_NODES_ADD:
                    // Adding client nodes is allowed from the client-nodes group or directly from
                    // a cluster.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODES)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER);
                    break;

                case (int)Constants.CommandId.ID_BTN_REMOVE_NODE:
                    // Unlike the start check, IsClusterEmpty is passed false here. Removal is
                    // allowed only when the cluster is not reported empty.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                        && !this.IsClusterEmpty(selectedNode, false);
                    break;

                case (int)Constants.CommandId.ID_BTN_REMOVE_BRIDGE_SERVER:
                    // Removing a bridge server needs a bridge node that has at least one server,
                    // according to IsBridgeEmpty.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE)
                        && !this.IsBridgeEmpty(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_NEW_CONFIG:
                    // New configuration is always enabled, whatever the selection.
                    e.control.Enabled = true;
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_OPEN_CONFIG:
                    // Opening a configuration is always enabled, whatever the selection.
                    e.control.Enabled = true;
                    break;

                case (int)Constants.CommandId.ID_CACHE_NODE_RESTART:
                    // Enabled only for a cluster node that IsNodeStatusRunning reports as not
                    // running, and only when the selection is out-proc.
                    e.control.Enabled = (
                        (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                        && !this.IsNodeStatusRunning(selectedNode)
                        ) && isOutProc
                    );
                    break;

                case (int)Constants.CommandId.ID_CACHE_NODE_STOP:
                case (int)Constants.CommandId.ID_CACHE_NODE_STATISTICS:
                case (int)Constants.CommandId.ID_CACHE_NODE_CLEAR:
                case (int)Constants.CommandId.ID_CACHE_NODE_CLIENT_STATISTICS:
                    // Stop, statistics, clear and client statistics all require a running cluster
                    // node.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                        && this.IsNodeStatusRunning(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_BTN_CACHE_START:
                    // Cache start on the toolbar requires a stopped local cache and an out-proc
                    // selection.
                    e.control.Enabled = (
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                        && !this.IsCacheStatusRunning(selectedNode)
                        ) && isOutProc;
                    break;

                case (int)Constants.CommandId.ID_CACHE_CONN_ACCOUNT:
                case (int)Constants.CommandId.ID_CACHE_STATISTICS:
                case (int)Constants.CommandId.ID_CACHE_CLEAR_CONTENTS:
                case (int)Constants.CommandId.ID_CACHE_CLIENT_STATISTICS:
                    // These four cache actions need a running local cache.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                        && this.IsCacheStatusRunning(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_BTN_CACHE_START_MENU:
                    // The menu version of cache start omits the out-proc condition that the
                    // toolbar button applies.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                        && !this.IsCacheStatusRunning(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_CACHE_CONFIGURATION:
                case (int)Constants.CommandId.ID_CACHE_PROPERTIES:
                    // Enabled for a stopped local cache, or for any client-cache node regardless
                    // of its status.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                                            && !this.IsCacheStatusRunning(selectedNode))
                                            || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE);
                    break;

                case (int)Constants.CommandId.ID_CACHE_REMOVE:
                    // Removing a cache depends only on a local-cache selection.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE);
                    break;

                case (int)Constants.CommandId.ID_TREE_MENU:
                    // Sets only visibility; the tree menu shows solely for a cluster selection.
                    e.control.Visible = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER);
                    break;

                case (int)Constants.CommandId.ID_CACHE_MENU:
                    // The cache menu is visible only when a local cache is selected.
                    e.control.Visible = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE);
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_EDIT:
                    // Enabled across cluster-related and client-related node types. Its check mark
                    // below tracks the cluster bar's visibility rather than the selection.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODES)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODE)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.SERVER_NODES)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_RUNNING_INPROCS)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE))
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE_ROOT);
                    e.control.Checked = this._clusterBar.Visible;
                    break;

                case (int)Constants.CommandId.ID_CACHE_ADD_TO_CLUSTER:
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODES);
                    // The check mark reflects the stored service-enabled flag, independent of the
                    // Enabled rule above.
                    e.control.Checked = this._ncServiceEnabled;
                    break;

                case (int)Constants.CommandId.ID_BRIDGE_TOOL_CACHE_ADD_TO_CLUSTER:
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE);
                    // The bridge counterpart reads the bridge service flag for its check mark and
                    // is enabled only on a bridge node.
                    e.control.Checked = this._ncBridgeServiceEnabled;
                    break;

                case (int)Constants.CommandId.ID_CACHE_EDIT:
                    // Cache editing is allowed for cache nodes, local caches and both in-proc user
                    // node types. The check mark follows the cache bar.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHE_NODE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.INPROC_USER_ID);
                    e.control.Checked = this._cacheBar.Visible;
                    break;

                case (int)Constants.CommandId.ID_BRIDGE_CACHES:
                case (int)Constants.CommandId.ID_BRIDGE_PROPERTIES:
                    // Bridge caches and properties are enabled from the bridges group or the root.
                    // The check mark follows the bridge bar's visibility.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGES) ||
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.ROOT);
                    e.control.Checked = this._bridgeBar.Visible;
                    break;
                case (int)Constants.CommandId.ID_BRIDGE_EDIT:
                    // Any bridge-related node type enables bridge editing, and the check mark
                    // again follows the bridge bar.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE) ||
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES) ||
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE) ||
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHES) ||
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE) ||
                        TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGES);
                    e.control.Checked = this._bridgeBar.Visible;
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_NODE_PROPERTIES:
                    // Cluster-node properties need a cluster-node selection.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE);
                    break;

                case (int)Constants.CommandId.ID_BRIDGE_NODE_PROPERTIES:
                    // Bridge-node properties need a bridge-node selection.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE);
                    break;

                case (int)Constants.CommandId.ID_BRIDGE_REGISTERED_SERVERS:
                case (int)Constants.CommandId.ID_BRIDGE_CONNECTED_SERVERS:
                    // Both server lists need a bridge-node selection.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE);
                    break;

                case (int)Constants.CommandId.ID_BTN_BRIDGE_REMOVE:
                    // A bridge can be removed only when it has servers and is not running.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE) && !this.IsBridgeEmpty(selectedNode) && !this.IsBridgeRunning(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_BTN_CACHE_APPLY_HOT_CMD:
                    // Hot apply on a local cache needs it running and pending hot-apply changes.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                                        && this.IsCacheStatusRunning(selectedNode) && this.IsHotApplyDirty;
                    break;

                case (int)Constants.CommandId.ID_CACHE_BAR_APPLY_HOT:
                    // Enabled for a running cluster, or for a client cache enabled on at least one
                    // node. Either path requires pending hot-apply changes.
                    e.control.Enabled = (
                                            TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                        && this.IsClusterStatusRunning(selectedNode)
                                        && this.IsHotApplyDirty)
                                        || (
                                            TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_CACHE)
                                            && this.ClientCacheIsEnabledOnAnyNode()
                                            && this.IsHotApplyDirty
                                        );
                    break;

                case (int)Constants.CommandId.ID_CLUSTER_DISABLE_GC_TUNING:
                    // GC tuning can be disabled only on a running cluster.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                         && this.IsClusterStatusRunning(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_BTN_CLIENTN_NODE_ADD:
                    // Adding a client node from this button needs a running cluster.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                         && this.IsClusterStatusRunning(selectedNode);
                    break;

                #region BRIDGE
                case (int)Constants.CommandId.ID_BRIDGE_ADD:
                    // Adding a bridge is always enabled.
                    e.control.Enabled = true;
                    break;

                case (int)Constants.CommandId.ID_CACHE_BRIDGE_NEW_CONFIG:
                    // New bridge configuration is always enabled.
                    e.control.Enabled = true;
                    break;

                case (int)Constants.CommandId.ID_CACHE_BRIDGE_OPEN_CONFIG:
                    // Opening a bridge configuration is always enabled.
                    e.control.Enabled = true;
                    break;


                case (int)Constants.CommandId.ID_BTN_BRIDGE_START:
                    // Start and stop are mutually exclusive through IsBridgeRunning, and both are
                    // disabled for a bridge with no servers.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE) && !IsBridgeRunning(selectedNode) && !IsBridgeEmpty(selectedNode);

                    break;
                case (int)Constants.CommandId.ID_BTN_BRIDGE_STOP:
                    // Stop mirrors start: the bridge must be running and not empty.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE) && IsBridgeRunning(selectedNode) && !IsBridgeEmpty(selectedNode);

                    break;

                case (int)Constants.CommandId.ID_BTN_BRIDGE_NODE_RESTART_MENU:
                    // Both restart commands require a running bridge node.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE) && this.IsBridgeNodeRunning(selectedNode);
                    break;

                case (int)Constants.CommandId.ID_BRIDGE_NODE_RESTART:
                    // Same rule as the restart menu: a running bridge node.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE) && this.IsBridgeNodeRunning(selectedNode);
                    break;
                case (int)Constants.CommandId.ID_BTN_BRIDGE_NODE_START:
                    // Node start needs the bridge node to be stopped.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE) && !this.IsBridgeNodeRunning(selectedNode);
                    break;
                case (int)Constants.CommandId.ID_BTN_BRIDGE_NODE_STOP:
                    // Node stop depends only on the node type.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE);
                    break;
                case (int)Constants.CommandId.ID_BTN_BRIDGE_ADD:
                    // The count must stay below two. With 0 or 1 bridge nodes adding is enabled;
                    // at 2 it is disabled.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE) || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES)) && this.BridgeNodesCount() < 2;
                    break;
                case (int)Constants.CommandId.ID_BRIDGE_CONNECT_TO_CACHE:
                    // Short-circuit evaluation means the bridge id is derived from the selected
                    // node and checked with VerifyAddBridgeCacheStatus only after the node-type
                    // test passes.
                    e.control.Enabled = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE) || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHES)) && this.VerifyAddBridgeCacheStatus(GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode));
                    break;
                case (int)Constants.CommandId.ID_BRIDGE_DISCONNECT_FROM_CACHE:
                    // Disconnecting is refused for the cache that isMasterBridgeCache reports as
                    // master.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE) && !this.isMasterBridgeCache();

                    break;

                case (int)Constants.CommandId.ID_BTN_BRIDGE_CACHE_REMOVE:
                    // Removal follows the same master-cache exclusion as disconnect.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE) && !this.isMasterBridgeCache();
                    break;

                case (int)Constants.CommandId.ID_BTN_BRIDGE_CACHE_DISCONNECT:
                    // Adds the requirement that isConnectedBridgeCache reports the cache as
                    // connected.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE) && !this.isMasterBridgeCache() && this.isConnectedBridgeCache();
                    break;

                case (int)Constants.CommandId.ID_BTN_BRIDGE_CACHE_CONNECT:
                    // Connect depends only on a bridge-cache-node selection.
                    e.control.Enabled = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE);
                    break;

                case (int)Constants.CommandId.ID_BTN_DISABLE_ALL_BRIDGE_CACHE:
                    // This case and the next three ignore the selected node. They depend only on
                    // client-cache state, and each is off while any client node is loading.
                    e.control.Enabled = ClientCacheIsDisabledOnNode() && !AnyClientNodeIsLoading();
                    break;

                case (int)Constants.CommandId.ID_BTN_ENABLE_ALL_BRIDGE_CACHE:
                    // Enabled when the client cache is enabled on the node and no client node is
                    // loading.
                    e.control.Enabled = ClientCacheIsEnabledOnNode() && !AnyClientNodeIsLoading();
                    break;

                case (int)Constants.CommandId.ID_BTN_ENABLE_BY_CACHE_BRIDGE:
                    // Also requires the client cache not to be reported unavailable.
                    e.control.Enabled = ClientCacheIsDisabledOnAllNodes() && !AnyClientNodeIsLoading() && !ClientCacheIsUnavailable();
                    break;

                case (int)Constants.CommandId.ID_ENABLE_BY_BRIDGE_BRIDGE:
                    // Enabled when the client cache is on for at least one node and no client node
                    // is loading.
                    e.control.Enabled = ClientCacheIsEnabledOnAnyNode() && !AnyClientNodeIsLoading();
                    break;

                case (int)Constants.CommandId.ID_CLIENT_NODE_REGISTER_BRIDGE_MENU:
                    TreeNode nd = selectedNode;
                    // A client node uses the per-node predicate and a client-cache node uses the
                    // any-node predicate. For other selections, or while a node is loading,
                    // Enabled is not assigned and keeps its previous value.
                    if (TreeViewHelper.VerifyTag(nd, GardaRiaExplorerControl.NodeType.CLIENT_NODE)
                        && !AnyClientNodeIsLoading())
                        e.control.Enabled = ClientCacheIsEnabledOnNode();
                    else if (TreeViewHelper.VerifyTag(nd, GardaRiaExplorerControl.NodeType.CLIENT_CACHE)
                        && !AnyClientNodeIsLoading())
                        e.control.Enabled = ClientCacheIsEnabledOnAnyNode();

                    break;

                case (int)Constants.CommandId.ID_CLIENT_NODE_REGISTERED_SERVERS:
                    TreeNode n = selectedNode;
                    // Assigned only for a client-nodes selection; otherwise Enabled is left as it
                    // was.
                    if (TreeViewHelper.VerifyTag(n, GardaRiaExplorerControl.NodeType.CLIENT_NODES))
                        e.control.Enabled = !AnyClientNodeIsLoading();
                    break;

                case (int)Constants.CommandId.ID_CLIENT_NODE_COMMANDBAR_CONNECTED_SERVERS:
                    TreeNode tn = selectedNode;
                    // Assigned only for a client-node selection; otherwise Enabled is left
                    // unchanged.
                    if (TreeViewHelper.VerifyTag(tn, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
                        e.control.Enabled = !AnyClientNodeIsLoading();
                    break;

                case (int)Constants.CommandId.ID_CLIENT_NODE_BROADCAST_MENU_REG_BRIDGE:
                    TreeNode tn2 = selectedNode;
                    // Same rule as the connected-servers command: set only when a client node is
                    // selected.
                    if (TreeViewHelper.VerifyTag(tn2, GardaRiaExplorerControl.NodeType.CLIENT_NODE))
                        e.control.Enabled = !AnyClientNodeIsLoading();
                    break;
                #endregion
            }
            #endregion
        }

        #endregion
    }
}
