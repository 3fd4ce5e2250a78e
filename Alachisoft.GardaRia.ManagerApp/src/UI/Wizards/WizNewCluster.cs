/*
 * Runs a modal Windows Forms wizard that collects the settings for a new clustered cache and
 * builds them into a CacheServerConfig. The Next and Back handlers move through a fixed list of
 * pages and skip pages depending on the chosen topology. Moving forward also copies values between
 * pages, asks every selected node about ports, and runs checks that can keep the user on the
 * current page. On finish, the values are read from the pages into the shared _settings object and
 * bind-to-IP settings are pushed to each node. The dialog then closes with OK, and the caller
 * reads Settings and _startCacheAtFinish.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;
using Alachisoft.GardaRia.Common.Enum;

using Alachisoft.GardaRia.Common.Util;


#pragma warning disable 1591

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	/// <summary>
	/// A wizard dialog whose result is only meaningful after DialogResult is OK, because _settings
	/// is filled in by OnWizFinish alone.
	/// </summary>
	internal class WizNewCluster : System.Windows.Forms.Form
	{
		/// <summary>
		/// Hosts every page; the position of a page in its Pages list is what the Step values in
		/// the Next and Back handlers count across.
		/// </summary>
		private WizardForm mainForm;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgNewClusterId clusterPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNodes nodesPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgBindToIp bindToIp;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectPartitionNodes partitionNodesPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.pgNewPartitionId partitionPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgClusterOptions optionsPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore frontStore;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore backStore;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgAdvCacheOptions advOptions;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgTcpOptions tcpOptionsPage;
        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgUdpOptions udpOptionsPage;
        private PgReplicationStrategy _replicationStrategy;

        /// <summary>
        /// Starts empty in the constructor and is populated in one pass by OnWizFinish.
        /// </summary>
        private CacheServerConfig _settings;      

		/// <summary>
		/// Captured when the form is created so that cancelling can put the process-wide runtime
		/// context back; finishing does not restore it.
		/// </summary>
		private Alachisoft.GardaRia.Common.RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;

		/// <summary>
		/// Copied from the advanced options page at finish so the caller can decide whether to
		/// start the cache.
		/// </summary>
		public bool _startCacheAtFinish = false;


        /// <summary>
        /// Every page currently points at the same help topic under the online help root.
        /// </summary>
        private readonly string CLUSTER_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string NODES_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string PARTITION_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string PARTITION_NODES_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string TCP_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string CACHE_ID_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string FRONT_STORE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string BACK_STORE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string ADV_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string DS_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string BIND_TO_IP_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";
        private readonly string REPLICATION_STRATEGY_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\create_new.html";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizNewCluster()
		{
			InitializeComponent();

            // Marks the last page in the list as the one that offers Finish.
            advOptions.FinishPage = true;
            _settings = new CacheServerConfig();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.clusterPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgNewClusterId();
            this.optionsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgClusterOptions();
            this.nodesPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNodes(-1);
            this.bindToIp = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgBindToIp();
            this.partitionPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.pgNewPartitionId();
            this.partitionNodesPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectPartitionNodes();
            this.udpOptionsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgUdpOptions();
            this.tcpOptionsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgTcpOptions();
            this.frontStore = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore();
            this.backStore = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore();
            this.advOptions = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgAdvCacheOptions();
            this._replicationStrategy = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgReplicationStrategy();
            this.SuspendLayout();
            // 
            // mainForm
            // 
            this.mainForm.AccessibleDescription = "";
            this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainForm.Location = new System.Drawing.Point(0, 0);
            this.mainForm.Name = "mainForm";
            this.mainForm.PageIndex = 0;
            this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
            this.clusterPage,
            this.optionsPage,
            this._replicationStrategy,
            this.nodesPage,
            this.bindToIp,
            this.partitionPage,
            this.partitionNodesPage,
            this.udpOptionsPage,
            this.tcpOptionsPage,
            this.frontStore,
            this.backStore,
            this.advOptions});
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(490, 357);
            this.mainForm.TabIndex = 0;
            this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
            this.mainForm.Back += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizBack);
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
            // 
            // clusterPage
            // 
            this.clusterPage.Description = null;
            this.clusterPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clusterPage.HelpString = "";
            this.clusterPage.Index = 1;
            this.clusterPage.Name = "clusterPage";
            this.clusterPage.Size = new System.Drawing.Size(474, 246);
            this.clusterPage.TabIndex = 1;
            this.clusterPage.Title = "Specify clustered cache name";
            this.clusterPage.WizardPageParent = this.mainForm;
            this.clusterPage.HelpString = CLUSTER_PAGE_HELP_STRING;
            // 
            // optionsPage
            // 
            this.optionsPage.Description = null;
            this.optionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionsPage.HelpString = "";
            this.optionsPage.Index = 2;
            this.optionsPage.Name = "optionsPage";
            this.optionsPage.Size = new System.Drawing.Size(474, 246);
            this.optionsPage.TabIndex = 2;
            this.optionsPage.Title = "Select caching topology";
            this.optionsPage.WizardPageParent = this.mainForm;
            this.optionsPage.HelpString = OPTIONS_PAGE_HELP_STRING;
            // 
            // _replicationStrategy
            // 
            this._replicationStrategy.Description = null;
            this._replicationStrategy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._replicationStrategy.Index = 3;
            this._replicationStrategy.Name = "replicationStrategy";
            this._replicationStrategy.Size = new System.Drawing.Size(474, 246);
            this._replicationStrategy.TabIndex = 3;
            this._replicationStrategy.Title = "Replication Strategy";
            this._replicationStrategy.WizardPageParent = this.mainForm;
            this._replicationStrategy.HelpString = REPLICATION_STRATEGY_HELP_STRING;
            // 
            // nodesPage
            // 
            this.nodesPage.Description = null;
            this.nodesPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nodesPage.HelpString = "";
            this.nodesPage.Index = 4;
            this.nodesPage.Name = "nodesPage";
            this.nodesPage.Size = new System.Drawing.Size(474, 246);
            this.nodesPage.TabIndex = 4;
            this.nodesPage.Title = "Select clustered cache member nodes";
            this.nodesPage.Topology = null;
            this.nodesPage.WizardPageParent = this.mainForm;
            this.nodesPage.HelpString = NODES_PAGE_HELP_STRING;
            // 
            // bindToIp
            // 
            this.bindToIp.Description = null;
            this.bindToIp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindToIp.HelpString = "";
            this.bindToIp.Index = 5;
            this.bindToIp.Name = "bindToIp";
            this.bindToIp.Size = new System.Drawing.Size(474, 246);
            this.bindToIp.TabIndex = 5;
            this.bindToIp.Title = "Bind to IP";
            this.bindToIp.WizardPageParent = this.mainForm;
            this.bindToIp.HelpString = BIND_TO_IP_HELP_STRING;
            // 
            // partitionPage
            // 
            this.partitionPage.ClusterId = "";
            this.partitionPage.Description = null;
            this.partitionPage.ExistingPartitionsList = null;
            this.partitionPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.partitionPage.HelpString = "";
            this.partitionPage.Index = 6;
            this.partitionPage.Name = "partitionPage";
            this.partitionPage.PartitionsList = null;
            this.partitionPage.RemovedPartitionsList = null;
            this.partitionPage.RootNode = null;
            this.partitionPage.Size = new System.Drawing.Size(474, 246);
            this.partitionPage.TabIndex = 6;
            this.partitionPage.Title = "Specify partition identification";
            this.partitionPage.WizardPageParent = this.mainForm;
            this.partitionPage.HelpString = PARTITION_PAGE_HELP_STRING;
            // 
            // partitionNodesPage
            // 
            this.partitionNodesPage.Description = null;
            this.partitionNodesPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.partitionNodesPage.HelpString = "../../docs/html/configure/NCManager/caches/cluster.html";
            this.partitionNodesPage.Index = 7;
            this.partitionNodesPage.Name = "partitionNodesPage";
            this.partitionNodesPage.Size = new System.Drawing.Size(474, 246);
            this.partitionNodesPage.TabIndex = 7;
            this.partitionNodesPage.Title = "Select partition member nodes";
            this.partitionNodesPage.VerifyNode = true;
            this.partitionNodesPage.WizardPageParent = this.mainForm;
            this.partitionNodesPage.HelpString = PARTITION_NODES_PAGE_HELP_STRING;
            // 
            // udpOptionsPage
            // 
            this.udpOptionsPage.Description = null;
            this.udpOptionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.udpOptionsPage.HelpString = "";
            this.udpOptionsPage.Index = 8;
            this.udpOptionsPage.Name = "udpOptionsPage";
            this.udpOptionsPage.Size = new System.Drawing.Size(474, 246);
            this.udpOptionsPage.TabIndex = 8;
            this.udpOptionsPage.Title = "Specify UDP parameters";
            this.udpOptionsPage.WizardPageParent = this.mainForm;
            // 
            // tcpOptionsPage
            // 
            this.tcpOptionsPage.Description = null;
            this.tcpOptionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tcpOptionsPage.HelpString = "";
            this.tcpOptionsPage.Index = 9;
            this.tcpOptionsPage.Name = "tcpOptionsPage";
            this.tcpOptionsPage.ServerPort = 7800;
            this.tcpOptionsPage.Size = new System.Drawing.Size(474, 246);
            this.tcpOptionsPage.TabIndex = 9;
            this.tcpOptionsPage.Title = "Specify TCP parameters";
            this.tcpOptionsPage.WizardPageParent = this.mainForm;
            this.tcpOptionsPage.HelpString = TCP_OPTIONS_PAGE_HELP_STRING;
            // 
            // frontStore
            // 
            this.frontStore.Description = null;
            this.frontStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.frontStore.HelpString = "";
            this.frontStore.Index = 10;
            this.frontStore.Name = "frontStore";
            this.frontStore.Size = new System.Drawing.Size(474, 246);
            this.frontStore.TabIndex = 10;
            this.frontStore.Title = "Specify storage options for primary cache";
            this.frontStore.WizardPageParent = this.mainForm;
            this.frontStore.HelpString = FRONT_STORE_PAGE_HELP_STRING;
            // 
            // backStore
            // 
            this.backStore.Description = null;
            this.backStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backStore.HelpString = "";
            this.backStore.Index = 11;
            this.backStore.Name = "backStore";
            this.backStore.Size = new System.Drawing.Size(474, 246);
            this.backStore.TabIndex = 11;
            this.backStore.Title = "Specify storage options for secondary cache";
            this.backStore.WizardPageParent = this.mainForm;
            this.backStore.HelpString = BACK_STORE_PAGE_HELP_STRING;
            // 
            // advOptions
            // 
            this.advOptions.Description = null;
            this.advOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advOptions.HelpString = "";
            this.advOptions.Index = 12;
            this.advOptions.Name = "advOptions";
            this.advOptions.Size = new System.Drawing.Size(474, 246);
            this.advOptions.TabIndex = 12;
            this.advOptions.Title = "Advanced options";
            this.advOptions.WizardPageParent = this.mainForm;
            this.advOptions.HelpString = ADV_OPTIONS_PAGE_HELP_STRING;
            // 
            // WizNewCluster
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizNewCluster";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Clustered Cache Wizard";
            this.ResumeLayout(false);
        }
		#endregion

		// Need to build this so that
		// when the wizard finish is clicked, caller can
		// get these properties.
		public CacheServerConfig Settings
		{
			get { return _settings; }
		}
		/// <summary>
		/// Restores the runtime context captured at construction before closing with Cancel.
		/// </summary>
		private void OnWizCancel(object sender, WizardForm.EventWizardCancelArgs e)
		{
			RuntimeContext.CurrentContext = _oldRuntimeContext;

			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Each Back branch mirrors a forward skip, so returning from a page lands on the page the
		/// user actually came from.
		/// </summary>
		private void OnWizBack(object sender, WizardForm.EventNextArgs e)
		{
			#region [Back: 'AdvOptions']
			if (e.CurrentPage.Equals(advOptions))
			{
				// Counting list positions, advOptions (11) minus 2 is frontStore (9), which skips
				// the backStore page that Next also skips.
				e.Step = 2;
			}
            else if (e.CurrentPage.Equals(udpOptionsPage))
                e.Step = 1;
			#endregion

			// 'tcpOptions'
            else if (e.CurrentPage.Equals(tcpOptionsPage))
            {
                // From tcpOptionsPage (8) back 5 to nodesPage (3), because forward navigation
                // jumped over bindToIp and the partition pages.
                e.Step = 5;
            }

			#region [Back: 'nodesPage']
			else if (e.CurrentPage.Equals(nodesPage))
            {
                // Only the partitioned-replicas topology shows the replication strategy page. For
                // every other topology, Back jumps 2 from nodesPage (3) to optionsPage (1).
                if (optionsPage.ServerNodeType.ToLower() != "partitioned-replicas-server")
                    e.Step = 2;
                // Re-enables Next when returning, in case a page had cleared it.
                mainForm.WizardButtons |= WizardForm.TWizardsButtons.Next;
            }
			#endregion

			#region [Back: 'partitionPage']
            else if (e.CurrentPage.Equals(partitionPage))
            {
                // From partitionPage (5) back 2 to nodesPage (3).
                e.Step = 2;
                mainForm.WizardButtons |= WizardForm.TWizardsButtons.Next;
            }
			#endregion
		}

		/// <summary>
		/// Setting e.Cancel keeps the wizard on the current page, and e.Step chooses how far ahead
		/// it moves.
		/// </summary>
		private void OnWizNext(object sender, WizardForm.EventNextArgs e)
		{
            #region [Next: 'ClusterIdPage']
            if (e.CurrentPage.Equals(clusterPage))
            {
                // The cluster id page checks its own input, and an invalid id blocks navigation.
                if (!clusterPage.ValidateUserInput())
                    e.Cancel = true;
            }
            #endregion
            #region [Next: 'optionsPage']
			else if (e.CurrentPage.Equals(optionsPage))
			{
                // The chosen topology and cluster id are pushed into later pages here, and the
                // partition pages are reset so that changing the topology or id discards earlier
                // partition choices.
                nodesPage.Topology = optionsPage.ServerNodeType;
                partitionPage.ClusterId = clusterPage.Id;
                partitionPage.Reset();
                partitionPage.Invalidate();
                partitionNodesPage.Reset();

                // Non-partitioned-replicas topologies jump from optionsPage (1) over the
                // replication strategy page to nodesPage (3).
                if (optionsPage.ServerNodeType.ToLower() != "partitioned-replicas-server")
                {
                    e.Step = 2;
                }


                mainForm.WizardButtons |= WizardForm.TWizardsButtons.Next;
			}
			#endregion
			#region [Next: 'tcpOptionsPage']
			else if (e.CurrentPage.Equals(tcpOptionsPage))
			{

				// A port already in use on some node only raises a warning and does not block
				// navigation.
				if (!PortIsAvailable(tcpOptionsPage.ServerPort))
					UIShell.WarningBox(this, "This port is already registered on another cluster.\nSpecifying a pre-registered port may cause port conflict problems in future.");

                // Moves to frontStore (9).
                e.Step = 1;

			}
			#endregion

			#region [Next: each partition page should skip to partitioned nodes page]

            else if (e.CurrentPage.Equals(partitionPage))
            {
                // The page's tree is cloned so edits on the partition nodes page do not change the
                // partition page's own tree. The partition lists are passed by reference.
                partitionNodesPage.PartRootNode = (TreeNode)partitionPage.RootNode.Clone();
                partitionNodesPage.PartitionsList = partitionPage.PartitionsList;
                partitionNodesPage.ClusterId = partitionPage.ClusterId;
                partitionNodesPage.RemovedPartitionsList = partitionPage.RemovedPartitionsList;
                partitionNodesPage.Invalidate();
            }
			#endregion

			#region [Next: 'nodesPage']
            else if (e.CurrentPage.Equals(nodesPage))
            {

                // Both checks run even if the first one fails. A result below 1 from either one
                // cancels navigation.
                if (nodesPage.VerifyNodeAvailability() < 1)
                    e.Cancel = true;

                if (nodesPage.CheckClusterAvailability(clusterPage.Id) < 1)
                    e.Cancel = true;

                // Bind-to-IP receives the node list only when both checks passed.
                if (!e.Cancel)
                    bindToIp.Nodes = nodesPage.NodeNames;

                // From nodesPage (3) forward 5 to tcpOptionsPage (8), skipping bindToIp and the
                // partition pages. The port below is proposed even when navigation was cancelled.
                e.Step = 5;
                tcpOptionsPage.ServerPort = NextAvailablePort();
            }
			#endregion

			#region [Next: 'bindToIpPage']
            else if (e.CurrentPage.Equals(bindToIp))
            {
                // From bindToIp (4) forward 4 to tcpOptionsPage (8).
                e.Step = 4;
            }
			#endregion

			#region [Next: 'frontStore']
			else if (e.CurrentPage.Equals(frontStore))
			{
                // From frontStore (9) forward 2 to advOptions (11), skipping backStore.
                e.Step = 2;
			}
			#endregion
            #region [Next: 'partitionNodesPage']
            else if (e.CurrentPage.Equals(partitionNodesPage))
            {
                // From partitionNodesPage (6) forward 2 to tcpOptionsPage (8), and the next free
                // port is proposed there.
                if (!VerifyPORNodeAvailability())
                    e.Cancel = true;
                e.Step = 2;

                tcpOptionsPage.ServerPort = NextAvailablePort();
            }
            #endregion
            #region [Next: 'replicationStrategy']
            else if (e.CurrentPage.Equals(_replicationStrategy))
            {
                // From the replication strategy page (2) forward 1 to nodesPage (3).
                e.Step = 1;
            }
            #endregion
		}

        /// <summary>
        /// Returns false only if building a service handle for some node throws. In that case it
        /// shows the error, logs it, and returns false. An absent partitions table counts as
        /// success.
        /// </summary>
        public bool VerifyPORNodeAvailability()
        {
            try
            {
                GardaRiaService nodeService;
                ArrayList nodesgathered = new ArrayList();
                if (partitionNodesPage.PartitionsTable != null)
                {
                    IDictionaryEnumerator partitionsEnum = partitionNodesPage.PartitionsTable.GetEnumerator();
                    while (partitionsEnum.MoveNext())
                    {
                        ArrayList servers = partitionsEnum.Value as ArrayList;
                        foreach (String node in servers)
                        {
                            // Each node is visited once, even when it appears in several
                            // partitions.
                            if (!nodesgathered.Contains(node))
                            {
                                nodesgathered.Add(node);
                                nodeService = new GardaRiaService(node);
                            }

                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "Node can not be added, Error:" + e.Message);
                ErrorLogger.WriteToLog(e);
                return false;
            }

        }


        /// <summary>
        ///  To check whether the port is available on all nodes or not
        /// </summary>
        private bool PortIsAvailable(int clusterPort)
        {
            // Asks every node, without stopping at the first conflict, and returns false if any
            // node reports the port as taken. An empty node list yields true.
            ArrayList nodes = nodesPage.NodeNames;
            GardaRiaService node;
            bool flag = true;
            for (int i = 0; i < nodes.Count; i++)
            {
                String x = nodes[i].ToString();
                node = new GardaRiaService(x);
                if (!node.PortIsAvailable(clusterPort))
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns the maximun port found for this cluster on all the nodes of the cluster.
        /// </summary>
        /// <returns></returns>
        private int NextAvailablePort()
        {
            // Falls back to the partition nodes page when the plain node list is null or empty.
            ArrayList nodes = nodesPage.NodeNames;
            if (nodes == null || nodes.Count == 0)
                nodes = partitionNodesPage.NodeNames;

            GardaRiaService node;
            int uninitialized = 1;
            int maxPort = 0;
            // Default used when no node reports a positive maximum port, including when the node
            // list is missing or every query fails.
            int portToBeReturned = 7800;

            try
            {
                // The first node seeds maxPort and later nodes can only raise it. For example,
                // nodes reporting 7800 and 7805 give 7805, so the result is 7806.
                for (int i = 0; i < nodes.Count; i++)
                {
                    String x = nodes[i].ToString();
                    node = new GardaRiaService(x);
                    if (uninitialized == 1)
                    {
                        maxPort = node.GetMaxPort();
                        uninitialized++;
                    }
                    else if (maxPort < node.GetMaxPort())
                    {
                        maxPort = node.GetMaxPort();
                    }
                }
            }
            catch (Exception)
            {
            }

            // An exception partway through the loop is swallowed, so the result is based on the
            // nodes read before the failure.
            if (maxPort > 0)
                portToBeReturned = maxPort + 1;

            return portToBeReturned;
        }

		/// <summary>
		/// Reads every page into _settings, creating each sub-object only if it is missing, then
		/// closes with OK.
		/// </summary>
		private void OnWizFinish(object sender, WizardForm.EventNextArgs e)
		{
            _settings.Name = clusterPage.Id;
            _settings.AutoStartCacheOnServiceStartup = advOptions.GetAutoStartCacheOnServiceStartupEnable;

            //Just Enable PerfCounter....
            if (_settings.PerfCounters == null) _settings.PerfCounters = new PerfCounters();
            _settings.PerfCounters.Enabled = true;

            // The replication mode is recorded only for the partitioned-replicas topology.
            if (optionsPage.ServerNodeType.ToLower() == "partitioned-replicas-server")
            {
                if (_settings.ReplicationStrategy == null) _settings.ReplicationStrategy = new ReplicationStrategy();
                _settings.ReplicationStrategy.ReplicateSynchronous = _replicationStrategy._replicationSynchronous;
            }

            #region... Cluster Settings
            if (_settings.Cluster == null) _settings.Cluster = new Cluster();
            _settings.Cluster.ActiveMirrorNode = nodesPage.ActiveNode;

            // The TCP port is set before the hosts list is built below, because that list is
            // created from this port.
            if (clusterPage.Channel == "tcp")
                _settings.Cluster.Channel.TcpPort = tcpOptionsPage.ServerPort;

            _settings.Cluster.Topology = optionsPage.ServerNodeType;
            _settings.Cluster.OpTimeout = optionsPage.OperationTimeout;
            _settings.Cluster.StatsRepInterval = optionsPage.StatsReplicationInterval;
            #region... Nodes and Hosts
            string ip = null;
            // Nodes are numbered from 1 in the order they were selected, with no IP set. For
            // example, nodes A and B become identities 1 and 2, both marked Stopped.
            ArrayList nn = nodesPage.NodeNames;
            for (int i = 0; i < nn.Count; i++)
            {
                NodeIdentity node = new NodeIdentity(nn[i] as String, ip, i + 1);
                _settings.Cluster.Nodes.Add(node, new StatusInfo(CacheStatus.Stopped));
            }

            // Must follow the node loop, since the hosts list is derived from the nodes just
            // added.
            _settings.Cluster.Channel.InitialHosts = AppUtil.CreateHostsList(_settings.Cluster.Nodes, _settings.Cluster.Channel.TcpPort);

            if (optionsPage.ServerNodeType.ToLower() == "partitioned-replicas-server")
            {
                // Partitioned-replicas clusters get a port range of 2, while other topologies keep
                // the Channel's existing value.
                _settings.Cluster.Channel.PortRange = 2;
            }
            #endregion
            #endregion


            #region...storage...
            if (_settings.Storage == null) _settings.Storage = new Storage();
            // Only the primary store page feeds the storage type and size, and the secondary store
            // page is not read.
            _settings.Storage.Type = frontStore.StoreType;

            _settings.Storage.Size = frontStore.MaxLimit;
            #endregion

            #region... Evictions....
            if (_settings.EvictionPolicy == null) _settings.EvictionPolicy = new EvictionPolicy();
            _settings.EvictionPolicy.Policy = advOptions.EvictionPolicy;
            // Converts the page's eviction ratio to the decimal type the config uses.
            _settings.EvictionPolicy.EvictionRatio = Convert.ToDecimal(advOptions.EvictionRatio);
            _settings.EvictionPolicy.DefaultPriority = advOptions.DefaultPriority;
            #endregion

            #region Cleanup Interval
            if (_settings.Cleanup == null) _settings.Cleanup = new Cleanup();
            _settings.Cleanup.Interval = advOptions.CleanInterval;
            #endregion Cleanup Interval

            _startCacheAtFinish = advOptions.CheckStartCacheEnable;


            #region Compression Enabled
            if (_settings.Compression == null) _settings.Compression = new Compression();
            // Compression is always written as disabled, while performance counters above are
            // always enabled.
            _settings.Compression.Enabled = false;
            #endregion


            // A bind-to-IP failure on one node is ignored, so the remaining nodes are still
            // configured and the wizard still finishes.
            if (nodesPage.NodeNames != null)
            {
                foreach (string node in nodesPage.NodeNames)
                {
                    try
                    {
                        AppManager.BindToIP(node, bindToIp.GetUpdatedBindToIpSettings(node));
                    }
                    catch (Exception) { }
                }
            }

			// Setting OK tells the caller that Settings and _startCacheAtFinish are ready to read.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}

#pragma warning restore 1591
