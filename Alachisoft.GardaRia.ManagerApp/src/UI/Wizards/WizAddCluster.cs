/*
 * Runs a dialog wizard that picks a server node, lists the clustered caches on it, and on Finish
 * builds a CacheServerConfig for the chosen cache, which callers read through the public
 * properties once the dialog returns OK. OnWizNext checks the node page, resolves the node's bound
 * IP, confirms the server responds and fills the cache list. In bridge-target mode a third page
 * asks whether the cache is active. OnWizFinish loads the config, rejects duplicates and bridged
 * caches, encodes generic attribute names and renumbers nodes. Cancel restores the runtime context
 * captured when the form was built.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System;
	using System.Collections.Generic;

	using Alachisoft.GardaRia.ManagerApp.UI.Controls;
	using Alachisoft.GardaRia.Config.Dom;
	using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
	using Alachisoft.GardaRia.ManagerApp.Utility;
	using Alachisoft.GardaRia.ManagerApp.UI.Views;
    using Alachisoft.GardaRia.Common;
    using Alachisoft.GardaRia.Common.Enum;

	internal class WizAddCluster : System.Windows.Forms.Form
	{
		private WizardForm mainForm;
		private PgSelectNode nodePage;
		private PgBrowseCluster browseCluster;
        private PgBridgeCacheType bridgeCacheType;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the context in effect
        /// when the wizard was created; OnWizCancel writes it back so a context changed while the
        /// wizard was open does not outlive a cancelled wizard.
        /// </summary>
        RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;
        private int _bridgeSocketServerPort;
        
        public bool IsActiveBridgeCache
        {
            get { return _isActiveBridgeCache; }
        }

		/// <summary>
		/// Holds the bound IP that AppManager.GetBindedIP returned for the typed node, not the
		/// typed name; it stays empty until the node page passes OnWizNext.
		/// </summary>
		string _selNode = "";
        CacheServerConfig _clusterSettings = null;
        GardaRiaExplorerView _gardariaExplorerView;
		bool _checkDuplicateEntries = true;
        /// <summary>
        /// Decides in InitializeComponent whether the bridge settings page is created and which
        /// page is the finish page, so it must be set before InitializeComponent runs.
        /// </summary>
        bool _isBridgeTarget = false;
        bool _isActiveBridgeCache = false;
		private readonly string NODE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + "Configuring GardaRia\\Configuring with GardaRia Manager\\Clustered Cache Operations\\add_existing.html";
		private readonly string BROWSE_CLUSTER_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + "Configuring GardaRia\\Configuring with GardaRia Manager\\Clustered Cache Operations\\add_existing.html";
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool clusterStatus = false;

        public WizAddCluster(GardaRiaExplorerView ncExplorer)
        {
            _gardariaExplorerView = ncExplorer;
            InitializeComponent();
            
        }

        /// <summary>
        /// This constructor never sets _gardariaExplorerView, so checkDuplicateEntries must be false
        /// here or the duplicate check on Finish will dereference null.
        /// </summary>
        public WizAddCluster(bool checkDuplicateEntries, bool isBridgeTarget, bool isAddingNode)
		{
            _isBridgeTarget = isBridgeTarget;
			this._checkDuplicateEntries = checkDuplicateEntries;
			InitializeComponent();
            // Hides the runtime context panel when a node is being added and shows it otherwise.
            if(isAddingNode)
                this.nodePage.GetRuntimeContextPanel.Visible = false;
            else
                this.nodePage.GetRuntimeContextPanel.Visible = true;
            
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.mainForm = new WizardForm();
			this.nodePage = new PgSelectNode();
			this.browseCluster = new PgBrowseCluster(_isBridgeTarget);

            if (_isBridgeTarget)
                this.bridgeCacheType = new PgBridgeCacheType();

			this.SuspendLayout();

			// 
			// mainForm
			// 
			this.mainForm.AccessibleDescription = "";
			this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mainForm.Location = new System.Drawing.Point(0, 0);
			this.mainForm.Name = "mainForm";
			this.mainForm.PageIndex = 0;
            if (_isBridgeTarget)
            {
                this.mainForm.Pages.AddRange(new WizardPageBase[] { nodePage, browseCluster, bridgeCacheType });
            }
            else
            {
                this.mainForm.Pages.AddRange(new WizardPageBase[] { nodePage, browseCluster });
            }
            

            this.mainForm.ShowCancelConfirm = false;

			this.mainForm.Size = new System.Drawing.Size(490, 357);
			this.mainForm.TabIndex = 0;
			this.mainForm.Next += new WizardForm.WizardNextEventHandler(OnWizNext);
			this.mainForm.Finish += new WizardForm.WizardNextEventHandler(OnWizFinish);
			this.mainForm.Cancel += new WizardForm.WizardCancelEventHandler(OnWizCancel);
			// 
			// nodePage
			// 
			this.nodePage.Description = null;
			
            this.nodePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nodePage.HelpString = NODE_PAGE_HELP_STRING;
			this.nodePage.Index = 1;
			this.nodePage.Name = "nodePage";
			this.nodePage.Size = new System.Drawing.Size(474, 246);
			this.nodePage.TabIndex = 1;
			this.nodePage.Title = "Select a node and target platform";
			this.nodePage.VerifyNode = true;
			this.nodePage.WizardPageParent = this.mainForm;

			// 
			// browseCluster
			// 
			this.browseCluster.Description = null;
            if (!_isBridgeTarget) this.browseCluster.FinishPage = true;
			this.browseCluster.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseCluster.HelpString = BROWSE_CLUSTER_PAGE_HELP_STRING;
			this.browseCluster.Index = 2;
			this.browseCluster.Name = "browseCluster";
			this.browseCluster.Size = new System.Drawing.Size(474, 246);
			this.browseCluster.TabIndex = 2;
			this.browseCluster.Title = "Select a clustered cache";
			this.browseCluster.WizardPageParent = this.mainForm;

            if (_isBridgeTarget)
            {

                this.bridgeCacheType.Description = null;
                this.bridgeCacheType.FinishPage = true;
                this.bridgeCacheType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.bridgeCacheType.Index = 3;
                this.bridgeCacheType.Name = "bridgeCacheType";
                this.bridgeCacheType.Size = new System.Drawing.Size(474, 246);
                this.bridgeCacheType.TabIndex = 3;
                this.bridgeCacheType.Title = "Select settings for bridge clustered cache";
                this.bridgeCacheType.WizardPageParent = this.mainForm;
            }

			// 
			// WizAddCluster
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(490, 357);
			this.Controls.Add(this.mainForm);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizAddCluster";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Clustered Cache Wizard";
			this.ResumeLayout(false);

		}
		#endregion
		
		public string NodeName
		{
			// Lower-cased so that callers comparing node names are not case-sensitive; returns an
			// empty string if no node was confirmed.
			get { return this._selNode.ToLower(); }
		}

		public bool ClusterStatus
		{
            get { return this.clusterStatus; }
            set { this.clusterStatus = value; }
		}

		public CacheServerConfig ClusterSettings
		{
			get { return _clusterSettings; }
		}

        public int BridgeSocketServerPort
        {
            // Each read asks AppManager for the bridge port of the selected node and stores it in
            // the field, so it only gives a useful value after a node has been chosen.
            get { return this._bridgeSocketServerPort =  AppManager.GetBridgeServerPort(_selNode); }
        }
		
		private void OnWizCancel(object sender, WizardForm.EventWizardCancelArgs e)
		{
            RuntimeContext.CurrentContext = _oldRuntimeContext;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Only leaving the node page is checked here; moving on from the later pages needs no
		/// checks.
		/// </summary>
		private void OnWizNext(object sender, WizardForm.EventNextArgs e)
		{
			if(e.CurrentPage == this.nodePage)
			{
				// Setting Step back to the node page's index together with Cancel keeps the wizard
				// on the node page.
				if(!nodePage.VerifyNodeAvailability())
				{
					e.Step = nodePage.Index;
					e.Cancel = true;
					return;
				}

				try
				{
					_selNode = AppManager.GetBindedIP(nodePage.NodeName);
				}
				catch(Exception ex)
				{
					UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
					ErrorLogger.WriteToLog(ex);
					return;
				}

				try
				{
					// The return value is ignored; the call only serves to prove the service on
					// the node answers before the cache list is loaded.
					AppManager.GetServerStatus(_selNode);
				}
				catch(Exception ex)
				{
                    UIShell.ErrorBox(this, RuntimeContext.CurrentContextName +  " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
					ErrorLogger.WriteToLog(ex);
					return; 
				}

				// Fills the browse page before it is shown, using the resolved IP rather than the
				// name the user typed.
				this.browseCluster.DisplayClusters(_selNode);
			}
		}

		private void OnWizFinish(object sender, WizardForm.EventNextArgs e)
		{
			CacheServerConfig cacheSettings;

            try
			{
				// Looks up the full config of the selected cache by name; if this or the duplicate
				// check throws, the catch below falls back to the settings the browse page already
				// holds.
				cacheSettings = AppManager.FindCluster(browseCluster.CacheSettings.Name);

				// Checking whether a similar cache exists in manager application
				if (_checkDuplicateEntries && CheckNCExplorerClusterCaches(cacheSettings.Name))
				{
					UIShell.ErrorBox(this, browseCluster.CacheSettings.Name + " is already listed in the cluster explorer.");
					e.Cancel = true;
					return;
				}
                
                _clusterSettings = cacheSettings;
                
			}
			catch(Exception)
			{
				_clusterSettings = browseCluster.CacheSettings;
            }

           // Stamps the config with the context chosen in this wizard so callers can tell which
           // runtime the cache belongs to.
           _clusterSettings.RuntimeContext = RuntimeContext.CurrentContext;

           if (_clusterSettings.DataSharing != null)
            {
                //for NC 4.2 encode any "<" or ">" symbols that might be coming from older manager as native attribute names.
                if (_clusterSettings.DataSharing.TypesList.Count > 0)
                {
                    foreach (Alachisoft.GardaRia.Config.Dom.Type t in _clusterSettings.DataSharing.TypesList)
                    {
                        if (t.PortableClassList != null && t.PortableClassList.Count > 0)
                        {
                            List<PortableClass> portClasses = t.PortableClassList;
                            foreach (PortableClass port in portClasses)
                            {
                                if (port.PortableAttributes != null && port.PortableAttributes.Length > 0)
                                {
                                    PortableAttribute[] attribs = port.PortableAttributes;
                                    foreach (PortableAttribute attrib in attribs)
                                    {
                                        // Only names holding "<" are touched, so a name with ">"
                                        // alone stays as it is. Example: "List<int>" becomes
                                        // "List&lt;int&gt;".
                                        if (attrib.Name.Contains("<"))
                                        {
                                            attrib.Name = attrib.Name.Replace("<", "&lt;");
                                            attrib.Name = attrib.Name.Replace(">", "&gt;");
                                        }
                                    }
                                }
                            }
                        }

                        // Applies the same encoding to the attributes listed directly on the type,
                        // for example "Dictionary<string,int>" becomes
                        // "Dictionary&lt;string,int&gt;".
                        if (t.AttributeList!=null &&t.AttributeList.PortableAttributes != null && t.AttributeList.PortableAttributes.Length > 0)
                        {
                            PortableAttribute[] attribs = t.AttributeList.PortableAttributes;
                            foreach (PortableAttribute attrib in attribs)
                            {
                                if (attrib.Name.Contains("<"))
                                {
                                    attrib.Name = attrib.Name.Replace("<", "&lt;");
                                    attrib.Name = attrib.Name.Replace(">", "&gt;");
                                }
                            }
                        }
                    }
                }
            }

            // A cache that already belongs to any bridge, as source or as target, is refused and
            // the dialog stays open; only a cache whose Bridge is null goes on. bridgeCacheType
            // exists only in this mode, so its radio button is read only here.
            if (_isBridgeTarget)
            {
                if (_clusterSettings.Bridge != null && !_clusterSettings.Bridge.IsBridgeTargetCache)
                {
                    UIShell.ErrorBox(this, "'" + browseCluster.CacheSettings.Name + "' cache is already connected to bridge '" + _clusterSettings.Bridge.Id + "' as source cache.");
                    e.Cancel = true;
                    return;
                }
                else if (_clusterSettings.Bridge != null && _clusterSettings.Bridge.IsBridgeTargetCache)
                {
                    UIShell.ErrorBox(this, "'" + browseCluster.CacheSettings.Name + "' cache is already connected to bridge '" + _clusterSettings.Bridge.Id + "' as targetcache. ");
                    e.Cancel = true;
                    return;
                }
                else
                {
                    if (bridgeCacheType.ActiveRadio.Checked)
                        _isActiveBridgeCache = true;
                    else 
                        _isActiveBridgeCache = false;
                }
            }

            // Copies whether the cache is running; callers read it through ClusterStatus after the
            // dialog closes.
            ClusterStatus = _clusterSettings.IsRunning;

            //To updating node index
            string nodeName = string.Empty;
            // Rebuilds the node identities with indices counted from 1 in list order; for example
            // identities (A, p1) and (B, p2) become (A, p1, 1) and (B, p2, 2). The new list is
            // built in full before Nodes is cleared.
            List<NodeIdentity> tempnodes = _clusterSettings.Cluster.NodeIdentities;
            List<NodeIdentity> tempnewnode = new List<NodeIdentity>();
            int tempindex = 0;
            for (; tempindex < tempnodes.Count; tempindex++)
            {
                NodeIdentity tempnode = tempnodes[tempindex];
                string tempnodeName = tempnode.NodeName;
                string tempnodePId = tempnode.PartitionId;
                int tempnodeManID = (tempindex + 1);
                NodeIdentity tempnewnodeIdentity = new NodeIdentity(tempnodeName, tempnodePId, tempnodeManID);
                tempnewnode.Add(tempnewnodeIdentity);
            }

            // Every node is put back with Stopped status, whatever its real state, so the returned
            // config reports all nodes as stopped.
            _clusterSettings.Cluster.Nodes.Clear();
            for (int i = 0; i < tempnewnode.Count; i++)
            {
                _clusterSettings.Cluster.Nodes.Add(tempnewnode[i], new StatusInfo(CacheStatus.Stopped));
            }


			// Closing with OK signals callers that ClusterSettings, ClusterStatus and
			// IsActiveBridgeCache are filled in.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// to check whether specific cluster caches exists in network monitor or not 
		/// </summary>
		bool CheckNCExplorerClusterCaches(string clusterName)
		{
			// Takes the root's first child as the caches node and searches only its direct
			// children.
			TreeNode root = _gardariaExplorerView.GardariaExplorer.RootNode;
			TreeNode node = root.FirstNode; // this will be the Caches Node
			TreeNodeCollection allnodes = node.Nodes;

			bool found = false;

			foreach (TreeNode n in allnodes)
			{
				// Both sides are lower-cased, so "MyCache" matches an entry shown as "mycache";
				// the loop stops at the first match.
				if (n.Text.ToLower() == clusterName.ToLower())
				{
					found = true;
					break;
				}
			}

			return found;
		}
	}
}
