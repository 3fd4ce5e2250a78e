/*
 * Lets the user pick one server node from a network-neighbourhood tree and then one cache on that
 * node, so that the wizard can configure API level security for that cache. Expanding the tree
 * starts a DomainLoader scan, and its callbacks add domain and server nodes in place of a "Please
 * wait..." placeholder. Checking a server node records its name as security enabled or disabled.
 * Selecting a checked node loads that node's local and clustered caches through GardaRiaService,
 * asking for credentials when a SecurityException occurs, and stores the result per node in
 * _nodesDisplayed. CacheInfo then builds the name, type and server list for the cache picked in
 * the list box.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;

using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.DataStructures;
using Alachisoft.GardaRia.ManagerApp.Configuration;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
	internal class pgApiLvlSelectCache : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
	{

		private System.Windows.Forms.Label _lblNodeSelection;


        private System.ComponentModel.IContainer components = null;

        #region private data
        private Hashtable _treeNodesInfo = null;
        /// <summary>
        /// Holds the Tag names of checked server nodes. AfterCheck keeps each name in at most one
        /// of this list and _securityDisabled, and a node that has never been checked is in
        /// neither.
        /// </summary>
        private ArrayList _securityEnabled = new ArrayList();
        /// <summary>
        /// Holds the Tag names of server nodes that were unchecked. UpdateUIControls enables Next
        /// while this list is not empty, even if the cache list is empty.
        /// </summary>
        private ArrayList _securityDisabled = new ArrayList();
        private ArrayList _nodesToConfigure = new ArrayList();

        #endregion
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _txtSelectedServer;
        private ArrayList _localCaches = new ArrayList();
        private ArrayList _clusterCaches = new ArrayList();
        /// <summary>
        /// Maps a trimmed node name to a Hashtable with "local-caches" and "clustered-caches"
        /// ArrayLists, as built by DisplayCaches. A node selected again is redrawn from this map
        /// without another service call. CacheInfo reads the same map to decide the cache type.
        /// </summary>
        private Hashtable _nodesDisplayed = new Hashtable();   
        /// <summary>
        /// Set only the first time a checked node's caches are fetched. AfterSelect and
        /// UpdateUIControls restore it as the tree selection.
        /// </summary>
        private TreeNode _selectedTreeNode=null;

        /// <summary>
        /// Created on the first scan and reused through ReStart. OnScanComplete stops it.
        /// </summary>
        DomainLoader loader = null;
        /// <summary>
        /// Compared with node text in AfterCheck and AfterSelect, so that a domain node is treated
        /// like the root. It starts empty until set through DomainName.
        /// </summary>
        private string _domainName = "";
        /// <summary>
        /// The server whose caches are listed. AfterSelect sets it, and getServersList and
        /// CacheInfo read it.
        /// </summary>
        private string _nodeNameSelected = "";
        private Label _lblCaches;
    private TreeView _tvNodes;
    private Label label3;
    private ListBox _lBoxCaches;
    private Label _lblSelectedNode;
        /// <summary>
        /// While false, expanding any tree node starts a new scan. OnDetectNode sets it once a
        /// domain appears, and a failed scan clears it again so the next expand retries.
        /// </summary>
        private bool IsInternal = false;

		public pgApiLvlSelectCache()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();	
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblNodeSelection = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._lblSelectedNode = new System.Windows.Forms.Label();
			this._lBoxCaches = new System.Windows.Forms.ListBox();
			this._lblCaches = new System.Windows.Forms.Label();
			this._tvNodes = new System.Windows.Forms.TreeView();
			this._txtSelectedServer = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lblNodeSelection
			// 
			this._lblNodeSelection.AutoSize = true;
			this._lblNodeSelection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblNodeSelection.Location = new System.Drawing.Point(18, 240);
			this._lblNodeSelection.Name = "_lblNodeSelection";
			this._lblNodeSelection.Size = new System.Drawing.Size(340, 26);
			this._lblNodeSelection.TabIndex = 1;
			this._lblNodeSelection.Text = "Note: API level security is configurable for a single cache at one time,\r\n          To configure mutiple caches run this wizard again. ";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._lblSelectedNode);
			this.groupBox1.Controls.Add(this._lBoxCaches);
			this.groupBox1.Controls.Add(this._lblCaches);
			this.groupBox1.Controls.Add(this._tvNodes);
			this.groupBox1.Controls.Add(this._txtSelectedServer);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(11, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(443, 228);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select sever to browse for caches";
			// 
			// _lblSelectedNode
			// 
			this._lblSelectedNode.AutoSize = true;
			this._lblSelectedNode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblSelectedNode.Location = new System.Drawing.Point(341, 29);
			this._lblSelectedNode.Name = "_lblSelectedNode";
			this._lblSelectedNode.Size = new System.Drawing.Size(0, 13);
			this._lblSelectedNode.TabIndex = 25;
			// 
			// _lBoxCaches
			// 
			this._lBoxCaches.FormattingEnabled = true;
			this._lBoxCaches.Location = new System.Drawing.Point(240, 50);
			this._lBoxCaches.Name = "_lBoxCaches";
			this._lBoxCaches.Size = new System.Drawing.Size(190, 160);
			this._lBoxCaches.TabIndex = 24;
			this._lBoxCaches.SelectedValueChanged += new System.EventHandler(this._lBoxCaches_SelectedValueChanged);
			// 
			// _lblCaches
			// 
			this._lblCaches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblCaches.Location = new System.Drawing.Point(238, 30);
			this._lblCaches.Name = "_lblCaches";
			this._lblCaches.Size = new System.Drawing.Size(123, 16);
			this._lblCaches.TabIndex = 4;
			this._lblCaches.Text = "List of caches on:";
			// 
			// _tvNodes
			// 
			this._tvNodes.CheckBoxes = true;
			this._tvNodes.Location = new System.Drawing.Point(9, 50);
			this._tvNodes.Name = "_tvNodes";
			this._tvNodes.ShowNodeToolTips = true;
			this._tvNodes.Size = new System.Drawing.Size(190, 160);
			this._tvNodes.TabIndex = 23;
			this._tvNodes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.AfterCheck);
			this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AfterSelect);
			this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
			// 
			// _txtSelectedServer
			// 
			this._txtSelectedServer.Location = new System.Drawing.Point(240, 56);
			this._txtSelectedServer.Name = "_txtSelectedServer";
			this._txtSelectedServer.Size = new System.Drawing.Size(190, 20);
			this._txtSelectedServer.TabIndex = 15;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(9, 29);
			this.label3.Name = "label3";
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(167, 17);
			this.label3.TabIndex = 23;
			this.label3.Text = "Available GardaRia Servers :";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pgApiLvlSelectCache
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._lblNodeSelection);
			this.Name = "pgApiLvlSelectCache";
			this.Size = new System.Drawing.Size(678, 566);
			this.Load += new System.EventHandler(this.onLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #region / - - - - -  Properties  - - - - - /

        public Hashtable TreeNodesInfo
        {
            get { return _treeNodesInfo; }
            set { _treeNodesInfo = value; }
        }

        /// <summary>
        /// Must equal the text of the domain tree node, or that node is handled as a server node
        /// and its null Tag makes the check and select handlers fail inside their try blocks.
        /// </summary>
        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }
        /// <summary>
        /// Returns the live list that AfterCheck edits, not a copy. The setter replaces the list
        /// those handlers then change.
        /// </summary>
        public ArrayList SecurityEnabledNodes
        {
            get { return _securityEnabled; }
            set { _securityEnabled = value; }
        }
        public ArrayList SecurityDisabledNodes
        {
            get { return _securityDisabled; }
            set { _securityDisabled = value; }
        }

        public ArrayList CacheInfo
        {
			// We return ArratList in parts
			// ArrayList[0] will contain CacheId
			// ArrayList[1] will contain cachetype
			// and remaining will contain servers
			// which will be the selected node if local cache type is selected

            get {
                // Any failure returns null. This includes no selected item (SelectedItem.ToString
                // throws) and a selected server that has no entry in _nodesDisplayed.
                try
                {
                    ArrayList Cachedata = new ArrayList();
                    string cachename =_lBoxCaches.SelectedItem.ToString();
                    String cachetype = "";
                    Hashtable localdata = (Hashtable)_nodesDisplayed[SelectedServer];
                    ArrayList local = (ArrayList)localdata["local-caches"];
                    // The local list is checked first, so a name that is in both stored lists
                    // counts as local. For example, with "myCache" in node1's local list the
                    // result is ["myCache", "local-cache", "node1"].
                    if (local.Contains(cachename))
                        cachetype = "local-cache";
                    else
                        cachetype = "cluster-cache";

                    Cachedata.Add(cachename);
                    Cachedata.Add(cachetype);
                    // getServersList catches its own errors and shows them. If it fails, the list
                    // still comes back, holding only the name and the type.
                    getServersList(cachename, cachetype, ref Cachedata);
                    return Cachedata;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Setting this changes which node getServersList queries, but it does not reload the cache
        /// list box.
        /// </summary>
        public string SelectedServer
        {
            get { return this._nodeNameSelected; }
            set { this._nodeNameSelected = value; }
        }
		/// <summary>
		/// Appends server names to cacheInfo. A local cache gets only the selected node. A cluster
		/// cache gets each initial host from its fetched settings. Errors are shown in an error box
		/// and logged, never rethrown, so the caller always gets the list back in whatever state it
		/// reached.
		/// </summary>
		public void getServersList(string cacheName, string scheme, ref ArrayList cacheInfo)
        {                                  
            Hashtable configuredCaches = null;
            GardaRiaService sw = null;

            try
            {
                // The busy cursor is disposed when the block exits, including the early return for
                // local caches.
                using (BusyCursor cs = new BusyCursor())//get handle on busy cursor
                {
                    if (scheme.Equals("local-cache"))
                    {
                        cacheInfo.Add(this._nodeNameSelected);
                        return;
                    }
                    sw = new GardaRiaService(this._nodeNameSelected);
                    
                    #region / - - - - -  Getting info about all the available caches  - - - - - /

                    try
                    {
                        configuredCaches = sw.GetServerCaches();
                    }
                    catch (SecurityException se)
                    {
                        DlgUserNamePassword dlg = new DlgUserNamePassword(this._nodeNameSelected);
                        dlg.Label.Text = "This operation requires administrative rights";
                        dlg.ShowDialog(this);

                        if (dlg.result == DialogResult.OK)
                        {
                            configuredCaches = sw.GetServerCaches(dlg.UserName, dlg.Password);
                            Management.Security.UpdateCredentials(dlg.UserName, dlg.Password);
                            sw.RefreshCredentials();
                        }
                        else
                            throw se;
                    }
                    #endregion

                    if (configuredCaches != null)
                    {
                        System.Collections.IDictionaryEnumerator ide = configuredCaches.GetEnumerator();
                        while (ide.MoveNext())
                        {
                            // A failure for one entry is swallowed, so the loop goes on to the
                            // remaining cache ids.
                            try
                            {
                                string cacheId = ide.Key as string;
                                // Only the matching cache id has its settings fetched. The
                                // Hashtable keys are unique, so at most one entry matches.
                                if (cacheId.Equals(cacheName))
                                {
                                    Alachisoft.GardaRia.Config.Dom.CacheServerConfig cInfo1 = sw.FetchCacheSettings(cacheId); ;

                                    if (cInfo1 != null)
                                    {
                                        // Settings with no Cluster section add no servers.
                                        if (cInfo1.Cluster != null)
                                        {
                                            /*
                                             * initial hosts are listed comma separated,
                                             * each in the format
                                             * ifIP[GroupPort,ServerPort] e.g.:
                                             * 127.0.0.1[8400,12201]
                                             * or only of the iFIP
                                             * e.g.:
                                             * 127.0.0.1
                                            */
                                            string dumbels=cInfo1.Cluster.Channel.InitialHosts;
                                            string[] servers =dumbels.Split(',');
                                            foreach (string s in servers)
                                            {
                                                string[] parsed = s.Split('[');
                                                cacheInfo.Add(parsed[0].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "Failed to fetch caches information from " + _nodeNameSelected + "\n\nError: " + e.Message);
                ErrorLogger.WriteToLog(e);
            }
        }
        #region -------Asynch Scanning

        /// <summary>
        /// Sets up the tree with image indexes 0 (root), 1 (domain) and 2 (server), and adds a
        /// placeholder child that gives the root an expand glyph. No scan starts here; the first
        /// expand starts it.
        /// </summary>
        private void onLoad(object sender, System.EventArgs e)
        {
            if (DesignMode == true)
                return;

            System.Reflection.Assembly assm = System.Reflection.Assembly.GetExecutingAssembly();
            ImageList tvImages = new ImageList();
            tvImages.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
            tvImages.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
            tvImages.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
            _tvNodes.ImageList = tvImages;
            _tvNodes.Nodes.Clear();
            TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(root);
            // Since all nodes will fill slowly we add some temps
            root.Nodes.Add(new TreeNode("Please wait...", 3, 3));
            IsInternal = false;
        }

        /// <summary>
        /// Rebuilds the tree as the root plus a placeholder. The loader is created only once, and
        /// ReStart is called only when the loader is not already running.
        /// </summary>
        private void StartAsyncDomainScan()
        {
            _tvNodes.Nodes.Clear();
            TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(root);
            // Since all nodes will fill slowly we add some temps
            root.Nodes.Add(new TreeNode("Please wait...", 3, 3));

            if (loader == null)
            {
                // OnDetectNode is called for each found node and OnScanComplete when the scan
                // ends.
                loader = new DomainLoader(this, new DomainLoader.OnDetectNodeDelegate(OnDetectNode), new DomainLoader.OnScanComplete(OnScanComplete));
            }
            if (!loader.IsRunning)
                loader.ReStart();
        }


        /// <summary>
        /// Removes the placeholder when the first node arrives and creates the domain node if it is
        /// missing. Each server node carries its name in Tag, which the check and select handlers
        /// read.
        /// </summary>
        private void OnDetectNode(string domain, string node)
        {
            TreeNode removeNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            if (removeNode != null)
                removeNode.Remove();

            TreeNode nodeDomain = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);
            if (nodeDomain == null)
            {
                nodeDomain = new TreeNode(domain, 1, 1);
                _tvNodes.Nodes[0].Nodes.Add(nodeDomain);
                // Must be set before Expand, because Expand raises AfterExpand. With the flag
                // still false, OnTreeViewExpand would start a scan that clears the tree.
                IsInternal = true;
                _tvNodes.Nodes[0].Expand();
            }

            TreeNode nodeNode = new TreeNode(node, 2, 2);
            nodeNode.Tag = node;
            nodeDomain.Nodes.Add(nodeNode);

        }

        /// <summary>
        /// Acts only if the placeholder is still present, meaning no node was detected. Null info
        /// adds "No item found". An Exception shows a message and clears IsInternal so the next
        /// expand rescans. Any other info adds a node with empty text.
        /// </summary>
        private void OnScanComplete(object info)
        {
            string text = "";
            TreeNode tryAgainNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            if (tryAgainNode != null)
            {
                tryAgainNode.Remove();
                if (info == null)
                    text = "No item found";

                else if (info is Exception)
                {
                    UIShell.InfoBox(this, "Failed to scan network neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
                    text = "Failed to scan netwrok neighbourhood. Try changing security options.";
                    IsInternal = false;
                }

                _tvNodes.Nodes[0].Nodes.Add(new TreeNode(text, 3, 3));
            }
            // The loader is stopped in every case.
            if (loader != null)
                loader.Stop();
        }

        private void OnTreeViewExpand(object sender, TreeViewEventArgs e)
        {
            if (!IsInternal)
                StartAsyncDomainScan();
        }


        #endregion 
        #endregion
        #region / - - - - -  WizardPageBase  - - - - - /

        /// <summary>
        /// Clears only the Next flag and leaves the other wizard buttons as they are.
        /// </summary>
        public void atLoad()
        {
            this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
        }

		#endregion
        /// <summary>
        /// Enables Next when the list box has items or some node was unchecked, and otherwise
        /// disables it. Setting SelectedNode raises AfterSelect again for the restored node.
        /// </summary>
        private void UpdateUIControls()
        {
            if (_lBoxCaches.Items.Count > 0 || _securityDisabled.Count > 0)
            {
               if (this._selectedTreeNode != null)
                    _tvNodes.SelectedNode = this._selectedTreeNode;
               WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            }
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
        }      
        #region / - - - - -  Helping Methods  - - - - - /

        /// <summary>
        /// Returns -1 if creating the service or reading IsConnected throws. A SecurityException is
        /// also shown and logged. It returns 1 otherwise.
        /// </summary>
        public int VerifyNodeAvailability(string nodeName)
        {
            string message = "";
            int errorCount = 0;
            string node;
            using (BusyCursor cs = new BusyCursor())
            {
                node = nodeName;
                GardaRiaService cacheService;
                try
                {
                    cacheService = new GardaRiaService(node);
                    if (cacheService.IsConnected)
                        return 1;
                }
                catch (SecurityException e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                    return -1;
                }
                catch (Exception e)
                {
                    // Any collected message makes the method return -1.
                    message += node + " (" + e.Message + ")\n";
                    errorCount++;
                }
            }
            if (message.Length > 0)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Only enables Next. Clearing the selection does not disable it.
        /// </summary>
        private void _lBoxCaches_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_lBoxCaches.SelectedItem != null)
            {
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            }
        }
        #endregion

        /// <summary>
        /// The root and the domain node cannot stay checked. Unchecking them raises AfterCheck
        /// again, which then does nothing. For server nodes the name moves between the enabled and
        /// disabled lists, is added to or removed from the cache list box, and the tooltip shows
        /// the state.
        /// </summary>
        private void AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = e.Node;
            if (selectedNode.Text.Equals("Network Neighbourhood") || selectedNode.Text.Equals(_domainName))
            {
                if (e.Node.Checked == true)
                    e.Node.Checked = false;
            }
            else
            {
                bool checkForced = e.Node.Checked;
                try
                {
                    // Placeholder and message nodes have no Tag, so checking one throws here, and
                    // only UpdateUIControls runs.
                    if (checkForced)
                    {
                        if (_securityDisabled.Contains(selectedNode.Tag.ToString()))
                            _securityDisabled.Remove(selectedNode.Tag.ToString());

                        if (!_securityEnabled.Contains(selectedNode.Tag.ToString()))
                            _securityEnabled.Add(selectedNode.Tag.ToString());

                        if (!_lBoxCaches.Items.Contains( selectedNode.Tag.ToString()))
                            _lBoxCaches.Items.Add( selectedNode.Tag.ToString());

                        selectedNode.ToolTipText = "Security Enabled";
                    }
                    else
                    {
                        if (_securityEnabled.Contains(selectedNode.Tag.ToString()))
                            _securityEnabled.Remove(selectedNode.Tag.ToString());

                        if (_lBoxCaches.Items.Contains(selectedNode.Tag.ToString()))
                            _lBoxCaches.Items.Remove(selectedNode.Tag.ToString());

                        if (!_securityDisabled.Contains( selectedNode.Tag.ToString()))
                            _securityDisabled.Add(selectedNode.Tag.ToString());

                        selectedNode.ToolTipText = "Security Disabled";
                    }
                    // Selecting the node raises AfterSelect, which loads its caches when the node
                    // is checked.
                    _tvNodes.SelectedNode = selectedNode;
                }
                catch (Exception) { }
                UpdateUIControls();
            }              
        }

        /// <summary>
        /// Selecting the root or the domain node reverts to the last loaded node. A server node
        /// loads caches only if it is checked, and unchecked nodes are ignored. Picking the first
        /// item raises SelectedValueChanged, which enables Next.
        /// </summary>
        private void AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = e.Node;
            if (selectedNode.Text.Equals("Network Neighbourhood")||selectedNode.Text.Equals(_domainName))
            {
                if (_selectedTreeNode != null)
                  _tvNodes.SelectedNode = _selectedTreeNode;
            }
            else
            {
                bool checkForced = e.Node.Checked;
                try
                {
                    if (checkForced)
                    {
                        Hashtable cacheInfo = new Hashtable();
                        _lBoxCaches.Items.Clear();
                        _lblSelectedNode.Text = selectedNode.Tag.ToString();

                        // Trimmed so that it matches the keys stored in _nodesDisplayed.
                        _nodeNameSelected = selectedNode.Tag.ToString().Trim();

                        if (_nodesDisplayed.Contains(_nodeNameSelected))
                        {
                            displayPreviousData(_nodeNameSelected);
								if (_lBoxCaches.Items.Count > 0)
									_lBoxCaches.SelectedItem = _lBoxCaches.Items[0];
                        }
                        else
                        {
							cacheInfo = DisplayCaches(_nodeNameSelected);
							if (_lBoxCaches.Items.Count > 0)
								_lBoxCaches.SelectedItem = _lBoxCaches.Items[0];
                            // The result is stored even when the fetch failed and returned empty
                            // lists, so later selections of this node show that stored result.
                            _nodesDisplayed.Add(_nodeNameSelected, cacheInfo);
                            _selectedTreeNode = selectedNode;                            
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        private void _tvNodes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = e.Node;
            if (selectedNode.Text.Equals("Network Neighbourhood") || selectedNode.Text.Equals(_domainName))
            {
                if (e.Node.Checked == true)
                    e.Node.Checked = false;
                _tvNodes.SelectedNode = _selectedTreeNode;
            }
            else
            {
                bool checkForced = e.Node.Checked;
                try
                {
                    if (!checkForced)
                    {
                        if (_selectedTreeNode != null)
                    _tvNodes.SelectedNode = _selectedTreeNode;
                    }
                    
                   if (checkForced)
                    {
                        _selectedTreeNode = selectedNode;
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Refills the list box from the stored lists, local caches first and then clustered ones,
        /// the same order DisplayCaches produces. The caller must make sure the node is in
        /// _nodesDisplayed.
        /// </summary>
        public void displayPreviousData(string node)
        {
            Hashtable CachedNode = (Hashtable)_nodesDisplayed[node];
            ArrayList loc = (ArrayList)CachedNode["local-caches"];
            ArrayList clus = (ArrayList)CachedNode["clustered-caches"];
            _lBoxCaches.Items.Clear();
                for (int i = 0; i < loc.Count; i++)
                {
                    this._lBoxCaches.Items.Add(loc[i].ToString());
                }
                for (int i = 0; i < clus.Count; i++)
                {
                    this._lBoxCaches.Items.Add(clus[i].ToString());
                }
        }
        /// <summary>
        /// The helpers add names to the list box as they go, so it shows local caches and then
        /// clustered ones. If a call throws, the error is shown and logged, and the lists built so
        /// far are still returned. The status bar is always reset to "Ready".
        /// </summary>
        public Hashtable DisplayCaches(string node)
        {
            string nodeName = node;
            Hashtable _cacheProps = null;
            Hashtable cacheInfo=new Hashtable();
            ArrayList loc = new ArrayList();
            ArrayList clus = new ArrayList();
            GardaRiaService sw = null;
            try
            {
                MainFrame.SetStatusBarText("Loading Registered Caches on " + nodeName);
                using (BusyCursor cs = new BusyCursor()) 
                {

                    sw = new GardaRiaService(nodeName);
                    // If this call throws, control goes to the outer catch and the clustered
                    // caches are not fetched.
                    _cacheProps = sw.GetLocalCaches();
                    loc = displayLocalCaches(_cacheProps, sw);
                    try
                    {
                        _cacheProps = sw.GetServerCaches();
                    }
                    catch (SecurityException se)
                    {
                        DlgUserNamePassword dlg = new DlgUserNamePassword(nodeName);
                        dlg.Label.Text = "This operation requires administrative rights";
                        dlg.ShowDialog(this);

                        if (dlg.result == DialogResult.OK)
                        {
                            _cacheProps = sw.GetServerCaches(dlg.UserName, dlg.Password);
                            Management.Security.UserName = dlg.UserName;
                            Management.Security.Passwd = dlg.Password;
                            Management.Security.Apply();
                            sw.RefreshCredentials();
                        }
                        else
                            throw se;
                    }
                    clus = displayClusteredCaches(_cacheProps, sw);
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "Failed to fetch caches information from " + nodeName + "\n\nError: " + e.Message);
                ErrorLogger.WriteToLog(e);
            }
            // These keys must match the ones read by displayPreviousData and CacheInfo.
            cacheInfo.Add("local-caches", loc);
            cacheInfo.Add("clustered-caches", clus);
            MainFrame.SetStatusBarText("Ready");
            return cacheInfo;
        }

        /// <summary>
        /// Populates the list of local caches.
        /// </summary>
        /// <returns></returns>
        private ArrayList displayLocalCaches(System.Collections.Hashtable cacheProps, GardaRiaService sw)
        {
            System.Reflection.Assembly assm = System.Reflection.Assembly.GetExecutingAssembly();
            ImageList imgList = new ImageList();
            imgList.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.cache.ico")));
            imgList.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.cache-dis.ico")));
            imgList.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.ocache.ico")));
            imgList.Images.Add(new Bitmap(assm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.ocache-dis.ico")));
            // A cache id is listed only when FetchCacheSettings returns settings for it. A
            // SecurityException shows an error box for that cache and the loop continues, and
            // other errors skip the cache silently.
            ArrayList localCaches = new ArrayList();
            if (cacheProps != null)
            {
                System.Collections.IDictionaryEnumerator ide = cacheProps.GetEnumerator();

                while (ide.MoveNext())
                {
                    try
                    {
                        string cacheId = (string)ide.Key;
                        Alachisoft.GardaRia.Config.Dom.CacheServerConfig cInfo = sw.FetchCacheSettings(cacheId,false);
                        if (cInfo != null)
                        {
                            _lBoxCaches.Items.Add(cacheId);
                            localCaches.Add(cacheId);
                            
                        }
                    }
                    catch (SecurityException)
                    {
                        UIShell.ErrorBox(this, "You are not authorized to add caches from this node.");
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return localCaches;
        }

        /// <summary>
        /// Populates the list of replicated or partitioned caches on a single node.
        /// </summary>
        /// <returns></returns>
        private ArrayList displayClusteredCaches(System.Collections.Hashtable cacheProps, GardaRiaService sw)
        {
            // Lists every key of cacheProps without fetching its settings.
            ArrayList clusteredCaches = new ArrayList(); 
            if (cacheProps != null)
            {
                System.Collections.IDictionaryEnumerator ide = cacheProps.GetEnumerator();
                while (ide.MoveNext())
                {
                    try
                    {
                        string cacheId = ide.Key as string;
                        _lBoxCaches.Items.Add( cacheId);
                        clusteredCaches.Add(cacheId);

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return clusteredCaches;
        }

    }
}
