/*
 * A wizard page that fills a checkbox tree with network machines from an asynchronous DomainLoader
 * scan and records which machines should have management security enabled or disabled. Checking a
 * server node adds its name (the node's Tag) to _securityEnabled and the selected-servers list
 * box. Unchecking it moves the name to _securityDisabled and takes it out of the list box.
 * UpdateUIControls enables the wizard's Next button from those collections. The IsInternal flag
 * separates the tree expansion the code does itself from one the user makes, so only a user
 * expansion starts a scan.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
    #region	/                 --- Using directives ---           /

    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Reflection;
    using System.Management;

    using Alachisoft.GardaRia.ManagerApp.Utility;
    using Alachisoft.GardaRia.ManagerApp.UI.Forms;
    using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using System.Drawing;
    #endregion

    /// <summary>
	/// Management level security setup page on cache selection.
	/// </summary>    
    internal class pgMangLvlSelectNodes : UI.Controls.WizardPageBase
	{
        #region	/              --- Class level members ---      /

        private LinkLabel _lnkSecOptions;

        /// <summary>
        /// This field is only stored and returned through TreeNodesInfo; this page never reads it.
        /// </summary>
        private Hashtable _treeNodesInfo = null;
        private ArrayList _securityEnabled = new ArrayList();
        private ArrayList _securityDisabled = new ArrayList();
        private ArrayList _nodesToConfigure = new ArrayList(); 

        //Network node scanning
        private string _domainName = "";
        /// <summary>
        /// Set true just before OnDetectNode expands the root, so that expansion does not start a
        /// new scan. It returns to false only in onLoad or after a failed scan.
        /// </summary>
        private bool IsInternal = false;
        /// <summary>
        /// Created once, on the first scan, with OnDetectNode and OnScanComplete as callbacks. The
        /// field is reused until Dispose.
        /// </summary>
        private DomainLoader loader = null;

        private ArrayList _selNodes = new ArrayList();
        private string userId;
        private string password;
        private System.Windows.Forms.Label _lblNodeSelection;
        private System.Windows.Forms.Button _btnAddNode;
        private System.Windows.Forms.ListBox _lstBoxSelectedNodes;
        private System.Windows.Forms.Button _btnRemoveNode;
        private System.Windows.Forms.TreeView _tvNodes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// The last checked server node the user selected. _tvNodes_AfterSelect and
        /// UpdateUIControls move the selection back to it.
        /// </summary>
        private TreeNode _selectedTreeNode = null;
        private string _descriptionText = "Select nodes that participate in the clustered cache. You can specify a node name or select one from the list of available nodes.";
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region	/               --- Constructors ---           /

		public pgMangLvlSelectNodes()
        {
            InitializeComponent();
        }

		#endregion

        #region	/              --- Properties---               /

        public System.Collections.Hashtable TreeNodesInfo
        {
            get { return _treeNodesInfo; }
            set { _treeNodesInfo = value; }
        }

        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }
        #endregion

        #region / --- UI control events ---     /

    

        private void onLoad(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            Assembly assembly = Assembly.GetExecutingAssembly();
            ImageList imageList1 = new ImageList();
            // The images load in this order, so their indexes are 0 for the network root, 1 for
            // domains and 2 for server nodes. OnDetectNode uses those indexes.
            imageList1.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
            imageList1.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
            imageList1.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));

            _tvNodes.ImageList = imageList1;

            _tvNodes.Nodes.Clear();
            TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(root);
            // The placeholder child makes the root expandable. Expanding it is what starts the
            // first scan.
            root.Nodes.Add(new TreeNode("Please wait...", 3, 3));
            IsInternal = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (loader != null)
                {
                    // Stops a scan that is still running before the page is disposed.
                    loader.Stop();
                    loader = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns 1 when a GardaRiaService built for nodeName reports a connection, and -1
        /// otherwise. Only a SecurityException is shown to the user. Any other exception is logged,
        /// and the method then reaches the final errMsg check and returns -1.
        /// </summary>
        public int VerifyNodeAvailability(string nodeName)
        {
            string errMsg = "";
            int errCount = 0;
            string serverName = "";
            using (BusyCursor busyCursor = new BusyCursor())
            {

                serverName = nodeName;
                try
                {
                    GardaRiaService gardariaSrv = new GardaRiaService(serverName);
                    // A service that is built but not connected yields -1, as does an exception.
                    if (gardariaSrv.IsConnected)
                        return 1;
                    else
                        return -1;
                }
                catch(Runtime.Exceptions.SecurityException se)
                {
                    UIShell.ErrorBox(this, se.Message);
                    ErrorLogger.WriteToLog(se);
                    return -1;
                }
                catch (Exception ex)
                {
                    errMsg += serverName + " (" + ex.Message + ")\n";
                    errCount++;
                    ErrorLogger.WriteToLog(ex);
                }
            }

            //the connection errors are logged but not displayed
            if (errMsg.Length > 0)
            {
                string nodeStr = errCount > 1 ? "nodes " : "node ";
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Asks the node's GardaRiaService whether security is on. The method returns false when
        /// either exception is raised, and it only shows a message box for a SecurityException.
        /// </summary>
        public bool isSecurityEnabled(string nodeName)
        {
            bool isEnabled = false;
            string serverName = "";
            using (BusyCursor busyCursor = new BusyCursor())
            {
                try
                {
                    serverName = nodeName;

                    GardaRiaService gardariaSrv = new GardaRiaService(serverName);
                     
                    isEnabled = gardariaSrv.IsSecurityEnabled();
                    return isEnabled;
                }
                catch(Runtime.Exceptions.SecurityException se)
                {
                    UIShell.ErrorBox(this, se.Message);
                    ErrorLogger.WriteToLog(se);
                    return false;
                }
                catch (Exception e)
                {
                    ErrorLogger.WriteToLog(e);
                    return isEnabled;

                }
            }
        }

        #endregion

        #region	/           --- Event Handling For Network Nodes ---   /

        /// <summary>
        /// If a domain node/ server node is expanded for the first time, 
        /// this code gives option to scan the network for new nodes, if any.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTreeViewExpand(object sender, TreeViewEventArgs e)
        {
            {
                // An expansion the code makes itself (with IsInternal true) is skipped. Any other
                // expansion rebuilds the tree and scans again.
                if (!IsInternal) //.. user explicitly entered the tree node.
                    StartAsyncDomainScan();
            }
        }


        /// <summary>
        /// Call when check box is checked (for node).
        /// and set thelist of selected nodes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AfterCheck(object sender, TreeViewEventArgs e)
        {

            TreeNode node = e.Node;
            // The root and domain entries are matched by their text, so DomainName must equal the
            // domain node's text for a domain to be excluded. Forcing Checked to false raises
            // AfterCheck again, but that pass finds Checked already false and stops.
            if (node.Text.Equals("Network Neighbourhood") || node.Text.Equals(_domainName)) // i.e not a cache server node.
            {
                if (e.Node.Checked)
                    e.Node.Checked = false;
            }
            else
            {
                bool isChecked = e.Node.Checked;
                try
                {
                    // The enabled and disabled lists never hold the same name, because each branch
                    // removes the name from one list before adding it to the other. The Contains
                    // checks keep names from being added twice.
                    if (isChecked)
                    {
                        // Remove from _securityDisabled List and add to _securityEnabled list.
                        if (_securityDisabled.Contains(node.Tag.ToString()))
                            _securityDisabled.Remove(node.Tag.ToString());
                        if (!_securityEnabled.Contains(node.Tag.ToString()))
                            _securityEnabled.Add(node.Tag.ToString());

                        if (!_lstBoxSelectedNodes.Items.Contains(node.Tag.ToString()))
                            _lstBoxSelectedNodes.Items.Add(node.Tag.ToString());
                        node.ToolTipText = "Security Enabled";
                    }
                    else
                    {
                        // Remove from securityEnabled List and add to _securityDisabled list.
                        if (_securityEnabled.Contains(node.Tag.ToString()))
                            _securityEnabled.Remove(node.Tag.ToString());
                        
                        if (_lstBoxSelectedNodes.Items.Contains(node.Tag.ToString()))
                            _lstBoxSelectedNodes.Items.Remove(node.Tag.ToString());
                           
                        if (!_securityDisabled.Contains(node.Tag.ToString()))
                            _securityDisabled.Add(node.Tag.ToString());
                        node.ToolTipText = "Security Disabled";

                    }
                    // Selecting the node runs _tvNodes_AfterSelect, which records it as
                    // _selectedTreeNode when it is checked.
                    _tvNodes.SelectedNode = node;
                }
                catch (Exception) { }


                // UpdateUIControls runs for server nodes only. Exceptions above are swallowed, so
                // the buttons are refreshed even when a step fails.
                UpdateUIControls();
            }
        }

		/// <summary>
		/// Nodes on which security is to be enabled.
		/// </summary>
		public ArrayList SecurityEnabledNodes
		{
			// Returns the live list, not a copy, so changes the caller makes affect this page's
			// later AfterCheck updates.
			get {return _securityEnabled;}
			set { _securityEnabled = value;}
		}
        /// <summary>
        /// Nodes on which security is to be disabled.
        /// </summary>
        public ArrayList SecurityDisabledNodes
        {
            get { return _securityDisabled; }
            set { _securityDisabled = value; }
        }

        /// <summary>
        /// Builds a new ArrayList of the list-box entries each time it is read, so later list-box
        /// changes do not alter an earlier result.
        /// </summary>
        public ArrayList NodesToModify
        {
            get
            {
                ArrayList itemInfo = new ArrayList();
                for (int i = 0; i < _lstBoxSelectedNodes.Items.Count; i++)
                {
                   itemInfo.Add(_lstBoxSelectedNodes.Items[i]);
                }
                return itemInfo; 
            }
        }

        private void StartAsyncDomainScan()
        {
            {
                // Rebuilding the tree discards earlier results and check marks. The enabled and
                // disabled lists and the list box keep their contents.
                _tvNodes.Nodes.Clear();
                TreeNode tnRoot = new TreeNode("Network Neighbourhood", 0, 0);
                _tvNodes.Nodes.Add(tnRoot);
                tnRoot.Nodes.Add(new TreeNode("Please wait...", 3, 3));

                if (loader == null)
                {
                    loader = new DomainLoader(this,
                                  new DomainLoader.OnDetectNodeDelegate(OnDetectNode), new DomainLoader.OnScanComplete(OnScanComplete));
                }
                // A scan that is already running is left alone, not restarted.
                if (!loader.IsRunning)
                    loader.ReStart();
            }
        }

        internal override void OnActivate()
        {
        }

        private void _tvNodes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // Selecting the root or a domain gives the selection back to the last remembered
            // server node.
            if (node.Text.Equals("Network Neighbourhood") || node.Text.Equals(_domainName)) // i.e not a cache server node.
            {
                if (e.Node.Checked)
                    e.Node.Checked = false;
                _tvNodes.SelectedNode = _selectedTreeNode;
            }
            else
            {
                bool isChecked = e.Node.Checked;
                try
                {
                    // Selecting an unchecked server also moves the selection back when a server is
                    // remembered. For example, if A is checked and remembered, clicking unchecked
                    // B puts the selection back on A. That raises this handler again for A, which
                    // simply keeps A remembered.
                    if (!isChecked)
                    {
                        if (_selectedTreeNode != null)
                            _tvNodes.SelectedNode = _selectedTreeNode;
                    }
                    if (isChecked)
                    {
                        _selectedTreeNode = node;
                    }
                }
                catch (Exception) { }
            }
        }
        

        private void OnDetectNode(string domain, string node)
        {
            // The placeholder is removed at the first detected node. This is also what tells
            // OnScanComplete that the scan found something.
            TreeNode delnode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            
            if (delnode != null) delnode.Remove();


            TreeNode domainnode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);

            // A domain node is created the first time a machine from that domain arrives, and
            // later machines are added under it. Expanding the root here raises OnTreeViewExpand,
            // which IsInternal stops from scanning again.
            if (domainnode == null)
            {
                domainnode = new TreeNode(domain, 1, 1);

                _tvNodes.Nodes[0].Nodes.Add(domainnode);

                IsInternal = true;
                _tvNodes.Nodes[0].Expand();
            }

            TreeNode newnode = new TreeNode(node, 2, 2);

            // The Tag holds the machine name. AfterCheck and the add button use it as the key in
            // the lists.
            newnode.Tag = node;

            domainnode.Nodes.Add(newnode);

        }

        private void OnScanComplete(object info)
        {
            string msg = "";

            TreeNode tn = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            // The placeholder is still present only when no node was detected. In that case it is
            // replaced by a status entry: "No item found" for a null result, a failure message for
            // an exception, and an empty entry for any other value.
            if (tn != null)
            {
                tn.Remove();
                if (info == null)
                    msg = "No item found";

                else if (info is Exception)
                {
                    UIShell.InfoBox(this, "Failed to scan network neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
                    msg = "Failed to scan netwrok neighbourhood. Try changing security options.";
                    // Clearing the flag lets the user's next expansion start a new scan.
                    IsInternal = false;
                }
                _tvNodes.Nodes[0].Nodes.Add(new TreeNode(msg, 3, 3));
            }
            // The loader is stopped whether or not anything was found, so a later
            // StartAsyncDomainScan call restarts it.
            if (loader != null)
                loader.Stop();
        }

        #endregion


        /// <summary>
        /// Method that updates the buttons on UI
        /// </summary>
        private void UpdateUIControls()
        {
            // Next is enabled when the list box has entries or any server has been unchecked. For
            // example, with an empty list box and one unchecked node, _securityDisabled.Count is
            // 1, so Next is enabled.
            if (_lstBoxSelectedNodes.Items.Count > 0 || _securityDisabled.Count > 0)
            {
                if (_selectedTreeNode != null)
                    _tvNodes.SelectedNode = _selectedTreeNode;
                // WizardButtons is a flag set. OR-ing adds only Next, and AND-ing with its
                // complement removes only Next, leaving the other buttons as they are.
                WizardPageParent.WizardButtons |=
                    UI.Controls.WizardForm.TWizardsButtons.Next;
            }
            else
            {
                WizardPageParent.WizardButtons &=
                               ~UI.Controls.WizardForm.TWizardsButtons.Next;
            }
        }

        /// <summary>
        /// Meant to be called once the page is attached to its wizard, because it uses
        /// WizardPageParent. It recalculates Next from the current lists.
        /// </summary>
        public void atLoad() { WizardPageParent.WizardButtons &= ~UI.Controls.WizardForm.TWizardsButtons.Next; UpdateUIControls(); }
        #region / --- UI control events ---    /

        //Server list events

   

        private void _btnAddNode_Click(object sender, System.EventArgs e)
        {
            TreeNode node = _tvNodes.SelectedNode;
            if (node != null)
            {
                // The add button ignores the root and domain entries. For a server node, it adds
                // the name only when the node is checked and has a Tag, and it never adds a name
                // twice.
                if (node.Text.Equals("Network Neighbourhood") || node.Text.Equals(_domainName)) // i.e not a cache server node.
                    return;
                if (node.Checked)
                {
                    if (node.Tag != null)
                    {
                        if (!_lstBoxSelectedNodes.Items.Contains(node.Tag.ToString()))
                        {
                            _lstBoxSelectedNodes.Items.Add(node.Tag.ToString());
                            _lstBoxSelectedNodes.SelectedItem = node.Tag.ToString();
                        }
                    }
                }
                else
                    UIShell.ErrorBox(this, "Please enable security on this node first");
            }
            UpdateUIControls();
        }

        private void _btnRemoveNode_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedItem is null and the exception is swallowed, so
                // nothing is removed. Removing a name here leaves it in _securityEnabled and
                // leaves its tree node checked.
                if (_lstBoxSelectedNodes.Items.Count > 0)
                    _lstBoxSelectedNodes.Items.Remove(_lstBoxSelectedNodes.SelectedItem.ToString());
            }
            catch (Exception)
            {
            }
            UpdateUIControls();
        }

        #endregion


		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblNodeSelection = new System.Windows.Forms.Label();
            this._btnAddNode = new System.Windows.Forms.Button();
            this._lstBoxSelectedNodes = new System.Windows.Forms.ListBox();
            this._btnRemoveNode = new System.Windows.Forms.Button();
            this._tvNodes = new System.Windows.Forms.TreeView();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // _lblNodeSelection
            // 
            this._lblNodeSelection.AutoSize = true;
            this._lblNodeSelection.Location = new System.Drawing.Point(10, 7);
            this._lblNodeSelection.Name = "_lblNodeSelection";
            this._lblNodeSelection.Size = new System.Drawing.Size(413, 26);
            this._lblNodeSelection.TabIndex = 0;
            this._lblNodeSelection.Text = "Select one or multiple servers to configure Managment level security on them.\r\nTo" +
                " enable/disable security on servers use the checkboxs in front of each server nod" +
                "e.";
            // 
            // _btnAddNode
            // 
            this._btnAddNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnAddNode.Location = new System.Drawing.Point(227, 129);
            this._btnAddNode.Name = "_btnAddNode";
            this._btnAddNode.Size = new System.Drawing.Size(24, 24);
            this._btnAddNode.TabIndex = 3;
            this._btnAddNode.Text = ">";
            this._btnAddNode.UseVisualStyleBackColor = true;
            this._btnAddNode.Click += new System.EventHandler(this._btnAddNode_Click);
            // 
            // _lstBoxSelectedNodes
            // 
            this._lstBoxSelectedNodes.FormattingEnabled = true;
            this._lstBoxSelectedNodes.Location = new System.Drawing.Point(267, 85);
            this._lstBoxSelectedNodes.Name = "_lstBoxSelectedNodes";
            this._lstBoxSelectedNodes.Size = new System.Drawing.Size(190, 160);
            this._lstBoxSelectedNodes.TabIndex = 6;
            // 
            // _btnRemoveNode
            // 
            this._btnRemoveNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnRemoveNode.Location = new System.Drawing.Point(227, 177);
            this._btnRemoveNode.Name = "_btnRemoveNode";
            this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
            this._btnRemoveNode.TabIndex = 7;
            this._btnRemoveNode.Text = "<";
            this._btnRemoveNode.UseVisualStyleBackColor = true;
            this._btnRemoveNode.Click += new System.EventHandler(this._btnRemoveNode_Click);
            // 
            // _tvNodes
            // 
            this._tvNodes.CheckBoxes = true;
            this._tvNodes.Location = new System.Drawing.Point(20, 85);
            this._tvNodes.Name = "_tvNodes";
            this._tvNodes.ShowNodeToolTips = true;
            this._tvNodes.Size = new System.Drawing.Size(190, 160);
            this._tvNodes.TabIndex = 13;
            this._tvNodes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.AfterCheck);
            this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tvNodes_AfterSelect);
            this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(267, 66);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(124, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "Selected Servers :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(20, 66);
            this.label3.Name = "label3";
            this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label3.Size = new System.Drawing.Size(167, 17);
            this.label3.TabIndex = 22;
            this.label3.Text = "Available GardaRia Servers :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(13, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(454, 208);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Cache Server ";
            // 
            // pgMangLvlSelectNodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._tvNodes);
            this.Controls.Add(this._btnRemoveNode);
            this.Controls.Add(this._lstBoxSelectedNodes);
            this.Controls.Add(this._btnAddNode);
            this.Controls.Add(this._lblNodeSelection);
            this.Controls.Add(this.groupBox1);
            this.Name = "pgMangLvlSelectNodes";
            this.Size = new System.Drawing.Size(678, 566);
            this.Load += new System.EventHandler(this.onLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
