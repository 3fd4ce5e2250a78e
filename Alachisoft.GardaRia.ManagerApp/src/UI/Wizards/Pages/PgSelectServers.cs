//  PgSelectServers.cs: UserControl
//
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;



namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary> 
    /// PgSelectServers is the wizard page which will pick the servers 
    /// which will taking part in a cluster. All the server machines 
    /// with the GardaRia installed will be made available for the user 
    /// to make a selection. 
    /// Summary description for PgSelectServers. 
    /// </summary> 

    internal class PgSelectServers : Controls.WizardPageBase
    {
        #region ---------------------- Wizard controls -------------------------
        
        private TextBox _txtNode;
        private System.Windows.Forms.Label _lblTop;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TreeView _tvSelNodes;
        private System.Windows.Forms.Button _btnRemoveNode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_AddNode;
        private System.Windows.Forms.TreeView _tvNodes;

        #endregion

        private System.ComponentModel.Container components = null;
        
		// The list of selected nodes
        private ArrayList _selNodes = new ArrayList();        
		/// <summary> The node available to be selected from (for the user) </summary>
        private ArrayList _availableNodes = new ArrayList();  
        /// <summary> The name of the cluster being configured </summary>
        private string _clusterName = null;
        
		/// <summary> 
        /// constructor 
        /// </summary> 
        public PgSelectServers() 
        { 
            // 
            // Required for Windows Form Designer support 
            // 
            InitializeComponent(); 
        }         
        
        
        /// <summary> 
        /// Clean up any resources being used. 
        /// </summary> 
        protected override void Dispose(bool disposing) 
        { 
            if( disposing ) 
            { 
                if (components != null)  
                {
                    components.Dispose(); 
                }
            } 
            // The base class releases the child controls added in InitializeComponent.
            base.Dispose( disposing ); 
        } 
        
         
		// <summary> Required method for Designer support - do not modify 
        // the contents of this method with the code editor. </summary> 
        private void InitializeComponent() 
        { 
            this._txtNode = new System.Windows.Forms.TextBox();            
            this._lblTop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._tvSelNodes = new System.Windows.Forms.TreeView();
            this._btnRemoveNode = new System.Windows.Forms.Button();
            this.btn_AddNode = new System.Windows.Forms.Button();
            this._tvNodes = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _txtNode
            // 
            this._txtNode.Location = new System.Drawing.Point(0, 0);
            this._txtNode.Name = "_txtNode";
            this._txtNode.Size = new System.Drawing.Size(100, 20);
            this._txtNode.TabIndex = 0;
            // 
            // _lblTop
            // 
            this._lblTop.Location = new System.Drawing.Point(0, 0);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(100, 23);
            this._lblTop.TabIndex = 0;
            // 
            // panel1
            // 
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this._tvSelNodes);
			this.panel1.Controls.Add(this._btnRemoveNode);
			this.panel1.Controls.Add(this.btn_AddNode);
			this.panel1.Controls.Add(this._tvNodes);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(16, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 240);
			this.panel1.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 32);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(96, 8);
            this.label2.TabIndex = 21;
            this.label2.Text = "Available nodes:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(238, 32);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(96, 8);
            this.label4.TabIndex = 20;
            this.label4.Text = "Selected nodes:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;           
            // 
            // _tvSelNodes
            // 
            this._tvSelNodes.FullRowSelect = true;
            this._tvSelNodes.HideSelection = false;
            this._tvSelNodes.Location = new System.Drawing.Point(237, 48);
            this._tvSelNodes.Name = "_tvSelNodes";
            this._tvSelNodes.ShowLines = false;
            this._tvSelNodes.ShowPlusMinus = false;
            this._tvSelNodes.ShowRootLines = false;
            this._tvSelNodes.Size = new System.Drawing.Size(197, 176);
            this._tvSelNodes.TabIndex = 17;
            this._tvSelNodes.DoubleClick += new System.EventHandler(this.OnDblClickSelNodes);
            // 
            // _btnRemoveNode
            // 
            this._btnRemoveNode.Enabled = false;
            this._btnRemoveNode.Location = new System.Drawing.Point(209, 136);
            this._btnRemoveNode.Name = "_btnRemoveNode";
            this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
            this._btnRemoveNode.TabIndex = 16;
            this._btnRemoveNode.Text = "<";
            this._btnRemoveNode.Click += new System.EventHandler(this.OnClickRemoveNode);
            // 
            // btn_AddNode
            // 
            this.btn_AddNode.Enabled = false;
            this.btn_AddNode.Location = new System.Drawing.Point(209, 104);
            this.btn_AddNode.Name = "btn_AddNode";
            this.btn_AddNode.Size = new System.Drawing.Size(24, 24);
            this.btn_AddNode.TabIndex = 15;
            this.btn_AddNode.Text = ">";
            this.btn_AddNode.Click += new System.EventHandler(this.OnClickAddNode);
            // 
            // _tvNodes
            // 
            this._tvNodes.Location = new System.Drawing.Point(8, 48);
            this._tvNodes.Name = "_tvNodes";
            this._tvNodes.Size = new System.Drawing.Size(197, 176);
            this._tvNodes.TabIndex = 12;
            this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
            this._tvNodes.DoubleClick += new System.EventHandler(this.OnDblClickAvailNodes);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(434, 24);
            this.label1.TabIndex = 10;
            this.label1.Text = "../../docs/html/ref/uiref/wiz/newcluster.html";
            // 
            // PgSelectServers
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PgSelectServers";
            this.Size = new System.Drawing.Size(1011, 571);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        } 

        /// <summary>
        /// Nodes that will make the new cluster.
        /// </summary>
        public ArrayList SelectedNodes
        {
            get { return _selNodes; }
            // The setter swaps the list object itself, so the caller and this page then share the
            // same list.
            set { _selNodes = value; }
        }

        /// <summary>
        /// Nodes presently available for inclusion in cluster.
        /// </summary>
        public ArrayList AvailableNodes
        {
            get { return _availableNodes; }
            // Must be set before the page loads; nodes are read only once, in LoadAvailableNodes.
            set { _availableNodes = value; }
        }

        /// <summary>
        /// Gets or sets the cluster name.
        /// </summary>
        public string ClusterName
        {
            get { return _clusterName; }
            // Used as the root label when the page loads; setting it afterwards does not rename
            // the root.
            set { _clusterName = value; }
        }

        /// <summary>
        /// Control loaded
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Return if we're in the Designer.....
            if(DesignMode) return;

            // Set images
            Assembly assembly = Assembly.GetExecutingAssembly();
            ImageList imageList = new ImageList();
            imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.repl.ico")));
            imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
            
            _tvNodes.ImageList    = imageList;
            // Both trees share one image list so the index numbers mean the same icon in each.
            _tvSelNodes.ImageList = imageList;

            // Initialize Available Nodes TreeView
            _tvNodes.Nodes.Clear();
            // Image index 0 is the first icon added above, used only for the root; servers use
            // index 1.
            TreeNode rootNode = new TreeNode(ClusterName, 0, 0);
            _tvNodes.Nodes.Add(rootNode);
            
            // Populate UI
            LoadAvailableNodes();
        }

        /// <summary>
        /// Updates the UI controls based on current selection in the Available Nodes TreeView
        /// </summary>
        private void UpdateUIControls()
        {
            // Toggle Next button depending upon participating nodes selected.
            if(_tvSelNodes.Nodes.Count > 0)
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;

            // Add is allowed only when the textbox holds non-blank text after trimming.
            btn_AddNode.Enabled = _txtNode.Text.Trim().Length > 0;
            // Remove stays on whenever any node is listed; the handler itself checks for a
            // selected node.
            _btnRemoveNode.Enabled = _tvSelNodes.Nodes.Count > 0;
        }


        /// <summary>
        /// Extracts the current node name from the Available Nodes TreeView and puts it in the textbox.
        /// </summary>
        private void OnNodeSelectionChange(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeView tv = (TreeView) sender;
            TreeNode tn = tv.SelectedNode;

            // If it's a leaf node... set the textbox
            if(tn.Tag != null)
            {
                _txtNode.Text = tn.Text;
            }

            // Runs for every selection, including the root, so the button states follow the
            // textbox contents.
            UpdateUIControls();
        }

        /// <summary>
        /// Adds the current node to the Selected Nodes TreeView.
        /// </summary>
        private void OnClickAddNode(object sender, EventArgs e)
        {
            // Trimming keeps names with stray spaces from becoming separate entries.
            string node = _txtNode.Text.Trim();
            
            // Add to Selected Nodes TreeView... if not there already
            if(Utility.TreeViewHelper.FindNode(_tvSelNodes.Nodes, node) == null)
            {
                TreeNode newNode = new TreeNode(node, 1, 1);
                                
                _tvSelNodes.Nodes.Add(newNode);
                // The list keeps lowercase names while the tree keeps the typed casing; removal
                // lowercases the tree text so the two stay matched.
                _selNodes.Add(node.ToLower());
                
                // UI refresh happens only when a node was actually added; duplicates leave the
                // state as it was.
                UpdateUIControls();
            }
        }

        /// <summary>
        /// Removes the selected node from the Selected Nodes TreeView.
        /// </summary>
        private void OnClickRemoveNode(object sender, EventArgs e)
        {
            // Ignore if there're no participating nodes
            if(_tvSelNodes.Nodes.Count <= 0) return;

            // Verify a node is valid
            if(_tvSelNodes.SelectedNode == null) return;

            // Remove selected node...
            _selNodes.Remove(_tvSelNodes.SelectedNode.Text.ToLower());
            // The list entry is removed first because it is found by the text of the node being
            // removed here.
            _tvSelNodes.Nodes.Remove(_tvSelNodes.SelectedNode);

            UpdateUIControls();
        }

        /// <summary>
        /// Occurs when a double click is made over Avaialable Nodes TreeView.
        /// If a node is 'double clicked'... it will be added to the Selected Nodes TreeView.
        /// </summary>
        private void OnDblClickAvailNodes(object sender, EventArgs e)
        {
            TreeView tv = (TreeView) sender;
            TreeNode tn = tv.SelectedNode;

            // A double click can arrive with no node selected, and the root has no Tag; both are
            // ignored rather than added.
            if(tn != null)
                if(tn.Tag != null)
                {
                    // Adding reads the name from the textbox, which the AfterSelect handler filled
                    // from this same leaf.
                    OnClickAddNode(sender, e);
                }
        }
 
        /// <summary>
        /// Occurs when a double click is made over Selected Nodes TreeView.
        /// If a node is 'double clicked'... it will be removed from the Selected Nodes TreeView.
        /// </summary>
        private void OnDblClickSelNodes(object sender, EventArgs e)
        {
            // Shares the guards in OnClickRemoveNode, so a double click on empty space or an empty
            // list does nothing.
            OnClickRemoveNode(sender, e);
        }

        /// <summary>
        /// Method called form parent wizard whenever this page is about to get activated.
        /// Here we update the wizard buttons and the page controls.
        /// </summary>
        internal override void OnActivate()
        {            
            // update UI controls
            UpdateUIControls();
        }
        /// <summary>
        /// Load available nodes with servers running GardaRia on them
        /// </summary>
        private void LoadAvailableNodes()
        {
            TreeNode node;

            //Populating all the nodes into the tree view.                
            foreach(string s in AvailableNodes)
            {
                node = new TreeNode(s,1,1);
                // A non-null Tag marks this node as a selectable server, as opposed to the cluster
                // root.
                node.Tag = s;
                    
                // Servers hang under the single root added in OnLoad, so this must run after that
                // root exists.
                _tvNodes.Nodes[0].Nodes.Add(node);
            }

            // Expanded so the servers show without the user opening the root.
            _tvNodes.Nodes[0].Expand();
            
        }
    
    } 

}
