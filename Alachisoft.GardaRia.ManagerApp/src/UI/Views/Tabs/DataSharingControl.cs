/*
 * Shows a cache's shared data types as a three-level tree and writes the tree back into the
 * configuration. Types are the roots. Under each type sit its attribute list and its classes, and
 * under those sit the attribute names. LoadNewSettings rebuilds the tree from
 * _settings.DataSharing, and SaveSettings builds a fresh DataSharing from the tree. In between,
 * the add, remove and label-edit handlers change only the tree and set IsDirty. Renumber must run
 * after any node is added or removed so the "Type n" and "Class n" labels keep matching positions.
 * OnSelectNode keeps the buttons in step with the selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Data sharing tab: the types a cache shares between the classes of several applications.
    /// Each type has the list of attributes it shares and the classes that hold it, each class
    /// with its own attribute names. Types and classes have no names of their own, so they are
    /// shown numbered, as "Type 1" and "Class 1".
    /// </summary>
    internal class DataSharingControl : ViewTab
    {
        /// <summary>Tags of the second-level nodes; attribute nodes carry no tag.</summary>
        private const string ATTRIBUTE_LIST = "attribute-list";
        /// <summary>
        /// The holder tag decides how SaveSettings stores a node: ATTRIBUTE_LIST becomes the type's
        /// AttributeList and any other tag becomes a PortableClass. Renumber numbers only the nodes
        /// tagged CLASS.
        /// </summary>
        private const string CLASS = "class";

        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.TreeView _tvTypes;
        private System.Windows.Forms.Button _btnAddType;
        private System.Windows.Forms.Button _btnAddClass;
        private System.Windows.Forms.Label _lblAttribute;
        private System.Windows.Forms.TextBox _txtAttribute;
        private System.Windows.Forms.Button _btnAddAttribute;
        private System.Windows.Forms.Button _btnRemove;

        /// <summary>
        /// LoadNewSettings reads this and SaveSettings writes it. When it is null the tree is left
        /// empty and SaveSettings writes nothing.
        /// </summary>
        private CacheServerConfig _settings;
        private MainFrame _mainWindow;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DataSharingControl(CacheServerConfig settings, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _settings = settings;
            // Must follow InitializeComponent, because the controls it registers are created there
            // and would otherwise be null keys.
            SetNotHotAppliableCtrls();
        }

        private void SetNotHotAppliableCtrls()
        {
            // The controls are used as keys only; OnCacheStatusModified reads just the keys. The
            // description and attribute labels are not registered, so they never change state.
            notHotAppliableCtrls[_tvTypes] = null;
            notHotAppliableCtrls[_btnAddType] = null;
            notHotAppliableCtrls[_btnAddClass] = null;
            notHotAppliableCtrls[_txtAttribute] = null;
            notHotAppliableCtrls[_btnAddAttribute] = null;
            notHotAppliableCtrls[_btnRemove] = null;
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
            this._lblDescription = new System.Windows.Forms.Label();
            this._tvTypes = new System.Windows.Forms.TreeView();
            this._btnAddType = new System.Windows.Forms.Button();
            this._btnAddClass = new System.Windows.Forms.Button();
            this._lblAttribute = new System.Windows.Forms.Label();
            this._txtAttribute = new System.Windows.Forms.TextBox();
            this._btnAddAttribute = new System.Windows.Forms.Button();
            this._btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(19, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(500, 44);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "Objects of a shared type can be read by the classes of several applications. For each type, list the attributes it shares, and add the classes that hold it with the names their attributes have.";
            // 
            // _tvTypes
            // 
            this._tvTypes.HideSelection = false;
            this._tvTypes.LabelEdit = true;
            this._tvTypes.Location = new System.Drawing.Point(19, 60);
            this._tvTypes.Name = "_tvTypes";
            this._tvTypes.Size = new System.Drawing.Size(360, 250);
            this._tvTypes.TabIndex = 1;
            this._tvTypes.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnBeforeLabelEdit);
            this._tvTypes.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnAfterLabelEdit);
            this._tvTypes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelectNode);
            // 
            // _btnAddType
            // 
            this._btnAddType.Location = new System.Drawing.Point(389, 60);
            this._btnAddType.Name = "_btnAddType";
            this._btnAddType.Size = new System.Drawing.Size(110, 23);
            this._btnAddType.TabIndex = 2;
            this._btnAddType.Text = "Add &Type";
            this._btnAddType.UseVisualStyleBackColor = true;
            this._btnAddType.Click += new System.EventHandler(this.OnAddType);
            // 
            // _btnAddClass
            // 
            this._btnAddClass.Enabled = false;
            this._btnAddClass.Location = new System.Drawing.Point(389, 90);
            this._btnAddClass.Name = "_btnAddClass";
            this._btnAddClass.Size = new System.Drawing.Size(110, 23);
            this._btnAddClass.TabIndex = 3;
            this._btnAddClass.Text = "Add &Class";
            this._btnAddClass.UseVisualStyleBackColor = true;
            this._btnAddClass.Click += new System.EventHandler(this.OnAddClass);
            // 
            // _btnRemove
            // 
            this._btnRemove.Enabled = false;
            this._btnRemove.Location = new System.Drawing.Point(389, 120);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(110, 23);
            this._btnRemove.TabIndex = 4;
            this._btnRemove.Text = "&Remove";
            this._btnRemove.UseVisualStyleBackColor = true;
            this._btnRemove.Click += new System.EventHandler(this.OnRemove);
            // 
            // _lblAttribute
            // 
            this._lblAttribute.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAttribute.Location = new System.Drawing.Point(19, 322);
            this._lblAttribute.Name = "_lblAttribute";
            this._lblAttribute.Size = new System.Drawing.Size(70, 16);
            this._lblAttribute.TabIndex = 5;
            this._lblAttribute.Text = "Attribute:";
            // 
            // _txtAttribute
            // 
            this._txtAttribute.Location = new System.Drawing.Point(95, 319);
            this._txtAttribute.Name = "_txtAttribute";
            this._txtAttribute.Size = new System.Drawing.Size(284, 21);
            this._txtAttribute.TabIndex = 6;
            // 
            // _btnAddAttribute
            // 
            this._btnAddAttribute.Enabled = false;
            this._btnAddAttribute.Location = new System.Drawing.Point(389, 318);
            this._btnAddAttribute.Name = "_btnAddAttribute";
            this._btnAddAttribute.Size = new System.Drawing.Size(110, 23);
            this._btnAddAttribute.TabIndex = 7;
            this._btnAddAttribute.Text = "Add &Attribute";
            this._btnAddAttribute.UseVisualStyleBackColor = true;
            this._btnAddAttribute.Click += new System.EventHandler(this.OnAddAttribute);
            // 
            // DataSharingControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._tvTypes);
            this.Controls.Add(this._btnAddType);
            this.Controls.Add(this._btnAddClass);
            this.Controls.Add(this._btnRemove);
            this.Controls.Add(this._lblAttribute);
            this.Controls.Add(this._txtAttribute);
            this.Controls.Add(this._btnAddAttribute);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DataSharingControl";
            this.Size = new System.Drawing.Size(544, 360);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region	/                 --- Properties ---           /

        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// The configuration this tab edits; its DataSharing is the one SaveSettings wrote last.
        /// </summary>
        public CacheServerConfig Settings
        {
            get { return _settings; }
        }

        #endregion

        #region	/                 --- Tree ---           /

        /// <summary>The type node the selection is in, or null.</summary>
        private TreeNode SelectedType
        {
            get
            {
                // Climbs to the root from any level; an attribute node reaches its type in two
                // steps.
                TreeNode node = _tvTypes.SelectedNode;
                while (node != null && node.Parent != null) node = node.Parent;
                return node;
            }
        }

        /// <summary>The attribute list or class node the selection is in, or null.</summary>
        private TreeNode SelectedHolder
        {
            get
            {
                TreeNode node = _tvTypes.SelectedNode;
                if (node == null || node.Level == 0) return null;
                // Level 1 is a holder itself and level 2 is an attribute, so both map to the
                // holder. For example, selecting an attribute under Class 2 returns the Class 2
                // node.
                return node.Level == 1 ? node : node.Parent;
            }
        }

        private static TreeNode AddHolder(TreeNode typeNode, string tag, PortableAttribute[] attributes)
        {
            // The label is fixed here; Renumber later turns "Class" into "Class n".
            TreeNode holder = new TreeNode(tag == ATTRIBUTE_LIST ? "Attribute List" : "Class");
            holder.Tag = tag;
            // A null array gives an empty holder, which is how new types and classes start. The
            // attribute nodes get no Tag.
            if (attributes != null)
            {
                foreach (PortableAttribute attribute in attributes)
                    holder.Nodes.Add(attribute.Name);
            }
            typeNode.Nodes.Add(holder);
            return holder;
        }

        private TreeNode AddTypeNode()
        {
            // "Type" is only a placeholder; every caller runs Renumber afterwards to set "Type n".
            TreeNode typeNode = new TreeNode("Type");
            _tvTypes.Nodes.Add(typeNode);
            return typeNode;
        }

        /// <summary>
        /// Numbers the types, and the classes within each type, in their order.
        /// </summary>
        private void Renumber()
        {
            // Numbers come from position alone. Removing Type 1 of three relabels the others as
            // Type 1 and Type 2, and a type whose holders are [attribute list, class, class] shows
            // Class 1 and Class 2.
            for (int t = 0; t < _tvTypes.Nodes.Count; t++)
            {
                _tvTypes.Nodes[t].Text = "Type " + (t + 1);
                int c = 0;
                foreach (TreeNode holder in _tvTypes.Nodes[t].Nodes)
                {
                    // The attribute list is not counted, so the first class is "Class 1" even
                    // though it is the second holder.
                    if ((string)holder.Tag == CLASS) holder.Text = "Class " + (++c);
                }
            }
        }

        private static PortableAttribute[] AttributesOf(TreeNode holder)
        {
            // An empty holder yields a zero-length array rather than null. Each entry is new and
            // carries only the node's text as its Name.
            PortableAttribute[] attributes = new PortableAttribute[holder.Nodes.Count];
            for (int i = 0; i < holder.Nodes.Count; i++)
            {
                attributes[i] = new PortableAttribute();
                attributes[i].Name = holder.Nodes[i].Text;
            }
            return attributes;
        }

        private void OnSelectNode(object sender, TreeViewEventArgs e)
        {
            // Add Class is enabled at any level, because SelectedType climbs to the type. OnRemove
            // refuses the attribute list itself even though Remove is enabled for it.
            _btnAddClass.Enabled = _btnRemove.Enabled = _tvTypes.SelectedNode != null;
            // Add Attribute needs a holder, so it is enabled for levels 1 and 2 and disabled when
            // a type node is selected.
            _btnAddAttribute.Enabled = SelectedHolder != null;
        }

        /// <summary>
        /// Only attribute names are edited in place; types and classes are numbered.
        /// </summary>
        private void OnBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Levels are 0 for a type, 1 for an attribute list or class and 2 for an attribute.
            if (e.Node.Level != 2) e.CancelEdit = true;
        }

        private void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit was cancelled.
            if (e.Label == null) return;
            // Setting CancelEdit keeps the old name when the new label is blank or only spaces.
            if (e.Label.Trim().Length == 0)
            {
                e.CancelEdit = true;
                UIShell.ErrorBox(this, "An attribute must have a name.");
                return;
            }
            IsDirty = true;
        }

        private void OnAddType(object sender, EventArgs e)
        {
            // Each new type gets its attribute list first, so the list always precedes the classes
            // under a type.
            TreeNode typeNode = AddTypeNode();
            AddHolder(typeNode, ATTRIBUTE_LIST, null);
            Renumber();
            typeNode.Expand();
            // Selecting the node raises AfterSelect, which enables the class and remove buttons
            // through OnSelectNode.
            _tvTypes.SelectedNode = typeNode;
            IsDirty = true;
        }

        private void OnAddClass(object sender, EventArgs e)
        {
            TreeNode typeNode = SelectedType;
            // When nothing is selected the click does nothing.
            if (typeNode == null) return;
            TreeNode classNode = AddHolder(typeNode, CLASS, null);
            Renumber();
            typeNode.Expand();
            _tvTypes.SelectedNode = classNode;
            IsDirty = true;
        }

        private void OnAddAttribute(object sender, EventArgs e)
        {
            TreeNode holder = SelectedHolder;
            if (holder == null) return;
            string name = _txtAttribute.Text.Trim();
            if (name.Length == 0)
            {
                UIShell.ErrorBox(this, "Please specify the attribute name.");
                return;
            }
            // The trimmed text becomes the node label, which AttributesOf later saves as the
            // attribute's Name.
            holder.Nodes.Add(name);
            holder.Expand();
            _txtAttribute.Text = string.Empty;
            IsDirty = true;
        }

        /// <summary>
        /// Removes the selected type, class or attribute. A type's attribute list goes only with
        /// the type.
        /// </summary>
        private void OnRemove(object sender, EventArgs e)
        {
            TreeNode node = _tvTypes.SelectedNode;
            if (node == null) return;
            // Type and attribute nodes have a null Tag, and casting it to string gives null. So
            // only the attribute list is refused here.
            if ((string)node.Tag == ATTRIBUTE_LIST)
            {
                UIShell.ErrorBox(this, "The attribute list of a type is removed with the type.");
                return;
            }
            node.Remove();
            // Renumbering after removal closes the gaps; removing Class 1 of two makes the other
            // one "Class 1".
            Renumber();
            // Passing null is harmless because OnSelectNode ignores its arguments. It re-derives
            // the button states from whatever is selected after the removal.
            OnSelectNode(sender, null);
            IsDirty = true;
        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                // Each registered control is enabled exactly when the cache is not running.
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }
        }

        #endregion

        #region	/                 --- IView ---           /

        public void LoadNewSettings()
        {
            // Clearing first means a null configuration or null DataSharing leaves an empty tree.
            _tvTypes.Nodes.Clear();
            if (_settings != null && _settings.DataSharing != null)
            {
                foreach (Config.Dom.Type type in _settings.DataSharing.TypesList)
                {
                    TreeNode typeNode = AddTypeNode();
                    // A type whose AttributeList is null still gets an empty attribute list node,
                    // so every loaded type has the same shape as a new one.
                    AddHolder(typeNode, ATTRIBUTE_LIST, type.AttributeList != null ? type.AttributeList.PortableAttributes : null);
                    foreach (PortableClass portableClass in type.PortableClassList)
                        AddHolder(typeNode, CLASS, portableClass.PortableAttributes);
                }
                Renumber();
                _tvTypes.ExpandAll();
            }
            // With the tree rebuilt, this disables the class, remove and attribute buttons if
            // nothing is selected.
            OnSelectNode(this, null);
            IsDirty = false;
        }

        /// <summary>
        /// Writes the types shown as the cache's data sharing; with no type left the cache shares
        /// none and its DataSharing is null.
        /// </summary>
        public void SaveSettings()
        {
            if (_settings != null)
            {
                // Stays null when the tree has no types, which clears DataSharing.
                DataSharing dataSharing = null;
                if (_tvTypes.Nodes.Count > 0)
                {
                    dataSharing = new DataSharing();
                    foreach (TreeNode typeNode in _tvTypes.Nodes)
                    {
                        Config.Dom.Type type = new Config.Dom.Type();
                        foreach (TreeNode holder in typeNode.Nodes)
                        {
                            // By construction a type has one attribute list, so at most one
                            // AttributeList is set per type. An empty list is saved as an
                            // AttributeList holding a zero-length array.
                            if ((string)holder.Tag == ATTRIBUTE_LIST)
                            {
                                type.AttributeList = new AttributeList();
                                type.AttributeList.PortableAttributes = AttributesOf(holder);
                            }
                            else
                            {
                                PortableClass portableClass = new PortableClass();
                                portableClass.PortableAttributes = AttributesOf(holder);
                                type.PortableClassList.Add(portableClass);
                            }
                        }
                        dataSharing.TypesList.Add(type);
                    }
                }
                // The whole DataSharing is replaced, so anything the tree does not show is dropped
                // from the configuration.
                _settings.DataSharing = dataSharing;
            }
            IsDirty = false;
        }

        /// <summary>
        /// Takes the new configuration; the tree shows it after LoadNewSettings.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // The tree still shows the previous configuration until LoadNewSettings runs.
            _settings = cache;
        }

        public override void ValidateUserInput()
        {
        }

        #endregion
    }
}
