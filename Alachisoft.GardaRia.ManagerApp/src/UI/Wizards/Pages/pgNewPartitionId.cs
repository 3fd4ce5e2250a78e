/*
 * Wizard page where the user builds a list of partition ids, shown as children of a root tree node
 * labelled with the cluster id. Add trims and validates the text box entry, rejects ids already in
 * ExistingPartitionsList or in the tree (ignoring case), then adds a child node and appends the id
 * to PartitionsList. Remove deletes the selected child and records its name in
 * RemovedPartitionsList. The three lists are exchanged with the caller through properties and are
 * emptied when the tree is rebuilt, which happens on load, on Reset, and on invalidation after
 * ClusterId changes. Next stays enabled only while the root has at least one child.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class pgNewPartitionId : WizardPageBase
	{
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblTop;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label _lblPartitionId;
        private System.Windows.Forms.TextBox _txtPartitionId;
        private System.Windows.Forms.TreeView _tvPartitions;
        private System.Windows.Forms.Button _cmdAdd;
        private System.Reflection.Assembly _assembly;
        private TreeNode _rootNode;
        private System.Windows.Forms.Button _cmdRemove;
        /// <summary>
        /// Image index 0 is the cluster icon used by the root node, and index 1 is the partition
        /// icon used by child nodes; the order of the Add calls in the constructor fixes these
        /// indexes.
        /// </summary>
        private System.Windows.Forms.ImageList _imageList = new ImageList();
        /// <summary>
        /// Ids added on this page; the list is created on the first Add if the caller set none.
        /// </summary>
        private ArrayList _partitionsList;
        /// <summary>
        /// Names of every node removed on this page; the list is created on the first Remove if it
        /// is null.
        /// </summary>
        private ArrayList _removedPartitionsList;
        /// <summary>
        /// Only read for duplicate checks and cleared on rebuild; this page never adds to it.
        /// </summary>
        private ArrayList _existingPartitionsList;
        private string _clusterId = string.Empty;
        private System.ComponentModel.IContainer components = null;

        public pgNewPartitionId()
        {
            InitializeComponent();
            _assembly = System.Reflection.Assembly.GetExecutingAssembly();
            _imageList.Images.Add(new System.Drawing.Bitmap(_assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.part.ico")));
            _imageList.Images.Add(new System.Drawing.Bitmap(_assembly.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.logical-part1.ico")));

        }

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

        #region [ Windows Form Designer generated code ]
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this._cmdRemove = new System.Windows.Forms.Button();
            this._cmdAdd = new System.Windows.Forms.Button();
            this._tvPartitions = new System.Windows.Forms.TreeView();
            this._lblPartitionId = new System.Windows.Forms.Label();
            this._lblTop = new System.Windows.Forms.Label();
            this._txtPartitionId = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._cmdRemove);
            this.panel1.Controls.Add(this._cmdAdd);
            this.panel1.Controls.Add(this._tvPartitions);
            this.panel1.Controls.Add(this._lblPartitionId);
            this.panel1.Controls.Add(this._lblTop);
            this.panel1.Controls.Add(this._txtPartitionId);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 264);
            this.panel1.TabIndex = 0;
            // 
            // _cmdRemove
            // 
            this._cmdRemove.Enabled = false;
            this._cmdRemove.Location = new System.Drawing.Point(264, 80);
            this._cmdRemove.Name = "_cmdRemove";
            this._cmdRemove.Size = new System.Drawing.Size(72, 23);
            this._cmdRemove.TabIndex = 15;
            this._cmdRemove.Text = "&Remove";
            this._cmdRemove.Click += new System.EventHandler(this._cmdRemove_Click);
            // 
            // _cmdAdd
            // 
            this._cmdAdd.Location = new System.Drawing.Point(264, 43);
            this._cmdAdd.Name = "_cmdAdd";
            this._cmdAdd.Size = new System.Drawing.Size(72, 23);
            this._cmdAdd.TabIndex = 14;
            this._cmdAdd.Text = "&Add";
            this._cmdAdd.Click += new System.EventHandler(this._cmdAdd_Click);
            // 
            // _tvPartitions
            // 
            this._tvPartitions.Location = new System.Drawing.Point(32, 80);
            this._tvPartitions.Name = "_tvPartitions";
            this._tvPartitions.Size = new System.Drawing.Size(224, 144);
            this._tvPartitions.TabIndex = 13;
            this._tvPartitions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tvPartitions_AfterSelect);
            this._tvPartitions.LostFocus += new System.EventHandler(this._tvPartitions_LostFocus);
            // 
            // _lblPartitionId
            // 
            this._lblPartitionId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPartitionId.Location = new System.Drawing.Point(17, 48);
            this._lblPartitionId.Name = "_lblPartitionId";
            this._lblPartitionId.Size = new System.Drawing.Size(79, 14);
            this._lblPartitionId.TabIndex = 1;
            this._lblPartitionId.Text = "Partition Id:";
            // 
            // _lblTop
            // 
            this._lblTop.Location = new System.Drawing.Point(0, 8);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(442, 28);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Add partitions to the cluster. Each partiton must have a unique id.";
            // 
            // _txtPartitionId
            // 
            this._txtPartitionId.Location = new System.Drawing.Point(96, 44);
            this._txtPartitionId.MaxLength = 256;
            this._txtPartitionId.Name = "_txtPartitionId";
            this._txtPartitionId.Size = new System.Drawing.Size(160, 21);
            this._txtPartitionId.TabIndex = 2;
            this._txtPartitionId.Text = "Part1";
            this._txtPartitionId.TextChanged += new System.EventHandler(this.OnIdTextChange);
            // 
            // toolTip
            // 
            this.toolTip.Active = false;
            // 
            // pgNewPartitionId
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "pgNewPartitionId";
            this.Size = new System.Drawing.Size(1011, 488);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.pgNewPartitionId_Invalidated);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region	/                 --- Propertiers ---           /

        public string Id
		{
			// The text is trimmed, so "  Part1 " yields "Part1" and a blank entry yields an empty
			// string.
			get { return this._txtPartitionId.Text.Trim(); }
        }

        public ArrayList PartitionsList
        {
            get { return _partitionsList; }
            set { _partitionsList = value; }
        }

        public ArrayList RemovedPartitionsList
        {
            get { return _removedPartitionsList; }
            set { _removedPartitionsList = value; }
        }

        public ArrayList ExistingPartitionsList
        {
            get { return _existingPartitionsList; }
            set { _existingPartitionsList = value; }
        }

        public string ClusterId
        {
            get { return _clusterId; }
            set { _clusterId = value; }
        }

        public TreeNode RootNode
        {
            get { return _rootNode; }
            set { _rootNode = value; }
        }
		#endregion

		public bool ValidateUserInput()
		{
			// This checks the trimmed Id, so input of only spaces fails here rather than in the
			// white-space check below.
			if (this.Id.Length <1)			
			{
				UIShell.ErrorBox(this,"Please specify a Partition Id");
				this._txtPartitionId.Focus();
				return false;
			}

			if(AppUtil.HasWhiteSpace(this.Id))
			{
				UIShell.ErrorBox(this,"White spaces are not allowed in Partition Id");
				this._txtPartitionId.Focus();
				return false;
			}		
			return true;
		}

		internal override void OnActivate()
		{
			UpdateUIControls();
		}

		private void UpdateUIControls()
		{
			if (this.Id.Length > 0)
				this._cmdAdd.Enabled = true;
			else
				this._cmdAdd.Enabled = false;
			if (this._tvPartitions.SelectedNode != null)
			{
				// The root node can never be removed; Remove is enabled only for a selected child.
				if(!this._tvPartitions.SelectedNode.Equals(this._rootNode))
					this._cmdRemove.Enabled = true;
				else
					this._cmdRemove.Enabled = false;
			}
			else
				this._cmdRemove.Enabled = false;
			if (_rootNode != null)
			{
				// Next depends only on the tree, not on the lists: one or more child nodes sets
				// the Next flag, while none clears it with &= ~ and leaves the other button flags
				// unchanged.
				if(_rootNode.Nodes.Count > 0)
					this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
				else
					this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next ;
			}
			else
				this.WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next ;

		}

		private void OnIdTextChange(object sender, System.EventArgs e)
		{
			UpdateUIControls();
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			if(this.DesignMode)
				return;
			this._tvPartitions.ImageList = _imageList;

            // TopNode is non-null only when a tree was built earlier, as on Reset; on the first
            // load the tree is empty, so lists supplied by the caller are kept.
            if (_tvPartitions.TopNode != null)
            {
                if (_partitionsList != null) _partitionsList.Clear();
                if (_removedPartitionsList != null) _removedPartitionsList.Clear();
                if (_existingPartitionsList != null) _existingPartitionsList.Clear();
            }
			_tvPartitions.Nodes.Clear();
			// The root's text holds ClusterId as of this call; the Invalidated handler compares
			// against it to detect a later change.
			_rootNode = new TreeNode(ClusterId,0,0);
			_rootNode.Tag = "clusterId";

			this._tvPartitions.Nodes.Add(_rootNode);
			UpdateUIControls();
		}

        private void pgNewPartitionId_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e)
        {
            // A rebuild happens only when ClusterId has changed since the tree was built;
            // otherwise the partitions are kept. Nothing is done until OnLoad has set _rootNode.
            if (this._rootNode == null || this._rootNode.Text.CompareTo(this.ClusterId) == 0) return;

			_tvPartitions.ImageList = _imageList;
			_tvPartitions.Nodes.Clear();
			_rootNode = new TreeNode(ClusterId,0,0);
			_rootNode.Tag = "clusterId";

			this._tvPartitions.Nodes.Add(_rootNode);

            // The old child nodes are gone, so the lists are emptied to match the new, empty tree.
            if (_partitionsList != null) _partitionsList.Clear();
            if (_removedPartitionsList != null) _removedPartitionsList.Clear();
            if (_existingPartitionsList != null) _existingPartitionsList.Clear();

        }
        #region / Events Handling /
        private void _cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Before OnLoad has created the root, nothing is added, but the buttons are still
            // refreshed below.
            if (this._rootNode != null && ValidateUserInput())
            {
                if (VerifyPartitionId())
                {
                    TreeNode pNode = new TreeNode(this.Id, 1, 1);
                    pNode.Tag = "partitionId";
                    this._rootNode.Nodes.Add(pNode);
                    this._tvPartitions.ExpandAll();
                    if (_partitionsList == null) _partitionsList = new ArrayList();
                    _partitionsList.Add(this.Id);
                }
                else
                {
                    UIShell.ErrorBox(this, "Please specify a unique Partition Id");
                    this._txtPartitionId.Focus();
                }
            }
            UpdateUIControls();
        }

		/// <summary>
        /// Method verifies that the partition-id specified does not already exists in the tree
        /// </summary>
        /// <returns>true|false</returns>
        private bool VerifyPartitionId()
        {
            // Both sides are lowercased before comparing, so "part1" is rejected when "Part1"
            // already exists.
            if (_existingPartitionsList != null)
            {
                foreach (string id in _existingPartitionsList)
                {
                    if (id.ToLower() == this.Id.ToLower())
                        return false;
                }
            }

            if (_rootNode.Nodes.Count == 0) return true;
            else
            {
                // Only direct children of the root are checked; each one holds a single partition
                // id.
                foreach (TreeNode node in _rootNode.Nodes)
                {
                    if (node.Text.ToLower() == this.Id.ToLower())
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private void _cmdRemove_Click(object sender, System.EventArgs e)
        {
            // SelectedNode is read without a null check; UpdateUIControls enables Remove only
            // while a non-root node is selected.
            string selectedNodeName = this._tvPartitions.SelectedNode.Text;

            _tvPartitions.Nodes.Remove(_tvPartitions.SelectedNode);
            // ArrayList.Remove drops the first equal entry and does nothing if the name is absent.
            if (this._partitionsList != null)
                this._partitionsList.Remove(selectedNodeName);

            if (this._removedPartitionsList == null) this._removedPartitionsList = new ArrayList();
            // The name is recorded even when it was not in _partitionsList.
            this._removedPartitionsList.Add(selectedNodeName);

            UpdateUIControls();
        }

        private void _tvPartitions_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            UpdateUIControls();
        }
		#endregion
        private void _tvPartitions_LostFocus(object sender, System.EventArgs e)
        {
        }

        internal void Reset()
        {
            // OnLoad ignores its sender and event arguments, so nulls are passed; because the tree
            // already exists, the rebuild also clears the three lists.
            OnLoad(null, null);
        }
	}
}
