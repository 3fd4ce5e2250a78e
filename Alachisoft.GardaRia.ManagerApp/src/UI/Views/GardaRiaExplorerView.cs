/*
 * Hosts a tree explorer control inside an ActiveX command bar host and fills the bar's menu bar
 * with refresh, new and add-existing buttons when the control loads. Whenever the command bar
 * resizes, the tree is fitted to the bar's client area. The command bar's update event decides
 * which buttons are visible from the kind of tree node that is selected, then hands the same event
 * to the parent form. Clicks are routed to the parent form's Execute handler, and the bar's icons
 * come from the parent form too.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.Loggers;
using XtremeCommandBars;


namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
	internal partial class GardaRiaExplorerView : System.Windows.Forms.UserControl
    {
        private Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl _gardariaExplorer;

        /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public GardaRiaExplorerView(MainFrame parent)
        {
            // The parent is stored before InitializeComponent, because the Load handler wired
            // there reads the parent's ImageManager and handlers.
            _parentForm = parent;        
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

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                // The theme is applied again each time the control becomes visible, not only once
                // at load.
                _commandBars1.VisualTheme = XTPVisualTheme.xtpThemeVisualStudio2010;
            }
        }
        /// <summary>
        /// Builds the tree and the command bar host and restores the ActiveX state from resources
        /// between BeginInit and EndInit. It also wires ResizeEvent and Load.
        /// CommandBars_ResizeEvent later replaces the tree's location and size with bounds taken
        /// from the command bar.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(GardaRiaExplorerView));
            this._gardariaExplorer = new Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl();
            this._commandBars1 = new AxXtremeCommandBars.AxCommandBars();
            ((System.ComponentModel.ISupportInitialize)(this._commandBars1)).BeginInit();
            this.SuspendLayout();
            // 
            // _gardariaExplorer
            // 
            this._gardariaExplorer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._gardariaExplorer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gardariaExplorer.HideSelection = false;
            this._gardariaExplorer.Location = new System.Drawing.Point(16, 16);
            this._gardariaExplorer.Name = "_gardariaExplorer";
            this._gardariaExplorer.Size = new System.Drawing.Size(120, 88);
            this._gardariaExplorer.TabIndex = 0;
            // 
            // _commandBars1
            // 
            this._commandBars1.Enabled = true;
            this._commandBars1.Location = new System.Drawing.Point(16, 120);
            this._commandBars1.Name = "_commandBars1";
            this._commandBars1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_commandBars1.OcxState")));
            this._commandBars1.Size = new System.Drawing.Size(24, 24);
            this._commandBars1.TabIndex = 1;
            this._commandBars1.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);            
            // 
            // GardaRiaExplorerView
            // 
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this._commandBars1);
            this.Controls.Add(this._gardariaExplorer);
            this.Name = "GardaRiaExplorerView";
            this.Load += new System.EventHandler(this.GardaRiaExplorerView_Load);
            ((System.ComponentModel.ISupportInitialize)(this._commandBars1)).EndInit();
            this.ResumeLayout(false);
        }    

      	/// <summary>
      	/// Read-only access to the tree, so other code can work with its nodes and selection.
      	/// </summary>
      	public GardaRiaExplorerControl GardariaExplorer
		{
			get{return _gardariaExplorer;}
		}

		#region Commandbar Code
        private void CommandBars_ResizeEvent(object sender, EventArgs e)
        {
            int Left;
            int Top;
            int Right;
            int Bottom;
            // The client rectangle is the area the command bar leaves free for content below its
            // menu bar.
            _commandBars1.GetClientRect(out Left, out Top, out Right, out Bottom);
            // The tree is inset by one pixel on every side. For example, a client rect of (0, 26,
            // 300, 400) gives bounds (1, 27, 298, 372).
            _gardariaExplorer.SetBounds(Left+1, Top+1, Right - Left-2, Bottom - Top-2);
        }
        private void GardaRiaExplorerView_Load(object sender, EventArgs e)
        {
            // Each button's Id is the numeric Commands value, and _commandBar_UpdateEvent matches
            // on that Id. The four buttons captioned "Refresh" are shown for different node
            // categories.
            CommandBarControl control = _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.RefreshCacheTree, "Refresh", -1, false);
            _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.RefreshCacheServers, "Refresh", -1, false);
            _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.RefreshInproc, "Refresh", -1, false);
            _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.RefreshBridges, "Refresh", -1, false);

            control = _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.NewClusteredCache, "New Clustered Cache", -1, false);
            _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.AddExistingClusteredCache, "Add Existing Clustered Cache", -1, false);
            // BeginGroup is set on the first button of each New/AddExisting pair, so that pair
            // starts a new group on the bar.
            control.BeginGroup = true;

            control = _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.NewLocalCache, "New Cache", -1, false);
            _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.AddExistingLocalCache, "Add Existing Cache", -1, false);
            control.BeginGroup = true;

            control = _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.NewBridge, "New Bridge", -1, true);
            _commandBars1.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlButton, (int)Commands.AddExistingBridge, "Add Existing Bridge", -1, true);
            control.BeginGroup = true;
            
            _commandBars1.Icons = _parentForm.ImageManager.Icons;

            _commandBars1.Options.UseDisabledIcons = true;
            // Button clicks are handled by the parent form, not by this view.
            _commandBars1.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(_parentForm.CommandBars_Execute);
            // Visibility is computed here before the parent form sees the update.
            _commandBars1.UpdateEvent += new AxXtremeCommandBars._DCommandBarsEvents_UpdateEventHandler(_commandBar_UpdateEvent);
  
            // Docking is enabled stretched and the gripper style is removed, so the menu bar
            // behaves as a fixed toolbar across the top.
            _commandBars1.ActiveMenuBar.EnableDocking(XTPToolBarFlags.xtpFlagStretched);
            _commandBars1.ActiveMenuBar.ModifyStyle(XTPCommandBarStyle.xtpToolBarGripper, XTPCommandBarStyle.xtpToolBarNoStyle);

        }
        public void _commandBar_UpdateEvent(object sender, AxXtremeCommandBars._DCommandBarsEvents_UpdateEvent e)
        {
            // Ids from 1201 to 1299 are shifted down by 200 so they hit the same cases as their
            // lower counterparts. For example, 1250 becomes 1050. The control's own Id is left
            // unchanged.
            int ctrlId = e.control.Id;
            if (e.control.Id > 1200 & e.control.Id < 1300) ctrlId -= 200;


            // With an empty tree every flag stays false, so every button handled below is hidden
            // and the parent form is not called.
            bool showCommand = (_gardariaExplorer.Nodes.Count == 0)? false: true;
            bool gardariaServerNodes = false;
            bool localCaches = false;
            bool bridgeNodes = false;
            bool rootNode = false;
            bool inprocNode = false;

            if (showCommand)
            {
                TreeNode selectedNode = _gardariaExplorer.SelectedNode;

                // Each flag tests the selected node's tag against one group of node types: cluster
                // and server related, local caches, bridges, the root, and in-process caches.
                gardariaServerNodes = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_NODE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.SERVER_NODES)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLIENT_NODES)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTERS));

                localCaches = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.LOCAL_CACHE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHE_NODE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CACHES));
                 

                bridgeNodes = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_NODE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGES) 
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHES)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_CACHE_NODE)
                                        || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.BRIDGE_SERVER_NODES));

                rootNode = TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.ROOT);

                inprocNode = (TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.INPROC_CACHES)
                                || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.CLUSTER_INPROC_CACHES)
                                || TreeViewHelper.VerifyTag(selectedNode, GardaRiaExplorerControl.NodeType.INPROC_CLIENT_CACHES));
            }

            // Cases compare the remapped Id. Controls matching no case keep whatever visibility
            // they already had.
            switch (ctrlId)
            {
                case (int)Commands.RefreshCacheTree:
                    {
                        e.control.Visible = gardariaServerNodes;
                        break;
                    }
                case (int)Commands.NewLocalCache:
                case (int)Commands.AddExistingLocalCache:
                    {
                        // The local cache create and add buttons appear for local cache nodes and
                        // also on the root node.
                        e.control.Visible = (localCaches)? true : rootNode;
                        break;
                    }
                case (int)Commands.RefreshInproc:
                    {
                        e.control.Visible = inprocNode;
                        break;
                    }
                case (int)Commands.NewClusteredCache:
                case (int)Commands.AddExistingClusteredCache:
                    {
                        // The clustered cache create and add buttons appear for cluster and server
                        // nodes, or on the root.
                        e.control.Visible = (gardariaServerNodes)? true:rootNode;
                        break;
                    }
                // RefreshCacheServers follows the local cache flag, not the cluster flag.
                case (int)Commands.RefreshCacheServers:
                    {
                        e.control.Visible = localCaches;
                        break;
                    }
                case (int)Commands.RefreshBridges:
                    {
                        e.control.Visible = bridgeNodes;
                        break;
                    }
                case (int)Commands.NewBridge:
                case (int)Commands.AddExistingBridge:
                    {
                        // The bridge create and add buttons appear for any bridge node type, or on
                        // the root.
                        e.control.Visible = (bridgeNodes) ? true : rootNode;
                        break;
                    }
             
                default:
                    break;
            }

            // Runs after the visibility above has been set, so the parent form's handler receives
            // the same event with the control's state already updated.
            if(showCommand) _parentForm._commandBar_UpdateEvent(this,e);
        }


        #endregion	
	}
}
