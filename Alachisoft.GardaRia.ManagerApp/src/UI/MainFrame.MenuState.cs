/*
 * Keeps the main window's menus, toolbars and service commands in step with whatever node is
 * selected in the explorer tree. A group of predicates resolves the selected node's cluster
 * through AppManager.FindCluster and inspects the client node entries of that CacheServerConfig.
 * MenuAndToolbarUpdate chooses the cluster, cache or bridge menu and toolbar set from the selected
 * node's tag type. It shares the _is...ToolbarHidden flags with ShowEmpty so that only bars this
 * code hid itself are shown again. The service bar helpers keep a "previous value" field so that a
 * bar the user closed stays closed. StartService and StopService build an RPC service client for
 * the selected node based on the current runtime context, then start or stop it with a timeout and
 * report the outcome in the status bar.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime;
using System.Windows.Forms.Design;


using XtremeDockingPane;
using XtremeCommandBars;
using AxXtremeCommandBars;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Common.Monitoring;
using Alachisoft.GardaRia.Common.Util; 
using Alachisoft.GardaRia.ManagerApp.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ServiceControl;


namespace Alachisoft.GardaRia.ManagerApp.UI
{
    partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true unless some client node has a status other than Disabled; a missing
        /// section, a missing array or an empty array all give true. For example, statuses
        /// {Disabled, Initializing} give false at the second entry. The selected tree node must
        /// exist and its cluster must resolve to a CacheServerConfig, because both are dereferenced
        /// directly.
        /// </summary>
        private bool ClientCacheIsDisabledOnAllNodes()
        {
			
           

		    TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;

		    string nodeName = node.Text;
		    // The cluster id comes from the selected node and is lower-cased before the lookup, so
		    // FindCluster is always queried with the lower-case form.
		    string clusterName = Utility.TreeViewHelper.GetClusterId(node);


		    // The "as" cast yields null when the found object is not a CacheServerConfig.
		    Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;
		    // Starts as true so that a cluster with no client nodes counts as disabled on all of
		    // them.
		    bool disabled = true;

		    if (conf.ClientNodes != null && conf.ClientNodes.Nodes != null)
		    {
			    // Array.Clone makes a shallow copy of the array, so the loop walks a snapshot of
			    // the slots and not the config's live array.
			    Alachisoft.GardaRia.Config.Dom.ClientNode[] clientNodes = conf.ClientNodes.Nodes.Clone() as Alachisoft.GardaRia.Config.Dom.ClientNode[];

			    foreach (Alachisoft.GardaRia.Config.Dom.ClientNode node1 in clientNodes)
			    {
				    // Any status other than Disabled ends the scan, including Initializing.
				    if (node1.Status != Common.Enum.ClientNodeStatus.Disabled)
				    {
					    disabled = false;
					    break;
				    }
			    }
		    }
		    return disabled;
        }
        /// <summary>
        /// True on the first entry whose status is exactly Enabled; Initializing entries do not
        /// count, and a missing list gives false. This is not the negation of
        /// ClientCacheIsDisabledOnAllNodes: with every entry Initializing, both methods return
        /// false.
        /// </summary>
        private bool ClientCacheIsEnabledOnAnyNode()
        {


            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string nodeName = node.Text;
            string clusterName = Utility.TreeViewHelper.GetClusterId(node);


            Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;
            

            if (conf.ClientNodes != null && conf.ClientNodes.Nodes != null)
            {
                Alachisoft.GardaRia.Config.Dom.ClientNode[] clientNodes = conf.ClientNodes.Nodes.Clone() as Alachisoft.GardaRia.Config.Dom.ClientNode[];

                foreach (Alachisoft.GardaRia.Config.Dom.ClientNode node1 in clientNodes)
                {
                    if (node1.Status == Common.Enum.ClientNodeStatus.Enabled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// True as soon as one client node entry is Initializing; a missing or empty list gives
        /// false.
        /// </summary>
        private bool AnyClientNodeIsLoading()
        {


            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string nodeName = node.Text;
            string clusterName = Utility.TreeViewHelper.GetClusterId(node);


            Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;


            if (conf.ClientNodes != null && conf.ClientNodes.Nodes != null)
            {
                Alachisoft.GardaRia.Config.Dom.ClientNode[] clientNodes = conf.ClientNodes.Nodes.Clone() as Alachisoft.GardaRia.Config.Dom.ClientNode[];

                foreach (Alachisoft.GardaRia.Config.Dom.ClientNode node1 in clientNodes)
                {
                    if (node1.Status == Common.Enum.ClientNodeStatus.Initializing)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        
        /// <summary>
        /// Finds the config entry for the selected client node by matching its tag's Name (ignoring
        /// case) and its NodeRuntimeContext (exactly), then reports whether that entry is Enabled.
        /// When nothing matches, or the list is absent, the result is true.
        /// </summary>
        private bool ClientCacheIsEnabledOnNode()
        {


            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            // A direct cast, so it throws InvalidCastException when the selected node's Tag is not
            // a NodeTag.
            string nodeName = ((Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl.NodeTag)(node.Tag)).Name;
            RtContextValue nodeRuntimeContext = ((Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl.NodeTag)(node.Tag)).NodeRuntimeContext;

            string clusterName = Utility.TreeViewHelper.GetClusterId(node);


            Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;


            if (conf.ClientNodes != null && conf.ClientNodes.Nodes != null)
            {
                Alachisoft.GardaRia.Config.Dom.ClientNode[] clientNodes = conf.ClientNodes.Nodes.Clone() as Alachisoft.GardaRia.Config.Dom.ClientNode[];

                foreach (Alachisoft.GardaRia.Config.Dom.ClientNode node1 in clientNodes)
                {
                    
                    // An entry with the same name but a different runtime context does not match,
                    // so one machine can have separate entries per context.
                    if (node1.Name.ToLower() == nodeName.ToLower() && node1.ClientRuntimeContext == nodeRuntimeContext)
                    {
                        return node1.Status == Common.Enum.ClientNodeStatus.Enabled;
                    }
                }
            }
            // The fallback is true, so the Enabled query succeeds for a node that has no config
            // entry.
            return true;
        }


        /// <summary>
        /// Uses the same matching as ClientCacheIsEnabledOnNode but tests for Disabled. Because
        /// both fall back to true, an unmatched node reports both enabled and disabled. A matched
        /// Initializing entry reports neither.
        /// </summary>
        private bool ClientCacheIsDisabledOnNode()
        {


            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string nodeName = ((Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl.NodeTag)(node.Tag)).Name;
            RtContextValue nodeRuntimeContext = ((Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl.NodeTag)(node.Tag)).NodeRuntimeContext;
            string clusterName = Utility.TreeViewHelper.GetClusterId(node);


            Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;


            if (conf.ClientNodes != null && conf.ClientNodes.Nodes != null)
            {
                Alachisoft.GardaRia.Config.Dom.ClientNode[] clientNodes = conf.ClientNodes.Nodes.Clone() as Alachisoft.GardaRia.Config.Dom.ClientNode[];

                foreach (Alachisoft.GardaRia.Config.Dom.ClientNode node1 in clientNodes)
                {
                    if (node1.Name.ToLower() == nodeName.ToLower() && node1.ClientRuntimeContext == nodeRuntimeContext)
                    {
                        return node1.Status == Common.Enum.ClientNodeStatus.Disabled;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Client cache counts as unavailable when the config has no client node section, or when
        /// that section's ClientCacheId is null or empty. The individual node entries are not
        /// consulted.
        /// </summary>
        private bool ClientCacheIsUnavailable()
        {


            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;

            string clusterName = Utility.TreeViewHelper.GetClusterId(node);


            Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;

            
            if (conf.ClientNodes != null)
            {
                return string.IsNullOrEmpty(conf.ClientNodes.ClientCacheId) ;
            }
            else
                return true;
        }


        /// <summary>
        /// True only when the client node array exists and holds at least one entry; the entries'
        /// statuses are not checked.
        /// </summary>
        private bool VerifyClientNodesAvailablity()
        {
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string clusterName = Utility.TreeViewHelper.GetClusterId(node);

            Alachisoft.GardaRia.Config.Dom.CacheServerConfig conf = AppManager.FindCluster(clusterName.ToLower()) as Config.Dom.CacheServerConfig;

            if (conf.ClientNodes != null && conf.ClientNodes.Nodes != null)
                return conf.ClientNodes.Nodes.Length > 0;
            else
                return false;
        }

        /// <summary>
        /// Layout is recalculated first so that GetWindowRect reports BarOnLeft's current screen
        /// rectangle. BarToDock is then docked at x 180, at the vertical midpoint of BarOnLeft and
        /// in the same dock position. For example, top 40 and bottom 66 give y 53.
        /// </summary>
        void DockRightOf(CommandBar BarToDock, CommandBar BarOnLeft)  
	    {  
		    _commandBar.RecalcLayout();   
		    int left, top, right, bottom;  
		    BarOnLeft.GetWindowRect(out left, out top, out right, out bottom);  
		    _commandBar.DockToolBar(BarToDock, 180, (bottom + top) / 2, BarOnLeft.Position);  
	    }

        /// <summary>
        /// Only pane id 1011 is handled; every other id leaves the pane untouched.
        /// </summary>
        private void AttachPaneEvent(object sender, AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEvent e)
        {
            
            
            int id = e.item.Id;
            switch (id)
            {
                case 1011:
                    // The explorer view is created on the first attach only. Later attaches reuse
                    // it, so tree state survives re-docking.
                    if (_gardariaExplorerView == null)
                    {
                        _gardariaExplorerView = new GardaRiaExplorerView(this);
                        
                        // Subscribing inside the null check means the MouseUp handler is added
                        // once, however many times the pane is attached.
                        _gardariaExplorerView.GardariaExplorer.MouseUp += new MouseEventHandler(this.treeView_MouseUp);
                    }
                    // The pane takes the view's window handle as a 32-bit int, and this is set on
                    // every attach, not only the first.
                    e.item.Handle = _gardariaExplorerView.Handle.ToInt32();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Puts the frame into its no-project state. Each context toolbar that is visible is hidden
        /// and its hidden flag is set, which lets MenuAndToolbarUpdate bring it back later. Every
        /// MDI child except HTMLView windows is closed, and the project file commands are hidden.
        /// </summary>
        private void ShowEmpty()
        {
            if (_cacheBar.Visible)
            {
                _cacheBar.Visible = false;
                _isCacheToolbarHidden = true;
            }
            if (_clusterBar.Visible)
            {
                _clusterBar.Visible = false;
                _isClusterToolbarHidden = true;
            }
            if (_bridgeBar.Visible)
            {
                _bridgeBar.Visible = false;
                _isBridgeToolbarHidden = true;
            }
            
            foreach (Form form in this.MdiChildren)
            {
                if (!(form is HTMLView))
                    form.Close();
            }

            _monitorBar.Visible = false;
            _menuView.Visible = false;
            _menuCache.Visible = false;
            _menuCluster.Visible = false;
            // The indices are positions within the New submenu, so reordering that submenu changes
            // which items get disabled.
            _newFile.CommandBar.Controls[2].Enabled = false;
            _newFile.CommandBar.Controls[3].Enabled = false;
            _openFile.Visible = false;
            _openProject.BeginGroup = false;
            _closeProject.Visible = false;
            _save.Visible = false;
            _saveAs.Visible = false;
            _save.BeginGroup = false;
        }

        /// <summary>
        /// Reverses the file-command changes made by ShowEmpty and shows the standard bar, View
        /// menu and monitor bar. It does not restore the cluster, cache or bridge bars and menus,
        /// and it does not re-enable the New submenu items; those are left to MenuAndToolbarUpdate.
        /// </summary>
        private void ShowOpenProject()
        {
            if (!_standardBar.Visible)
                _standardBar.Visible = true;

            if (!_menuView.Visible)
                _menuView.Visible = true;

            _openFile.Visible = true;
            _openProject.BeginGroup = true;
            _closeProject.Visible = true;
            _save.Visible = true;
            _saveAs.Visible = true;
            _save.BeginGroup = true;
            _monitorBar.Visible = true;
        }

        /// <summary>
        /// Should run whenever the tree selection changes. It makes one menu and toolbar set
        /// visible for the selected node type. A bar is shown again only if it is hidden and its
        /// flag says this method or ShowEmpty hid it. A bar the user closed by hand leaves its flag
        /// false, so it stays closed.
        /// </summary>
        public void MenuAndToolbarUpdate()
        {
           // node stays null until the explorer view exists and is passed to VerifyTag as is.
           TreeNode node=null ;
           if(_gardariaExplorerView!=null)
              node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            
            // Cluster-level node types: the cluster menu replaces the cache menu, and the cache
            // and bridge bars give way to the cluster bar.
            if (TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLUSTER) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLUSTER_NODE) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLIENT_NODES) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.SERVER_NODES) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLIENT_NODE) ||

                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_USER_ID) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLIENT_CACHE) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLIENT_CACHE_ROOT) ||
                TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLUSTER_RUNNING_INPROCS))
            {
                _menuCluster.Visible = true;
                _menuCache.Visible = false;
                if (_cacheBar.Visible)
                {
                    _cacheBar.Visible = false;
                    _isCacheToolbarHidden = true;
                }
                if (_bridgeBar.Visible)
                {
                    _bridgeBar.Visible = false;
                    _isBridgeToolbarHidden = true;
                }
                // Both conditions are needed; a bar the user closed was not flagged, so it is not
                // reopened here.
                if (!_clusterBar.Visible && _isClusterToolbarHidden)
                {
                    _isClusterToolbarHidden = false;
                    _clusterBar.Visible = true;
                }
            }
            else if (TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CACHE_NODE) ||
                     TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.LOCAL_CACHE) ||
                    TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLIENTCACHE_INPROC_USER_ID) ||
                    TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.INPROC_USER_ID))
            {
                // Cache-level node types mirror the cluster branch, with the cache menu and cache
                // bar taking its place.
                _menuCluster.Visible = false;
                _menuCache.Visible = true;
                if (_clusterBar.Visible)
                {
                    _isClusterToolbarHidden = true;
                    _clusterBar.Visible = false;
                }
                if (_bridgeBar.Visible)
                {
                    _bridgeBar.Visible = false;
                    _isBridgeToolbarHidden = true;
                }
                if (!_cacheBar.Visible && _isCacheToolbarHidden)
                {
                    _isCacheToolbarHidden = false;
                    _cacheBar.Visible = true;
                }
            }
            else if (TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.BRIDGE) ||
                     TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.BRIDGE_CACHES) ||
                     TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE) ||
					TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES) ||
                     TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.BRIDGE_NODE))
            {
                // The bridge branch does not touch _menuCluster or _menuCache, so those menus keep
                // the visibility left by the previous selection. For example, going from a cluster
                // node to a bridge node leaves the cluster menu visible.
                if (!_bridgeBar.Visible && _isBridgeToolbarHidden)
                {
                    _isBridgeToolbarHidden = false;
                    _bridgeBar.Visible = true;
                }
                if (_clusterBar.Visible)
                {
                    _isClusterToolbarHidden = true;
                    _clusterBar.Visible = false;
                }
                if (_cacheBar.Visible)
                {
                    _isCacheToolbarHidden = true;
                    _cacheBar.Visible = false;
                }
            }
            else
            {
                // Any other node type, or no selection at all, hides both menus and all three
                // context bars and flags each bar that was visible.
                _menuCluster.Visible = false;
                _menuCache.Visible = false;
                if (_cacheBar.Visible)
                {
                    _isCacheToolbarHidden = true;
                    _cacheBar.Visible = false;
                }
                if (_clusterBar.Visible)
                {
                    _isClusterToolbarHidden = true;
                    _clusterBar.Visible = false;
                }
                if (_bridgeBar.Visible)
                {
                    _isBridgeToolbarHidden = true;
                    _bridgeBar.Visible = false;
                }
            }

            // The service bar applies only to CLUSTER_NODE and CACHE_NODE selections, and the
            // bridge service bar only to BRIDGE_NODE selections.
            bool visible = TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CLUSTER_NODE) ||
                    TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.CACHE_NODE);
            SetServiceBarVisibility(visible);
            SetBridgeServiceBarVisibility(TreeViewHelper.VerifyTag(node, UI.Controls.GardaRiaExplorerControl.NodeType.BRIDGE_NODE));
            // These two items are disabled after every update, whatever the selection.
            _newFile.CommandBar.Controls[3].Enabled = false;
            _openFile.CommandBar.Controls[2].Enabled = false;
        }


        /// <summary>
        /// _servicePrevVal holds the visibility this method last set or observed. If the bar's
        /// actual state differs, the user toggled it in the meantime, so _ncServiceEnabled takes on
        /// that choice and nothing changes. Example: the bar is shown (prev true) and the user
        /// closes it. The next call sees false != true, sets enabled and prev to false, and the bar
        /// stays closed until the user reopens it.
        /// </summary>
        private void SetServiceBarVisibility( bool visible )
        {
            if (visible)
            {
                if (_serviceBar.Visible == _servicePrevVal)
                {
                    if (_ncServiceEnabled && !_serviceBar.Visible)
                    {

                        _serviceBar.Visible = true;
                        _servicePrevVal = _serviceBar.Visible;

                    }
                }
                else
                {
                    _ncServiceEnabled = _serviceBar.Visible;
                    _servicePrevVal = _serviceBar.Visible;
                }
            }
            else
            {
                // Setting the previous value to false together with the bar keeps the two equal,
                // so this automatic hide is not later read as a user choice.
                if (_serviceBar.Visible)
                {
                    _serviceBar.Visible = false;
                    _servicePrevVal = false;
                }
            }
        }

        /// <summary>
        /// Same logic as SetServiceBarVisibility, applied to the bridge service bar with its own
        /// enabled and previous-value fields.
        /// </summary>
        private void SetBridgeServiceBarVisibility(bool visible)
        {
            if (visible)
            {
                if (_bridgeServiceBar.Visible == _bridgeServicePrevVal)
                {
                    if (_ncBridgeServiceEnabled && !_bridgeServiceBar.Visible)
                    {

                        _bridgeServiceBar.Visible = true;
                        _bridgeServicePrevVal = _bridgeServiceBar.Visible;

                    }
                }
                else
                {
                    _ncBridgeServiceEnabled = _bridgeServiceBar.Visible;
                    _bridgeServicePrevVal = _bridgeServiceBar.Visible;

                }
            }
            else
            {
                if (_bridgeServiceBar.Visible)
                {
                    _bridgeServiceBar.Visible = false;
                    _bridgeServicePrevVal = false;
                }
            }
        }
        /// <summary>
        /// Updates the recent projects menu.
        /// </summary>
        /// <param name="e">Event object associated with the event.</param>
        public void UpdateMRU(_DCommandBarsEvents_UpdateEvent e)
        {
            // Refreshes the recent-file list, disables Recent Projects and returns when the list
            // is empty, and otherwise fills four fixed slots.
            string strItem = null;

            Utility.MruFileList.UpdateMRU();

            if (Utility.MruFileList.FileCount > 0)
                _recentProjects.Enabled = true;
            else
            {
                _recentProjects.Enabled = false;
                return;
            }

            CommandBarControl oCtrl;

            // Slot i uses the button with id 1056 + (i - 1), so ids 1056 to 1059. The caption "&"
            // + i makes the digit the menu accelerator; for i = 2, control 1057 gets "&2 "
            // followed by the file name.
            for (int i = 1; i <= 4; i++)
            {
                strItem = Utility.MruFileList.GetFile(i);

                // strip it down to something presentable
                strItem = Utility.AppUtil.GetValideSizeFileName( strItem);

                // try to get that control
                oCtrl = _recentProjects.CommandBar.FindControl(XTPControlType.xtpControlButton, 1056 + (i - 1), null, null);

                // A slot whose shortened name is empty is hidden, so fewer than four files leave
                // the trailing slots out of the menu.
                if (strItem != "")
                {
                    try
                    {
                        // rename the menu item to contain the file path
                        oCtrl.Caption = "&" + i.ToString() + " " + strItem;
                    }
                    catch (Exception ex)
                    {
                        // A failure to set the caption is only logged; the item is still made
                        // visible below.
                        Console.WriteLine(ex.Message);
                        ErrorLogger.WriteToLog(ex);
                    }


                    // make sure it's visible
                    oCtrl.Visible = true;
                }
                else
                {

                    // hide it if there's no file left
                    oCtrl.Visible = false;
                }
            }
        }

        /// <summary>
        /// Starts the GardaRia service on the selected node.
        /// </summary>
        private void StartService()
        {
            // Chooses the RPC service class from the current runtime context and attaches
            // AppManager's credentials callback. It then starts the service with a 7-second
            // timeout and marks the node with setNodeStatus(false) only after Start returns. The
            // using block disposes the busy cursor however the method exits.
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string nodeName = TreeViewHelper.GetNodeName(node);
            CacheService service;

            
            using (BusyCursor busyCursor = new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Starting " + RuntimeContext.CurrentContextName + " service on " + TreeViewHelper.GetNodeName(node));

                    // The service client follows the current runtime context: JvCache uses its own
                    // RPC service, every other context uses the GardaRia one.
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        service = new JvCacheRPCService(nodeName);
                    }
                    else
                    {
                        service = new GardaRiaRPCService(nodeName);
                    }

                    service.OnGetSecurityCredentials += new EventHandler<CredentialsEventArgs>(AppManager.OnGetCredentials);

                    // TimeSpan(0, 0, 0, 7) is 0 days, 0 hours, 0 minutes and 7 seconds.
                    service.Start(new TimeSpan(0, 0, 0, 7));


                    setNodeStatus(false);

                    SetStatusBarText(RuntimeContext.CurrentContextName + " service started successfully on " + nodeName);

                }
                catch (OperationCanceledException exp)
                {
                    // A cancelled start only updates the status bar, without an error dialog.
                    SetStatusBarText(exp.Message);
                    ErrorLogger.WriteToLog(exp);
                }
                catch (InvalidOperationException exp)
                {
                    MessageBox.Show(exp.Message, "Start " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.WriteToLog(exp);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException exp)
                {
                    MessageBox.Show(exp.Message, "Restart " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.WriteToLog(exp);
                    SetStatusBarText("Ready");
                }
                catch (Exception exp)
                {
                    // The general Exception handler must stay last; C# rejects a specific catch
                    // placed after it.
                    MessageBox.Show(exp.Message, "Start " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.WriteToLog(exp);
                    SetStatusBarText("Ready");
                }
            }
        }

        /// <summary>
        /// Stops the GardaRia service on the selected node.
        /// </summary>
        private void StopService()
        {
            // First lists the caches running on the node. If any exist, the user must confirm, and
            // No or Cancel returns before any service call. If the caches cannot be listed, an
            // error is shown and the stop is abandoned.
            TreeNode node = _gardariaExplorerView.GardariaExplorer.SelectedNode;
            string nodeName = TreeViewHelper.GetNodeName(node);
            ArrayList caches;

            try
            {
                caches = AppManager.RunningCaches(nodeName);

                if (caches.Count > 0)
                {
                    // With one cache the text reads "Following cache is running on node1:",
                    // followed by the comma-separated names and the question.
                    string message = String.Format("Following {0} running on {1}:\r\n{2}\r\nAre you sure you want to stop " + RuntimeContext.CurrentContextName + " Service?", caches.Count == 1 ? "cache is" : "caches are", nodeName, ToCommaSeparatedList(caches));
                    DialogResult result = UIShell.AskYesNo(this, message);
                    if (result == DialogResult.No || result == DialogResult.Cancel) { return; }
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
                return;
            }
          
            CacheService service;

            // The busy cursor covers only the stop call, not the confirmation dialog above.
            using (BusyCursor busyCursor = new BusyCursor())
            {
                try
                {
                    SetStatusBarText("Stopping " + RuntimeContext.CurrentContextName + " service on " + nodeName);
                    if (RuntimeContext.CurrentContext == RtContextValue.JVCACHE)
                    {
                        service = new JvCacheRPCService(nodeName);
                    }
                    else
                    {
                        service = new GardaRiaRPCService(nodeName);
                    }

                    service.OnGetSecurityCredentials += new EventHandler<CredentialsEventArgs>(AppManager.OnGetCredentials);

                    // Allows up to 20 seconds for the stop, longer than the 7 seconds given to a
                    // start.
                    service.Stop(new TimeSpan(0, 0, 0, 20));


                    SetStatusBarText(RuntimeContext.CurrentContextName + " service stopped successfully");
                    // The node status is set to true only after Stop returned without throwing,
                    // and after the success text is shown.
                    setNodeStatus(true);
                    

                }
                catch (InvalidOperationException exp)
                {
                    MessageBox.Show(exp.Message, "Stop " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.WriteToLog(exp);
                    SetStatusBarText("Ready");
                }
                catch (System.ServiceProcess.TimeoutException exp)
                {
                    MessageBox.Show(exp.Message, "Stop " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.WriteToLog(exp);
                    SetStatusBarText("Ready");
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, "Stop " + RuntimeContext.CurrentContextName + " Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.WriteToLog(exp);
                    SetStatusBarText("Ready");
                }
            }
        }
    }

}
