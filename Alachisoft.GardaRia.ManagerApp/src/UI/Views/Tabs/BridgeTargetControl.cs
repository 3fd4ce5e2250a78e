/*
 * Shows and edits the bulk operation size and connection retry interval for each target cache of
 * one bridge configuration, using one pair of numeric editors shared by all caches.
 * PopulatePageProperties fills the combo box with cache IDs, snapshots every cache's values into
 * alPreviousState and loads the first cache. Each selection change writes the editor values back
 * into the cache named by previousCluster, then loads the newly chosen cache, so edits are kept in
 * the configuration object itself. ResetBridgeSettings can put the snapshot back before switching
 * to a new configuration. Refresh enables the editors based on the started state and the
 * BridgeStarted lock.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using Alachisoft.GardaRia.Bridging.Configuration;

    /// <summary>
    /// Tab page for a bridge's target caches; it edits the BridgeConfiguration it holds in place
    /// and reports edits through IsDirty.
    /// </summary>
    internal class BridgeTargetControl : ViewTab
    {
        #region	/                 --- Fields And Constants ---           /

        /// <summary>
        /// Started state passed to PopulatePageProperties, reused by the selection handler so a
        /// later selection does not re-enable the editors of a running bridge.
        /// </summary>
        private bool isBridgeStarted;

        private Label _lblTop;
        private Label _lblTargetCache;
        /// <summary>
        /// Set through MainWindow; StartStopBridge and ResetBridgeSettings dereference it, so it
        /// must be assigned before either runs.
        /// </summary>
        private MainFrame _mainWindow;
        /// <summary>
        /// Configuration being edited; KeepTargetCacheAttribs writes editor values straight into
        /// its TargetCacheConfigList entries.
        /// </summary>
        private BridgeConfiguration _bridge;
        private string _bridgeID;
        private ToolTip toolTip;
        private Panel _pnlQueue;
        private Label _labelBulk;
        private NumericUpDown _nudBulkSize;
        private Label _lblBulkSize;
        private Label _lblKB;
        private Label _lblConnectionRetryDescr;
        private NumericUpDown _nudOperationReplicationInterval;
        private Label _lblConnectionRetryInterval;
        private Label label2;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Snapshot strings, one per cache at the same index as TargetCacheConfigList, filled by
        /// StoreTargetCacheAttribsState and emptied by RestorePrevoiusTargetCacheAttribsState.
        /// </summary>
        private ArrayList alPreviousState = new ArrayList();

        /// <summary>
        /// Lock flag separate from isBridgeStarted: while true, Refresh disables both editors
        /// whatever started state it is given.
        /// </summary>
        private bool bridgeStarted = false;

        #endregion

        private ComboBox _cbxCacheName;
        /// <summary>
        /// ID of the cache whose values the editors currently hold; an empty string or an unknown
        /// ID makes KeepTargetCacheAttribs write nothing.
        /// </summary>
        private string previousCluster = "";

        #region	/                 --- Constructors ---           /

        /// <summary>
        /// Default constructor; required for windows forms designer.
        /// </summary>
        public BridgeTargetControl()
            : base(null)
        {
            // The parent is null here and no configuration is stored, so PopulatePageProperties
            // would fail on the null configuration.
            this.InitializeComponent();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public BridgeTargetControl(BridgeConfiguration config, IView parent)
            : base(parent)
        {
            this.InitializeComponent();
            this._bridge = config;
        }


        /// <summary>
		/// Clean up resources.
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

        #endregion

        #region	/                 --- Windows Form Designer generated code ---           /
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._lblTop = new System.Windows.Forms.Label();
            this._lblTargetCache = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._nudBulkSize = new System.Windows.Forms.NumericUpDown();
            this._nudOperationReplicationInterval = new System.Windows.Forms.NumericUpDown();
            this._pnlQueue = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this._lblConnectionRetryDescr = new System.Windows.Forms.Label();
            this._lblConnectionRetryInterval = new System.Windows.Forms.Label();
            this._lblKB = new System.Windows.Forms.Label();
            this._labelBulk = new System.Windows.Forms.Label();
            this._lblBulkSize = new System.Windows.Forms.Label();
            this._cbxCacheName = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this._nudBulkSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudOperationReplicationInterval)).BeginInit();
            this._pnlQueue.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblTop
            // 
            this._lblTop.Location = new System.Drawing.Point(21, 14);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(432, 16);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Caches which are connected to bridge.";
            // 
            // _lblTargetCache
            // 
            this._lblTargetCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTargetCache.Location = new System.Drawing.Point(21, 38);
            this._lblTargetCache.Name = "_lblTargetCache";
            this._lblTargetCache.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTargetCache.Size = new System.Drawing.Size(144, 16);
            this._lblTargetCache.TabIndex = 1;
            this._lblTargetCache.Text = "Bridge Caches:";
            this._lblTargetCache.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudBulkSize
            // 
            this._nudBulkSize.Location = new System.Drawing.Point(174, 46);
            this._nudBulkSize.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this._nudBulkSize.Name = "_nudBulkSize";
            this._nudBulkSize.Size = new System.Drawing.Size(56, 21);
            this._nudBulkSize.TabIndex = 3;
            this.toolTip.SetToolTip(this._nudBulkSize, "Specifies the default timeout in seconds for all cluster operations.");
            this._nudBulkSize.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // _nudOperationReplicationInterval
            // 
            this._nudOperationReplicationInterval.Location = new System.Drawing.Point(174, 114);
            this._nudOperationReplicationInterval.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this._nudOperationReplicationInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudOperationReplicationInterval.Name = "_nudOperationReplicationInterval";
            this._nudOperationReplicationInterval.Size = new System.Drawing.Size(56, 21);
            this._nudOperationReplicationInterval.TabIndex = 5;
            this.toolTip.SetToolTip(this._nudOperationReplicationInterval, "Specifies the interval in seconds for nodes in the cluster to publish their statis" +
        "tics to other nodes in the cluster.");
            this._nudOperationReplicationInterval.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this._nudOperationReplicationInterval.Validated += new System.EventHandler(this.OnValidated);
            this._nudOperationReplicationInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _pnlQueue
            // 
            this._pnlQueue.Controls.Add(this.label2);
            this._pnlQueue.Controls.Add(this._lblConnectionRetryDescr);
            this._pnlQueue.Controls.Add(this._nudOperationReplicationInterval);
            this._pnlQueue.Controls.Add(this._lblConnectionRetryInterval);
            this._pnlQueue.Controls.Add(this._lblKB);
            this._pnlQueue.Controls.Add(this._nudBulkSize);
            this._pnlQueue.Controls.Add(this._labelBulk);
            this._pnlQueue.Location = new System.Drawing.Point(19, 60);
            this._pnlQueue.Name = "_pnlQueue";
            this._pnlQueue.Size = new System.Drawing.Size(432, 202);
            this._pnlQueue.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(236, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 16);
            this.label2.TabIndex = 36;
            this.label2.Text = "sec";
            // 
            // _lblConnectionRetryDescr
            // 
            this._lblConnectionRetryDescr.Location = new System.Drawing.Point(2, 79);
            this._lblConnectionRetryDescr.Name = "_lblConnectionRetryDescr";
            this._lblConnectionRetryDescr.Size = new System.Drawing.Size(427, 27);
            this._lblConnectionRetryDescr.TabIndex = 31;
            this._lblConnectionRetryDescr.Text = "Specifes interval between two consecutive retries to connect with target cache, i" +
        "f not already connected.";
            // 
            // _lblConnectionRetryInterval
            // 
            this._lblConnectionRetryInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblConnectionRetryInterval.Location = new System.Drawing.Point(2, 114);
            this._lblConnectionRetryInterval.Name = "_lblConnectionRetryInterval";
            this._lblConnectionRetryInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblConnectionRetryInterval.Size = new System.Drawing.Size(166, 16);
            this._lblConnectionRetryInterval.TabIndex = 29;
            this._lblConnectionRetryInterval.Text = "Connection Retry Interval:";
            this._lblConnectionRetryInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblKB
            // 
            this._lblKB.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblKB.Location = new System.Drawing.Point(236, 48);
            this._lblKB.Name = "_lblKB";
            this._lblKB.Size = new System.Drawing.Size(55, 16);
            this._lblKB.TabIndex = 28;
            this._lblKB.Text = "KB";
            // 
            // _labelBulk
            // 
            this._labelBulk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelBulk.Location = new System.Drawing.Point(2, 46);
            this._labelBulk.Name = "_labelBulk";
            this._labelBulk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._labelBulk.Size = new System.Drawing.Size(125, 16);
            this._labelBulk.TabIndex = 23;
            this._labelBulk.Text = "Bulk Operation Size:";
            this._labelBulk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblBulkSize
            // 
            this._lblBulkSize.Location = new System.Drawing.Point(21, 68);
            this._lblBulkSize.Name = "_lblBulkSize";
            this._lblBulkSize.Size = new System.Drawing.Size(427, 37);
            this._lblBulkSize.TabIndex = 27;
            this._lblBulkSize.Text = "Specify an upper limit on the size of the bundled operation that is to be replicat" +
        "ed on Target Cache.";
            // 
            // _cbxCacheName
            // 
            this._cbxCacheName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxCacheName.FormattingEnabled = true;
            this._cbxCacheName.Location = new System.Drawing.Point(193, 37);
            this._cbxCacheName.Name = "_cbxCacheName";
            this._cbxCacheName.Size = new System.Drawing.Size(121, 21);
            this._cbxCacheName.TabIndex = 1;
            this._cbxCacheName.SelectedIndexChanged += new System.EventHandler(this._cbxCacheName_SelectedIndexChanged);
            // 
            // BridgeTargetControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._cbxCacheName);
            this.Controls.Add(this._lblBulkSize);
            this.Controls.Add(this._pnlQueue);
            this.Controls.Add(this._lblTop);
            this.Controls.Add(this._lblTargetCache);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BridgeTargetControl";
            this.Size = new System.Drawing.Size(456, 632);
            ((System.ComponentModel.ISupportInitialize)(this._nudBulkSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudOperationReplicationInterval)).EndInit();
            this._pnlQueue.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region	/                 --- Properties ---           /

        public string SelectedTargetCache
        {
            // Needs a selected item; with no selection SelectedItem is null and this throws.
            get { return this._cbxCacheName.SelectedItem.ToString(); }
        }

        /// <summary>
        /// Whole-number value currently in the bulk editor, which may not yet have been written to
        /// any cache.
        /// </summary>
        public int Bulksize
        {
            get
            {
                return Convert.ToInt32(_nudBulkSize.Value);
            }
        }

        public int RetryInterval
        {
            get
            {
                return Convert.ToInt32(_nudOperationReplicationInterval.Value);
            }
        }

        /// <summary>
        /// Returns the live snapshot list, not a copy, so a restore that clears it also empties
        /// what callers hold.
        /// </summary>
        public ArrayList GetTargetCachePrevoiusAtrribs
        {
            get
            {
                return this.alPreviousState;
            }
        }

        /// <summary>
        /// method to populate all the information in Page
        /// </summary>
        public void PopulatePageProperties(bool isStarted)
        {            
            this.isBridgeStarted = isStarted;
            // Re-enabled in case an earlier call with no caches disabled it.
            this._cbxCacheName.Enabled = true;
            if (_bridge.TargetCacheConfigList != null && _bridge.TargetCacheConfigList.Count > 0)
            {
                // Snapshots every cache's values before any editing, so
                // RestorePrevoiusTargetCacheAttribsState can put them back later.
                this.StoreTargetCacheAttribsState(_bridge);
                // Lifts the lock set by an earlier empty-list call, so the editors follow
                // isStarted again.
                BridgeStarted = false;
                // Cleared first so repeated calls do not add duplicate IDs.
                this._cbxCacheName.Items.Clear();
                foreach (TargetCacheCofiguration cache in this._bridge.TargetCacheConfigList)
                {
                    this._cbxCacheName.Items.Add(cache.CacheID.ToString());
                }
                // Setting the selection raises SelectedIndexChanged, which saves the editor values
                // and loads those of the selected cache.
                this._cbxCacheName.SelectedItem = this._bridge.TargetCacheConfigList[0].CacheID;
                // The first cache's values are also set directly, so the editors show them even if
                // the selection handler did not load them.
                this._nudOperationReplicationInterval.Value = this._bridge.TargetCacheConfigList[0].ConnectionRetryInterval;
                this._nudBulkSize.Value = this._bridge.TargetCacheConfigList[0].BulkSize;

                // Handlers are attached only after the first cache's values are loaded, so loading
                // does not mark the page dirty.
                this._nudBulkSize.ValueChanged += new System.EventHandler(this.OnChangeValue);
                this._nudOperationReplicationInterval.ValueChanged += new System.EventHandler(this.OnChangeValue);
            }
            else
            {
                this._cbxCacheName.Items.Add("No cache available");
                this._cbxCacheName.Enabled = false;
                // With no target caches, this flag locks the editors, so the Refresh(isStarted)
                // below cannot enable them again.
                BridgeStarted = true;
                // With the lock set, this leaves both editors disabled.
                Refresh(false);
            }

            // Applies the started state; with caches present and the bridge not started, e.g.
            // isStarted false, the editors become enabled.
            this.Refresh(isStarted);
        }

        
        /// <summary>
        /// Selects this view's node under "Bridges" in the main window, then starts or stops the
        /// bridge there.
        /// </summary>
        private void StartStopBridge(object sender, EventArgs e)
        {
            Button Item = (Button)sender;
            this._mainWindow.SelectNode(this.View.ID, "Bridges");
            // The action depends on the button's caption, including its mnemonic ampersand.
            if (Item.Text == "&Start")
            {
                this._mainWindow.StartBridge();
            }
            else
            {
                this._mainWindow.StopBridge();
            }
        } 

        public MainFrame MainWindow
        {
            set { this._mainWindow = value; }
			get { return this._mainWindow; }
        }

        /// <summary>
        /// Attached to both editors' ValueChanged in PopulatePageProperties.
        /// </summary>
        private void OnChangeValue(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }

        private void OnValidated(object sender, EventArgs e)
        {
            NumericUpDown nudControl = (NumericUpDown)sender;
            // Reading Value makes the control parse any typed text and clamp it to its range (bulk
            // size 0 to 60000 KB, retry interval 1 to 600 sec), so the typed entry is committed.
            nudControl.Value = nudControl.Value;  // Accept entry
        }

        /// <summary>
        /// Any typed character marks the page dirty, even one that leaves the value unchanged.
        /// </summary>
        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            this.IsDirty = true;
        }
        private void OnPathChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Resets the properties set for configuration.
        /// </summary>
        /// <param name="bridgeConfig">bridge configuration to show on the page</param>
        public override void ResetBridgeSettings(Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration bridgeConfig)
        {
            // The snapshot is put back on the configuration it was taken from, before the page
            // takes the new one and PopulatePageProperties replaces the snapshot.
            if (this._mainWindow.IsBridgeReset)
                RestorePrevoiusTargetCacheAttribsState();
            // The base reset runs while _bridge still refers to the old configuration.
            base.ResetBridgeSettings(bridgeConfig);
            this._bridge = bridgeConfig;
            // A new configuration with no target caches is not loaded into the page, so the combo
            // box and snapshot keep their earlier contents.
            if (_bridge.TargetCacheConfig != null && _bridge.TargetCacheConfig.Length > 0)
            {
                // Cleared so that values from a selection made before the reset are not written
                // into the reloaded list.
                this.previousCluster = "";
                this.PopulatePageProperties(false);
            }
            // Cleared last because repopulating can change editor values.
            this.IsDirty = false;
        }

        /// <summary>
        /// Parameterless refresh treats the bridge as not started, so the editors are enabled
        /// unless BridgeStarted is set.
        /// </summary>
        public override void Refresh()
        {
            Refresh(false);
        }
        /// <summary>
        /// True keeps both editors disabled; PopulatePageProperties sets it only when there are no
        /// target caches.
        /// </summary>
        public bool BridgeStarted
        {
            get { return bridgeStarted; }
            set { bridgeStarted = value; }
        }
        public void Refresh(bool started)
        {
            // When bridgeStarted is set, both editors stay disabled whatever started says;
            // otherwise they are editable only while the bridge is not started.
            _nudOperationReplicationInterval.Enabled = _nudBulkSize.Enabled =
                (bridgeStarted) ? !bridgeStarted : !started;
            base.Refresh();
        }

        /// <summary>
        /// Reads by index from TargetCacheConfig while counting TargetCacheConfigList, so both must
        /// hold the same caches in the same order.
        /// </summary>
        private void StoreTargetCacheAttribsState(BridgeConfiguration bridge)
        {
            string previousAttribs = "";
            // Old entries are dropped so indexes match the current configuration only.
            alPreviousState.Clear();
            for (int i = 0; i < bridge.TargetCacheConfigList.Count; i++)
            {
                // Each entry is stored as "bulk,retry" at the same index as its cache, e.g.
                // BulkSize 500 and retry 3 give "500,3".
                previousAttribs = bridge.TargetCacheConfig[i].BulkSize.ToString() + ",";
                previousAttribs += bridge.TargetCacheConfig[i].ConnectionRetryInterval.ToString() ;
                alPreviousState.Add(previousAttribs);
            }
        }

        public void RestorePrevoiusTargetCacheAttribsState()
        {
            // Runs the base reset on the current configuration before its values are overwritten.
            base.ResetBridgeSettings(_bridge);
            if (_bridge.TargetCacheConfig != null && _bridge.TargetCacheConfig.Length > 0)
            {
                // Bounded by both counts, so a list that shrank after the snapshot does not read
                // past either one.
                for (int i = 0; i < _bridge.TargetCacheConfigList.Count && i < alPreviousState.Count; i++)
                {
                    // Entry "500,3" restores BulkSize 500 and retry interval 3; a cache added
                    // after the snapshot keeps its own values.
                    string[] arrVal = alPreviousState[i].ToString().Split(new char[] { ',' });
                    _bridge.TargetCacheConfig[i].BulkSize = Convert.ToInt32(arrVal[0].ToString());
                    _bridge.TargetCacheConfig[i].ConnectionRetryInterval = Convert.ToInt32(arrVal[1].ToString());
                }
                // The snapshot is consumed here; a second restore needs a new snapshot first.
                alPreviousState.Clear();
            }
        }

        private void _cbxCacheName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_bridge.TargetCacheConfigList != null && _bridge.TargetCacheConfigList.Count > 0)
            {
                // Order matters: the editor values are saved to the previously selected cache
                // before the new cache's values replace them.
                this.KeepTargetCacheAttribs();
                // Counts in step with the foreach, so it ends at the list position of the matching
                // cache.
                int index = -1;
                foreach (TargetCacheCofiguration cache in this._bridge.TargetCacheConfigList)
                {
                    index++;
                    if (cache.CacheID == this._cbxCacheName.SelectedItem.ToString())
                    {
                        this._nudOperationReplicationInterval.Value = this._bridge.TargetCacheConfigList[index].ConnectionRetryInterval;
                        this._nudBulkSize.Value = this._bridge.TargetCacheConfigList[index].BulkSize;
                        break;
                    }        
                }
                // Recorded after loading, so the next selection saves the editors into this cache.
                this.previousCluster = this._cbxCacheName.SelectedItem.ToString();
            }
            // Moves focus off the combo box after each selection.
            this._lblTargetCache.Focus();
            // Reapplies the stored started state so a selection cannot enable editors of a started
            // bridge.
            Refresh(this.isBridgeStarted);
        }

        /// <summary>
        /// To keep the values of BulkSize and RetryInterval per cache during connected session, so that user can set values
        /// for each cache and save and restart the connected cache if required
        /// </summary>
        internal void KeepTargetCacheAttribs()
        {
            // Counts in step with the foreach to give the list position of the matching cache.
            int index = -1;
            foreach (TargetCacheCofiguration cache in this._bridge.TargetCacheConfigList)
            {
                index++;
                // Only the cache whose ID equals previousCluster is updated; if none matches,
                // nothing is written.
                if (cache.CacheID == previousCluster)
                {
                    // Editor decimals are converted to int before being stored, e.g. a retry value
                    // of 3 is stored as 3.
                    this._bridge.TargetCacheConfigList[index].ConnectionRetryInterval = Convert.ToInt32(this._nudOperationReplicationInterval.Value);
                    this._bridge.TargetCacheConfigList[index].BulkSize = Convert.ToInt32(this._nudBulkSize.Value);
                    break;
                }
            }
        }

        /// <summary>
        /// Saves the current selection as previousCluster, so the next save writes the editor
        /// values into that cache.
        /// </summary>
        private void comboBox_Changing_Start(object sender, EventArgs e)
        {
            // Records the current selection only while the list is enabled, which the "No cache
            // available" placeholder never is.
            if (this._cbxCacheName.Enabled)
                this.previousCluster = this._cbxCacheName.SelectedItem.ToString();
        }

        #endregion
    }
}
