/*
 * Builds and skins the manager application's main window. The constructor sets the license text of
 * the ActiveX command bar, docking pane and skin framework libraries, creates the static skin
 * framework, builds the controls in InitializeComponent and loads a skin. OnVisibleChanged then
 * applies that skin and the visual themes once the window has a handle. InitializeComponent fills
 * a context menu whose items call this class's click handlers, hooks the command bar's Execute and
 * Update events and the docking pane's attach event, and restores the saved window size and
 * location from the StartupNo, MainWindowSize and MainWindowLocation settings. Two
 * ServiceController fields stand for the cache and bridge Windows services, and the
 * SynchronizeExplorerSelection overloads move the explorer tree's selection to a named node.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Management;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using GardaRiaExplorer = Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorer;
using GardaRiaExplorerView = Alachisoft.GardaRia.ManagerApp.UI.Views.GardaRiaExplorerView;
using Alachisoft.GardaRia.ManagerApp.Utility;
using XtremeDockingPane;
using System.Collections.Specialized;
using Alachisoft.GardaRia.ManagerApp.UI.Backup;
using Alachisoft.GardaRia.Management.ServiceControl;

using Microsoft.Win32;

using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;

using System.Collections.Generic;

using Alachisoft.GardaRia.Common.Parser;

using Alachisoft.GardaRia.Management.JvCache;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
	partial class MainFrame : System.Windows.Forms.Form
	{

        const string statisticsTitle = "Cache Statistics";
        const string serviceName = "TayzGridSvc";
        const string bridgeServiceName = "TGBridgeSvc";

        /// <summary>
        /// Handlers are held in the private _cacheStatusModified field, so only this class can
        /// raise the event.
        /// </summary>
        internal event CacheStatusModified OnCacheStatusModified
        {
            add { _cacheStatusModified += value; }
            remove { _cacheStatusModified -= value; }
        }

        /// <summary>
        /// A field-like event is null while it has no handlers, so code that raises it through this
        /// field must check for null first.
        /// </summary>
        private event CacheStatusModified _cacheStatusModified;

        private GardaRiaExplorerView _gardariaExplorerView;

        private bool _isDirty = false;
        private bool _isHotApplyDirty = false;
        /// <summary>
        /// The _applyConfg and _hotApplyConfg flags are kept apart from the dirty flags so that an
        /// ordinary apply and a hot apply can be tracked on their own.
        /// </summary>
        private bool _applyConfg = false, _hotApplyConfg = false;
        /// <summary>
        /// These flags are set only for the first check of each service, so the first status read
        /// can be handled apart from later changes.
        /// </summary>
        private bool firstBridgeTime = true;
        private bool firstCacheTime = true; 

        bool _isNewProject = false;
        bool _ncServiceEnabled = true;
        bool _ncBridgeServiceEnabled = true;
        /// <summary>
        /// These hold the previous service state, so that the UI is refreshed only when the running
        /// state changes.
        /// </summary>
        bool _servicePrevVal = false;
        bool _bridgeServicePrevVal = false; 
        private AxXtremeCommandBars.AxCommandBars _commandBar;
        private AxXtremeDockingPane.AxDockingPane DockingPaneManager;
        /// <summary>
        /// _skinFramework and _statusBar are static, so every MainFrame shares them, and each new
        /// MainFrame's constructor replaces the skin framework that an earlier one used.
        /// </summary>
        private static AxXtremeSkinFramework.AxSkinFramework _skinFramework;
        private static XtremeCommandBars.StatusBar _statusBar;
        /// <summary>
        /// The service names match the serviceName and bridgeServiceName constants; if one of them
        /// is renamed, the other must change too, or the status and the start/stop commands will
        /// refer to different services.
        /// </summary>
        private ServiceController GardaRia_svc = new System.ServiceProcess.ServiceController("TayzGridSvc");
        /// <summary>
        /// Field initializers run before the constructor body, so both controllers exist before
        /// InitializeComponent runs and before the skin is set up.
        /// </summary>
        private ServiceController NCBridge_svc = new System.ServiceProcess.ServiceController("TGBridgeSvc");
        /// <summary>
        /// These are the names of clustered caches whose configuration differs from the one stored
        /// on the servers.
        /// </summary>
        StringCollection outdatedClusters = new StringCollection();
        private bool isBridgeReset = false;

        private MenuItem _menuAddNode;
        private MenuItem _menuRemoveNode;
        private MenuItem _menuCreateCluster;
        private MenuItem _menuRemoveCluster;
        private MenuItem _menuClientConfig;
        private MenuItem _ctxGrpClientConfig;
        private MenuItem _menuMonitor;
        private MenuItem _menuApply;
        private MenuItem _menuStart;
        private MenuItem _menuStop;
        private MenuItem _menuAddCluster;
        private MenuItem _menuSeparatePerfmon;
        private MenuItem _menuResetConfig;
        private MenuItem _menuCreateCache;
        private MenuItem _menuAddCache;
        private MenuItem _menuReset;
        private AxXtremeCommandBars.AxImageManager axImageManager1;

        private System.ComponentModel.IContainer components;
        private XtremeCommandBars.TabWorkspace _workspace;
        private MenuItem _ctxGrpStats;
        private MenuItem _ctxGrpNode;
        private MenuItem _ctxGrpCluster;
        private MenuItem _ctxGrpConfig;
        private MenuItem _ctxGrpCache;
        private ContextMenu _ctxMenu;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private XtremeDockingPane.Pane _paneClusterExplorer;
        private XtremeCommandBars.CommandBarPopup _menuCluster;
        private XtremeCommandBars.CommandBarPopup _menuCache;
        private XtremeCommandBars.CommandBarPopup _menuView;
        private XtremeCommandBars.CommandBarPopup _newFile;
        private XtremeCommandBars.CommandBarPopup _openFile;
        private XtremeCommandBars.CommandBarPopup _service;
        private XtremeCommandBars.CommandBarPopup _bridgeService;
        private XtremeCommandBars.CommandBarPopup _bridgeMenu;
        private XtremeCommandBars.CommandBarControl _openProject;
        private XtremeCommandBars.CommandBarControl _closeProject;
        private XtremeCommandBars.CommandBarControl _save;
        private XtremeCommandBars.CommandBarControl _saveAs;
        private XtremeCommandBars.CommandBar _clusterBar;
        private XtremeCommandBars.CommandBar _cacheBar;
        private XtremeCommandBars.CommandBar _standardBar;
        private XtremeCommandBars.CommandBar _monitorBar;
        private XtremeCommandBars.CommandBar _serviceBar;
        private XtremeCommandBars.CommandBar _bridgeBar;
        private XtremeCommandBars.CommandBar _bridgeServiceBar;
        private XtremeCommandBars.CommandBarPopup _recentProjects;
        private bool _isClusterToolbarHidden = false;
        private bool _isCacheToolbarHidden = false;
        private bool _isBridgeToolbarHidden = false;
        private SaveFileDialog _saveFileDialog;
        private OpenFileDialog _openFileDialog;
        private bool _startPageLoaded;
        /// <summary>
        /// A second skin framework control, built from stored resource state in
        /// InitializeComponent; the LoadSkin, ApplyWindow and GetColor calls in this class go
        /// through the static _skinFramework instead.
        /// </summary>
        private AxXtremeSkinFramework.AxSkinFramework axSkinFramework1;
        
        public MainFrame()
        {
            // The global license settings of each ActiveX library are filled in before this
            // constructor creates any of their controls.
            XtremeCommandBars.CommandBarsGlobalSettingsClass commandBarGSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
            commandBarGSettings.License = "CommandBars Control Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock.CommandBars.ActiveX.v15.0\r\nVALIDATE-CODE: <COMMANDBARS-VALIDATE-CODE>";
            XtremeDockingPane.DockingPaneGlobalSettingsClass dockingPaneGSettings = new XtremeDockingPane.DockingPaneGlobalSettingsClass();
            dockingPaneGSettings.License = "Docking Panes Control Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock.DockingPane.ActiveX.v15.0\r\nVALIDATE-CODE: <DOCKINGPANE-VALIDATE-CODE>";
            XtremeSkinFramework.SkinFrameworkGlobalSettings skinFrameworkGSettings = new XtremeSkinFramework.SkinFrameworkGlobalSettingsClass();
            skinFrameworkGSettings.License = "Skin Framework Control Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock.SkinFramework.ActiveX.v15.0\r\nVALIDATE-CODE: <SKINFRAMEWORK-VALIDATE-CODE>";
            // The skin framework is created and added to Controls before InitializeComponent, so
            // it exists before any other control is built and can skin them.
            _skinFramework = new AxXtremeSkinFramework.AxSkinFramework();
            ((System.ComponentModel.ISupportInitialize)(_skinFramework)).BeginInit();
            this.Controls.Add(_skinFramework);
            ((System.ComponentModel.ISupportInitialize)(_skinFramework)).EndInit();
            // InitializeComponent reads StartupNo and, on runs after the first, the saved size and
            // location, so those settings must exist with the types it casts them to.
            InitializeComponent();
            // Loading a skin is required before ApplyWindow in OnVisibleChanged can skin this
            // window.
            _skinFramework.LoadSkin("", "");
            // This replaces the ActiveCaptionText back color that InitializeComponent sets;
            // OnVisibleChanged later replaces it again with the skin's button-face color.
            BackColor = System.Drawing.SystemColors.Control;

            // The caption joins the main window title with the server status text, and the same
            // form is used for every run.
            this.Text = AppUtil.GetMainWindowCaption() + AppUtil.ServerStatusCaption;
        }

		/// <summary>
		/// Selects the first tree node named nodeName anywhere under the root. If there is no
		/// match, the selection becomes null. If no project is loaded, the selection is left as it
		/// is.
		/// </summary>
		public void SynchronizeExplorerSelection(string nodeName)
		{
			// The search starts at the root's children, so the root node itself is never matched.
			if (_gardariaExplorerView.GardariaExplorer.RootNode != null)
			{
                _gardariaExplorerView.GardariaExplorer.SelectedNode = TreeViewHelper.FindNodeRecursive(_gardariaExplorerView.GardariaExplorer.RootNode.Nodes, nodeName);
            }
		}

		/// <summary>
		/// Looks for nodeName only beneath the first node named parentNode, so two nodes with the
		/// same name under different parents can be told apart. If there is no match, the current
		/// selection is kept. Any exception is swallowed, so a failed lookup never reaches the
		/// caller.
		/// </summary>
		public void SynchronizeExplorerSelection(string parentNode, string nodeName)
		{
			try
			{
                if (_gardariaExplorerView.GardariaExplorer.RootNode != null)
				{
                    TreeNode match = TreeViewHelper.FindNodeRecursive(_gardariaExplorerView.GardariaExplorer.RootNode.Nodes, parentNode);
					
					if (match != null)
					{
						// The same lookup runs again below with the same arguments; this first
						// call only checks that a match exists, so a miss leaves the selection as
						// it was.
						if(TreeViewHelper.FindNodeRecursive(match.Nodes,nodeName) != null)
						{
							_gardariaExplorerView.GardariaExplorer.SelectedNode = TreeViewHelper.FindNodeRecursive(match.Nodes, nodeName); 
						}
					}
				}
			}
			catch(Exception){}
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Exceptions thrown while disposing are swallowed so that closing the form never
            // fails, even if an ActiveX control throws as it is torn down.
            try
            {
                // disposing is true only when the call comes through Dispose, so the designer
                // components are released then and not when the finalizer runs.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                // base.Dispose sits inside the try, so a failure while the form and its child
                // controls are disposed is swallowed as well.
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }

		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Exposes the shared image list so other views can use the same command icons.
        /// </summary>
        public AxXtremeCommandBars.AxImageManager ImageManager
        {
            get { return axImageManager1; }
        }

      
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base call raises VisibleChanged, so MainFrame_VisibleChanged runs before the
            // skin and themes below are applied. This override runs on every visibility change, so
            // the skin and themes are applied again each time the form is shown.
            base.OnVisibleChanged(e);
            // Apply window skin
            if (this.Visible)
            {
                // The window handle exists only once the form is shown, so the skin is applied
                // here rather than in the constructor. AutoApplyNewWindows then skins dialogs and
                // child windows opened later.
                _skinFramework.ApplyWindow(this.Handle.ToInt32());
                _skinFramework.AutoApplyNewWindows = true;
                // Actually set the client back color
                BackColor =
                    _skinFramework.GetColor(XtremeSkinFramework.XTPColorManagerColor.COLOR_BTNFACE);
                // Set the colors of CommandBar and DockingPane
                this._commandBar.VisualTheme = XtremeCommandBars.XTPVisualTheme.xtpThemeVisualStudio2010;
                this.DockingPaneManager.VisualTheme = XtremeDockingPane.VisualTheme.xtpPaneThemeVisualStudio2010;
                // Set the colors of TabWorkspace class
                this._workspace.AutoTheme = true;

                // On the first run (StartupNo is 0) there is no saved size or location, so the
                // window is maximized instead; InitializeComponent makes the same check. The cast
                // to long requires the setting to be stored as a long, or this throws.
                if ((long)Properties.Settings.Default["StartupNo"] == 0)
                    this.WindowState = FormWindowState.Maximized;
            }
        }

		/// <summary>
		/// Builds the context menu in Index order from 0 to 22, with "-" items as separators
		/// between the refresh, start/stop, statistics, node, cluster, configuration and cache
		/// groups; the two client-config items have Index -1 and are not added to it. On runs after
		/// the first, the MainWindowSize setting is read as a Point and turned into a Size, so a
		/// stored Point of (1024, 768) gives a 1024 by 768 window. Each of the four ActiveX
		/// controls gets BeginInit before its properties are set and EndInit after, and layout
		/// resumes only once all of them have finished.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame));
            this._ctxMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this._menuStart = new System.Windows.Forms.MenuItem();
            this._menuStop = new System.Windows.Forms.MenuItem();
            this._ctxGrpStats = new System.Windows.Forms.MenuItem();
            this._menuMonitor = new System.Windows.Forms.MenuItem();
            this._menuSeparatePerfmon = new System.Windows.Forms.MenuItem();
            this._ctxGrpNode = new System.Windows.Forms.MenuItem();
            this._menuAddNode = new System.Windows.Forms.MenuItem();
            this._menuRemoveNode = new System.Windows.Forms.MenuItem();
            this._ctxGrpCluster = new System.Windows.Forms.MenuItem();
            this._menuCreateCluster = new System.Windows.Forms.MenuItem();
            this._menuAddCluster = new System.Windows.Forms.MenuItem();
            this._menuReset = new System.Windows.Forms.MenuItem();
            this._menuRemoveCluster = new System.Windows.Forms.MenuItem();
            this._ctxGrpConfig = new System.Windows.Forms.MenuItem();
            this._menuApply = new System.Windows.Forms.MenuItem();
            this._menuResetConfig = new System.Windows.Forms.MenuItem();
            this._ctxGrpCache = new System.Windows.Forms.MenuItem();
            this._menuCreateCache = new System.Windows.Forms.MenuItem();
            this._menuAddCache = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this._ctxGrpClientConfig = new System.Windows.Forms.MenuItem();
            this._menuClientConfig = new System.Windows.Forms.MenuItem();
            this._commandBar = new AxXtremeCommandBars.AxCommandBars();
            this.DockingPaneManager = new AxXtremeDockingPane.AxDockingPane();
            this.axImageManager1 = new AxXtremeCommandBars.AxImageManager();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.axSkinFramework1 = new AxXtremeSkinFramework.AxSkinFramework();
            ((System.ComponentModel.ISupportInitialize)(this._commandBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DockingPaneManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImageManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axSkinFramework1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ctxMenu
            // 
            this._ctxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem3,
            this.menuItem4,
            this._menuStart,
            this._menuStop,
            this._ctxGrpStats,
            this._menuMonitor,
            this._menuSeparatePerfmon,
            this._ctxGrpNode,
            this._menuAddNode,
            this._menuRemoveNode,
            this._ctxGrpCluster,
            this._menuCreateCluster,
            this._menuAddCluster,
            this._menuReset,
            this._menuRemoveCluster,
            this._ctxGrpConfig,
            this._menuApply,
            this._menuResetConfig,
            this._ctxGrpCache,
            this._menuCreateCache,
            this._menuAddCache,
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 0;
            this.menuItem3.Text = "Refresh";
            this.menuItem3.Click += new System.EventHandler(_menuRefresh_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "-";
            // 
            // _menuStart
            // 
            this._menuStart.Index = 2;
            this._menuStart.Text = "Start";
            this._menuStart.Click += new System.EventHandler(_menuStart_Click);
            // 
            // _menuStop
            // 
            this._menuStop.Index = 3;
            this._menuStop.Text = "Stop";
            this._menuStop.Click += new System.EventHandler(_menuStop_Click);
            // 
            // _ctxGrpStats
            // 
            this._ctxGrpStats.Index = 4;
            this._ctxGrpStats.Text = "-";
            // 
            // _menuMonitor
            // 
            this._menuMonitor.Index = 5;
            this._menuMonitor.Text = "Statistics...";
            this._menuMonitor.Click += new System.EventHandler(_menuMonitor_Click);
            // 
            // _menuSeparatePerfmon
            // 
            this._menuSeparatePerfmon.Index = 6;
            this._menuSeparatePerfmon.Text = "Statistics in New Window";
            this._menuSeparatePerfmon.Click += new System.EventHandler(_menuSeparatePerfmon_Click);
            // 
            // _ctxGrpNode
            // 
            this._ctxGrpNode.Index = 7;
            this._ctxGrpNode.Text = "-";
            // 
            // _menuAddNode
            // 
            this._menuAddNode.Index = 8;
            this._menuAddNode.Text = "Add Node...";
            // 
            // _menuRemoveNode
            // 
            this._menuRemoveNode.Index = 9;
            this._menuRemoveNode.Text = "Remove Node";
            this._menuRemoveNode.Click += new System.EventHandler(_menuRemoveNode_Click);
            // 
            // _ctxGrpCluster
            // 
            this._ctxGrpCluster.Index = 10;
            this._ctxGrpCluster.Text = "-";
            // 
            // _menuCreateCluster
            // 
            this._menuCreateCluster.Index = 11;
            this._menuCreateCluster.Text = "Create New Clustered Cache...";
            this._menuCreateCluster.Click += new System.EventHandler(CreateCluster_Click);
            // 
            // _menuAddCluster
            // 
            this._menuAddCluster.Index = 12;
            this._menuAddCluster.Text = "Add Existing Clustered Cache...";
            this._menuAddCluster.Click += new System.EventHandler(AddCluster_Click);
            // 
            // _menuReset
            // 
            this._menuReset.Index = 13;
            this._menuReset.Text = "Reset";
            this._menuReset.Click += new System.EventHandler(_menuReset_Click);
            // 
            // _menuRemoveCluster
            // 
            this._menuRemoveCluster.Index = 14;
            this._menuRemoveCluster.Text = "Remove";
            this._menuRemoveCluster.Click += new System.EventHandler(_menuRemoveCluster_Click);
            // 
            // _ctxGrpConfig
            // 
            this._ctxGrpConfig.Index = 15;
            this._ctxGrpConfig.Text = "-";
            // 
            // _menuApply
            // 
            this._menuApply.Index = 16;
            this._menuApply.Text = "Apply Configuration";
            this._menuApply.Click += new System.EventHandler(_menuApply_Click);
            // 
            // _menuResetConfig
            // 
            this._menuResetConfig.Index = 17;
            this._menuResetConfig.Text = "Reset Configuration";
            this._menuResetConfig.Click += new System.EventHandler(_menuResetConfig_Click);
            // 
            // _ctxGrpCache
            // 
            this._ctxGrpCache.Index = 18;
            this._ctxGrpCache.Text = "-";
            // 
            // _menuCreateCache
            // 
            this._menuCreateCache.Index = 19;
            this._menuCreateCache.Text = "Create New Cache...";
            this._menuCreateCache.Click += new System.EventHandler(_menuCreateCache_Click);
            // 
            // _menuAddCache
            // 
            this._menuAddCache.Index = 20;
            this._menuAddCache.Text = "Add Existing Cache...";
            this._menuAddCache.Click += new System.EventHandler(_menuAddCache_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 21;
            this.menuItem1.Text = "Start Node";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 22;
            this.menuItem2.Text = "Stop Node";
            // 
            // _ctxGrpClientConfig
            // 
            this._ctxGrpClientConfig.Index = -1;
            this._ctxGrpClientConfig.Text = "";
            // 
            // _menuClientConfig
            // 
            this._menuClientConfig.Index = -1;
            this._menuClientConfig.Text = "";
            // 
            // _commandBar
            // 
            this._commandBar.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this._commandBar.Enabled = true;
            this._commandBar.Location = new System.Drawing.Point(600, 240);
            this._commandBar.Name = "_commandBar";
            this._commandBar.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_commandBar.OcxState")));
            this._commandBar.Size = new System.Drawing.Size(24, 24);
            this._commandBar.TabIndex = 9;
            this._commandBar.UpdateEvent += new AxXtremeCommandBars._DCommandBarsEvents_UpdateEventHandler(_commandBar_UpdateEvent);
            this._commandBar.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.CommandBars_Execute);
            // 
            // DockingPaneManager
            // 
            this.DockingPaneManager.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.DockingPaneManager.Enabled = true;
            this.DockingPaneManager.Location = new System.Drawing.Point(680, 288);
            this.DockingPaneManager.Name = "DockingPaneManager";
            this.DockingPaneManager.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("DockingPaneManager.OcxState")));
            this.DockingPaneManager.Size = new System.Drawing.Size(24, 24);
            this.DockingPaneManager.TabIndex = 2;
            this.DockingPaneManager.AttachPaneEvent += new AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEventHandler(this.AttachPaneEvent);
            // 
            // axImageManager1
            // 
            this.axImageManager1.Enabled = true;
            this.axImageManager1.Location = new System.Drawing.Point(16, 8);
            this.axImageManager1.Name = "axImageManager1";
            this.axImageManager1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImageManager1.OcxState")));
            this.axImageManager1.Size = new System.Drawing.Size(24, 24);
            this.axImageManager1.TabIndex = 13;
            //
            // _saveFileDialog
            //
            this._saveFileDialog.Filter = "GardaRia Project Files (*.ncproj)|*.ncproj|All files (*.*)|*.*";
            this._saveFileDialog.RestoreDirectory = true;
            this._saveFileDialog.SupportMultiDottedExtensions = true;
            this._saveFileDialog.Title = "Save project";
            this._saveFileDialog.ValidateNames = false;
            //
            // _openFileDialog
            //
            this._openFileDialog.Filter = "GardaRia Project Files (*.ncproj)|*.ncproj|All files (*.*)|*.*";
            this._openFileDialog.RestoreDirectory = true;
            this._openFileDialog.Title = "Open project";
            // 
            // axSkinFramework1
            // 
            this.axSkinFramework1.Enabled = true;
            this.axSkinFramework1.Location = new System.Drawing.Point(667, 114);
            this.axSkinFramework1.Name = "axSkinFramework1";
            this.axSkinFramework1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSkinFramework1.OcxState")));
            this.axSkinFramework1.Size = new System.Drawing.Size(24, 24);
            this.axSkinFramework1.TabIndex = 15;
            // 
            // MainFrame
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.axSkinFramework1);
            this.Controls.Add(this.axImageManager1);
            this.Controls.Add(this._commandBar);
            this.Controls.Add(this.DockingPaneManager);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainFrame";
            if ((long)Properties.Settings.Default["StartupNo"] > 0)
            {
                this.Size = new System.Drawing.Size((System.Drawing.Point)Properties.Settings.Default["MainWindowSize"]);
                this.Location = new System.Drawing.Point(((System.Drawing.Point)Properties.Settings.Default["MainWindowLocation"]).X, ((System.Drawing.Point)Properties.Settings.Default["MainWindowLocation"]).Y);
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
            }

            this.Load += new System.EventHandler(this.MainFrame_Load);
            this.VisibleChanged += new System.EventHandler(this.MainFrame_VisibleChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFrame_Closing);

            ((System.ComponentModel.ISupportInitialize)(this._commandBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DockingPaneManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImageManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axSkinFramework1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion	
	}
}
