/*
 * Edits a cache's options (event notifications, performance counters, compression threshold, error
 * logging and SQL dependency mode) on a tab bound to one CacheServerConfig object. On Load,
 * LoadNewSettings copies the config into the controls and then clears the dirty flags. Each
 * control's change handler sets IsDirty, and the compression and logging handlers also set
 * MainWindow.IsHotApplyDirty. SaveSettings writes the controls back into the same config object
 * only when the tab is dirty. OnCacheStatusModified disables the controls registered in
 * notHotAppliableCtrls while the cache runs, and ValidateUserInput checks the log path. MainWindow
 * must be set before Load, because LoadNewSettings and most handlers dereference it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Net;
using Alachisoft.GardaRia.ManagerApp.Exceptions;

using Alachisoft.GardaRia.Common.Util;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
	/// <summary>
	/// Options configuration tab of a cache.
	/// </summary>
	internal class OptionsCfgControl : ViewTab
	{
		private System.Windows.Forms.Label _lblExplanation;

		/// <summary>
		/// The config being edited. SaveSettings mutates this object in place rather than copying
		/// it. When it is null, loading and saving skip every control but still reset the dirty
		/// flags.
		/// </summary>
		private CacheServerConfig 	_localCache;
		private bool				_isCluster;
        /// <summary>
        /// Read by the compression, logging and path handlers and by LoadNewSettings and
        /// SaveSettings without a null check, so it must be assigned before any of them runs.
        /// </summary>
        private MainFrame           _mainWindow;

        /// <summary>
        /// Starts false and is changed only by OnCacheStatusModified, so until the first status
        /// update the log path box is treated as belonging to a stopped cache.
        /// </summary>
        bool cacheRunning = false;
        private System.Windows.Forms.CheckBox _chkItemAdd;
        private System.Windows.Forms.CheckBox _chkItemRemove;
        private System.Windows.Forms.CheckBox _chkItemUpdate;
        private System.Windows.Forms.CheckBox _chkCacheClear;
        private System.Windows.Forms.Label _lblPerfCountDes;
        private System.Windows.Forms.CheckBox _chkEnablePerfCounters;
        private System.Windows.Forms.GroupBox _gbxNotifications;
        private System.Windows.Forms.GroupBox _gbxPerfCounters;
        private System.Windows.Forms.GroupBox compressionThreholdBox;
        private System.Windows.Forms.Label CompressionText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown _nudCompressionThreshold;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox _chkEnableCompression;		
        private System.Windows.Forms.TextBox _txtLogPath;
        private System.Windows.Forms.Label _lblLogPath;
        private System.Windows.Forms.CheckBox _chkLogging;
        private System.Windows.Forms.CheckBox _chkDetailLogging;
        private System.Windows.Forms.Label _lblErrolLogging;
        private System.Windows.Forms.GroupBox errorLogingBox;
        private System.Windows.Forms.Label _lblSQLDependency;
        private System.Windows.Forms.CheckBox _chkbxEnableCustomSQLDependencyMode;
        private System.Windows.Forms.GroupBox _sqlDependencyBox;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label _lblLogFilePath;

        public OptionsCfgControl(CacheServerConfig cache, bool isCluster, IView parent)
            : base(parent)
        {
            InitializeComponent();
            // Storing the config does not fill the controls; that happens when the Load event
            // reaches LoadNewSettings.
            _localCache = cache;
            _isCluster = isCluster;
            SetNotHotAppliableCtrls();
        }

        /// <summary>
        /// Write-only. It changes IsRunning on the held config but does not relock the controls;
        /// that is done by OnCacheStatusModified.
        /// </summary>
        public bool LocalCacheStatus
        {
            // Throws NullReferenceException if the held config is null.
            set { _localCache.IsRunning = value; }
        }


        /// <summary>
        /// Registers controls whose changes need a cache restart. Only the keys matter; the values
        /// are always null. Must run after InitializeComponent so the fields are not null.
        /// </summary>
        private void SetNotHotAppliableCtrls()
        {

            // Counter and SQL mode changes are registered here and also set only IsDirty in their
            // handlers, never the hot-apply flag.
            notHotAppliableCtrls[_chkEnablePerfCounters] = null;

            notHotAppliableCtrls[_chkbxEnableCustomSQLDependencyMode] = null;


            // The cache-clear checkbox is hidden by the designer but is still locked and unlocked
            // with the rest.
            notHotAppliableCtrls[_chkCacheClear] = null;
            notHotAppliableCtrls[_chkItemAdd] = null;
            notHotAppliableCtrls[_chkItemUpdate] = null;
            notHotAppliableCtrls[_chkItemRemove] = null;
            
            // OnEnableLogging also sets this box's Enabled, but only while cacheRunning is false,
            // so the two do not fight.
            notHotAppliableCtrls[_txtLogPath] = null;

        }

        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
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
		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsCfgControl));
            this._sqlDependencyBox = new System.Windows.Forms.GroupBox();
            this._chkbxEnableCustomSQLDependencyMode = new System.Windows.Forms.CheckBox();
            this._lblSQLDependency = new System.Windows.Forms.Label();
            this.errorLogingBox = new System.Windows.Forms.GroupBox();
            this._txtLogPath = new System.Windows.Forms.TextBox();
            this._lblLogPath = new System.Windows.Forms.Label();
            this._chkLogging = new System.Windows.Forms.CheckBox();
            this._lblLogFilePath = new System.Windows.Forms.Label();
            this._lblErrolLogging = new System.Windows.Forms.Label();
            this._chkDetailLogging = new System.Windows.Forms.CheckBox();
            this.compressionThreholdBox = new System.Windows.Forms.GroupBox();
            this._chkEnableCompression = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this._nudCompressionThreshold = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.CompressionText = new System.Windows.Forms.Label();
            this._gbxPerfCounters = new System.Windows.Forms.GroupBox();
            this._lblPerfCountDes = new System.Windows.Forms.Label();
            this._chkEnablePerfCounters = new System.Windows.Forms.CheckBox();
            this._gbxNotifications = new System.Windows.Forms.GroupBox();
            this._lblExplanation = new System.Windows.Forms.Label();
            this._chkItemAdd = new System.Windows.Forms.CheckBox();
            this._chkItemRemove = new System.Windows.Forms.CheckBox();
            this._chkCacheClear = new System.Windows.Forms.CheckBox();
            this._chkItemUpdate = new System.Windows.Forms.CheckBox();
            this._sqlDependencyBox.SuspendLayout();
            this.errorLogingBox.SuspendLayout();
            this.compressionThreholdBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCompressionThreshold)).BeginInit();
            this._gbxPerfCounters.SuspendLayout();
            this._gbxNotifications.SuspendLayout();
            this.SuspendLayout();
            // 
            // _sqlDependencyBox
            // 
            this._sqlDependencyBox.Controls.Add(this._chkbxEnableCustomSQLDependencyMode);
            this._sqlDependencyBox.Controls.Add(this._lblSQLDependency);
            this._sqlDependencyBox.Location = new System.Drawing.Point(20, 573);
            this._sqlDependencyBox.Name = "_sqlDependencyBox";
            this._sqlDependencyBox.Size = new System.Drawing.Size(563, 89);
            this._sqlDependencyBox.TabIndex = 4;
            this._sqlDependencyBox.TabStop = false;
            this._sqlDependencyBox.Text = "SQL Dependency";
            // 
            // _chkbxEnableCustomSQLDependencyMode
            // 
            this._chkbxEnableCustomSQLDependencyMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._chkbxEnableCustomSQLDependencyMode.Location = new System.Drawing.Point(9, 64);
            this._chkbxEnableCustomSQLDependencyMode.Name = "_chkbxEnableCustomSQLDependencyMode";
            this._chkbxEnableCustomSQLDependencyMode.Size = new System.Drawing.Size(232, 19);
            this._chkbxEnableCustomSQLDependencyMode.TabIndex = 6;
            this._chkbxEnableCustomSQLDependencyMode.Text = "Use Custom SQL Notification Mode";
            this._chkbxEnableCustomSQLDependencyMode.CheckedChanged += new System.EventHandler(this._chkbxEnableCustomSQLDependencyMode_CheckedChanged);
            // 
            // _lblSQLDependency
            // 
            this._lblSQLDependency.Location = new System.Drawing.Point(6, 17);
            this._lblSQLDependency.Name = "_lblSQLDependency";
            this._lblSQLDependency.Size = new System.Drawing.Size(540, 41);
            this._lblSQLDependency.TabIndex = 0;
            this._lblSQLDependency.Text = resources.GetString("_lblSQLDependency.Text");
            // 
            // errorLogingBox
            // 
            this.errorLogingBox.Controls.Add(this._txtLogPath);
            this.errorLogingBox.Controls.Add(this._lblLogPath);
            this.errorLogingBox.Controls.Add(this._chkLogging);
            this.errorLogingBox.Controls.Add(this._lblLogFilePath);
            this.errorLogingBox.Controls.Add(this._lblErrolLogging);
            this.errorLogingBox.Controls.Add(this._chkDetailLogging);
            this.errorLogingBox.Location = new System.Drawing.Point(19, 182);
            this.errorLogingBox.Name = "errorLogingBox";
            this.errorLogingBox.Size = new System.Drawing.Size(564, 205);
            this.errorLogingBox.TabIndex = 1;
            this.errorLogingBox.TabStop = false;
            this.errorLogingBox.Text = "Error Logging";
            // 
            // _txtLogPath
            // 
            this._txtLogPath.Location = new System.Drawing.Point(99, 175);
            this._txtLogPath.Name = "_txtLogPath";
            this._txtLogPath.Size = new System.Drawing.Size(282, 21);
            this._txtLogPath.TabIndex = 2;
            this._txtLogPath.TextChanged += new System.EventHandler(this.OnPathChanged);
            // 
            // _lblLogPath
            // 
            this._lblLogPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLogPath.Location = new System.Drawing.Point(9, 180);
            this._lblLogPath.Name = "_lblLogPath";
            this._lblLogPath.Size = new System.Drawing.Size(108, 16);
            this._lblLogPath.TabIndex = 26;
            this._lblLogPath.Text = "Log file path:";
            // 
            // _chkLogging
            // 
            this._chkLogging.Checked = true;
            this._chkLogging.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkLogging.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkLogging.Location = new System.Drawing.Point(10, 68);
            this._chkLogging.Name = "_chkLogging";
            this._chkLogging.Size = new System.Drawing.Size(224, 19);
            this._chkLogging.TabIndex = 0;
            this._chkLogging.Text = "Enable error logging";
            this._chkLogging.CheckedChanged += new System.EventHandler(this.OnEnableLogging);
            // 
            // _lblLogFilePath
            // 
            this._lblLogFilePath.Location = new System.Drawing.Point(9, 124);
            this._lblLogFilePath.Name = "_lblLogFilePath";
            this._lblLogFilePath.Size = new System.Drawing.Size(537, 40);
            this._lblLogFilePath.TabIndex = 24;
            this._lblLogFilePath.Text = resources.GetString("_lblLogFilePath.Text");
            // 
            // _lblErrolLogging
            // 
            this._lblErrolLogging.Location = new System.Drawing.Point(6, 17);
            this._lblErrolLogging.Name = "_lblErrolLogging";
            this._lblErrolLogging.Size = new System.Drawing.Size(540, 40);
            this._lblErrolLogging.TabIndex = 24;
            this._lblErrolLogging.Text = resources.GetString("_lblErrolLogging.Text");
            // 
            // _chkDetailLogging
            // 
            this._chkDetailLogging.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkDetailLogging.Location = new System.Drawing.Point(10, 89);
            this._chkDetailLogging.Name = "_chkDetailLogging";
            this._chkDetailLogging.Size = new System.Drawing.Size(224, 19);
            this._chkDetailLogging.TabIndex = 1;
            this._chkDetailLogging.Text = "Enable detailed error logging";
            this._chkDetailLogging.CheckedChanged += new System.EventHandler(this._chkDetailLogging_CheckedChanged);
            // 
            // compressionThreholdBox
            // 
            this.compressionThreholdBox.Controls.Add(this._chkEnableCompression);
            this.compressionThreholdBox.Controls.Add(this.label2);
            this.compressionThreholdBox.Controls.Add(this._nudCompressionThreshold);
            this.compressionThreholdBox.Controls.Add(this.label1);
            this.compressionThreholdBox.Controls.Add(this.CompressionText);
            this.compressionThreholdBox.Location = new System.Drawing.Point(19, 485);
            this.compressionThreholdBox.Name = "compressionThreholdBox";
            this.compressionThreholdBox.Size = new System.Drawing.Size(564, 80);
            this.compressionThreholdBox.TabIndex = 3;
            this.compressionThreholdBox.TabStop = false;
            this.compressionThreholdBox.Text = "Compression Threshold";
            // 
            // _chkEnableCompression
            // 
            this._chkEnableCompression.Checked = true;
            this._chkEnableCompression.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkEnableCompression.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkEnableCompression.Location = new System.Drawing.Point(9, 53);
            this._chkEnableCompression.Name = "_chkEnableCompression";
            this._chkEnableCompression.Size = new System.Drawing.Size(164, 18);
            this._chkEnableCompression.TabIndex = 0;
            this._chkEnableCompression.Text = "Enable Compression";
            this._chkEnableCompression.CheckedChanged += new System.EventHandler(this._chkEnableCompression_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(426, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 23);
            this.label2.TabIndex = 8;
            this.label2.Text = "KB";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudCompressionThreshold
            // 
            this._nudCompressionThreshold.Enabled = this._chkEnableCompression.Checked;
            this._nudCompressionThreshold.Location = new System.Drawing.Point(338, 48);
            this._nudCompressionThreshold.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._nudCompressionThreshold.Name = "_nudCompressionThreshold";
            this._nudCompressionThreshold.Size = new System.Drawing.Size(88, 21);
            this._nudCompressionThreshold.TabIndex = 1;
            this._nudCompressionThreshold.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this._nudCompressionThreshold.ValueChanged += new System.EventHandler(this._nudCompressionThreshold_ValueChanged);
            this._nudCompressionThreshold.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nudCompressionThreshold_KeyPress);
            this._nudCompressionThreshold.Validated += new System.EventHandler(this._nudCompressionThreshold_Validated);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(218, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 23);
            this.label1.TabIndex = 6;
            this.label1.Text = "Threshold Size:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CompressionText
            // 
            this.CompressionText.Location = new System.Drawing.Point(6, 17);
            this.CompressionText.Name = "CompressionText";
            this.CompressionText.Size = new System.Drawing.Size(540, 33);
            this.CompressionText.TabIndex = 5;
            this.CompressionText.Text = "Items with size greater than threshold size will be compressed/decompressed autom" +
                "atically at the client end. The thereshold size is specified in KB\'s.";
            // 
            // _gbxPerfCounters
            // 
            this._gbxPerfCounters.Controls.Add(this._lblPerfCountDes);
            this._gbxPerfCounters.Controls.Add(this._chkEnablePerfCounters);
            this._gbxPerfCounters.Location = new System.Drawing.Point(19, 404);
            this._gbxPerfCounters.Name = "_gbxPerfCounters";
            this._gbxPerfCounters.Size = new System.Drawing.Size(564, 73);
            this._gbxPerfCounters.TabIndex = 2;
            this._gbxPerfCounters.TabStop = false;
            this._gbxPerfCounters.Text = "Performance Counters";
            // 
            // _lblPerfCountDes
            // 
            this._lblPerfCountDes.Location = new System.Drawing.Point(6, 16);
            this._lblPerfCountDes.Name = "_lblPerfCountDes";
            this._lblPerfCountDes.Size = new System.Drawing.Size(540, 33);
            this._lblPerfCountDes.TabIndex = 5;
            this._lblPerfCountDes.Text = "Performance counters are used to show the statistics of the cache. Disabling perf" +
                "ormance counters may increase the performance of the cache.";
            // 
            // _chkEnablePerfCounters
            // 
            this._chkEnablePerfCounters.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._chkEnablePerfCounters.Location = new System.Drawing.Point(9, 51);
            this._chkEnablePerfCounters.Name = "_chkEnablePerfCounters";
            this._chkEnablePerfCounters.Size = new System.Drawing.Size(195, 17);
            this._chkEnablePerfCounters.TabIndex = 0;
            this._chkEnablePerfCounters.Text = "Enable performance counters";
            this._chkEnablePerfCounters.CheckedChanged += new System.EventHandler(this.OnEnablePerfCounters);
            // 
            // _gbxNotifications
            // 
            this._gbxNotifications.Controls.Add(this._lblExplanation);
            this._gbxNotifications.Controls.Add(this._chkItemAdd);
            this._gbxNotifications.Controls.Add(this._chkItemRemove);
            this._gbxNotifications.Controls.Add(this._chkCacheClear);
            this._gbxNotifications.Controls.Add(this._chkItemUpdate);
            this._gbxNotifications.Location = new System.Drawing.Point(19, 13);
            this._gbxNotifications.Name = "_gbxNotifications";
            this._gbxNotifications.Size = new System.Drawing.Size(564, 162);
            this._gbxNotifications.TabIndex = 0;
            this._gbxNotifications.TabStop = false;
            this._gbxNotifications.Text = "Notifications";
            // 
            // _lblExplanation
            // 
            this._lblExplanation.Location = new System.Drawing.Point(6, 17);
            this._lblExplanation.Name = "_lblExplanation";
            this._lblExplanation.Size = new System.Drawing.Size(540, 42);
            this._lblExplanation.TabIndex = 0;
            this._lblExplanation.Text = resources.GetString("_lblExplanation.Text");
            // 
            // _chkItemAdd
            // 
            this._chkItemAdd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkItemAdd.Location = new System.Drawing.Point(9, 62);
            this._chkItemAdd.Name = "_chkItemAdd";
            this._chkItemAdd.Size = new System.Drawing.Size(302, 16);
            this._chkItemAdd.TabIndex = 0;
            this._chkItemAdd.Text = "Item add notification.  (OnItemAdded)";
            this._chkItemAdd.CheckedChanged += new System.EventHandler(this.OnItemAddChecked);
            // 
            // _chkItemRemove
            // 
            this._chkItemRemove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkItemRemove.Location = new System.Drawing.Point(9, 86);
            this._chkItemRemove.Name = "_chkItemRemove";
            this._chkItemRemove.Size = new System.Drawing.Size(302, 16);
            this._chkItemRemove.TabIndex = 1;
            this._chkItemRemove.Text = "Item remove notification. (OnItemRemoved)";
            this._chkItemRemove.CheckedChanged += new System.EventHandler(this.OnItemRemoveChecked);
            // 
            // _chkCacheClear
            // 
            this._chkCacheClear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkCacheClear.Location = new System.Drawing.Point(9, 134);
            this._chkCacheClear.Name = "_chkCacheClear";
            this._chkCacheClear.Size = new System.Drawing.Size(302, 16);
            this._chkCacheClear.TabIndex = 3;
            this._chkCacheClear.Text = "Cache clear notification. (OnCacheCleared)";
            this._chkCacheClear.Visible = false;
            this._chkCacheClear.CheckedChanged += new System.EventHandler(this.OnCacheClearChecked);
            // 
            // _chkItemUpdate
            // 
            this._chkItemUpdate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkItemUpdate.Location = new System.Drawing.Point(9, 110);
            this._chkItemUpdate.Name = "_chkItemUpdate";
            this._chkItemUpdate.Size = new System.Drawing.Size(302, 16);
            this._chkItemUpdate.TabIndex = 2;
            this._chkItemUpdate.Text = "Item update notification. (OnItemUpdated)";
            this._chkItemUpdate.CheckedChanged += new System.EventHandler(this.OnItemUpdateChecked);
            // 
            // OptionsCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._sqlDependencyBox);
            this.Controls.Add(this.errorLogingBox);
            this.Controls.Add(this.compressionThreholdBox);
            this.Controls.Add(this._gbxPerfCounters);
            this.Controls.Add(this._gbxNotifications);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OptionsCfgControl";
            this.Size = new System.Drawing.Size(599, 734);
            this.Load += new System.EventHandler(this.OnEventsLoad);
            this._sqlDependencyBox.ResumeLayout(false);
            this.errorLogingBox.ResumeLayout(false);
            this.errorLogingBox.PerformLayout();
            this.compressionThreholdBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudCompressionThreshold)).EndInit();
            this._gbxPerfCounters.ResumeLayout(false);
            this._gbxNotifications.ResumeLayout(false);
            this._gbxNotifications.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Compression and logging changes also mark hot-apply dirty, since they can take effect on
        /// a running cache; notification, counter and SQL mode changes only set IsDirty.
        /// </summary>
        private void _chkEnableCompression_CheckedChanged(object sender, System.EventArgs e)
        {
            // The spin box is usable only while compression is on. The threshold value is still
            // saved when it is disabled.
            _nudCompressionThreshold.Enabled = _chkEnableCompression.Checked;
            IsDirty = true;
            // When LoadNewSettings assigns Checked, this handler fires, so a load briefly sets
            // both flags until the reset at the end of LoadNewSettings.
            MainWindow.IsHotApplyDirty = true;
        }

        private void _chkbxEnableCustomSQLDependencyMode_CheckedChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }

        private void OnEventsLoad(object sender, System.EventArgs e)
        {
            // Loading on the Load event means the designer defaults are replaced before the tab is
            // first shown.
            LoadNewSettings();
        }

        public void SetVisibilityForClientCache()
        {
            this._gbxNotifications.Visible = false;
            this._lblLogFilePath.Visible = false;

            this._lblLogPath.Visible = false;
            this._txtLogPath.Visible = false;

           

            // In client-cache layout the notification box and log path are hidden, so the
            // remaining boxes are stacked from the top at fixed Y offsets: 8, 122, 200, 285.
            Point loc = new Point(19,8);
            errorLogingBox.Location = loc;
            // A height of 110 keeps both checkboxes visible, since the detail checkbox at Y 89
            // with height 19 ends at 108. It also cuts off the hidden path row at Y 175.
            errorLogingBox.Height = 110;

            loc.Y = 122;
            // The boxes stack with small gaps. Error logging spans 8 to 118, counters start at 122
            // (ending at 195 with height 73), compression starts at 200 (ending at 280 with height
            // 80), and SQL dependency starts at 285.
            _gbxPerfCounters.Location = loc;

            loc.Y = 200;
            compressionThreholdBox.Location = loc;

            loc.Y = 285;
            _sqlDependencyBox.Location = loc;
        }

        /// <summary>
        /// Loads the new settings.
        /// </summary>
        public void LoadNewSettings()
        {
            if (_localCache != null)
            {
                // Each assignment raises its CheckedChanged handler only when the value actually
                // changes, which sets IsDirty mid-load.
                _chkItemAdd.Checked = _localCache.Notifications.ItemAdd;
                _chkItemRemove.Checked = _localCache.Notifications.ItemRemove;
                _chkItemUpdate.Checked = _localCache.Notifications.ItemUpdate;
                _chkCacheClear.Checked = _localCache.Notifications.CacheClear;
                _chkEnablePerfCounters.Checked = _localCache.PerfCounters.Enabled;
                // Value must lie within the control's Minimum (default 0) and Maximum, or
                // assigning it throws ArgumentOutOfRangeException.
                _nudCompressionThreshold.Value = _localCache.Compression.Threshold;
                // This comes after the threshold, so its CheckedChanged handler enables or
                // disables the threshold box to match the loaded state.
                _chkEnableCompression.Checked = _localCache.Compression.Enabled;
                // The designer starts this box checked, so loading Enabled = true raises no event
                // and the detail and path controls keep their default enabled state.
                _chkLogging.Checked = _localCache.Log.Enabled;
                _chkDetailLogging.Checked = _localCache.Log.TraceDebug;
                // A null LogPath shows as an empty box, which ValidateUserInput accepts and
                // SaveSettings turns back into null.
                _txtLogPath.Text = _localCache.Log.LogPath;

               
                // When SQLDependencyConfig is null the checkbox keeps its last state, so a missing
                // config shows whatever was ticked before; the custom mode is the inverse of
                // UseDefault.
                if (_localCache.SQLDependencyConfig != null) _chkbxEnableCustomSQLDependencyMode.Checked = _localCache.SQLDependencyConfig.UseDefault == false;


            }

            // Reached even when _localCache is null, so _mainWindow must already be set before the
            // control first loads.
            _mainWindow.IsHotApplyDirty = false;
            // Clears the IsDirty set by the change handlers that fired during the assignments
            // above, so a freshly loaded tab is not reported as edited.
            IsDirty = false;
        }

        /// <summary>
        /// The settings passed in decide the lock state, not the held _localCache.
        /// </summary>
        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            // Controls that cannot change while the cache runs are enabled or disabled as a group;
            // anything not in notHotAppliableCtrls stays editable regardless.
            if (this.notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                // Only the keys are used; the values registered in SetNotHotAppliableCtrls are
                // null.
                System.Collections.IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }
            // Kept so OnEnableLogging does not re-enable the log path box while the cache is
            // running, which would undo the lock set above.
            cacheRunning = settings.IsRunning;
        }

        /// <summary>
        /// Enlarges the notifications box to 170 high and moves the error logging, counter and
        /// compression boxes down to fixed positions. The SQL dependency box keeps its location.
        /// </summary>
        private void HideEventPriorityControl()
        {
            _gbxNotifications.Size = new Size(507, 170);

            errorLogingBox.Location = new Point(19, 189);
           
            _gbxPerfCounters.Location = new Point(19, 316);
            compressionThreholdBox.Location = new Point(19, 405);
        }

		public void SaveSettings()
		{
            // With no edits the config is left untouched, even if the controls differ from it.
            if (IsDirty)
            {
                if (_localCache != null)
                {
                    // Copies back the same fields LoadNewSettings reads, in the same order.
                    _localCache.Notifications.ItemAdd = _chkItemAdd.Checked;
                    _localCache.Notifications.ItemRemove = _chkItemRemove.Checked;
                    _localCache.Notifications.ItemUpdate = _chkItemUpdate.Checked;
                    _localCache.Notifications.CacheClear = _chkCacheClear.Checked;
                    _localCache.PerfCounters.Enabled = _chkEnablePerfCounters.Checked;
                    // The control's Maximum is Int32.MaxValue, so any accepted value fits
                    // Convert.ToInt32 here.
                    _localCache.Compression.Threshold = Convert.ToInt32(_nudCompressionThreshold.Value);
                    // The enabled flag and the threshold are saved independently, so a disabled
                    // compression setting keeps its last threshold.
                    _localCache.Compression.Enabled = _chkEnableCompression.Checked;

                    // TraceErrors always follows Enabled here; there is no way to log debug detail
                    // without error logging.
                    if (_chkLogging.Checked)
                    {
                        // TraceErrors is set but never read back by LoadNewSettings. It is derived
                        // from Enabled on every save.
                        _localCache.Log.Enabled = true;
                        _localCache.Log.TraceErrors = true;
                        // Detail logging is stored only while its checkbox is enabled;
                        // OnEnableLogging disables it when logging is off, so a stale tick is not
                        // saved.
                        if (_chkDetailLogging.Enabled && _chkDetailLogging.Checked)
                            _localCache.Log.TraceDebug = true;
                        else
                            _localCache.Log.TraceDebug = false;

                        // A blank or whitespace-only path is stored as null rather than an empty
                        // string.
                        if (_txtLogPath.Text.Trim() == string.Empty)
                            _localCache.Log.LogPath = null;
                        else
                            _localCache.Log.LogPath = _txtLogPath.Text.Trim();
                    }
                    else
                    {
                        // Turning logging off clears all three trace flags but leaves LogPath as
                        // it was, so the old folder reappears if logging is re-enabled.
                        _localCache.Log.Enabled = false;
                        _localCache.Log.TraceErrors = false;
                        _localCache.Log.TraceDebug = false;
                    }

                    // Saving always creates a SQLDependencyConfig, so a cache saved from this tab
                    // never has a null one afterwards, even if the box was never touched.
                    if (_localCache.SQLDependencyConfig == null) _localCache.SQLDependencyConfig = new Alachisoft.GardaRia.Config.Dom.SQLDependencyConfig();

                    // Stores the inverse of the checkbox, matching the inversion applied when
                    // loading.
                    _localCache.SQLDependencyConfig.UseDefault = _chkbxEnableCustomSQLDependencyMode.Checked == false;
                  
                }
                // IsDirty is cleared only when something was written.
                IsDirty = false;
            }
            // Runs even when nothing was dirty, so saving always clears the hot-apply flag.
            _mainWindow.IsHotApplyDirty = false;
		}

        /// <summary>
        /// Notification checkboxes are locked while the cache runs, so they set only IsDirty and
        /// leave the hot-apply flag alone.
        /// </summary>
        private void OnItemRemoveChecked(object sender, EventArgs e)
		{
			IsDirty = true;
		}

        private void OnItemUpdateChecked(object sender, EventArgs e)
		{
			IsDirty = true;
		}

		private void OnCacheClearChecked(object sender, EventArgs e)
		{
			IsDirty = true;
		}

        private void OnItemAddChecked(object sender, EventArgs e)
		{
			IsDirty = true;
		}

        /// <summary>
        /// Only swaps the config reference; the controls keep their old values until
        /// LoadNewSettings runs again.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            // The base class gets the new config first, and then this tab's own reference is
            // swapped.
            base.ResetSettings(cache);
            _localCache = cache;
        }

        /// <summary>
        /// Counter changes need a restart, so only IsDirty is set.
        /// </summary>
        private void OnEnablePerfCounters(object sender, EventArgs e)
        {
            IsDirty = true;
        }



        /// <summary>
        /// Signals failure only by throwing InvalidUserInputException. It reads the text box, not
        /// the config, so it checks unsaved edits.
        /// </summary>
        public override void ValidateUserInput()
        {
            try
            {
                // The path is trimmed the same way SaveSettings trims it, so the checked path is
                // the one that would be stored.
                String path = this._txtLogPath.Text.Trim();
                // An empty path is valid and means no custom log folder; SaveSettings turns it
                // into null.
                if (!string.IsNullOrEmpty(path))
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        // Any failure, including a missing folder or an exception from
                        // GetFullPath, is reported as the same single invalid-path message.
                        throw new Exception();
                    }
                    else
                    {
                        // Called only for the exception it may throw on a malformed path; the
                        // result is discarded.
                        System.IO.Path.GetFullPath(path);
                    }
                }
            }
            catch (Exception)
            {
                // The caught exception is replaced, so the cause of the failure is not passed on.
                throw new InvalidUserInputException("Please specify a valid log path");
            }
        }

        private void OnEventPriorityChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Typing into the spin box may not raise ValueChanged until focus leaves, so a key press
        /// marks the tab dirty straight away.
        /// </summary>
        private void _nudCompressionThreshold_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            IsDirty = true;
            this.MainWindow.IsHotApplyDirty = true;
        }

        private void _nudCompressionThreshold_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This also fires when LoadNewSettings assigns a different value. LoadNewSettings clears
        /// both flags afterwards.
        /// </summary>
        private void _nudCompressionThreshold_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            this.MainWindow.IsHotApplyDirty = true;
        }

        /// <summary>
        /// The detail checkbox's Enabled state is what SaveSettings tests, so disabling it here
        /// keeps TraceDebug from being saved while logging is off.
        /// </summary>
        private void OnEnableLogging(object sender, EventArgs e)
        {
            if (_chkLogging.Checked)
            {
                // The detail checkbox is not in notHotAppliableCtrls, so it can be toggled whether
                // or not the cache runs.
                _chkDetailLogging.Enabled = true;
                // The path box is also in notHotAppliableCtrls; touching it only when stopped
                // keeps the running-cache lock in place.
                if(!cacheRunning)
                    _txtLogPath.Enabled = true;
            }
            else
            {
                _chkDetailLogging.Enabled = false;
                if (!cacheRunning)
                    _txtLogPath.Enabled = false;
            }
            IsDirty = true;
            // Toggling logging counts as a hot-applicable change even while the path box is
            // locked.
            _mainWindow.IsHotApplyDirty = true;
        }

        /// <summary>
        /// Fires on every keystroke. The text is trimmed only when it is validated or saved.
        /// </summary>
        private void OnPathChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            _mainWindow.IsHotApplyDirty = true;
        }

        /// <summary>
        /// Detail logging is hot-applicable, so it sets both flags, like the other logging
        /// controls.
        /// </summary>
        private void _chkDetailLogging_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            _mainWindow.IsHotApplyDirty = true;
        }

    }
}
