/*
 * Edits the query-index part of a cache configuration. The configured classes are copied into a
 * dictionary keyed by class name and shown as a two-level tree: class nodes at the root, attribute
 * nodes beneath them. LoadNewSettings fills the dictionary from the configuration, Add merges
 * classes picked in a dialog, and Remove deletes a class or a single attribute; each step redraws
 * or edits the tree and sets IsDirty. SaveSettings writes the dictionary back only while IsDirty
 * is set. The add and remove buttons and the checkbox are disabled whenever the cache reports that
 * it is running.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.Utility;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    internal class QueryControl : ViewTab
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryControl));
            this._btnAdd = new System.Windows.Forms.Button();
            this._lblClass = new System.Windows.Forms.Label();
            this._btnRemoveClass = new System.Windows.Forms.Button();
            this._lblMessage = new System.Windows.Forms.Label();
            this._tvwClassAttribs = new System.Windows.Forms.TreeView();
            this._chkIndexAll = new System.Windows.Forms.CheckBox();
            this._xmlErrorToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _btnAdd
            // 
            this._btnAdd.BackColor = System.Drawing.SystemColors.Control;
            this._btnAdd.Location = new System.Drawing.Point(320, 303);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(88, 24);
            this._btnAdd.TabIndex = 2;
            this._btnAdd.Text = "&Add...";
            this._btnAdd.UseVisualStyleBackColor = false;
            this._btnAdd.Click += new System.EventHandler(_btnAdd_Click);
            // 
            // _lblClass
            // 
            this._lblClass.AutoSize = true;
            this._lblClass.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblClass.Location = new System.Drawing.Point(29, 72);
            this._lblClass.Name = "_lblClass";
            this._lblClass.Size = new System.Drawing.Size(218, 13);
            this._lblClass.TabIndex = 3;
            this._lblClass.Text = "Selected Classes and their attributes:";
            // 
            // _btnRemoveClass
            // 
            this._btnRemoveClass.BackColor = System.Drawing.SystemColors.Control;
            this._btnRemoveClass.Location = new System.Drawing.Point(416, 303);
            this._btnRemoveClass.Name = "_btnRemoveClass";
            this._btnRemoveClass.Size = new System.Drawing.Size(88, 24);
            this._btnRemoveClass.TabIndex = 3;
            this._btnRemoveClass.Text = "&Remove";
            this._btnRemoveClass.UseVisualStyleBackColor = false;
            this._btnRemoveClass.Click += new System.EventHandler(_btnRemoveClass_Click);
            // 
            // _lblMessage
            // 
            this._lblMessage.Location = new System.Drawing.Point(29, 15);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(500, 47);
            this._lblMessage.TabIndex = 7;
            this._lblMessage.Text = resources.GetString("_lblMessage.Text");
            // 
            // _tvwClassAttribs
            // 
            this._tvwClassAttribs.Location = new System.Drawing.Point(29, 96);
            this._tvwClassAttribs.Name = "_tvwClassAttribs";
            this._tvwClassAttribs.Size = new System.Drawing.Size(472, 200);
            this._tvwClassAttribs.TabIndex = 1;
            // 
            // _chkIndexAll
            // 
            this._chkIndexAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkIndexAll.Location = new System.Drawing.Point(29, 333);
            this._chkIndexAll.Name = "_chkIndexAll";
            this._chkIndexAll.Size = new System.Drawing.Size(456, 24);
            this._chkIndexAll.TabIndex = 4;
            this._chkIndexAll.Text = "Create index on all the types added in the cache.";
            this._chkIndexAll.Visible = false;
            this._chkIndexAll.CheckedChanged += new System.EventHandler(_chkIndexAll_CheckedChanged);
            // 
            // QueryControl
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._chkIndexAll);
            this.Controls.Add(this._tvwClassAttribs);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._btnRemoveClass);
            this.Controls.Add(this._lblClass);
            this.Controls.Add(this._btnAdd);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "QueryControl";
            this.Size = new System.Drawing.Size(584, 632);
            this.Load += new System.EventHandler(this.QueryControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region / CLASS QueryControl /

        private Button _btnAdd;

        /// <summary>
        /// Working set of indexed classes keyed by Class.Name; it is what the tree shows and what
        /// SaveSettings writes back.
        /// </summary>
        private Dictionary<string, Class> _indexedClasses = new Dictionary<string, Class>();
        private Config.Dom.CacheServerConfig _localCache = null;
        private Label _lblClass;
        private Button _btnRemoveClass;
        private Label _lblMessage;
        private TreeView _tvwClassAttribs;
        private CheckBox _chkIndexAll;

        #region Constructor
        public QueryControl(Config.Dom.CacheServerConfig cache, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _localCache = cache;
            // Runs after InitializeComponent because the controls must already exist before they
            // can be used as keys.
            SetNotHotAppliableCtrls();
        }
        #endregion

        private ToolTip _xmlErrorToolTip;
        private void SetNotHotAppliableCtrls()
        {
            // Only the keys matter; OnCacheStatusModified enables or disables each key control and
            // never reads the values.
            notHotAppliableCtrls[_btnAdd] = null;
            notHotAppliableCtrls[_btnRemoveClass] = null;
            notHotAppliableCtrls[_chkIndexAll] = null;
        }


        public void LoadNewSettings()
        {
            if (_localCache != null)
            {
                // Cleared first so classes from an earlier configuration do not survive the
                // reload; class names in the configuration must be distinct, since Dictionary.Add
                // throws on a repeated key.
                _indexedClasses.Clear();
                if (_localCache.QueryIndices != null && _localCache.QueryIndices.Classes != null)
                {
                    _chkIndexAll.Checked = false;
                    foreach (Class cls in _localCache.QueryIndices.Classes)
                        _indexedClasses.Add(cls.Name, cls);
                }
                PopulateTreeView();
            }
            // Reset even when there is no configuration, so a SaveSettings call with no edits in
            // between writes nothing.
            IsDirty = false;
        }

        protected override void OnCacheStatusModified(Config.Dom.CacheServerConfig settings)
        {
            // Controls are enabled only while settings.IsRunning is false.
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
            }
        }

        private void _btnAdd_Click(object sender, System.EventArgs e)
        {
            DlgQueryIndexes typeSelector = new DlgQueryIndexes();
            typeSelector.ShowDialog();

            List<Class> types = typeSelector.SelectedTypes;
            // An empty or null selection leaves both the dictionary and IsDirty unchanged.
            if (types != null && types.Count > 0)
            {
                foreach (Class cls in types)
                {
                    string clsName = cls.Name;
                    // A new name is added whole; for a name already present, only attributes whose
                    // names are missing are added to the existing class's AttributesTable.
                    // Example: existing Person{Age} merged with a selected Person{Age, Name} gives
                    // Person{Age, Name}.
                    if (!_indexedClasses.ContainsKey(clsName))
                    {
                        _indexedClasses.Add(clsName, cls);
                    }
                    else
                    {
                        Class c = _indexedClasses[clsName];
                        foreach (Attrib atb in cls.Attributes)
                        {
                            if (!c.AttributesTable.ContainsKey(atb.Name))
                            {
                                c.AttributesTable.Add(atb.Name, atb);
                            }
                        }
                    }
                }
                IsDirty = true;
                PopulateTreeView();
            }
        }

        private void PopulateTreeView()
        {
            TreeNode cls = null;
            // The tree is rebuilt from scratch, so any expansion and selection state is lost.
            _tvwClassAttribs.Nodes.Clear();
            foreach (Class c in _indexedClasses.Values)
            {
                string fullClassName = c.Name;
                // Class nodes sit at the root and attributes are their children; the remove
                // handler relies on Parent being null to recognise a class node.
                cls = _tvwClassAttribs.Nodes.Add(fullClassName);
                foreach (Attrib atrb in c.Attributes)
                {
                    cls.Nodes.Add(atrb.Name);
                }
            }
        }

        public override void ResetSettings(Config.Dom.CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // Only swaps the configuration reference; the dictionary and tree keep their old
            // content until LoadNewSettings runs.
            _localCache = cache;
        }

        private void _btnRemoveClass_Click(object sender, System.EventArgs e)
        {
            TreeNode selectedNode = _tvwClassAttribs.SelectedNode;
            if (selectedNode != null)
            {
                TreeNode nextNode = null;


                // Root node: the class is removed, and the next visible node is selected, or the
                // previous one if it was the last.
                if (selectedNode.Parent == null)
                {
                    if (_indexedClasses.ContainsKey(selectedNode.Text))
                    {
                        nextNode = _tvwClassAttribs.SelectedNode.NextVisibleNode;
                        if (nextNode == null)
                            nextNode = _tvwClassAttribs.SelectedNode.PrevVisibleNode;

                        _indexedClasses.Remove(selectedNode.Text);
                    }
                }
                else
                {
                    if (_indexedClasses.ContainsKey(selectedNode.Parent.Text))
                    {
                        int flag = 0;
                        // Attribute node: when a sibling attribute follows, or precedes it other
                        // than through the parent, only this attribute is removed and that sibling
                        // is selected.
                        if (selectedNode.NextVisibleNode != null && selectedNode.Level.ToString() == selectedNode.NextVisibleNode.Level.ToString())
                            nextNode = nextNode = selectedNode.NextVisibleNode;

                        else if (nextNode == null && selectedNode.PrevVisibleNode != null && selectedNode.Level.ToString() == selectedNode.PrevVisibleNode.Level.ToString() && (selectedNode.Parent != null && selectedNode.PrevVisibleNode.Text != selectedNode.Parent.Text))
                            nextNode = selectedNode.PrevVisibleNode;

                        else if (selectedNode.NextVisibleNode != null)
                        {
                            nextNode = selectedNode.NextVisibleNode;
                            flag = 1;
                        }
                        else if (selectedNode.Parent != null && selectedNode.Parent.PrevVisibleNode != null && selectedNode.Parent.PrevVisibleNode.Parent != null)
                        {
                            nextNode = selectedNode.Parent.PrevVisibleNode.Parent;
                            flag = 1;
                        }
                        else flag = 1;

                        if (flag == 1)
                        {
                            _indexedClasses.Remove(selectedNode.Parent.Text);
                            // Switching to the class node makes the tree removal below take out
                            // the whole class rather than just the attribute.
                            selectedNode = selectedNode.Parent;
                        }
                        else
                        {
                            Class cls = _indexedClasses[selectedNode.Parent.Text];
                            cls.AttributesTable.Remove(selectedNode.Text);
                        }
                    }
                }
                // The tree node is removed in every branch, even when its name was not found in
                // the dictionary.
                selectedNode.Remove();

                if (nextNode != null)
                    _tvwClassAttribs.SelectedNode = nextNode;

                _tvwClassAttribs.Focus();
                // Set whenever a node was selected, whether or not the dictionary changed.
                IsDirty = true;
            }
        }

        public void SaveSettings()
        {
            if (IsDirty)
            {
                if (_localCache != null)
                {
                    // Created first so the Classes assignment has a target.
                    if (_localCache.QueryIndices == null)
                        _localCache.QueryIndices = new QueryIndex();

                    // The array follows the dictionary's value order. An empty set clears
                    // QueryIndices altogether, including one just created above.
                    if (_indexedClasses != null && _indexedClasses.Count > 0)
                    {
                        Class[] allClasses = new Class[_indexedClasses.Count];
                        _indexedClasses.Values.CopyTo(allClasses, 0);
                        _localCache.QueryIndices.Classes = allClasses;
                    }
                    else                   
                        _localCache.QueryIndices = null;
                }
                IsDirty = false;
            }
        }

        private void _chkIndexAll_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling only marks the tab dirty.
            IsDirty = true;
        }

        #endregion

        private void QueryControl_Load(object sender, EventArgs e)
        {

        }
    }
}
