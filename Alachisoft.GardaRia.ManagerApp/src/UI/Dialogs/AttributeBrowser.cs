/*
 * Lets the user pick types from assemblies and choose which of their public properties and fields
 * to index. The Add button opens an AssemblyBrowser and puts each new type in the tree as a
 * checkable root node, with one child node per member. The types are also stored in
 * _displayedTypes, keyed by name. The AfterCheck handler keeps the check marks of parents and
 * children in step. After the dialog closes, SelectedTypes reads the tree and returns only the
 * checked types and members, or an empty table if Cancel was clicked.
 */
using System; 
using System.Drawing; 
using System.Collections; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Reflection;
using Alachisoft.GardaRia.ManagerApp.Data; 
using TypeInfo = Alachisoft.GardaRia.ManagerApp.Data.TypeInfo;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Summary description for AttributeBrowser.
	/// </summary>
    public class AttributeBrowser : System.Windows.Forms.Form
    {
        Button _btnOK;
        Button _btnCancel;
        Label _lblSelectedClasses;
        Button _btnAdd;
        Button _btnRemoveClass;
        TreeView _tvwClassViewer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Maps a type name to the TypeInfo shown as a root node. Each name is shown at most once,
        /// and SelectedTypes uses this map to get back to the reflected Type.
        /// </summary>
        private Hashtable _displayedTypes = new Hashtable();
        
        /// <summary>
        /// Setting Checked inside the AfterCheck handler raises AfterCheck again. This flag makes
        /// those nested calls return at once, so one user click cascades only a single level.
        /// </summary>
        private bool inProcess = false;
        /// <summary>
        /// Only the Cancel button sets this. Closing through OK or the window frame leaves it
        /// false, so the checks are still reported.
        /// </summary>
        private bool isCancel = false; 
        
		public AttributeBrowser()
		{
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
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblSelectedClasses = new System.Windows.Forms.Label();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnRemoveClass = new System.Windows.Forms.Button();
            this._tvwClassViewer = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(260, 387);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(80, 24);
            this._btnOK.TabIndex = 16;
            this._btnOK.Text = "&OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(348, 387);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(80, 24);
            this._btnCancel.TabIndex = 17;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblSelectedClasses
            // 
            this._lblSelectedClasses.AutoSize = true;
            this._lblSelectedClasses.Location = new System.Drawing.Point(12, 6);
            this._lblSelectedClasses.Name = "_lblSelectedClasses";
            this._lblSelectedClasses.Size = new System.Drawing.Size(285, 16);
            this._lblSelectedClasses.TabIndex = 23;
            this._lblSelectedClasses.Text = "Select the classes and their attributes for query indexes:";
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(83, 387);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(80, 24);
            this._btnAdd.TabIndex = 24;
            this._btnAdd.Text = "&Add ...";
            this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
            // 
            // _btnRemoveClass
            // 
            this._btnRemoveClass.Enabled = false;
            this._btnRemoveClass.Location = new System.Drawing.Point(172, 387);
            this._btnRemoveClass.Name = "_btnRemoveClass";
            this._btnRemoveClass.Size = new System.Drawing.Size(80, 24);
            this._btnRemoveClass.TabIndex = 25;
            this._btnRemoveClass.Text = "&Remove";
            this._btnRemoveClass.Click += new System.EventHandler(this._btnRemoveClass_Click);
            // 
            // _tvwClassViewer
            // 
            this._tvwClassViewer.CheckBoxes = true;
            this._tvwClassViewer.ImageIndex = -1;
            this._tvwClassViewer.Location = new System.Drawing.Point(15, 25);
            this._tvwClassViewer.Name = "_tvwClassViewer";
            this._tvwClassViewer.SelectedImageIndex = -1;
            this._tvwClassViewer.Size = new System.Drawing.Size(413, 344);
            this._tvwClassViewer.TabIndex = 26;
            this._tvwClassViewer.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this._tvwClassViewer_AfterCheck);
            this._tvwClassViewer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tvwClassViewer_AfterSelect);
            // 
            // AttributeBrowser
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(447, 429);
            this.Controls.Add(this._tvwClassViewer);
            this.Controls.Add(this._btnRemoveClass);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._lblSelectedClasses);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttributeBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Indexes";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Builds a fresh table keyed by type name, holding one new TypeInfo per checked root with
        /// only its checked members. Each member is recorded with its type's full name. Root names
        /// are unique because _btnAdd_Click skips names already displayed, so the Add call below
        /// does not meet a duplicate key.
        /// </summary>
        public Hashtable SelectedTypes
        {
            get
            {
                Hashtable retVal = new Hashtable();
                if (isCancel)
                    return retVal; // Cancel was clicked
                TypeInfo newTypeInfo, currentTypeInfo;
                PropertyInfo pInfo;
                FieldInfo fInfo;

                foreach (TreeNode root in this._tvwClassViewer.Nodes)
                {
                    if (root.Checked)
                    {
                        newTypeInfo = new TypeInfo(root.Text);
                        currentTypeInfo = (TypeInfo)_displayedTypes[root.Text];

                        foreach (TreeNode childNode in root.Nodes)
                        {
                            if (childNode.Checked)
                            {
                                // A property is tried first. If no property has that name, the
                                // child came from the GetFields pass in FillAttributes, so the
                                // field lookup finds it.
                                pInfo = currentTypeInfo.ActualType.GetProperty(childNode.Text);
                                if (pInfo != null)
                                {
                                    newTypeInfo.AddPublicAttribute(childNode.Text, pInfo.PropertyType.FullName);
                                }
                                else
                                {
                                    fInfo = currentTypeInfo.ActualType.GetField(childNode.Text);
                                    newTypeInfo.AddPublicAttribute(childNode.Text, fInfo.FieldType.FullName);
                                }
                            }
                        }

                        retVal.Add(root.Text, newTypeInfo);
                    }

                }

                return retVal;
            }

        }

        private void _btnAdd_Click(object sender, System.EventArgs e)
        {
            // Shown modally. Its SelectedTypes values are AssemblyInfo objects, each holding a
            // Types collection of TypeInfo.
            AssemblyBrowser aBrowser = new AssemblyBrowser();
            aBrowser.ShowDialog();

            // A null result leaves the tree unchanged.
            if (aBrowser.SelectedTypes == null)
                return;

            IDictionaryEnumerator ide = aBrowser.SelectedTypes.GetEnumerator();
            AssemblyInfo temp = null;

            while (ide.MoveNext())
            {
                temp = ((AssemblyInfo)ide.Value);
                IEnumerator tempe = temp.Types.GetEnumerator();

                while (tempe.MoveNext())
                {
                    TypeInfo ti = ((TypeInfo)tempe.Current);
                    string className = ti.TypeName;

                    // When two assemblies give the same type name, the first one added is kept and
                    // later ones are skipped.
                    if (!_displayedTypes.Contains(className))
                    {
                        _displayedTypes.Add(className, ti);
                        TreeNode root = this._tvwClassViewer.Nodes.Add(className);
                        // A type with no public properties or fields gets no node, but its name
                        // stays in _displayedTypes, so later adds of that name are skipped too.
                        if (!FillAttributes(root, ti)) this._tvwClassViewer.Nodes.Remove(root);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one child node per public property, then one per public field, and returns true if
        /// at least one was added. For example, a type with two properties and one field gets three
        /// children and returns true; a type with none returns false.
        /// </summary>
        private bool FillAttributes(TreeNode rootNode, TypeInfo ti)
        {
            bool retVal = false;

            Type myType = ti.ActualType;
            PropertyInfo[] myPropInfo = myType.GetProperties();

            IEnumerator ie = myPropInfo.GetEnumerator();
            PropertyInfo currentProperty;

            while (ie.MoveNext())
            {
                currentProperty = (PropertyInfo)ie.Current;
                rootNode.Nodes.Add(currentProperty.Name);
                retVal = true;
            }

            //Now for fields
            FieldInfo[] fInfo = myType.GetFields();

            ie = fInfo.GetEnumerator();
            while (ie.MoveNext())
            {
                FieldInfo current = (FieldInfo)ie.Current;
                rootNode.Nodes.Add(current.Name);
                retVal = true;
            }


            return retVal;
        }

        private void _tvwClassViewer_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (this.inProcess) return;
            else this.inProcess = true;

            bool currentNode = e.Node.Checked;
            TreeNode node = e.Node;
            // Unchecking a node clears all its children. For a child node, the parent stays
            // checked only while some sibling is still checked. Example: with A and B checked
            // under a root, unchecking A keeps the root checked; unchecking B afterwards clears
            // the root.
            if (!currentNode)
            {
                // child nodes
                foreach (TreeNode child in node.Nodes)
                {
                    child.Checked = currentNode;
                }

                // parent node
                if (node.Parent != null)
                {
                    bool shouldUncheck = true;

                    foreach (TreeNode parentChild in node.Parent.Nodes)
                    {
                        if (parentChild.Checked)
                        {
                            shouldUncheck = false;
                            break;
                        }
                    }

                    // we have no selected child element
                    node.Parent.Checked = !shouldUncheck;
                }
            }
            // Checking a node checks its parent and all its children. Checking a single child does
            // not check its siblings, because the parent's own AfterCheck returns early while
            // inProcess is set.
            if (currentNode)
            {
                // parent nodes
                if (node.Parent != null)
                {
                    node.Parent.Checked = currentNode;
                }
                // child nodes
                TreeNodeCollection nodes = node.Nodes;
                foreach (TreeNode child in nodes)
                {
                    child.Checked = true;
                }
            }
            this.inProcess = false;
        }

        private void _btnRemoveClass_Click(object sender, System.EventArgs e)
        {
            TreeNode node = this._tvwClassViewer.SelectedNode;
            if (node != null)
            {
                // The neighbour is taken before the removal: the next visible node, or else the
                // previous one. Selection then moves to a remaining node.
                TreeNode nodeN = this._tvwClassViewer.SelectedNode.NextVisibleNode;
                if (nodeN == null) nodeN = this._tvwClassViewer.SelectedNode.PrevVisibleNode;
                // Dropping the map entry lets the same type name be added again later.
                _displayedTypes.Remove(node.Text);
                node.Remove();
                if (nodeN != null) this._tvwClassViewer.SelectedNode = nodeN;
                 this._tvwClassViewer.Focus();
            }
        }

        private void _tvwClassViewer_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Remove works on whole classes, so it is enabled only while a root node is selected.
            if (e.Node.Parent == null)
            {//enable
                this._btnRemoveClass.Enabled = true;
            }
            else
            {//disable
                this._btnRemoveClass.Enabled = false;
            }
        }

        private void _btnOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void _btnCancel_Click(object sender, System.EventArgs e)
        {
            // With this flag set, SelectedTypes returns an empty table.
            this.isCancel = true;
            Close();
        }
    }
}
