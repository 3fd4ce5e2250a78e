/*
 * Runs the manager's Options dialog. On Load it sets each statistics check box from its
 * AppOptions.Statistics flag, the three port text boxes from AppOptions.Remoting, the
 * monitors-per-row count from an app setting, and the two startup check boxes from the registry.
 * On OK it first validates the port fields and keeps the dialog open at the first bad one. It then
 * copies the check boxes back and calls Statistics.Apply, stores the port strings and calls
 * Remoting.Apply, writes the row count to the registry and closes. Restore Defaults resets
 * AppOptions.Remoting directly and reloads the text boxes from it. Callers can choose the opening
 * tab with SelectTab before showing the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Options dialog that loads the statistics, port and startup settings on Load and writes them
	/// back on OK. The two startup check boxes are the exception: they are saved as soon as they
	/// change.
	/// </summary>
	internal class DlgMainSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry subkey shared by MainSettings_Load and the two CheckedChanged handlers. The
		/// value names "ShowDialog" and "ShowStartupPage" must match between the reads and the
		/// writes, or Load would read a value that no handler ever writes.
		/// </summary>
		const string REG_KEY = @"Software\Alachisoft\GardaRia\GardaRia Manager\Startup Dialog";

		private System.Windows.Forms.Button _btnCacnel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.GroupBox line;
		/// <summary>
		/// This and the other statistics check boxes each mirror exactly one AppOptions.Statistics
		/// flag. They are read from AppOptions in MainSettings_Load and copied back in
		/// _btnOK_Click, so the two lists must stay paired.
		/// </summary>
		private System.Windows.Forms.CheckBox _chkAvgAdd;
		private System.Windows.Forms.CheckBox _chkAvgFetch;
		private System.Windows.Forms.CheckBox _chkMisses;
		private System.Windows.Forms.CheckBox _chkHits;
		private System.Windows.Forms.CheckBox _chkEviction;
		private System.Windows.Forms.CheckBox _chkExpiration;
		private System.Windows.Forms.CheckBox _chkDeletes;
		private System.Windows.Forms.CheckBox _chkUpdates;
		private System.Windows.Forms.CheckBox _chkAdditions;
		private System.Windows.Forms.CheckBox _chkFetches;
		private System.Windows.Forms.CheckBox _chkCount;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox _chkAvgInsert;
		private System.Windows.Forms.TabControl tabOptions;
		private System.Windows.Forms.TabPage tabStats;
		private System.Windows.Forms.TabPage tabManagement;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblJvCacheManagementPort;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Carries AppOptions.Remoting.HttpPort through Load, Restore Defaults and OK, and is
		/// validated last of the three port fields.
		/// </summary>
		private System.Windows.Forms.TextBox _txtHttpPort;
		/// <summary>
		/// Sits in panel_tg and is validated second, after the GardaRia port field.
		/// </summary>
		private System.Windows.Forms.TextBox _txtJvCacheTcpPort;
		private System.Windows.Forms.Label _lblMinMaxPortHint;
		private System.Windows.Forms.Button _btnRestoreDefPorts;
		private System.Windows.Forms.GroupBox gpCacheServerStatistics;
		private System.Windows.Forms.GroupBox gpCacheStatistics;
		private System.Windows.Forms.CheckBox _chkClientBytesSent;
		private System.Windows.Forms.CheckBox _chkClientBytesReceived;
		private System.Windows.Forms.CheckBox _chkRequests;
		private System.Windows.Forms.CheckBox _chkQueryIndexSize;
		private System.Windows.Forms.CheckBox _chkExpirationIndexSize;
		private System.Windows.Forms.CheckBox _chkEvictionIndexSize;
		private System.Windows.Forms.CheckBox _chkQueryPerSec;
		private System.Windows.Forms.CheckBox _chkQueryExecution;
		private System.Windows.Forms.CheckBox _chkQuerySize;
		private System.Windows.Forms.CheckBox _chkCacheSize;
		private System.Windows.Forms.CheckBox _chkGroupIndexSize;
		private System.Windows.Forms.GroupBox gpDebugStatistics;
		private System.Windows.Forms.CheckBox _chkClusterOps;
		private System.Windows.Forms.CheckBox _chkStateTransfer;
		private System.Windows.Forms.CheckBox _chkDataBalance;
		private System.Windows.Forms.CheckBox _chkncachecpu;
		private System.Windows.Forms.CheckBox _chkAvailableMemory;
		private System.Windows.Forms.CheckBox _chkTotalCpu;
		private System.Windows.Forms.CheckBox _chkReadThruPerSec;
		private System.Windows.Forms.CheckBox _chkWriteThruPerSec;
        private Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote expressEditionNote1;
        private System.Windows.Forms.CheckBox _chkHitRatioPerSec;
        private System.Windows.Forms.TabPage tabStartup;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.CheckBox chkShowStartupDialog;
        private System.Windows.Forms.CheckBox _chkAvgRemove;
        private System.Windows.Forms.CheckBox checkShowStartupPage;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlHeader;
        /// <summary>
        /// Sits in panel_nc and is validated first, so when several port fields are bad, this one
        /// gets the error and the focus.
        /// </summary>
        private System.Windows.Forms.TextBox _txtGardaRiaTcpPort;
        private System.Windows.Forms.Label lblGardaRiaManagementPort;
        private System.Windows.Forms.CheckBox _chkWriteBehindQueueCount;
        private System.Windows.Forms.CheckBox _chkWriteBehindPerSecond;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox _chkBridgeCaches;
        private Label monitorRows;
        private CheckBox _chkPORReplica;
        /// <summary>
        /// The designer limits this to 1 through 255 with a default of 2. Load may overwrite the
        /// value from the app setting, and OK writes it to the registry.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericMonitorRows;
        private System.Windows.Forms.CheckBox _chkResponses;
        private Panel panel1;
        /// <summary>
        /// Designed at (13,88) with size 285x45. This overlaps panel_nc at (13,92) with size
        /// 284x37, so only z-order decides which panel's controls are drawn on top.
        /// </summary>
        private Panel panel_tg;
        private Panel panel_nc;
        /// <summary>
        /// Stays null unless the designer adds components that need disposal, which is why Dispose
        /// checks it before use.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public DlgMainSettings()
		{
			// This must run first, because every line after it dereferences controls that are only
			// created here.
			InitializeComponent();

            //Set header image
            this.pnlHeader.BackgroundImage = Alachisoft.GardaRia.ManagerApp.Properties.Resources.about_GardaRia;
            // Both port panels are laid out in the designer. The relabelled port label and text
            // box are then swapped with the GardaRia pair, so the GardaRia controls take over the
            // upper position and tab order.
            this.lblJvCacheManagementPort.Text = "&GardaRia Management Port:";
            SwitchLocation(lblJvCacheManagementPort, lblGardaRiaManagementPort);
            // Both text boxes have TabIndex 2, so only their locations change. _txtJvCacheTcpPort
            // moves from (149,12) to (146,8), and _txtGardaRiaTcpPort moves the other way.
            SwitchLocation(_txtJvCacheTcpPort, _txtGardaRiaTcpPort);
            // panel_nc covers y 92 to 129, which lies inside panel_tg's span of 88 to 133.
            // Bringing it to the front makes the GardaRia pair the one that is visible and
            // clickable.
            this.panel_nc.BringToFront();
		}

		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call. From the finalizer path the
			// components container is not touched, and only the base class cleans up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the control tree and hooks the OK, Cancel, Restore Defaults, Load and startup
		/// check box handlers. Each SuspendLayout is paired with a ResumeLayout at the end, so
		/// control properties are set without a relayout after every line.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMainSettings));
            this._btnCacnel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.tabStats = new System.Windows.Forms.TabPage();
            this.gpCacheStatistics = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._chkWriteBehindQueueCount = new System.Windows.Forms.CheckBox();
            this._chkWriteBehindPerSecond = new System.Windows.Forms.CheckBox();
            this._chkWriteThruPerSec = new System.Windows.Forms.CheckBox();
            this._chkReadThruPerSec = new System.Windows.Forms.CheckBox();
            this._chkMisses = new System.Windows.Forms.CheckBox();
            this._chkHits = new System.Windows.Forms.CheckBox();
            this._chkEviction = new System.Windows.Forms.CheckBox();
            this._chkExpiration = new System.Windows.Forms.CheckBox();
            this._chkDeletes = new System.Windows.Forms.CheckBox();
            this._chkUpdates = new System.Windows.Forms.CheckBox();
            this._chkAdditions = new System.Windows.Forms.CheckBox();
            this._chkFetches = new System.Windows.Forms.CheckBox();
            this._chkCount = new System.Windows.Forms.CheckBox();
            this._chkAvgAdd = new System.Windows.Forms.CheckBox();
            this._chkAvgFetch = new System.Windows.Forms.CheckBox();
            this._chkAvgInsert = new System.Windows.Forms.CheckBox();
            this._chkAvgRemove = new System.Windows.Forms.CheckBox();
            this._chkCacheSize = new System.Windows.Forms.CheckBox();
            this._chkQueryIndexSize = new System.Windows.Forms.CheckBox();
            this._chkExpirationIndexSize = new System.Windows.Forms.CheckBox();
            this._chkEvictionIndexSize = new System.Windows.Forms.CheckBox();
            this._chkQueryPerSec = new System.Windows.Forms.CheckBox();
            this._chkQueryExecution = new System.Windows.Forms.CheckBox();
            this._chkQuerySize = new System.Windows.Forms.CheckBox();
            this._chkGroupIndexSize = new System.Windows.Forms.CheckBox();
            this._chkHitRatioPerSec = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._chkBridgeCaches = new System.Windows.Forms.CheckBox();
            this.monitorRows = new System.Windows.Forms.Label();
            this._chkPORReplica = new System.Windows.Forms.CheckBox();
            this.numericMonitorRows = new System.Windows.Forms.NumericUpDown();
            this.gpDebugStatistics = new System.Windows.Forms.GroupBox();
            this._chkAvailableMemory = new System.Windows.Forms.CheckBox();
            this._chkTotalCpu = new System.Windows.Forms.CheckBox();
            this._chkncachecpu = new System.Windows.Forms.CheckBox();
            this._chkClusterOps = new System.Windows.Forms.CheckBox();
            this._chkStateTransfer = new System.Windows.Forms.CheckBox();
            this._chkDataBalance = new System.Windows.Forms.CheckBox();
            this.gpCacheServerStatistics = new System.Windows.Forms.GroupBox();
            this._chkResponses = new System.Windows.Forms.CheckBox();
            this._chkClientBytesSent = new System.Windows.Forms.CheckBox();
            this._chkClientBytesReceived = new System.Windows.Forms.CheckBox();
            this._chkRequests = new System.Windows.Forms.CheckBox();
            this.tabManagement = new System.Windows.Forms.TabPage();
            this.panel_tg = new System.Windows.Forms.Panel();
            this._txtJvCacheTcpPort = new System.Windows.Forms.TextBox();
            this.lblJvCacheManagementPort = new System.Windows.Forms.Label();
            this.panel_nc = new System.Windows.Forms.Panel();
            this._txtGardaRiaTcpPort = new System.Windows.Forms.TextBox();
            this.lblGardaRiaManagementPort = new System.Windows.Forms.Label();
            this._btnRestoreDefPorts = new System.Windows.Forms.Button();
            this._lblMinMaxPortHint = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabStartup = new System.Windows.Forms.TabPage();
            this.checkShowStartupPage = new System.Windows.Forms.CheckBox();
            this.chkShowStartupDialog = new System.Windows.Forms.CheckBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this._txtHttpPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.line = new System.Windows.Forms.GroupBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.expressEditionNote1 = new Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote();
            this.tabOptions.SuspendLayout();
            this.tabStats.SuspendLayout();
            this.gpCacheStatistics.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.numericMonitorRows.BeginInit();
            this.gpDebugStatistics.SuspendLayout();
            this.gpCacheServerStatistics.SuspendLayout();
            this.tabManagement.SuspendLayout();
            this.panel_tg.SuspendLayout();
            this.panel_nc.SuspendLayout();
            this.tabStartup.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnCacnel
            // 
            this._btnCacnel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCacnel.Location = new System.Drawing.Point(412, 491);
            this._btnCacnel.Name = "_btnCacnel";
            this._btnCacnel.Size = new System.Drawing.Size(74, 24);
            this._btnCacnel.TabIndex = 2;
            this._btnCacnel.Text = "&Cancel";
            this._btnCacnel.Click += new System.EventHandler(this._btnCacnel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(335, 491);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(74, 24);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "&OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.tabStats);
            this.tabOptions.Controls.Add(this.tabManagement);
            this.tabOptions.Controls.Add(this.tabStartup);
            this.tabOptions.Location = new System.Drawing.Point(3, 60);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            this.tabOptions.Size = new System.Drawing.Size(484, 427);
            this.tabOptions.TabIndex = 0;
            // 
            // tabStats
            // 
            this.tabStats.Controls.Add(this.gpCacheStatistics);
            this.tabStats.Controls.Add(this.groupBox1);
            this.tabStats.Controls.Add(this.gpDebugStatistics);
            this.tabStats.Controls.Add(this.gpCacheServerStatistics);
            this.tabStats.Location = new System.Drawing.Point(4, 22);
            this.tabStats.Name = "tabStats";
            this.tabStats.Size = new System.Drawing.Size(476, 401);
            this.tabStats.TabIndex = 0;
            this.tabStats.Text = "Statistics";
            this.tabStats.UseVisualStyleBackColor = true;
            // 
            // gpCacheStatistics
            // 
            this.gpCacheStatistics.Controls.Add(this.panel1);
            this.gpCacheStatistics.Location = new System.Drawing.Point(8, 4);
            this.gpCacheStatistics.Name = "gpCacheStatistics";
            this.gpCacheStatistics.Size = new System.Drawing.Size(460, 138);
            this.gpCacheStatistics.TabIndex = 0;
            this.gpCacheStatistics.TabStop = false;
            this.gpCacheStatistics.Text = "Cache Statistics";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this._chkWriteBehindQueueCount);
            this.panel1.Controls.Add(this._chkWriteBehindPerSecond);
            this.panel1.Controls.Add(this._chkWriteThruPerSec);
            this.panel1.Controls.Add(this._chkReadThruPerSec);
            this.panel1.Controls.Add(this._chkMisses);
            this.panel1.Controls.Add(this._chkHits);
            this.panel1.Controls.Add(this._chkEviction);
            this.panel1.Controls.Add(this._chkExpiration);
            this.panel1.Controls.Add(this._chkDeletes);
            this.panel1.Controls.Add(this._chkUpdates);
            this.panel1.Controls.Add(this._chkAdditions);
            this.panel1.Controls.Add(this._chkFetches);
            this.panel1.Controls.Add(this._chkCount);
            this.panel1.Controls.Add(this._chkAvgAdd);
            this.panel1.Controls.Add(this._chkAvgFetch);
            this.panel1.Controls.Add(this._chkAvgInsert);
            this.panel1.Controls.Add(this._chkAvgRemove);
            this.panel1.Controls.Add(this._chkCacheSize);
            this.panel1.Controls.Add(this._chkQueryIndexSize);
            this.panel1.Controls.Add(this._chkExpirationIndexSize);
            this.panel1.Controls.Add(this._chkEvictionIndexSize);
            this.panel1.Controls.Add(this._chkQueryPerSec);
            this.panel1.Controls.Add(this._chkQueryExecution);
            this.panel1.Controls.Add(this._chkQuerySize);
            this.panel1.Controls.Add(this._chkGroupIndexSize);
            this.panel1.Controls.Add(this._chkHitRatioPerSec);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(454, 118);
            this.panel1.TabIndex = 19;
            // 
            // _chkWriteBehindQueueCount
            // 
            this._chkWriteBehindQueueCount.AutoSize = true;
            this._chkWriteBehindQueueCount.Location = new System.Drawing.Point(229, 176);
            this._chkWriteBehindQueueCount.Name = "_chkWriteBehindQueueCount";
            this._chkWriteBehindQueueCount.Size = new System.Drawing.Size(151, 17);
            this._chkWriteBehindQueueCount.TabIndex = 18;
            this._chkWriteBehindQueueCount.Tag = "Write-behind queue count";
            this._chkWriteBehindQueueCount.Text = "Write-behind queue count";
            // 
            // _chkWriteBehindPerSecond
            // 
            this._chkWriteBehindPerSecond.Location = new System.Drawing.Point(7, 177);
            this._chkWriteBehindPerSecond.Name = "_chkWriteBehindPerSecond";
            this._chkWriteBehindPerSecond.Size = new System.Drawing.Size(136, 16);
            this._chkWriteBehindPerSecond.TabIndex = 17;
            this._chkWriteBehindPerSecond.Tag = "Write-behind/Sec";
            this._chkWriteBehindPerSecond.Text = "Write-behind/second";
            // 
            // _chkWriteThruPerSec
            // 
            this._chkWriteThruPerSec.Location = new System.Drawing.Point(229, 154);
            this._chkWriteThruPerSec.Name = "_chkWriteThruPerSec";
            this._chkWriteThruPerSec.Size = new System.Drawing.Size(136, 16);
            this._chkWriteThruPerSec.TabIndex = 16;
            this._chkWriteThruPerSec.Tag = "Write-thru/Sec";
            this._chkWriteThruPerSec.Text = "Write-thru/second";
            // 
            // _chkReadThruPerSec
            // 
            this._chkReadThruPerSec.Location = new System.Drawing.Point(7, 155);
            this._chkReadThruPerSec.Name = "_chkReadThruPerSec";
            this._chkReadThruPerSec.Size = new System.Drawing.Size(136, 16);
            this._chkReadThruPerSec.TabIndex = 15;
            this._chkReadThruPerSec.Tag = "Read-thru/Sec";
            this._chkReadThruPerSec.Text = "Read-thru/second";
            // 
            // _chkMisses
            // 
            this._chkMisses.Location = new System.Drawing.Point(229, 132);
            this._chkMisses.Name = "_chkMisses";
            this._chkMisses.Size = new System.Drawing.Size(120, 16);
            this._chkMisses.TabIndex = 14;
            this._chkMisses.Tag = "Misses/sec";
            this._chkMisses.Text = "&Misses/second";
            // 
            // _chkHits
            // 
            this._chkHits.Location = new System.Drawing.Point(7, 110);
            this._chkHits.Name = "_chkHits";
            this._chkHits.Size = new System.Drawing.Size(104, 16);
            this._chkHits.TabIndex = 11;
            this._chkHits.Tag = "Hits/sec";
            this._chkHits.Text = "&Hits/second";
            // 
            // _chkEviction
            // 
            this._chkEviction.Location = new System.Drawing.Point(229, 88);
            this._chkEviction.Name = "_chkEviction";
            this._chkEviction.Size = new System.Drawing.Size(128, 16);
            this._chkEviction.TabIndex = 10;
            this._chkEviction.Tag = "Evictions/sec";
            this._chkEviction.Text = "E&victions/second";
            // 
            // _chkExpiration
            // 
            this._chkExpiration.Location = new System.Drawing.Point(229, 110);
            this._chkExpiration.Name = "_chkExpiration";
            this._chkExpiration.Size = new System.Drawing.Size(136, 16);
            this._chkExpiration.TabIndex = 12;
            this._chkExpiration.Tag = "Expirations/sec";
            this._chkExpiration.Text = "E&xpirations/second";
            // 
            // _chkDeletes
            // 
            this._chkDeletes.Location = new System.Drawing.Point(7, 88);
            this._chkDeletes.Name = "_chkDeletes";
            this._chkDeletes.Size = new System.Drawing.Size(120, 16);
            this._chkDeletes.TabIndex = 9;
            this._chkDeletes.Tag = "Deletes/sec";
            this._chkDeletes.Text = "&Deletions/second";
            // 
            // _chkUpdates
            // 
            this._chkUpdates.Location = new System.Drawing.Point(7, 66);
            this._chkUpdates.Name = "_chkUpdates";
            this._chkUpdates.Size = new System.Drawing.Size(120, 16);
            this._chkUpdates.TabIndex = 7;
            this._chkUpdates.Tag = "Updates/sec";
            this._chkUpdates.Text = "&Updates/second";
            // 
            // _chkAdditions
            // 
            this._chkAdditions.Location = new System.Drawing.Point(7, 22);
            this._chkAdditions.Name = "_chkAdditions";
            this._chkAdditions.Size = new System.Drawing.Size(128, 16);
            this._chkAdditions.TabIndex = 3;
            this._chkAdditions.Tag = "Additions/sec";
            this._chkAdditions.Text = "&Additions/second";
            // 
            // _chkFetches
            // 
            this._chkFetches.Location = new System.Drawing.Point(7, 44);
            this._chkFetches.Name = "_chkFetches";
            this._chkFetches.Size = new System.Drawing.Size(104, 16);
            this._chkFetches.TabIndex = 5;
            this._chkFetches.Tag = "Fetch/sec";
            this._chkFetches.Text = "&Fetches/second";
            // 
            // _chkCount
            // 
            this._chkCount.Location = new System.Drawing.Point(7, 0);
            this._chkCount.Name = "_chkCount";
            this._chkCount.Size = new System.Drawing.Size(104, 16);
            this._chkCount.TabIndex = 1;
            this._chkCount.Tag = "Count";
            this._chkCount.Text = "Item Count";
            // 
            // _chkAvgAdd
            // 
            this._chkAvgAdd.Location = new System.Drawing.Point(229, 0);
            this._chkAvgAdd.Name = "_chkAvgAdd";
            this._chkAvgAdd.Size = new System.Drawing.Size(136, 16);
            this._chkAvgAdd.TabIndex = 2;
            this._chkAvgAdd.Tag = "Average µs/add";
            this._chkAvgAdd.Text = "Average A&dd Time";
            // 
            // _chkAvgFetch
            // 
            this._chkAvgFetch.Location = new System.Drawing.Point(229, 22);
            this._chkAvgFetch.Name = "_chkAvgFetch";
            this._chkAvgFetch.Size = new System.Drawing.Size(152, 16);
            this._chkAvgFetch.TabIndex = 4;
            this._chkAvgFetch.Tag = "Average µs/fetch";
            this._chkAvgFetch.Text = "Average F&etch Time";
            // 
            // _chkAvgInsert
            // 
            this._chkAvgInsert.Location = new System.Drawing.Point(229, 44);
            this._chkAvgInsert.Name = "_chkAvgInsert";
            this._chkAvgInsert.Size = new System.Drawing.Size(152, 16);
            this._chkAvgInsert.TabIndex = 6;
            this._chkAvgInsert.Tag = "Average µs/insert";
            this._chkAvgInsert.Text = "Average Inse&rt Time";
            // 
            // _chkAvgRemove
            // 
            this._chkAvgRemove.Location = new System.Drawing.Point(229, 66);
            this._chkAvgRemove.Name = "_chkAvgRemove";
            this._chkAvgRemove.Size = new System.Drawing.Size(160, 16);
            this._chkAvgRemove.TabIndex = 8;
            this._chkAvgRemove.Tag = "Average µs/remove";
            this._chkAvgRemove.Text = "Average Rem&ove Time";
            // 
            // _chkCacheSize
            // 
            this._chkCacheSize.Location = new System.Drawing.Point(7, 199);
            this._chkCacheSize.Name = "_chkCacheSize";
            this._chkCacheSize.Size = new System.Drawing.Size(128, 16);
            this._chkCacheSize.TabIndex = 3;
            this._chkCacheSize.Tag = "Cache Size";
            this._chkCacheSize.Text = "&Cache Size";
            // 
            // _chkQueryIndexSize
            // 
            this._chkQueryIndexSize.Location = new System.Drawing.Point(229, 198);
            this._chkQueryIndexSize.Name = "_chkQueryIndexSize";
            this._chkQueryIndexSize.Size = new System.Drawing.Size(128, 16);
            this._chkQueryIndexSize.TabIndex = 3;
            this._chkQueryIndexSize.Tag = "Query Index Size";
            this._chkQueryIndexSize.Text = "&Query Index Size";
            // 
            // _chkExpirationIndexSize
            // 
            this._chkExpirationIndexSize.Location = new System.Drawing.Point(7, 221);
            this._chkExpirationIndexSize.Name = "_chkExpirationIndexSize";
            this._chkExpirationIndexSize.Size = new System.Drawing.Size(128, 16);
            this._chkExpirationIndexSize.TabIndex = 3;
            this._chkExpirationIndexSize.Tag = "Expiration Index Size";
            this._chkExpirationIndexSize.Text = "&Expiration Index Size";
            // 
            // _chkEvictionIndexSize
            // 
            this._chkEvictionIndexSize.Location = new System.Drawing.Point(229, 220);
            this._chkEvictionIndexSize.Name = "_chkEvictionIndexSize";
            this._chkEvictionIndexSize.Size = new System.Drawing.Size(128, 16);
            this._chkEvictionIndexSize.TabIndex = 3;
            this._chkEvictionIndexSize.Tag = "Eviction Index Size";
            this._chkEvictionIndexSize.Text = "&Eviction Index Size";
            // 
            // _chkQueryPerSec
            // 
            this._chkQueryPerSec.Location = new System.Drawing.Point(7, 243);
            this._chkQueryPerSec.Name = "_chkQueryPerSec";
            this._chkQueryPerSec.Size = new System.Drawing.Size(128, 16);
            this._chkQueryPerSec.TabIndex = 3;
            this._chkQueryPerSec.Tag = "Queries/sec";
            this._chkQueryPerSec.Text = "&Queries/sec";
            // 
            // _chkQueryExecution
            // 
            this._chkQueryExecution.Location = new System.Drawing.Point(229, 242);
            this._chkQueryExecution.Name = "_chkQueryExecution";
            this._chkQueryExecution.Size = new System.Drawing.Size(168, 16);
            this._chkQueryExecution.TabIndex = 3;
            this._chkQueryExecution.Tag = "Average µs/Query Execution";
            this._chkQueryExecution.Text = "&Average µs/Query Execution";
            // 
            // _chkQuerySize
            // 
            this._chkQuerySize.Location = new System.Drawing.Point(7, 265);
            this._chkQuerySize.Name = "_chkQuerySize";
            this._chkQuerySize.Size = new System.Drawing.Size(128, 16);
            this._chkQuerySize.TabIndex = 3;
            this._chkQuerySize.Tag = "Average Query Size";
            this._chkQuerySize.Text = "&Average Query Size";
            // 
            // _chkGroupIndexSize
            // 
            this._chkGroupIndexSize.Location = new System.Drawing.Point(229, 264);
            this._chkGroupIndexSize.Name = "_chkGroupIndexSize";
            this._chkGroupIndexSize.Size = new System.Drawing.Size(128, 16);
            this._chkGroupIndexSize.TabIndex = 3;
            this._chkGroupIndexSize.Tag = "Group Index Size";
            this._chkGroupIndexSize.Text = "&Group Index Size";
            // 
            // _chkHitRatioPerSec
            // 
            this._chkHitRatioPerSec.AutoSize = true;
            this._chkHitRatioPerSec.Location = new System.Drawing.Point(7, 132);
            this._chkHitRatioPerSec.Name = "_chkHitRatioPerSec";
            this._chkHitRatioPerSec.Size = new System.Drawing.Size(107, 17);
            this._chkHitRatioPerSec.TabIndex = 13;
            this._chkHitRatioPerSec.Text = "Hits ratio/second";
            this._chkHitRatioPerSec.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._chkBridgeCaches);
            this.groupBox1.Controls.Add(this.monitorRows);
            this.groupBox1.Controls.Add(this._chkPORReplica);
            this.groupBox1.Controls.Add(this.numericMonitorRows);
            this.groupBox1.Location = new System.Drawing.Point(8, 301);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 92);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Statistics Options";
            // 
            // _chkBridgeCaches
            // 
            this._chkBridgeCaches.Location = new System.Drawing.Point(9, 42);
            this._chkBridgeCaches.Name = "_chkBridgeCaches";
            this._chkBridgeCaches.Size = new System.Drawing.Size(407, 20);
            this._chkBridgeCaches.TabIndex = 30;
            this._chkBridgeCaches.Tag = "Show Bridge Caches";
            this._chkBridgeCaches.Text = "Show counters of caches connected with bridge";
            // 
            // monitorRows
            // 
            this.monitorRows.AutoSize = true;
            this.monitorRows.Location = new System.Drawing.Point(7, 67);
            this.monitorRows.Name = "monitorRows";
            this.monitorRows.Size = new System.Drawing.Size(187, 13);
            this.monitorRows.TabIndex = 42;
            this.monitorRows.Text = "Number of statistics monitors in a row";
            // 
            // _chkPORReplica
            // 
            this._chkPORReplica.Location = new System.Drawing.Point(9, 20);
            this._chkPORReplica.Name = "_chkPORReplica";
            this._chkPORReplica.Size = new System.Drawing.Size(407, 20);
            this._chkPORReplica.TabIndex = 29;
            this._chkPORReplica.Tag = "Show POR Replica";
            this._chkPORReplica.Text = "Show replica counters for partition-of-replica topology";
            // 
            // numericMonitorRows
            // 
            this.numericMonitorRows.Location = new System.Drawing.Point(230, 63);
            this.numericMonitorRows.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericMonitorRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMonitorRows.Name = "numericMonitorRows";
            this.numericMonitorRows.Size = new System.Drawing.Size(72, 21);
            this.numericMonitorRows.TabIndex = 33;
            this.numericMonitorRows.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // gpDebugStatistics
            // 
            this.gpDebugStatistics.Controls.Add(this._chkAvailableMemory);
            this.gpDebugStatistics.Controls.Add(this._chkTotalCpu);
            this.gpDebugStatistics.Controls.Add(this._chkncachecpu);
            this.gpDebugStatistics.Controls.Add(this._chkClusterOps);
            this.gpDebugStatistics.Controls.Add(this._chkStateTransfer);
            this.gpDebugStatistics.Controls.Add(this._chkDataBalance);
            this.gpDebugStatistics.Location = new System.Drawing.Point(8, 148);
            this.gpDebugStatistics.Name = "gpDebugStatistics";
            this.gpDebugStatistics.Size = new System.Drawing.Size(460, 79);
            this.gpDebugStatistics.TabIndex = 16;
            this.gpDebugStatistics.TabStop = false;
            this.gpDebugStatistics.Text = "Debug Statistics";
            // 
            // _chkAvailableMemory
            // 
            this._chkAvailableMemory.AutoSize = true;
            this._chkAvailableMemory.Location = new System.Drawing.Point(232, 56);
            this._chkAvailableMemory.Name = "_chkAvailableMemory";
            this._chkAvailableMemory.Size = new System.Drawing.Size(140, 17);
            this._chkAvailableMemory.TabIndex = 24;
            this._chkAvailableMemory.Text = "Available Memory (MBs)";
            this._chkAvailableMemory.UseVisualStyleBackColor = true;
            // 
            // _chkTotalCpu
            // 
            this._chkTotalCpu.AutoSize = true;
            this._chkTotalCpu.Location = new System.Drawing.Point(232, 37);
            this._chkTotalCpu.Name = "_chkTotalCpu";
            this._chkTotalCpu.Size = new System.Drawing.Size(138, 17);
            this._chkTotalCpu.TabIndex = 22;
            this._chkTotalCpu.Text = "Total CPU Consumption";
            this._chkTotalCpu.UseVisualStyleBackColor = true;
            // 
            // _chkncachecpu
            // 
            this._chkncachecpu.AutoSize = true;
            this._chkncachecpu.Location = new System.Drawing.Point(9, 57);
            this._chkncachecpu.Name = "_chkncachecpu";
            this._chkncachecpu.Size = new System.Drawing.Size(151, 17);
            this._chkncachecpu.TabIndex = 23;
            this._chkncachecpu.Text = "Process CPU Consumption";
            this._chkncachecpu.UseVisualStyleBackColor = true;
            // 
            // _chkClusterOps
            // 
            this._chkClusterOps.Location = new System.Drawing.Point(232, 19);
            this._chkClusterOps.Name = "_chkClusterOps";
            this._chkClusterOps.Size = new System.Drawing.Size(165, 16);
            this._chkClusterOps.TabIndex = 20;
            this._chkClusterOps.Tag = "Cluster Operations/second";
            this._chkClusterOps.Text = "&Cluster Operations/second";
            // 
            // _chkStateTransfer
            // 
            this._chkStateTransfer.Location = new System.Drawing.Point(9, 38);
            this._chkStateTransfer.Name = "_chkStateTransfer";
            this._chkStateTransfer.Size = new System.Drawing.Size(136, 16);
            this._chkStateTransfer.TabIndex = 21;
            this._chkStateTransfer.Tag = "StateTransfer/second";
            this._chkStateTransfer.Text = "&State Transfer/second";
            // 
            // _chkDataBalance
            // 
            this._chkDataBalance.Location = new System.Drawing.Point(9, 19);
            this._chkDataBalance.Name = "_chkDataBalance";
            this._chkDataBalance.Size = new System.Drawing.Size(136, 16);
            this._chkDataBalance.TabIndex = 19;
            this._chkDataBalance.Tag = "Data Balance";
            this._chkDataBalance.Text = "&Data Balance/second";
            // 
            // gpCacheServerStatistics
            // 
            this.gpCacheServerStatistics.Controls.Add(this._chkResponses);
            this.gpCacheServerStatistics.Controls.Add(this._chkClientBytesSent);
            this.gpCacheServerStatistics.Controls.Add(this._chkClientBytesReceived);
            this.gpCacheServerStatistics.Controls.Add(this._chkRequests);
            this.gpCacheServerStatistics.Location = new System.Drawing.Point(8, 234);
            this.gpCacheServerStatistics.Name = "gpCacheServerStatistics";
            this.gpCacheServerStatistics.Size = new System.Drawing.Size(460, 62);
            this.gpCacheServerStatistics.TabIndex = 26;
            this.gpCacheServerStatistics.TabStop = false;
            this.gpCacheServerStatistics.Text = "Client/Server Statistics";
            this.gpCacheServerStatistics.Enter += new System.EventHandler(this.gpCacheServerStatistics_Enter);
            // 
            // _chkResponses
            // 
            this._chkResponses.Location = new System.Drawing.Point(232, 39);
            this._chkResponses.Name = "_chkResponses";
            this._chkResponses.Size = new System.Drawing.Size(176, 17);
            this._chkResponses.TabIndex = 28;
            this._chkResponses.Tag = "Responses/second";
            this._chkResponses.Text = "Responses/second";
            // 
            // _chkClientBytesSent
            // 
            this._chkClientBytesSent.Location = new System.Drawing.Point(9, 19);
            this._chkClientBytesSent.Name = "_chkClientBytesSent";
            this._chkClientBytesSent.Size = new System.Drawing.Size(176, 17);
            this._chkClientBytesSent.TabIndex = 25;
            this._chkClientBytesSent.Tag = "ClientBytesSent/second";
            this._chkClientBytesSent.Text = "&Client Bytes Sent/second";
            // 
            // _chkClientBytesReceived
            // 
            this._chkClientBytesReceived.Location = new System.Drawing.Point(9, 39);
            this._chkClientBytesReceived.Name = "_chkClientBytesReceived";
            this._chkClientBytesReceived.Size = new System.Drawing.Size(176, 17);
            this._chkClientBytesReceived.TabIndex = 27;
            this._chkClientBytesReceived.Tag = "ClientBytesReceived/second";
            this._chkClientBytesReceived.Text = "Client Bytes Received/second";
            // 
            // _chkRequests
            // 
            this._chkRequests.Location = new System.Drawing.Point(232, 19);
            this._chkRequests.Name = "_chkRequests";
            this._chkRequests.Size = new System.Drawing.Size(176, 17);
            this._chkRequests.TabIndex = 26;
            this._chkRequests.Tag = "Requests/second";
            this._chkRequests.Text = "Requests/second";
            // 
            // tabManagement
            // 
            this.tabManagement.Controls.Add(this.panel_tg);
            this.tabManagement.Controls.Add(this.panel_nc);
            this.tabManagement.Controls.Add(this._btnRestoreDefPorts);
            this.tabManagement.Controls.Add(this._lblMinMaxPortHint);
            this.tabManagement.Controls.Add(this.label3);
            this.tabManagement.Controls.Add(this.label6);
            this.tabManagement.Location = new System.Drawing.Point(4, 22);
            this.tabManagement.Name = "tabManagement";
            this.tabManagement.Size = new System.Drawing.Size(476, 401);
            this.tabManagement.TabIndex = 2;
            this.tabManagement.Text = "Management";
            this.tabManagement.UseVisualStyleBackColor = true;
            // 
            // panel_tg
            // 
            this.panel_tg.Controls.Add(this._txtJvCacheTcpPort);
            this.panel_tg.Controls.Add(this.lblJvCacheManagementPort);
            this.panel_tg.Location = new System.Drawing.Point(13, 88);
            this.panel_tg.Name = "panel_tg";
            this.panel_tg.Size = new System.Drawing.Size(285, 45);
            this.panel_tg.TabIndex = 9;
            // 
            // _txtJvCacheTcpPort
            // 
            this._txtJvCacheTcpPort.Location = new System.Drawing.Point(149, 12);
            this._txtJvCacheTcpPort.MaxLength = 5;
            this._txtJvCacheTcpPort.Name = "_txtJvCacheTcpPort";
            this._txtJvCacheTcpPort.Size = new System.Drawing.Size(124, 21);
            this._txtJvCacheTcpPort.TabIndex = 2;
            // 
            // lblJvCacheManagementPort
            // 
            this.lblJvCacheManagementPort.AutoSize = true;
            this.lblJvCacheManagementPort.Location = new System.Drawing.Point(3, 15);
            this.lblJvCacheManagementPort.Name = "lblJvCacheManagementPort";
            this.lblJvCacheManagementPort.Size = new System.Drawing.Size(141, 13);
            this.lblJvCacheManagementPort.TabIndex = 1;
            this.lblJvCacheManagementPort.Text = "&TayzGrid Management Port:";
            // 
            // panel_nc
            // 
            this.panel_nc.Controls.Add(this._txtGardaRiaTcpPort);
            this.panel_nc.Controls.Add(this.lblGardaRiaManagementPort);
            this.panel_nc.Location = new System.Drawing.Point(13, 92);
            this.panel_nc.Name = "panel_nc";
            this.panel_nc.Size = new System.Drawing.Size(284, 37);
            this.panel_nc.TabIndex = 8;
            // 
            // _txtGardaRiaTcpPort
            // 
            this._txtGardaRiaTcpPort.Location = new System.Drawing.Point(146, 8);
            this._txtGardaRiaTcpPort.MaxLength = 5;
            this._txtGardaRiaTcpPort.Name = "_txtGardaRiaTcpPort";
            this._txtGardaRiaTcpPort.Size = new System.Drawing.Size(124, 21);
            this._txtGardaRiaTcpPort.TabIndex = 2;
            // 
            // lblGardaRiaManagementPort
            // 
            this.lblGardaRiaManagementPort.AutoSize = true;
            this.lblGardaRiaManagementPort.Location = new System.Drawing.Point(0, 11);
            this.lblGardaRiaManagementPort.Name = "lblGardaRiaManagementPort";
            this.lblGardaRiaManagementPort.Size = new System.Drawing.Size(136, 13);
            this.lblGardaRiaManagementPort.TabIndex = 3;
            this.lblGardaRiaManagementPort.Text = "&GardaRia Management Port:";
            // 
            // _btnRestoreDefPorts
            // 
            this._btnRestoreDefPorts.Location = new System.Drawing.Point(329, 193);
            this._btnRestoreDefPorts.Name = "_btnRestoreDefPorts";
            this._btnRestoreDefPorts.Size = new System.Drawing.Size(124, 21);
            this._btnRestoreDefPorts.TabIndex = 5;
            this._btnRestoreDefPorts.Text = "Restore &Defaults";
            this._btnRestoreDefPorts.Click += new System.EventHandler(this._btnRestoreDefPorts_Click);
            // 
            // _lblMinMaxPortHint
            // 
            this._lblMinMaxPortHint.Location = new System.Drawing.Point(12, 217);
            this._lblMinMaxPortHint.Name = "_lblMinMaxPortHint";
            this._lblMinMaxPortHint.Size = new System.Drawing.Size(364, 16);
            this._lblMinMaxPortHint.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(465, 80);
            this.label3.TabIndex = 0;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new System.Drawing.Point(12, 235);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(376, 16);
            this.label6.TabIndex = 7;
            this.label6.Text = "- Settings on this page need a restart of application and cache service.";
            // 
            // tabStartup
            // 
            this.tabStartup.Controls.Add(this.checkShowStartupPage);
            this.tabStartup.Controls.Add(this.chkShowStartupDialog);
            this.tabStartup.Controls.Add(this.lblDescription);
            this.tabStartup.Location = new System.Drawing.Point(4, 22);
            this.tabStartup.Name = "tabStartup";
            this.tabStartup.Size = new System.Drawing.Size(476, 401);
            this.tabStartup.TabIndex = 3;
            this.tabStartup.Text = "Startup";
            this.tabStartup.UseVisualStyleBackColor = true;
            // 
            // checkShowStartupPage
            // 
            this.checkShowStartupPage.AutoSize = true;
            this.checkShowStartupPage.Checked = true;
            this.checkShowStartupPage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkShowStartupPage.Location = new System.Drawing.Point(23, 78);
            this.checkShowStartupPage.Name = "checkShowStartupPage";
            this.checkShowStartupPage.Size = new System.Drawing.Size(167, 17);
            this.checkShowStartupPage.TabIndex = 2;
            this.checkShowStartupPage.Text = "Show Startup page on launch";
            this.checkShowStartupPage.UseVisualStyleBackColor = true;
            this.checkShowStartupPage.CheckedChanged += new System.EventHandler(this.checkShowStartupPage_CheckedChanged);
            // 
            // chkShowStartupDialog
            // 
            this.chkShowStartupDialog.AutoSize = true;
            this.chkShowStartupDialog.Checked = true;
            this.chkShowStartupDialog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowStartupDialog.Location = new System.Drawing.Point(23, 55);
            this.chkShowStartupDialog.Name = "chkShowStartupDialog";
            this.chkShowStartupDialog.Size = new System.Drawing.Size(207, 17);
            this.chkShowStartupDialog.TabIndex = 1;
            this.chkShowStartupDialog.Text = "Show cache creation dialog at startup";
            this.chkShowStartupDialog.UseVisualStyleBackColor = true;
            this.chkShowStartupDialog.CheckedChanged += new System.EventHandler(this.chkShowStartupDialog_CheckedChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(8, 8);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(463, 31);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "You can configure manager to display a cache creation dialog at the startup which" +
    " helps to create caches quickly. Here you can enable/disable this option.";
            // 
            // _txtHttpPort
            // 
            this._txtHttpPort.Location = new System.Drawing.Point(104, 120);
            this._txtHttpPort.MaxLength = 5;
            this._txtHttpPort.Name = "_txtHttpPort";
            this._txtHttpPort.Size = new System.Drawing.Size(124, 20);
            this._txtHttpPort.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(40, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 16);
            this.label4.TabIndex = 3;
            this.label4.Text = "&HTTP Port:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(100, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(460, 93);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // line
            // 
            this.line.Enabled = false;
            this.line.Location = new System.Drawing.Point(96, 16);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(288, 8);
            this.line.TabIndex = 31;
            this.line.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.Location = new System.Drawing.Point(11, 19);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(148, 17);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Application Settings";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeader.BackgroundImage")));
            this.pnlHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeader.Location = new System.Drawing.Point(-3, -2);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(497, 56);
            this.pnlHeader.TabIndex = 3;
            // 
            // expressEditionNote1
            // 
            this.expressEditionNote1.Location = new System.Drawing.Point(2, 491);
            this.expressEditionNote1.Name = "expressEditionNote1";
            this.expressEditionNote1.Size = new System.Drawing.Size(330, 17);
            this.expressEditionNote1.TabIndex = 4;
            this.expressEditionNote1.Visible = false;
            // 
            // DlgMainSettings
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this._btnCacnel;
            this.ClientSize = new System.Drawing.Size(490, 521);
            this.Controls.Add(this.expressEditionNote1);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.tabOptions);
            this.Controls.Add(this._btnCacnel);
            this.Controls.Add(this._btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMainSettings";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.MainSettings_Load);
            this.tabOptions.ResumeLayout(false);
            this.tabStats.ResumeLayout(false);
            this.gpCacheStatistics.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.numericMonitorRows.EndInit();
            this.gpDebugStatistics.ResumeLayout(false);
            this.gpDebugStatistics.PerformLayout();
            this.gpCacheServerStatistics.ResumeLayout(false);
            this.tabManagement.ResumeLayout(false);
            this.panel_tg.ResumeLayout(false);
            this.panel_tg.PerformLayout();
            this.panel_nc.ResumeLayout(false);
            this.panel_nc.PerformLayout();
            this.tabStartup.ResumeLayout(false);
            this.tabStartup.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #region	/                 --- Public Interface ---           /

        /// <summary>
        /// Activates the specified tab.
        /// </summary>
        /// <param name="i">0-based index of the tab to be selected.</param>
        public void	SelectTab(int i)
		{
			// Tab order is 0 Statistics, 1 Management, 2 Startup, matching the order they are
			// added in InitializeComponent.
			tabOptions.SelectedIndex = i;
		}

        #endregion	


        #region	/                 --- Helper Functions  ---           /

        /// <summary>
        /// Validates the user inputs.
        /// </summary>
        private bool ValidateUserInput()
        {
            // All three port fields are parsed here before any of them is stored.
            int jvCacheServerTcpPort, gardaRia, httpPort;

            // Seperate TCP Ports
            try
            {
                // Convert.ToInt32 throws on empty or non-numeric text, and that lands in the
                // catch. An out-of-range value is routed to the same message by throwing. The
                // accepted range is 0 to 65535 inclusive, wider than the 1024 to 65535 suggested
                // by the hint label.
                gardaRia = Convert.ToInt32(_txtGardaRiaTcpPort.Text);
                // For example, "70000" parses but fails the range test, "-1" also fails, and "0"
                // and "65535" are accepted.
                if (gardaRia  < 0 || gardaRia > 65535) throw new Exception();
            }
            catch(Exception)
            {
                // The message text is built as "between 0 and 65535", which matches the range
                // tested just above.
                UIShell.ErrorBox(this, "Please specify a valid TCP port number between " + 0.ToString() + " and " + 65535.ToString());
                this._txtGardaRiaTcpPort.Focus();
                // Returning at the first failure means the fields after this one are not checked
                // until the user fixes this one and presses OK again.
                return false;
            }

            try
            {
                // This is checked only after the GardaRia port has passed, using the same
                // parse-then-range pattern.
                jvCacheServerTcpPort = Convert.ToInt32(_txtJvCacheTcpPort.Text);
                if (jvCacheServerTcpPort < 0 || jvCacheServerTcpPort > 65535) throw new Exception();
            }
            catch(Exception)
            {
                UIShell.ErrorBox(this, "Please specify a valid TCP port number between " + 0.ToString() + " and " + 65535.ToString());
                this._txtJvCacheTcpPort.Focus();
                return false;
            }
            
            try
            {
                // The same rule as above is applied to the HTTP port field.
                httpPort = Convert.ToInt32(this._txtHttpPort.Text);
                if ( httpPort < 0 || httpPort > 65535) throw new Exception();
            }
            catch(Exception)
            {
                // This message names the HTTP port, so the user can tell which of the three fields
                // was rejected even before seeing the focus move.
                UIShell.ErrorBox(this, "Please specify a valid HTTP port number between " + 0.ToString() + " and " + 65535.ToString());
                this._txtHttpPort.Focus();
                return false;
            }

            // Reached only when all three fields parse and lie within 0 to 65535. The parsed
            // integers are not returned; OK stores the raw text instead.
            return true;
        }
        #endregion	

        // --- Event Handlers ---

        #region	/                 --- Main Events   ---           /

        /// <summary>
		/// Event raised when the user clicks ok button.
		/// </summary>
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
				// _btnOK has DialogResult set to OK, so a modal dialog would close on click.
				// Resetting it to None keeps the dialog open so the user can correct the field
				// that just got focus.
				if (!ValidateUserInput())
				{
					this.DialogResult = DialogResult.None;
					// Returning here skips every write below, so a validation failure leaves
					// AppOptions and the registry untouched.
					return;
				}

			//Statistics options
			try
			{
				// Each check box maps to one AppOptions.Statistics flag. The Insert and Remove
				// boxes feed ShowAvgUpdate and ShowAvgDelete. Any new counter needs a matching
				// line here and in MainSettings_Load.
				AppOptions.Statistics.ShowCount				= this._chkCount.Checked;
				AppOptions.Statistics.ShowAdditions			= this._chkAdditions.Checked;
				AppOptions.Statistics.ShowUpdates			= this._chkUpdates.Checked;
				AppOptions.Statistics.ShowDeletes			= this._chkDeletes.Checked;
				AppOptions.Statistics.ShowFetches			= this._chkFetches.Checked;
				AppOptions.Statistics.ShowExpirations		= this._chkExpiration.Checked;
				AppOptions.Statistics.ShowEvictions			= this._chkEviction.Checked;
				AppOptions.Statistics.ShowHits				= this._chkHits.Checked;
				AppOptions.Statistics.ShowMisses			= this._chkMisses.Checked;
				AppOptions.Statistics.ShowHitsRatio			= this._chkHitRatioPerSec.Checked;
				AppOptions.Statistics.ShowClusterOps		= this._chkClusterOps.Checked;
				AppOptions.Statistics.ShowAvgFetch			= this._chkAvgFetch.Checked;
				AppOptions.Statistics.ShowAvgAdd			= this._chkAvgAdd.Checked;
				// The designer gives _chkAvgInsert the text "Average Insert Time", but it drives
				// ShowAvgUpdate. _chkAvgRemove likewise drives ShowAvgDelete.
				AppOptions.Statistics.ShowAvgUpdate			= this._chkAvgInsert.Checked;
				AppOptions.Statistics.ShowAvgDelete			= this._chkAvgRemove.Checked;
				AppOptions.Statistics.ShowStateTransfer		= this._chkStateTransfer.Checked;
				AppOptions.Statistics.ShowDataBalance		= this._chkDataBalance.Checked;
				AppOptions.Statistics.ShowClientBytesSent	= this._chkClientBytesSent.Checked;
				AppOptions.Statistics.ShowClientBytesReceived= this._chkClientBytesReceived.Checked;
				AppOptions.Statistics.ShowRequests			= this._chkRequests.Checked;
                AppOptions.Statistics.ShowResponses         = this._chkResponses.Checked;
                // The check box labelled Process CPU Consumption maps to
                // ShowGardaRiaCpuConsumption.
                AppOptions.Statistics.ShowGardaRiaCpuConsumption       = this._chkncachecpu.Checked;
				AppOptions.Statistics.ShowTotalCpuConsumption		 = this._chkTotalCpu.Checked;
				AppOptions.Statistics.ShowAvailableMemory   = this._chkAvailableMemory.Checked;
                AppOptions.Statistics.ShowReadthru          = this._chkReadThruPerSec.Checked;
                AppOptions.Statistics.ShowWritethru         = this._chkWriteThruPerSec.Checked;
                AppOptions.Statistics.ShowWritebehind       = this._chkWriteBehindPerSecond.Checked;
                AppOptions.Statistics.ShowWritebehindQueueCount = this._chkWriteBehindQueueCount.Checked;
                // These two flags come from the Statistics Options group, not from the counter
                // groups above.
                AppOptions.Statistics.ShowPORReplica = this._chkPORReplica.Checked;
                AppOptions.Statistics.ShowBridgeCaches = this._chkBridgeCaches.Checked;
                AppOptions.Statistics.ShowCacheSize = this._chkCacheSize.Checked;
                AppOptions.Statistics.ShowQueryIndexSize = this._chkQueryIndexSize.Checked;
                AppOptions.Statistics.ShowExpirationIndexSize = this._chkExpirationIndexSize.Checked;
                AppOptions.Statistics.ShowEvictionIndexSize = this._chkEvictionIndexSize.Checked;
                AppOptions.Statistics.ShowQueryPerSec = this._chkQueryPerSec.Checked;
                AppOptions.Statistics.ShowAvgQueryExecutionTime = this._chkQueryExecution.Checked;
                AppOptions.Statistics.ShowAvgQuerySize = this._chkQuerySize.Checked;
                AppOptions.Statistics.ShowGroupIndexSize = this._chkGroupIndexSize.Checked;


				// If any assignment or Apply throws, the catch calls Refresh instead. Some flags
				// may already have been assigned by then.
				AppOptions.Statistics.Apply();
			} 
			catch (Exception) 
			{
				// The exception is not shown to the user. The dialog still goes on to save the
				// ports and the row count.
				AppOptions.Statistics.Refresh();
			}

			// Ports are stored as the text the user typed. Apply failures are swallowed, so OK
			// still closes the dialog. The hint label says these settings need an application and
			// service restart.
			try
			{
				AppOptions.Remoting.HttpPort				= this._txtHttpPort.Text;
                AppOptions.Remoting.GardaRiaTcpPort			= this._txtGardaRiaTcpPort.Text;
                AppOptions.Remoting.JvCacheTcpPort		    = this._txtJvCacheTcpPort.Text;

				// Only the three strings set just above are handed to Remoting.Apply. Their
				// numeric range has already been checked by ValidateUserInput.
				AppOptions.Remoting.Apply();
			} 
			catch (Exception) { }

            // NumericUpDown limits this to 1 through 255 and stores it as a decimal.
            RegHelper.SetRegValue(RegHelper.MONITOR_ROWS_BASE, "MonitorRows", numericMonitorRows.Value, 0);
			// The button's DialogResult is still OK at this point, so a caller using ShowDialog
			// sees OK.
			Close();
		}

		/// <summary>
		/// Event raised when the dialog is closed.
		/// </summary>
		private void _btnCacnel_Click(object sender, System.EventArgs e)
		{
			// This button is also the form's CancelButton, so Esc reaches this handler.
			// Statistics, ports and row count are not written, but any startup check box change
			// has already been saved by its handler.
			Close();
		}

		/// <summary>
		/// Event raised when the user clicks on restore defult ports button.
		/// </summary>
		private void _btnRestoreDefPorts_Click(object sender, System.EventArgs e)
		{
			// RestoreDefaults changes AppOptions.Remoting itself, not just the text boxes, so the
			// defaults are in place even if the dialog is then cancelled. Whether Apply is needed
			// to persist them depends on AppOptions.
			AppOptions.Remoting.RestoreDefaults();

			// The text boxes are refilled from AppOptions after the reset, so what the user sees
			// matches the values RestoreDefaults left there.
			_txtHttpPort.Text			= AppOptions.Remoting.HttpPort;
			_txtJvCacheTcpPort.Text		= AppOptions.Remoting.JvCacheTcpPort;
			_txtGardaRiaTcpPort.Text		= AppOptions.Remoting.GardaRiaTcpPort;
		}

		/// <summary>
		/// Event raised when the dialog has been loaded.
		/// </summary>
		private void MainSettings_Load(object sender, System.EventArgs e)
		{
			// This is only advice shown to the user. Validation accepts anything from 0 upward.
			_lblMinMaxPortHint.Text = "- Recommended port numbers are between 1024 and " + 65535.ToString() + " inclusive.";

			//Statistics options

			_chkCount.Checked			    = AppOptions.Statistics.ShowCount;
			// This assignment order differs from _btnOK_Click, but each check box still reads the
			// same flag that OK writes back.
			_chkAdditions.Checked		    = AppOptions.Statistics.ShowAdditions;
			_chkUpdates.Checked			    = AppOptions.Statistics.ShowUpdates;
			_chkDeletes.Checked			    = AppOptions.Statistics.ShowDeletes;
			_chkFetches.Checked			    = AppOptions.Statistics.ShowFetches;
			_chkExpiration.Checked		    = AppOptions.Statistics.ShowExpirations;
			_chkEviction.Checked		    = AppOptions.Statistics.ShowEvictions;
			_chkMisses.Checked			    = AppOptions.Statistics.ShowMisses;
			_chkHits.Checked			    = AppOptions.Statistics.ShowHits;
            _chkCacheSize.Checked           = AppOptions.Statistics.ShowCacheSize;
            _chkQueryIndexSize.Checked      = AppOptions.Statistics.ShowQueryIndexSize;
            _chkExpirationIndexSize.Checked = AppOptions.Statistics.ShowExpirationIndexSize;
            _chkEvictionIndexSize.Checked   = AppOptions.Statistics.ShowEvictionIndexSize;
            _chkQueryPerSec.Checked        = AppOptions.Statistics.ShowQueryPerSec;
            _chkQueryExecution.Checked       = AppOptions.Statistics.ShowAvgQueryExecutionTime;
            _chkQuerySize.Checked        = AppOptions.Statistics.ShowAvgQuerySize;
            _chkGroupIndexSize.Checked      = AppOptions.Statistics.ShowGroupIndexSize;
            _chkBridgeCaches.Checked        = AppOptions.Statistics.ShowBridgeCaches;
			_chkClusterOps.Checked		    = AppOptions.Statistics.ShowClusterOps;
			_chkHitRatioPerSec.Checked	    = AppOptions.Statistics.ShowHitsRatio;
			_chkAvgFetch.Checked		    = AppOptions.Statistics.ShowAvgFetch;
			_chkAvgAdd.Checked			    = AppOptions.Statistics.ShowAvgAdd;
			// This mirrors the OK mapping, so the Insert box shows ShowAvgUpdate and the Remove
			// box shows ShowAvgDelete.
			_chkAvgInsert.Checked		    = AppOptions.Statistics.ShowAvgUpdate;
			_chkAvgRemove.Checked		    = AppOptions.Statistics.ShowAvgDelete;
			_chkStateTransfer.Checked	    = AppOptions.Statistics.ShowStateTransfer;
			_chkDataBalance.Checked		    = AppOptions.Statistics.ShowDataBalance;
			_chkClientBytesSent.Checked     = AppOptions.Statistics.ShowClientBytesSent;
			_chkClientBytesReceived.Checked = AppOptions.Statistics.ShowClientBytesReceived;
			_chkRequests.Checked		    = AppOptions.Statistics.ShowRequests;
            _chkResponses.Checked           = AppOptions.Statistics.ShowResponses;
			_chkAvailableMemory.Checked     = AppOptions.Statistics.ShowAvailableMemory;
			_chkTotalCpu.Checked		    = AppOptions.Statistics.ShowTotalCpuConsumption;
			_chkncachecpu.Checked		    = AppOptions.Statistics.ShowGardaRiaCpuConsumption;
            _chkPORReplica.Checked          = AppOptions.Statistics.ShowPORReplica;
            _chkReadThruPerSec.Checked      = AppOptions.Statistics.ShowReadthru;
            _chkWriteThruPerSec.Checked     = AppOptions.Statistics.ShowWritethru;
            _chkWriteBehindPerSecond.Checked = AppOptions.Statistics.ShowWritebehind;
            _chkWriteBehindQueueCount.Checked = AppOptions.Statistics.ShowWritebehindQueueCount;


			// Port text boxes have MaxLength 5, enough for 65535.
			_txtHttpPort.Text					= AppOptions.Remoting.HttpPort;
			// Load sets the text boxes without validating them, so stored text that cannot be
			// parsed shows up here and is only rejected when OK is pressed.
			_txtJvCacheTcpPort.Text				= AppOptions.Remoting.JvCacheTcpPort;
			_txtGardaRiaTcpPort.Text				= AppOptions.Remoting.GardaRiaTcpPort;

            // An empty or missing setting leaves the designer default of 2. A non-numeric string
            // makes Convert.ToDecimal throw. A number outside 1 to 255 makes the NumericUpDown
            // Value setter throw ArgumentOutOfRangeException.
            string monitor_rows = AppUtil.GetAppSetting(RegHelper.MANAGER_OPTIONS, "MonitorRows");

            // Both null and "" skip the assignment, so the control keeps its current value.
            if (monitor_rows != null && monitor_rows != string.Empty)
            {
                // For example, "4" sets the control to 4. "0" or "300" falls outside 1 to 255 and
                // throws from the Value setter.
                this.numericMonitorRows.Value = Convert.ToDecimal(monitor_rows);
            }

            // Both check boxes start Checked in the designer. Loading a false value here raises
            // CheckedChanged, which writes the same value straight back to the registry. The
            // stored text is "True" or "False", as written by the handlers below, which
            // Convert.ToBoolean parses.
            chkShowStartupDialog.Checked = Convert.ToBoolean(RegHelper.GetRegValue(REG_KEY, "ShowDialog", 0));
            // The order matters only for the registry writes. Each assignment that changes a box
            // from its designer default of Checked triggers its handler's write.
            checkShowStartupPage.Checked = Convert.ToBoolean(RegHelper.GetRegValue(REG_KEY, "ShowStartupPage", 0));
		}

        /// <summary>
        /// Written on every toggle rather than on OK, so Cancel does not revert this setting.
        /// Registry errors are ignored and the check box keeps its new state.
        /// </summary>
        private void chkShowStartupDialog_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // bool.ToString produces "True" or "False", which is the form that Load passes to
                // Convert.ToBoolean.
                RegHelper.SetRegValue(REG_KEY, "ShowDialog", chkShowStartupDialog.Checked.ToString(), 0);
            }
            catch (Exception)
            { 
                
            }
        }

        /// <summary>
        /// The same immediate-write behaviour applies to the startup page flag.
        /// </summary>
        private void checkShowStartupPage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The same key and conversion are used as for ShowDialog, only under a different
                // value name.
                RegHelper.SetRegValue(REG_KEY, "ShowStartupPage", checkShowStartupPage.Checked.ToString(), 0);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Swaps the Location and TabIndex of two controls, and nothing else. For example, A at
        /// (3,15) with tab 1 and B at (0,11) with tab 3 end up as A at (0,11) with tab 3 and B at
        /// (3,15) with tab 1. Each control keeps its own parent, so the positions are relative to
        /// different panels.
        /// </summary>
        private void SwitchLocation(Control controlA, Control controlB)
        {
            int temp;
            Point tempLocation;

            // B's values are saved first because B is overwritten before A is assigned.
            temp = controlB.TabIndex;
            // Copies are taken because Location is a struct property, and B's value is overwritten
            // on the next line.
            tempLocation = controlB.Location;

            controlB.Location = new Point(controlA.Location.X, controlA.Location.Y);
            controlA.Location = new Point(tempLocation.X, tempLocation.Y);

            // TabIndex is swapped by the same save-then-overwrite order as Location, using temp
            // saved from B.
            controlB.TabIndex = controlA.TabIndex;
            controlA.TabIndex = temp;

        }

		#endregion	

        /// <summary>
        /// This handler is hooked to the group box's Enter event in InitializeComponent. Its body
        /// is empty, so focus moving into the group does nothing.
        /// </summary>
        private void gpCacheServerStatistics_Enter(object sender, EventArgs e)
        {

        }
    }
}
