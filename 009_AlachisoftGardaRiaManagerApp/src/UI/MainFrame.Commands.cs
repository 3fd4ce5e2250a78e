using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using XtremeCommandBars;

using Alachisoft.GardaRia.Config.Dom;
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

                    // 1062 refreshes the in-process caches, which RefreshCluster handles.
                    case CommandIDs.ID_CLUSTER_REFRESH:
                    case 1062:
                        RefreshCluster();
                        break;

                    // Remove a server node (1023) or a client node (1144).
                    case 1023:
                    case 1144:
                        RemoveNode();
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

                    #endregion

                    #region Bridges

                    case CommandIDs.ID_BRIDGE_START:
                        StartBridge();
                        break;

                    case CommandIDs.ID_BRIDGE_STOP:
                        StopBridge();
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
                case GardaRiaExplorerControl.NodeType.BRIDGE:
                    ShowBridgeView(viewName, TreeViewHelper.GetBridgeNodeId(node));
                    break;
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

        #region Project

        /// <summary>
        /// Starts an empty project: the document and the explorer are emptied and the project
        /// menus shown.
        /// </summary>
        private void NewProject()
        {
            if (!AskSaveProject()) return;

            ShowEmpty();
            AppManager.InitializeDocument();
            AppManager.LastOpenedFile = "";
            _gardariaExplorerView.GardariaExplorer.Nodes.Clear();
            _isNewProject = true;
            _isDirty = false;
            _isHotApplyDirty = false;
            ShowOpenProject();
            _paneClusterExplorer.Hidden = false;
        }

        /// <summary>
        /// Opens a project file; with no file name, the user picks one. The views of the project
        /// open until now close, and the explorer is emptied, so a project that fails to load
        /// leaves the window empty.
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
            _gardariaExplorerView.GardariaExplorer.Nodes.Clear();
            SetStatusBarText("Loading " + fileName);
            if (!LoadDocument(fileName))
                SetStatusBarText("Error loading " + fileName);
            else
                MruFileList.SetMRUFile(fileName);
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
        /// Closing the window asks to save unsaved changes first; Cancel keeps it open.
        /// </summary>
        private void MainFrame_Closing(object sender, CancelEventArgs e)
        {
            if (!AskSaveProject())
                e.Cancel = true;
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
