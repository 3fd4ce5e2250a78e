/*
 * Edits the list of classes a cache configuration serializes in compact form, as list-view rows of
 * class name and assembly. LoadNewSettings fills the rows from the held CacheServerConfig, OnAdd
 * and OnRemove change them and mark the tab dirty, and SaveSettings builds a new
 * CompactSerialization from the rows and stores it in the configuration. The add and remove
 * buttons are registered as not hot-appliable, and OnCacheStatusModified disables them while the
 * cache is running.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Compact serialization tab: the classes a cache serializes in compact form. Classes are
    /// picked from assemblies; only those that implement ICompactSerializable are taken.
    /// </summary>
    internal class CmptSerializationControl : ViewTab
    {
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.ListView _lvTypes;
        private System.Windows.Forms.ColumnHeader _colClass;
        private System.Windows.Forms.ColumnHeader _colAssembly;
        private System.Windows.Forms.Button _btnAdd;
        private System.Windows.Forms.Button _btnRemove;

        private CacheServerConfig _settings;
        private MainFrame _mainWindow;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CmptSerializationControl(CacheServerConfig settings, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _settings = settings;
            // Registration must follow InitializeComponent, because the buttons used as keys are
            // created there.
            SetNotHotAppliableCtrls();
        }

        private void SetNotHotAppliableCtrls()
        {
            // Only the keys matter; OnCacheStatusModified sets each key control's Enabled from the
            // cache's running state.
            notHotAppliableCtrls[_btnAdd] = null;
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
            this._lvTypes = new System.Windows.Forms.ListView();
            this._colClass = new System.Windows.Forms.ColumnHeader();
            this._colAssembly = new System.Windows.Forms.ColumnHeader();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(19, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(500, 44);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "Objects of the classes listed here are serialized in compact form, which is smaller and faster than the native one. A class must implement ICompactSerializable.";
            // 
            // _lvTypes
            // 
            this._lvTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colClass,
            this._colAssembly});
            this._lvTypes.FullRowSelect = true;
            this._lvTypes.HideSelection = false;
            this._lvTypes.Location = new System.Drawing.Point(19, 60);
            this._lvTypes.MultiSelect = false;
            this._lvTypes.Name = "_lvTypes";
            this._lvTypes.Size = new System.Drawing.Size(400, 230);
            this._lvTypes.TabIndex = 1;
            this._lvTypes.UseCompatibleStateImageBehavior = false;
            this._lvTypes.View = System.Windows.Forms.View.Details;
            this._lvTypes.SelectedIndexChanged += new System.EventHandler(this.OnSelectType);
            // 
            // _colClass
            // 
            this._colClass.Text = "Class";
            this._colClass.Width = 200;
            // 
            // _colAssembly
            // 
            this._colAssembly.Text = "Assembly";
            this._colAssembly.Width = 195;
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(429, 60);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(80, 23);
            this._btnAdd.TabIndex = 2;
            this._btnAdd.Text = "&Add...";
            this._btnAdd.UseVisualStyleBackColor = true;
            this._btnAdd.Click += new System.EventHandler(this.OnAdd);
            // 
            // _btnRemove
            // 
            this._btnRemove.Enabled = false;
            this._btnRemove.Location = new System.Drawing.Point(429, 90);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(80, 23);
            this._btnRemove.TabIndex = 3;
            this._btnRemove.Text = "&Remove";
            this._btnRemove.UseVisualStyleBackColor = true;
            this._btnRemove.Click += new System.EventHandler(this.OnRemove);
            // 
            // CmptSerializationControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._lvTypes);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._btnRemove);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CmptSerializationControl";
            this.Size = new System.Drawing.Size(544, 310);
            this.ResumeLayout(false);

        }

        #endregion

        #region	/                 --- Properties ---           /

        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// The configuration this tab edits; its CompactSerialization is the one SaveSettings
        /// wrote last.
        /// </summary>
        public CacheServerConfig Settings
        {
            get { return _settings; }
        }

        #endregion

        #region	/                 --- Events ---           /

        private void AddRow(string className, string assembly)
        {
            ListViewItem item = new ListViewItem(className);
            item.SubItems.Add(assembly);
            _lvTypes.Items.Add(item);
        }

        /// <summary>
        /// Compares class names by exact, case-sensitive equality and ignores the assembly, so a
        /// class of the same name from a second assembly counts as already listed.
        /// </summary>
        private bool IsListed(string className)
        {
            foreach (ListViewItem item in _lvTypes.Items)
            {
                if (item.Text == className) return true;
            }
            return false;
        }

        private void OnSelectType(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is ever selected and Remove acts on it.
            _btnRemove.Enabled = _lvTypes.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Adds the classes picked in the assembly browser. A class that is not
        /// ICompactSerializable is reported by the filter and left out; one already listed is
        /// skipped.
        /// </summary>
        private void OnAdd(object sender, EventArgs e)
        {
            AssemblyBrowser browser = new AssemblyBrowser();
            browser.ShowDialog(this);
            if (browser.SelectedTypes == null) return;

            CompactTypeFilter filter = new CompactTypeFilter();
            // The dictionary's values are the AssemblyInfo entries; its keys are not used here.
            IDictionaryEnumerator ide = browser.SelectedTypes.GetEnumerator();
            while (ide.MoveNext())
            {
                AssemblyInfo assembly = (AssemblyInfo)ide.Value;
                foreach (Data.TypeInfo type in assembly.Types)
                {
                    // IsListed is checked first, so the filter never sees a class that is already
                    // listed. Rows are added inside the loop, so a class picked twice in one
                    // selection is added once.
                    if (IsListed(type.TypeName) || !filter.FilterType(type)) continue;
                    AddRow(type.TypeName, assembly.FullName);
                    // The tab becomes dirty only when a row is actually added, so a selection that
                    // adds nothing leaves it clean.
                    IsDirty = true;
                }
            }
        }

        private void OnRemove(object sender, EventArgs e)
        {
            if (_lvTypes.SelectedItems.Count == 0) return;
            _lvTypes.Items.Remove(_lvTypes.SelectedItems[0]);
            IsDirty = true;
        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }
            // The loop above re-enables Remove whenever the cache is stopped; this line restores
            // the rule that Remove needs a selected row.
            if (!settings.IsRunning) _btnRemove.Enabled = _lvTypes.SelectedItems.Count > 0;
        }

        #endregion

        #region	/                 --- IView ---           /

        public void LoadNewSettings()
        {
            // Clearing first keeps a reload from appending to the old rows. A null configuration
            // or a null CompactSerialization leaves the list empty.
            _lvTypes.Items.Clear();
            if (_settings != null && _settings.CompactSerialization != null)
            {
                foreach (CompactClass compactClass in _settings.CompactSerialization.ClassList)
                    AddRow(compactClass.Name, compactClass.Assembly);
            }
            // Brings Remove in line with the cleared selection.
            OnSelectType(this, EventArgs.Empty);
            // The rows now match the configuration, so the tab starts clean.
            IsDirty = false;
        }

        /// <summary>
        /// Writes the classes listed; with none the cache has no compact serialization.
        /// </summary>
        public void SaveSettings()
        {
            if (_settings != null)
            {
                CompactSerialization compactSerialization = null;
                if (_lvTypes.Items.Count > 0)
                {
                    // A fresh object is built on each save, so the stored CompactSerialization is
                    // replaced whole, not merged with the previous one.
                    compactSerialization = new CompactSerialization();
                    foreach (ListViewItem item in _lvTypes.Items)
                    {
                        CompactClass compactClass = new CompactClass();
                        compactClass.Name = item.Text;
                        // Index 1 is the assembly column that AddRow added; index 0 is the item's
                        // own text, read above.
                        compactClass.Assembly = item.SubItems[1].Text;
                        compactSerialization.ClassList.Add(compactClass);
                    }
                }
                _settings.CompactSerialization = compactSerialization;
            }
            // The dirty flag is cleared even when _settings is null and nothing was written.
            IsDirty = false;
        }

        /// <summary>
        /// Takes the new configuration; the list shows it after LoadNewSettings.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            _settings = cache;
        }

        public override void ValidateUserInput()
        {
        }

        #endregion
    }
}
