/*
 * Gives a wizard page for assigning machine nodes to named partitions of a cluster. Partition
 * names come in through PartitionsList and RemovedPartitionsList. LoadPartitions merges them into
 * a table keyed by lowercase name plus an order list, and PopulatePartitionsTree rebuilds the
 * right-hand tree (cluster, partitions, nodes) from these on load, on activation and on every
 * invalidation. The left tree is filled by a background domain scanner through OnDetectNode and
 * OnScanComplete. Adding and removing nodes keeps the tree, the partition table and the flat
 * NodeNames list in step, and UpdateUIControls disables Next while any partition has no node.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgSelectPartitionNodes : WizardPageBase
	{
		/// <summary>
		/// Set true once the scan has added a domain entry; while false, any expansion of the
		/// available-nodes tree starts a new scan. OnLoad and a failed scan reset it to false.
		/// </summary>
		private bool IsInternal = false;
        /// <summary>
        /// Created lazily by StartAsyncDomainScan, reused through ReStart on later scans, and
        /// stopped in Dispose.
        /// </summary>
        DomainLoader loader = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox _txtNode;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox _chkVerify;
		private System.Windows.Forms.TreeView _tvNodes;
		private System.Windows.Forms.TreeView	_tvSelNodes;
		private System.Windows.Forms.Button		_btnRemoveNode;
		private System.Windows.Forms.Button		_btnAddNode;
		private System.Windows.Forms.Label		_lblTop;
		private System.Windows.Forms.ImageList	_nodesImageList;
        private System.Windows.Forms.ImageList _selNodesImageList;
        /// <summary>
        /// Lowercase names of nodes added on this page across all partitions; adding the same name
        /// under two partitions stores it twice.
        /// </summary>
        private ArrayList _selNodes = new ArrayList();
		private System.Reflection.Assembly _assembly;
        private ArrayList  _partitionsList;
        private ArrayList _removedPartitionsList;
        /// <summary>
        /// Maps lowercase partition name to an ArrayList of node names as typed. A Hashtable keeps
        /// no order, so _partitionsSeq records the order in which partitions were first added, and
        /// the tree is drawn in that order.
        /// </summary>
        private Hashtable _partitionsTable;
        private ArrayList _partitionsSeq;
        private TreeNode _partRootNode;
        private string _clusterId;
        /// <summary>
        /// Text of the last node selected in the right tree; UpdateSelection uses it to reselect a
        /// partition after a rebuild has cleared the selection.
        /// </summary>
        private string _lastSelection;
        private LinkLabel _lnkSecOptions;
        private string userId;
        private string password;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PgSelectPartitionNodes()
		{
            userId = ConfigurationSettings.AppSettings["user-id"];
            password = ConfigurationSettings.AppSettings["password"];
                        
			_assembly = System.Reflection.Assembly.GetExecutingAssembly();

            // Image order fixes the indexes used by the left tree's nodes: 0 for the neighbourhood
            // root, 1 for a domain, 2 for a machine.
            _nodesImageList = new ImageList();
			_nodesImageList.Images.Add( new Bitmap( _assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico") ) );
			_nodesImageList.Images.Add( new Bitmap( _assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico") ) );
			_nodesImageList.Images.Add( new Bitmap( _assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico") ) );

            // Indexes used by PopulatePartitionsTree and OnClickAddNode: 0 for the cluster root, 1
            // for a partition, 2 for a node.
            _selNodesImageList = new ImageList();
            _selNodesImageList.Images.Add(new Bitmap(_assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.part.ico")));
            _selNodesImageList.Images.Add(new Bitmap(_assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.logical-part1.ico")));
            _selNodesImageList.Images.Add(new Bitmap(_assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
			InitializeComponent();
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
                // Stops the scan started by StartAsyncDomainScan and drops the reference so it is
                // not stopped twice.
                if (loader != null)
                {
                    loader.Stop();
                    loader = null;
                }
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
            this.panel1 = new System.Windows.Forms.Panel();
            this._lnkSecOptions = new System.Windows.Forms.LinkLabel();
            this._chkVerify = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this._tvSelNodes = new System.Windows.Forms.TreeView();
            this._btnRemoveNode = new System.Windows.Forms.Button();
            this._btnAddNode = new System.Windows.Forms.Button();
            this._txtNode = new System.Windows.Forms.TextBox();
            this._tvNodes = new System.Windows.Forms.TreeView();
            this._lblTop = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lnkSecOptions);
            this.panel1.Controls.Add(this._chkVerify);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this._tvSelNodes);
            this.panel1.Controls.Add(this._btnRemoveNode);
            this.panel1.Controls.Add(this._btnAddNode);
            this.panel1.Controls.Add(this._txtNode);
            this.panel1.Controls.Add(this._tvNodes);
            this.panel1.Controls.Add(this._lblTop);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 3;
            // 
            // _lnkSecOptions
            // 
            this._lnkSecOptions.Location = new System.Drawing.Point(8, 224);
            this._lnkSecOptions.Name = "_lnkSecOptions";
            this._lnkSecOptions.Size = new System.Drawing.Size(128, 13);
            this._lnkSecOptions.TabIndex = 22;
            this._lnkSecOptions.TabStop = true;
            this._lnkSecOptions.Text = "Change Security Options";
            this._lnkSecOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
            // 
            // _chkVerify
            // 
            this._chkVerify.Checked = true;
            this._chkVerify.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkVerify.Enabled = false;
            this._chkVerify.Location = new System.Drawing.Point(238, 224);
            this._chkVerify.Name = "_chkVerify";
            this._chkVerify.Size = new System.Drawing.Size(160, 16);
            this._chkVerify.TabIndex = 21;
            this._chkVerify.Text = "Verify node availability";
            this._chkVerify.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(238, 39);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.TabIndex = 20;
            this.label4.Text = "Selected nodes:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tvSelNodes
            // 
            this._tvSelNodes.FullRowSelect = true;
            this._tvSelNodes.HideSelection = false;
            this._tvSelNodes.Location = new System.Drawing.Point(237, 56);
            this._tvSelNodes.Name = "_tvSelNodes";
            this._tvSelNodes.Size = new System.Drawing.Size(197, 160);
            this._tvSelNodes.TabIndex = 17;
            this._tvSelNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tvSelNodes_AfterSelect);
            this._tvSelNodes.DoubleClick += new System.EventHandler(this.OnDblClickSelNodes);
            // 
            // _btnRemoveNode
            // 
            this._btnRemoveNode.Enabled = false;
            this._btnRemoveNode.Location = new System.Drawing.Point(209, 140);
            this._btnRemoveNode.Name = "_btnRemoveNode";
            this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
            this._btnRemoveNode.TabIndex = 16;
            this._btnRemoveNode.Text = "<";
            this._btnRemoveNode.Click += new System.EventHandler(this.OnClickRemoveNode);
            // 
            // _btnAddNode
            // 
            this._btnAddNode.Enabled = false;
            this._btnAddNode.Location = new System.Drawing.Point(209, 108);
            this._btnAddNode.Name = "_btnAddNode";
            this._btnAddNode.Size = new System.Drawing.Size(24, 24);
            this._btnAddNode.TabIndex = 15;
            this._btnAddNode.Text = ">";
            this._btnAddNode.Click += new System.EventHandler(this.OnClickAddNode);
            // 
            // _txtNode
            // 
            this._txtNode.Location = new System.Drawing.Point(8, 32);
            this._txtNode.Name = "_txtNode";
            this._txtNode.Size = new System.Drawing.Size(197, 21);
            this._txtNode.TabIndex = 13;
            this._txtNode.TextChanged += new System.EventHandler(this.OnNodeTextChanged);
            // 
            // _tvNodes
            // 
            this._tvNodes.Location = new System.Drawing.Point(8, 56);
            this._tvNodes.Name = "_tvNodes";
            this._tvNodes.Size = new System.Drawing.Size(197, 160);
            this._tvNodes.TabIndex = 12;
            this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
            this._tvNodes.DoubleClick += new System.EventHandler(this.OnDblClickAvailNodes);
            // 
            // _lblTop
            // 
            this._lblTop.Location = new System.Drawing.Point(8, 2);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(434, 24);
            this._lblTop.TabIndex = 10;
            this._lblTop.Text = "Select nodes that participate in the cluster. You can specify a node name or selec" +
                "t one from the list of available nodes.";
            // 
            // PgSelectPartitionNodes
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpString = "../../docs/html/configure/NCManager/caches/cluster.html";
            this.Name = "PgSelectPartitionNodes";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.PgSelectPartitionNodes_Invalidated);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion


        [Category("GardaRia Manager")]
		[Description("Verify Node's Availability.")]
        [Browsable(true)]
        public bool VerifyNode
        {
            get { return _chkVerify.Checked; }
            // UpdateUIControls writes WizardPageParent.WizardButtons, so this setter needs the
            // page to already have its wizard parent.
            set { _chkVerify.Checked = value; UpdateUIControls(); }
        }

        /// <summary>
        /// list of all the nodes that are selected to participate in the cluster. Each entry is a node name.
        /// </summary>
        public ArrayList NodeNames
        {
            // Returns the live list, so callers see later additions and removals.
            get { return _selNodes; }
        }

        public ArrayList PartitionsList
        {
            // Keeps the caller's list reference; LoadPartitions reads it, and Reset clears it,
            // which also empties the caller's list.
            set { _partitionsList = value; }
        }
        
        public ArrayList RemovedPartitionsList
        {
            set { _removedPartitionsList = value; }
        }

        public TreeNode PartRootNode
        {
            set { _partRootNode = value; }
        }

        public Hashtable PartitionsTable
        {
            get { return _partitionsTable; }
        }

        public string ClusterId
        {
            set { _clusterId = value; }
        }

        /// <summary>
        /// Returns the entry count when all entries pass, or its negative when any check fails, so
        /// callers test the sign.
        /// </summary>
        public int VerifyNodeAvailability()
        {
            
            // With the box unchecked no service is contacted. The box starts checked but hidden
            // and disabled, so only the VerifyNode property changes it.
            if (!_chkVerify.Checked) return _tvSelNodes.Nodes.Count;

            string faultyNodes = "";
            int failCount = 0, i;
            string node;
            GardaRiaService discovery;
            using (BusyCursor c = new BusyCursor())
            {
                // Walks the top-level entries of the selected tree backwards so RemoveAt(i) shifts
                // only entries already visited.
                for (i = _tvSelNodes.Nodes.Count - 1; i >= 0; i--)
                {
                    node = _tvSelNodes.Nodes[i].Text;
                    try
                    {
                        discovery = new GardaRiaService(node);
                        // A failed authorization is raised as SecurityException so the handler
                        // below ends the whole check.
                        if (!discovery.Authorize())
                            throw new SecurityException("You do not have permissions to perform this operation");
                        // An entry that reports not connected without throwing falls through and
                        // is kept; only an exception removes it.
                        if (discovery.IsConnected) continue;
                    }
                    catch (SecurityException securityException)
                    {
                        UIShell.ErrorBox(this, securityException.Message);
                        ErrorLogger.WriteToLog(securityException);
                        // Entries removed earlier in this pass stay removed; the negative count
                        // reflects them.
                        return -_tvSelNodes.Nodes.Count ;
                    }
                    catch (Exception e)
                    {
                        // Any other failure removes the entry from both lists and records its
                        // message for the summary box.
                        _selNodes.Remove(node);
                        _tvSelNodes.Nodes.RemoveAt(i);
                        faultyNodes += node + " (" + e.Message + ")\n";
                        failCount++;
                    }
                }
            }

            if (faultyNodes.Length > 0)
            {
                String s = failCount > 1 ? "nodes " : "node ";
                UIShell.ErrorBox(this, "Following " + s + "could not be verified\n\n" + faultyNodes);
                // Example: three entries where one throws gives one removal and a return of -2; if
                // every entry is removed the result is 0, the same as an empty list.
                return -_tvSelNodes.Nodes.Count;
            }
            else
                return _tvSelNodes.Nodes.Count;
        }
        
        /// <summary>
        /// Removes entries on which clusterID is already registered, and entries whose check
        /// throws; the sign convention matches VerifyNodeAvailability.
        /// </summary>
        public int CheckClusterAvailability(string clusterID)
        {
            if (!_chkVerify.Checked)
                return _tvSelNodes.Nodes.Count;


            string faultyNodes = "";
            int failCount = 0, i;
            string node;
            GardaRiaService discovery;
            using (BusyCursor c = new BusyCursor())
            {
                for (i = _tvSelNodes.Nodes.Count - 1; i >= 0; i--)
                {
                    node = _tvSelNodes.Nodes[i].Text;
                    try
                    {
                        discovery = new GardaRiaService(node);
                        // Only an entry where the cluster is not yet registered is kept.
                        if (!discovery.IsCacheRegistered(clusterID)) continue;
                        _selNodes.Remove(node);
                        _tvSelNodes.Nodes.RemoveAt(i);
                        faultyNodes = faultyNodes + node + "\r\n";
                        // failCount counts registered entries only, not exceptions; the singular
                        // or plural wording below depends on it.
                        failCount++;
                    }
                    catch (Exception e)
                    {
                        _selNodes.Remove(node);
                        _tvSelNodes.Nodes.RemoveAt(i);
                        faultyNodes = faultyNodes+ node + " (" + e.Message + ")\r\n";
                    }
                }
            }

            if (faultyNodes.Length > 0)
            {
                String s = "'" + clusterID + "' already exists on following node";
                s += failCount > 1 ? "s\r\n" : "\r\n";
                
                String s1 = failCount > 1 ? "These nodes " : "This node ";

                UIShell.ErrorBox(this, s + faultyNodes + "\r\n" + s1 + "can not be added.\n\n");
                return -_tvSelNodes.Nodes.Count;
            }
            else
                return _tvSelNodes.Nodes.Count;
        }

        #region	/                   --- Events --- 


        private void OnLoad(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            // Prefills the machine's lowercase name so Add is usable as soon as a partition is
            // selected.
            _txtNode.Text = System.Environment.MachineName.ToLower();

            //Loads the domains in the treeview.
            _tvNodes.ImageList = _nodesImageList;
            _tvSelNodes.ImageList = _selNodesImageList;

            _tvNodes.Nodes.Clear();
            TreeNode networkdomains = new TreeNode("Network Neighbourhood",0,0);
            _tvNodes.Nodes.Add(networkdomains);
            // The placeholder child makes the root expandable; the first expansion reaches
            // OnTreeViewExpand and, with IsInternal false, starts the scan.
            networkdomains.Nodes.Add(new TreeNode("Please wait...", 3, 3));
            IsInternal = false;
            _tvSelNodes.ImageList = _selNodesImageList;
            // Must come before PopulatePartitionsTree, which enumerates _partitionsSeq, created on
            // the first LoadPartitions call.
            LoadPartitions();

            PopulatePartitionsTree();
        }

        private void PopulatePartitionsTree()
        {
            // Discards the whole tree, including the selection, and redraws it from the table; the
            // Tag strings tell the three levels apart for FindNodes, UpdateUIControls and the add
            // and remove handlers.
            _tvSelNodes.Nodes.Clear();
            _tvSelNodes.ImageList = _selNodesImageList;
            TreeNode clusterNode = new TreeNode(_clusterId, 0, 0);

            clusterNode.Tag = "clusterId";

            _tvSelNodes.Nodes.Add(clusterNode);
            IEnumerator ie = _partitionsSeq.GetEnumerator();
            string key;
            ArrayList dataList;
            TreeNode partNode;

            while (ie.MoveNext())
            {
                key = (string)ie.Current;
                // Each key in _partitionsSeq was added to the table at the same time, so the
                // lookup finds a list.
                dataList = _partitionsTable[key] as ArrayList;
                partNode = new TreeNode(key, 1, 1);
                partNode.Tag = "partitionId";
                TreeNode nodeNode;
                
                foreach (string node in dataList)
                {
                    nodeNode = new TreeNode(node, 2, 2);
                    nodeNode.Tag = "nodeName";
                    partNode.Nodes.Add(nodeNode);
                }
                clusterNode.Nodes.Add(partNode);
            }
            clusterNode.ExpandAll();
        }

        private void StartAsyncDomainScan()
        {
            // Resets the left tree to the placeholder state before the loader refills it through
            // OnDetectNode.
            _tvNodes.Nodes.Clear();
            TreeNode networkdomains = new TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(networkdomains);
            networkdomains.Nodes.Add(new TreeNode("Please wait...", 3, 3));

            if (loader == null)
            {
                // The loader and its callbacks are built once and reused by ReStart.
                loader = new DomainLoader(this, new DomainLoader.OnDetectNodeDelegate(OnDetectNode), new DomainLoader.OnScanComplete(OnScanComplete));
            }

            loader.ReStart();
        }

        internal override void OnActivate()
        {
            // Reapplies partition additions and removals made since the page was last shown,
            // keeping node lists of partitions that remain.
            LoadPartitions();

            PopulatePartitionsTree();

            UpdateUIControls();
        }

        //this method is only called if the loader detects a node. Meaning if the loader does not find any node
        //then this method is not called
        private void OnDetectNode(string domain, string node)
        {
            // The first detected node removes the placeholder, so OnScanComplete later finds none
            // and adds no status line.
            TreeNode pw = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            if (pw != null) pw.Remove();

            TreeNode n = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);
            if (n == null)
            {
                n = new TreeNode(domain, 1, 1);
                _tvNodes.Nodes[0].Nodes.Add(n);
                // With a domain shown, later expansions no longer restart the scan.
                IsInternal = true;
                _tvNodes.Nodes[0].Expand();
            }
            TreeNode nd = new TreeNode(node, 2, 2);
            // Only machine nodes get a Tag; OnNodeSelectionChange and OnDblClickAvailNodes ignore
            // untagged domain, root and status entries.
            nd.Tag = node;
            n.Nodes.Add(nd);
        }
        private void OnScanComplete(object info)
        {
            string nfo = "";
            // The placeholder is still present only when no node was detected. A null info gives
            // "No item found", an Exception shows a box and clears IsInternal so the next
            // expansion rescans, and any other info adds an entry with empty text.
            TreeNode c = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            if (c != null)
            {
                c.Remove();
                if (info == null)
                    nfo = "No item found";
                else if (info is Exception)
                {
                    UIShell.InfoBox(this, "Failed to scan netwrok neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
                    nfo = "Failed to scan netwrok neighbourhood. Try changing security options.";
                    IsInternal = false;
                }

                _tvNodes.Nodes[0].Nodes.Add(new TreeNode(nfo, 3, 3));
            }
        }

        
        private void UpdateUIControls()
        {
            // Stays true unless some partition has zero nodes, so Next is also enabled when the
            // tree has no partitions at all.
            bool unallocated = true;

            TreeNode[] partitions = FindNodes(_tvSelNodes.Nodes, "partitionId");
            if (partitions != null && partitions.Length > 0)
            {
                foreach (TreeNode part in partitions)
                {
                    if (part.Nodes.Count == 0)
                        unallocated = false;
                }
            }
            if (unallocated)
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;                       


            if (_tvSelNodes.SelectedNode != null)
            {
                // Add needs a non-blank name and a selected partition; Remove needs a selected
                // node entry.
                _btnAddNode.Enabled = (_txtNode.Text.Trim().Length > 0 && (string)_tvSelNodes.SelectedNode.Tag == "partitionId");
                if ((string)_tvSelNodes.SelectedNode.Tag == "nodeName")
                    _btnRemoveNode.Enabled = true;
                else
                    _btnRemoveNode.Enabled = false;

                // Stored on every selection so a later rebuild can restore it.
                _lastSelection = _tvSelNodes.SelectedNode.Text;
            }
        }

        private void UpdateSelection()
        {
            //if during addition to treeview the right click was pressed focus was shifted away
            TreeNode[] nodes = FindNodes(_tvSelNodes.Nodes, "partitionId");
            if (nodes != null && nodes.Length > 0)
            {
                foreach (TreeNode node in nodes)
                {
                    if (node.Text == _lastSelection)
                        _tvSelNodes.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Looks one level below each entry of the given collection; called with the tree root,
        /// whose only entry is the cluster, it yields the partitions. Tags compare
        /// case-insensitively, and null is returned instead of an empty array, so callers check for
        /// null.
        /// </summary>
        TreeNode[] FindNodes(TreeNodeCollection tree, string tag)
        {
            ArrayList nodes = new ArrayList();
            foreach (TreeNode node in tree)
            {
                TreeNodeCollection children = node.Nodes;
                for (int i = 0; i < children.Count; i++)
                {
                    string tagObj = children[i].Tag as string;
                    if (tagObj.ToLower().CompareTo(tag.ToLower()) == 0)
                        nodes.Add(children[i]);
                }
            }
            
            if(nodes.Count > 0)
            {
                TreeNode[] nodeArr = new TreeNode[nodes.Count];
                for (int i = 0; i < nodes.Count; i++)
                {
                    nodeArr[i] = nodes[i] as TreeNode;
                }
                return nodeArr;
            }
            else
                return null;
        }

        private void OnNodeSelectionChange(object sender, TreeViewEventArgs e)
        {
             TreeView view = (TreeView)sender;
             TreeNode selNode = view.SelectedNode;
            
            // Only tagged machine nodes copy their name into the text box.
            if( selNode.Tag != null )
            {
                _txtNode.Text = selNode.Text;
            }
        }
      
        private void OnClickAddNode(object sender, EventArgs e)
        {
            
            string nodeName = _txtNode.Text.Trim();
            
            // A rebuild may have cleared the selection; this restores the last selected partition.
            if (_tvSelNodes.SelectedNode == null) UpdateSelection();

            // Adds only under a selected partition, and not when the name already appears under
            // it.
            if (_tvSelNodes.SelectedNode != null && (string)_tvSelNodes.SelectedNode.Tag == "partitionId" && TreeViewHelper.FindNode(_tvSelNodes.SelectedNode.Nodes, nodeName) == null)
            {
                TreeNode newNode = new TreeNode(nodeName, 2, 2);
                newNode.Tag = "nodeName";
                _tvSelNodes.SelectedNode.Nodes.Add(newNode);
                _tvSelNodes.ExpandAll();

                if (_partitionsTable != null)
                {
                    // The table is keyed by the partition text lowercased, matching
                    // LoadPartitions.
                    string part = _tvSelNodes.SelectedNode.Text.Trim().ToLower();
                    ArrayList nodes;
                    if (_partitionsTable.Contains(part))
                    {
                        nodes = _partitionsTable[part] as ArrayList;
                        if (!nodes.Contains(nodeName))
                        {
                            try
                            {
                                // The service is contacted before the name is recorded; on failure
                                // the tree entry just added is taken back and the table stays
                                // unchanged.
                                AppManager.GetServerStatus(nodeName);
                            }
                            catch (Exception ex)
                            {
                                _tvSelNodes.SelectedNode.Nodes.Remove(newNode);
                                UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodeName + "\n\n" + "Error: " + ex.Message);
                                ErrorLogger.WriteToLog(ex);
                                return;
                            }
                            
                            nodes.Add(nodeName);
                        }
                    }
                    else
                    {
                        
                        // A partition missing from the table gets a new list without the service
                        // check above.
                        nodes = new ArrayList();
                        nodes.Add(nodeName);
                        _partitionsTable[part] = nodes;
                    }
                }

                // NodeNames stores the lowercase form, while the partition table stores the name
                // as typed.
                _selNodes.Add(nodeName.ToLower());
                
                AppManager.GetServerStatus(nodeName);


                UpdateUIControls();
            }
        }
        
        private void OnClickRemoveNode(object sender, EventArgs e)
        {
            if (_tvSelNodes.Nodes.Count > 0) 
            {
                if (_tvSelNodes.SelectedNode == null) return;

                TreeNode n = _tvSelNodes.SelectedNode;
                //parentName should always be the parent node which was added to the Partition Table.
                string parentName = n.Parent != null ? n.Parent.Text : string.Empty;

                string tag = (string)n.Tag;
                string nodeName = string.Empty;

                if (tag == "nodeName")
                {
                    nodeName = _tvSelNodes.SelectedNode.Text;
                    
                    _selNodes.Remove(nodeName.ToLower());
                    _tvSelNodes.Nodes.Remove(_tvSelNodes.SelectedNode);

                    if (_partitionsTable != null)
                    {
                        // Looks up the partition list by its lowercase text, and removes the node
                        // only on an exact match of its text.
                        if (_partitionsTable.Contains(parentName.ToLower()))
                        {
                            ArrayList nodes = _partitionsTable[parentName.ToLower()] as ArrayList;

                            if (nodes != null)
                            {
                                if (nodes.Contains(nodeName))
                                    nodes.Remove(nodeName);
                            }
                        }
                    }
                    UpdateUIControls();
                }
            }
        }

        private void OnNodeTextChanged(object sender, EventArgs e)
        {
            UpdateUIControls();
        }

        private void OnClickLinkSecOptions(object sender, LinkLabelLinkClickedEventArgs  e)
        {
            using(Dialogs.DlgSecurityCredentials dlg = new Dialogs.DlgSecurityCredentials())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// New credentials only take effect through a fresh scan, so the left tree is
					// reset and rescanned.
					StartAsyncDomainScan();
				}
            }
        }

        private void OnDblClickAvailNodes(object sender, EventArgs e)
        {
            TreeView view = (TreeView)sender;
            TreeNode selNode = view.SelectedNode;

            if (selNode != null) 
            {
                // Only machine entries carry a Tag, so double-clicking a domain or status entry
                // adds nothing.
                if (selNode.Tag != null )
                {
                    OnClickAddNode(sender, e);
                }
            }
        }

        private void OnDblClickSelNodes(object sender, EventArgs e)
        {
            OnClickRemoveNode(sender,e);
        }

        private void OnTreeViewExpand(object sender, TreeViewEventArgs e)
        {
			// Scans only until a domain has been shown; a scan that found nothing or failed leaves
			// IsInternal false, so each expansion rescans.
			if (!IsInternal)
				StartAsyncDomainScan();
        }

        private void PgSelectPartitionNodes_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e)
        {
            // Every invalidation reloads and rebuilds the tree, which is why selection is restored
            // through _lastSelection.
            LoadPartitions();

            PopulatePartitionsTree();
        }

        private void _tvSelNodes_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            UpdateUIControls();
        }

        //Converts the list of keys into a hashtable.
        private void LoadPartitions()
        {
            // Created on the first call; later calls update the same table and sequence.
            if(_partitionsTable==null)
            {
                _partitionsTable = new Hashtable();
                _partitionsSeq = new ArrayList();
            }

            // With no partition list, removals are not applied either.
            if (_partitionsList != null && _partitionsList.Count > 0)
            {
                string key;

                //Removing the parititons first and then adding now the newly added partitions.
                if (_removedPartitionsList != null)
                {
                    // Removals run before additions, so a name both removed and listed again
                    // returns with an empty node list. Example: table {a:[n1], b:[]}, removed [B],
                    // list [A, C] gives {a:[n1], c:[]} in order a, c.
                    foreach (object obj in _removedPartitionsList)
                    {
                        key = (string)obj;
                        if (_partitionsTable.Contains(key.ToLower()))
                        {
                            _partitionsTable.Remove(key.ToLower());
                            _partitionsSeq.Remove(key.ToLower());
                        }
                    }
                }

                if (_partitionsList != null)
                {
                    foreach (object obj in _partitionsList)
                    {
                        key = (string)obj;
                        // Existing partitions keep their node lists; only new names get an empty
                        // list.
                        if (!_partitionsTable.Contains(key.ToLower()))
                        {
                            _partitionsTable[key.ToLower()] = new ArrayList();
                            _partitionsSeq.Add(key.ToLower());
                        }
                    }
                }
            }
        }

        internal void Reset()
        {
            // Clears the table and order list but keeps the objects, so LoadPartitions reuses
            // them; NodeNames and the tree are left as they are until the next rebuild.
            if (_partitionsTable != null) _partitionsTable.Clear();
            if (_partitionsSeq != null) _partitionsSeq.Clear();
            if (_partitionsList != null) _partitionsList.Clear();
        }
        #endregion
    }
}
