/*
 * A borderless MDI child form that edits one bridge's configuration across three tabs: main
 * settings, target caches and options. The constructor fetches the configuration by ID, and Load
 * builds three tab controls that all share that one configuration object. The form counts as dirty
 * when any tab control is dirty. Saving validates every tab, copies values from the dirty controls
 * into the shared configuration and hands it to the application document. Refresh and
 * ResetSettings reload the configuration from AppManager and push it back into the controls, and
 * closing a dirty form prompts to save and can cancel the close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs;
using Alachisoft.GardaRia.ManagerApp.Exceptions;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
    /// <summary>
    /// Tabbed editor for a single bridge; most members use the three tab controls, which stay null
    /// until the Load event has run.
    /// </summary>
    internal class BridgeTabbedView : System.Windows.Forms.Form , IView
    {
        protected System.Windows.Forms.TabControl _tabBridge;
        protected System.Windows.Forms.TabPage _tabPageBridge;
        protected System.Windows.Forms.TabPage _tabPageTargetCache;
        protected System.Windows.Forms.TabPage _tabPageOptions;

        protected BridgeCfgControl _bridgeMainCtrl;
        protected BridgeTargetControl _targetControl;
        protected BridgeOptionsControl _optionsControl;
        /// <summary>
        /// Holds the same value as _bridgeID; ResetSettings looks the configuration up by this
        /// field, while the constructor and Refresh use _bridgeID.
        /// </summary>
        protected string _bridgeName;

        protected BridgeConfiguration _bridge;
        /// <summary>
        /// Window caption source used by UpdateUI; only the ID property sets it, not the
        /// constructor.
        /// </summary>
        protected string _id;
        protected string _bridgeID;
        /// <summary>
        /// Only the Parent property reads or writes this; the rest of the form reaches the main
        /// window by casting MdiParent.
        /// </summary>
        private MainFrame _parent;
        /// <summary>
        /// Started state from construction, passed to each tab's PopulatePageProperties once during
        /// Load.
        /// </summary>
        private bool isStarted;
        protected System.ComponentModel.Container components = null;

        /// <param name="bridgeID"></param>
        public BridgeTabbedView(string bridgeID, bool started)
        {
            _bridgeName = bridgeID;

            _bridgeID = bridgeID;
            isStarted = started;
            // The configuration is fetched before InitializeComponent, and the same instance is
            // later given to all three tab controls, so SaveSettings changes it in place.
            _bridge = AppManager.GetBridgeConfiguration(_bridgeID);

            InitializeComponent();
        }

        /// <param name="disposing"></param>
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
        /// Builds the tab control with three empty flat-button pages and wires the Load, Activated
        /// and Closing handlers; the pages get their content later, in BridgeTabbedView_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BridgeTabbedView));
            this._tabBridge = new TabControl();
            this._tabPageBridge = new System.Windows.Forms.TabPage();
            this._tabPageTargetCache = new System.Windows.Forms.TabPage();
            this._tabPageOptions = new System.Windows.Forms.TabPage();
            this._tabBridge.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabBridge
            // 
            this._tabBridge.AllowDrop = true;
            this._tabBridge.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this._tabBridge.Controls.Add(this._tabPageBridge);
            this._tabBridge.Controls.Add(this._tabPageTargetCache);
            this._tabBridge.Controls.Add(this._tabPageOptions);
            this._tabBridge.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabBridge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tabBridge.Location = new System.Drawing.Point(0, 0);
            this._tabBridge.Name = "_tabBridge";
            this._tabBridge.SelectedIndex = 0;
            this._tabBridge.Size = new System.Drawing.Size(600, 504);
            this._tabBridge.TabIndex = 0;
            this._tabBridge.SelectedIndexChanged += new System.EventHandler(this._tabCluster_SelectedIndexChanged);
            // 
            // _tabPageBridge
            // 
            this._tabPageBridge.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageBridge.Location = new System.Drawing.Point(4, 25);
            this._tabPageBridge.Name = "_tabPageBridge";
            this._tabPageBridge.Size = new System.Drawing.Size(592, 475);
            this._tabPageBridge.TabIndex = 0;
            this._tabPageBridge.Text = "Main";
            this._tabPageBridge.UseVisualStyleBackColor = true;
            // 
            // _tabPageTargetCache
            // 
            this._tabPageTargetCache.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageTargetCache.Location = new System.Drawing.Point(4, 25);
            this._tabPageTargetCache.Name = "_tabPageTargetCache";
            this._tabPageTargetCache.Size = new System.Drawing.Size(592, 475);
            this._tabPageTargetCache.TabIndex = 1;
            this._tabPageTargetCache.Text = "Bridge Caches";
            this._tabPageTargetCache.UseVisualStyleBackColor = true;
            // 
            // _tabPageOptions
            // 
            this._tabPageOptions.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageOptions.Location = new System.Drawing.Point(4, 25);
            this._tabPageOptions.Name = "_tabPageOptions";
            this._tabPageOptions.Size = new System.Drawing.Size(592, 475);
            this._tabPageOptions.TabIndex = 2;
            this._tabPageOptions.Text = "Options";
            this._tabPageOptions.UseVisualStyleBackColor = true;
            // 
            // BridgeTabbedView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(600, 504);
            this.Controls.Add(this._tabBridge);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BridgeTabbedView";

            this.Load += new System.EventHandler(this.BridgeTabbedView_Load);
            this.Activated += new System.EventHandler(this.BridgeTabbedView_Activated);
            this.Closing += new CancelEventHandler(OnClosing);

            this._tabBridge.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Requires the form to be an MDI child of a MainFrame; it keeps the explorer selection in
        /// step with the bridge being shown.
        /// </summary>
        private void BridgeTabbedView_Activated(object sender, EventArgs e)
        {
            ((MainFrame)this.MdiParent).SynchronizeExplorerSelection(this._bridgeID);
        }

        protected virtual void BridgeTabbedView_Load(object sender, System.EventArgs e)
        {
            // All three controls receive the same _bridge instance and this form as owner.
            _bridgeMainCtrl = new BridgeCfgControl(_bridgeID, _bridge, this);
            _targetControl = new BridgeTargetControl(_bridge, this);
            _optionsControl = new BridgeOptionsControl(_bridge, this);

            this._tabPageBridge.Controls.Add(this._bridgeMainCtrl);
            this._tabPageTargetCache.Controls.Add(this._targetControl);
            this._tabPageOptions.Controls.Add(this._optionsControl);

            // Each control is filled from the started state first and then given the MDI parent as
            // its main window.
            this._bridgeMainCtrl.PopulatePageProperties(isStarted);
            this._bridgeMainCtrl.MainWindow = (MainFrame)this.MdiParent;
            this._targetControl.PopulatePageProperties(isStarted);
            this._targetControl.MainWindow = (MainFrame)this.MdiParent;
            this._optionsControl.PopulatePageProperties(isStarted);
            this._optionsControl.MainWindow = (MainFrame)this.MdiParent;

            this.AutoScroll = true;
            this._tabPageBridge.AutoScroll = true;
            this._tabPageTargetCache.AutoScroll = true;
            this._optionsControl.AutoScroll = true;

            // Sets the caption through UpdateUI now that the controls exist and IsDirty can be
            // read.
            this.LoadNewSettings();
        }

        protected void SetTagPageAutoScrollOn()
        {
            this._tabPageBridge.AutoScroll = true;
        }

        /// <summary>
        /// Turns scrolling off on the main and target pages, while SetTagPageAutoScrollOn turns it
        /// back on only for the main page.
        /// </summary>
        protected void SetTagPageAutoScrollOff()
        {
            this._tabPageTargetCache.AutoScroll = false;
            this._tabPageBridge.AutoScroll = false;
        }

        #region	IView Members

        public virtual bool IsDirty
        {
            get
            {
                // True when any tab is dirty, for example when only the options tab has been
                // edited.
                bool isDirty = _bridgeMainCtrl.IsDirty || _targetControl.IsDirty || _optionsControl.IsDirty;
                return isDirty;
            }
            set
            {

                // Setting a value applies it to all three controls, so assigning false clears
                // every tab's flag at once.
                _bridgeMainCtrl.IsDirty = value;
                _targetControl.IsDirty = value;
                _optionsControl.IsDirty = value;
            }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public void UpdateUI()
        {
            // With ID "b1" and pending edits the caption becomes "b1*"; it drops back to "b1" once
            // IsDirty turns false.
            if (this.IsDirty) this.Text = this.ID + "*";
            else this.Text = this.ID;
            this.Tag = this.ID;

        }

        public virtual void LoadNewSettings()
        {
            this.UpdateUI();
        }

        public virtual void SaveSettings()
        {
            // Validation pass over every control on every page, and only ViewTab instances are
            // checked; it runs before any value is copied, so a failure leaves the configuration
            // unchanged.
            foreach (TabPage tabPage in this._tabBridge.TabPages)
                foreach (Control ctrl in tabPage.Controls)
                {
                    try
                    {
                        if (ctrl is ViewTab) ((ViewTab)ctrl).ValidateUserInput();
                    }
                    catch (InvalidUserInputException ex)
                    {
                        // Switches to the tab that holds the invalid input before the exception
                        // goes back to the caller.
                        this.Focus();
                        this._tabBridge.SelectedTab = tabPage;
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }

            // Main-tab values are copied only when that tab changed.
            if (this._bridgeMainCtrl.IsDirty)
            {
                this._bridge.BridgePort = _bridgeMainCtrl.BridgePort;
                this._bridge.QueueConfig.Size = _bridgeMainCtrl.QueueSize;
                this._bridge.QueueConfig.OptimizationEnabled = _bridgeMainCtrl.Optimized;
                this._bridge.ReplicatorVirtualQueueSize = _bridgeMainCtrl.ReplicatorQueueSize;
                if (this._bridge.TargetCacheConfigList != null && this._bridge.TargetCacheConfigList.Count > 0)
                {

                    // Every target cache gets the bridge's replicator queue size, so the bridge
                    // and each target hold the same value after a save.
                    IEnumerator target_enu = this._bridge.TargetCacheConfigList.GetEnumerator();
                    while (target_enu.MoveNext())
                    {
                        TargetCacheCofiguration targetCacheConfig = target_enu.Current as TargetCacheCofiguration;
                        targetCacheConfig.ReplicatorVirtualQueueSize = _bridgeMainCtrl.ReplicatorQueueSize;
                    }
                }
                this._bridgeMainCtrl.IsDirty = false;
            }


            // Only the target cache whose CacheID matches the control's selected cache is updated;
            // the loop stops at the first match.
            if (this._targetControl.IsDirty)
            {
                if (this._bridge.TargetCacheConfigList != null && this._bridge.TargetCacheConfigList.Count > 0)
                {
                    IEnumerator target_enu = this._bridge.TargetCacheConfigList.GetEnumerator();
                    // Starts at -1 and is incremented before each use, so it indexes the list
                    // position of the current enumerator item.
                    int index = -1;
                    while (target_enu.MoveNext())
                    {
                        index += 1;
                        TargetCacheCofiguration targetCacheConfig = target_enu.Current as TargetCacheCofiguration;
                        if (targetCacheConfig.CacheID == _targetControl.SelectedTargetCache)
                        {
                            this._bridge.TargetCacheConfigList[index].ConnectionRetryInterval = _targetControl.RetryInterval;
                            this._bridge.TargetCacheConfigList[index].BulkSize = _targetControl.Bulksize;
                            break;
                        }
                    }
                }
                // The flag is cleared even when no cache ID matched and nothing was copied.
                this._targetControl.IsDirty = false;
            }

            if (this._optionsControl.IsDirty)
            {
                this._bridge.PerfCounterConfig.PerfEnabled = _optionsControl.PerfEnabled;
                this._optionsControl.IsDirty = false;
            }
            // The configuration is handed to the document on every call, including when no tab was
            // dirty.
            AppManager.Document.UpdateBridgeConfiguration(_bridgeID, _bridge);

            // The dirty flags have been cleared by now, so the caption loses its asterisk.
            this.UpdateUI();

        }

        public void ShowBridgeCfg()
        {
            _tabBridge.SelectedTab = _tabPageBridge;
        }

        public void ShowBridgeNoderCfg()
        {
        }

        /// <summary>
        /// Reads a fresh configuration into a local variable; _bridge itself is not replaced here.
        /// </summary>
        public virtual void Refresh(bool started)
        {
            BridgeConfiguration bridge = AppManager.GetBridgeConfiguration(_bridgeID);

            this._bridgeMainCtrl.ResetBridgeSettings(bridge);
            // The target tab is reset only when the bridge has at least one target cache entry.
            if (bridge.TargetCacheConfig != null && bridge.TargetCacheConfig.Length > 0) this._targetControl.ResetBridgeSettings(bridge);
            this._optionsControl.ResetBridgeSettings(bridge);

            this._bridgeMainCtrl.Refresh(started);
            // The started state is set on the target control before that control refreshes.
            this._targetControl.BridgeStarted = started;
            this._targetControl.Refresh(started);
            this._optionsControl.Refresh(started);
            this.UpdateUI();

            // Bridge status is updated last, after every tab has refreshed and the caption is
            // updated.
            _bridgeMainCtrl.UpdateBridgeStatus(started);
        }

        public void ResetSettings()
        {
            // Replaces the shared configuration, then resets every tab unconditionally, which
            // discards unsaved edits.
            this._bridge = AppManager.GetBridgeConfiguration(_bridgeName);
            this._bridgeMainCtrl.ResetBridgeSettings(_bridge);
            this._targetControl.ResetBridgeSettings(_bridge);
            this._optionsControl.ResetBridgeSettings(this._bridge);
            this.LoadNewSettings();
        }

        #endregion

        protected void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.IsDirty)
            {
                // Asks about saving only when some tab is dirty; choosing No lets the form close
                // without saving.
                DialogResult btnClicked = MessageBox.Show(this, "Do you want to save the changes you made to " + this._bridge.ID + "?", "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (btnClicked == DialogResult.Yes)
                {
                    // The main window saves first, and this form saves only if that returns true;
                    // otherwise the close is cancelled.
                    if (((MainFrame)this.MdiParent).SaveSettings())
                    {
                        try
                        {
                            this.SaveSettings();
                        }
                        catch (InvalidUserInputException ex)
                        {
                            // Invalid input keeps the form open so it can be corrected; any other
                            // exception from SaveSettings is not caught here.
                            UIShell.ErrorBox(this, ex.Message);
                            e.Cancel = true;
                        }
                    }
                    else
                        e.Cancel = true;
                }
                else if (btnClicked == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _tabCluster_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Provides access to the parent MainWindow object.
        /// </summary>
        public MainFrame Parent
        {
            // Only stores and returns the field; nothing in this class assigns it.
            get { return this._parent; }
            set { this._parent = value; }
        }
    }
}
