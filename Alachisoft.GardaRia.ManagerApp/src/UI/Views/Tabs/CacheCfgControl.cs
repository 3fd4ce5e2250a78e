/*
 * Binds a cache configuration's store type, size in MB and InProc flag to three controls, and
 * tracks whether the user has changed them. LoadNewSettings copies the configuration into the
 * controls and only then arms the change handlers by setting _loaded, so the selections it makes
 * on the first load never mark the tab dirty. SaveSettings copies the controls back into the same
 * CacheServerConfig object. ResetSettings replaces that object without touching the controls, so
 * LoadNewSettings must follow it. When the cache's running state changes, the controls that
 * subclasses register in notHotAppliableCtrls are enabled only while the cache is stopped.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Base of the tabs that edit a cache's storage: the store type, the cache size in MB and
    /// whether the cache runs in the application's process. Subclasses add their own controls
    /// and move the ones declared here in their own InitializeComponent.
    /// </summary>
    internal class CacheCfgControl : ViewTab
    {
        /// <summary>Isolation level items; a subclass may remove one, so they are matched by text.</summary>
        protected const string IN_PROC = "InProc";
        protected const string OUT_PROC = "OutProc";

        #region	/                 --- Designer controls ---           /

        protected System.Windows.Forms.Panel _pnlSecStore;
        protected System.Windows.Forms.Panel _pnlMovable;
        protected System.Windows.Forms.Panel pnlCacheSize;
        protected System.Windows.Forms.Panel pnlActualSize;
        protected System.Windows.Forms.ComboBox _cmbIsolationLevel;
        protected System.Windows.Forms.ComboBox _cmbPrimaryStorage;
        protected System.Windows.Forms.NumericUpDown _nudMaxObjs;
        protected System.Windows.Forms.Label _lblMaxStorage;
        protected System.Windows.Forms.Label _lblPrimaryMemUnit;
        protected System.Windows.Forms.Label _lblIsolation;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label7;
        protected System.Windows.Forms.Label label10;
        protected System.Windows.Forms.Label lblPORNote;
        private System.Windows.Forms.Label _lblActualSize;

        #endregion

        /// <summary>
        /// Subclasses read this after base.LoadNewSettings, and ResetSettings replaces it. When it
        /// is null, load and save copy nothing but still reset the dirty state.
        /// </summary>
        protected CacheServerConfig _localCache;
        private MainFrame _mainWindow;
        // Changes raised before the first load are the subclasses setting up their controls, not
        // the user's edits; the views are not ready for UpdateUI then.
        private bool _loaded;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CacheCfgControl(CacheServerConfig settings, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _localCache = settings;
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
            this._pnlSecStore = new System.Windows.Forms.Panel();
            this._pnlMovable = new System.Windows.Forms.Panel();
            this.pnlCacheSize = new System.Windows.Forms.Panel();
            this.pnlActualSize = new System.Windows.Forms.Panel();
            this._cmbIsolationLevel = new System.Windows.Forms.ComboBox();
            this._cmbPrimaryStorage = new System.Windows.Forms.ComboBox();
            this._nudMaxObjs = new System.Windows.Forms.NumericUpDown();
            this._lblMaxStorage = new System.Windows.Forms.Label();
            this._lblPrimaryMemUnit = new System.Windows.Forms.Label();
            this._lblIsolation = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblPORNote = new System.Windows.Forms.Label();
            this._lblActualSize = new System.Windows.Forms.Label();
            this._pnlSecStore.SuspendLayout();
            this._pnlMovable.SuspendLayout();
            this.pnlCacheSize.SuspendLayout();
            this.pnlActualSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxObjs)).BeginInit();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(16, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(140, 16);
            this.label7.TabIndex = 0;
            this.label7.Text = "Storage Type:";
            // 
            // _cmbPrimaryStorage
            // 
            this._cmbPrimaryStorage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbPrimaryStorage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmbPrimaryStorage.Items.AddRange(new object[] {
            "heap"});
            this._cmbPrimaryStorage.Location = new System.Drawing.Point(161, 3);
            this._cmbPrimaryStorage.Name = "_cmbPrimaryStorage";
            this._cmbPrimaryStorage.Size = new System.Drawing.Size(106, 21);
            this._cmbPrimaryStorage.TabIndex = 1;
            this._cmbPrimaryStorage.SelectedIndexChanged += new System.EventHandler(this.OnChangeStorage);
            // 
            // _lblMaxStorage
            // 
            this._lblMaxStorage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblMaxStorage.Location = new System.Drawing.Point(16, 29);
            this._lblMaxStorage.Name = "_lblMaxStorage";
            this._lblMaxStorage.Size = new System.Drawing.Size(490, 40);
            this._lblMaxStorage.TabIndex = 2;
            this._lblMaxStorage.Text = "Specify an upper limit on the size of cache in MB. The amount of items in cache is limited by maximum size of cache and amount of free memory (physical and virtual).";
            // 
            // lblPORNote
            // 
            this.lblPORNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPORNote.Location = new System.Drawing.Point(16, 69);
            this.lblPORNote.Name = "lblPORNote";
            this.lblPORNote.Size = new System.Drawing.Size(490, 30);
            this.lblPORNote.TabIndex = 3;
            this.lblPORNote.Text = "Note: each node of a partitioned-replica cache also holds the replica of another partition, so it takes twice the cache size.";
            this.lblPORNote.Visible = false;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(4, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(140, 16);
            this.label10.TabIndex = 0;
            this.label10.Text = "Cache Size:";
            // 
            // _nudMaxObjs
            // 
            this._nudMaxObjs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._nudMaxObjs.Location = new System.Drawing.Point(161, 8);
            this._nudMaxObjs.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._nudMaxObjs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudMaxObjs.Name = "_nudMaxObjs";
            this._nudMaxObjs.Size = new System.Drawing.Size(72, 21);
            this._nudMaxObjs.TabIndex = 1;
            this._nudMaxObjs.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this._nudMaxObjs.ValueChanged += new System.EventHandler(this.OnChangeSize);
            // 
            // _lblPrimaryMemUnit
            // 
            this._lblPrimaryMemUnit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPrimaryMemUnit.Location = new System.Drawing.Point(239, 11);
            this._lblPrimaryMemUnit.Name = "_lblPrimaryMemUnit";
            this._lblPrimaryMemUnit.Size = new System.Drawing.Size(24, 16);
            this._lblPrimaryMemUnit.TabIndex = 2;
            this._lblPrimaryMemUnit.Text = "MB";
            // 
            // _lblActualSize
            // 
            this._lblActualSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblActualSize.Location = new System.Drawing.Point(0, 8);
            this._lblActualSize.Name = "_lblActualSize";
            this._lblActualSize.Size = new System.Drawing.Size(230, 16);
            this._lblActualSize.TabIndex = 0;
            // 
            // pnlActualSize
            // 
            this.pnlActualSize.Controls.Add(this._lblActualSize);
            this.pnlActualSize.Location = new System.Drawing.Point(270, 3);
            this.pnlActualSize.Name = "pnlActualSize";
            this.pnlActualSize.Size = new System.Drawing.Size(240, 30);
            this.pnlActualSize.TabIndex = 3;
            this.pnlActualSize.Visible = false;
            // 
            // pnlCacheSize
            // 
            this.pnlCacheSize.Controls.Add(this.label10);
            this.pnlCacheSize.Controls.Add(this._nudMaxObjs);
            this.pnlCacheSize.Controls.Add(this._lblPrimaryMemUnit);
            this.pnlCacheSize.Controls.Add(this.pnlActualSize);
            this.pnlCacheSize.Location = new System.Drawing.Point(12, 105);
            this.pnlCacheSize.Name = "pnlCacheSize";
            this.pnlCacheSize.Size = new System.Drawing.Size(512, 37);
            this.pnlCacheSize.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(4, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(490, 64);
            this.label2.TabIndex = 0;
            this.label2.Text = "An InProc cache lives inside the application's process and is started and stopped with it. An OutProc cache runs in the cache service, which many applications on the node share; only an OutProc cache can be started from here.";
            // 
            // _lblIsolation
            // 
            this._lblIsolation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblIsolation.Location = new System.Drawing.Point(4, 82);
            this._lblIsolation.Name = "_lblIsolation";
            this._lblIsolation.Size = new System.Drawing.Size(140, 16);
            this._lblIsolation.TabIndex = 1;
            this._lblIsolation.Text = "Isolation Level:";
            // 
            // _cmbIsolationLevel
            // 
            this._cmbIsolationLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbIsolationLevel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmbIsolationLevel.Items.AddRange(new object[] {
            IN_PROC,
            OUT_PROC});
            this._cmbIsolationLevel.Location = new System.Drawing.Point(149, 80);
            this._cmbIsolationLevel.Name = "_cmbIsolationLevel";
            this._cmbIsolationLevel.Size = new System.Drawing.Size(106, 21);
            this._cmbIsolationLevel.TabIndex = 2;
            this._cmbIsolationLevel.SelectedIndexChanged += new System.EventHandler(this.OnChangeIsolation);
            // 
            // _pnlMovable
            // 
            this._pnlMovable.Controls.Add(this.label2);
            this._pnlMovable.Controls.Add(this._lblIsolation);
            this._pnlMovable.Controls.Add(this._cmbIsolationLevel);
            this._pnlMovable.Location = new System.Drawing.Point(12, 150);
            this._pnlMovable.Name = "_pnlMovable";
            this._pnlMovable.Size = new System.Drawing.Size(512, 113);
            this._pnlMovable.TabIndex = 5;
            // 
            // _pnlSecStore
            // 
            this._pnlSecStore.Controls.Add(this.label7);
            this._pnlSecStore.Controls.Add(this._cmbPrimaryStorage);
            this._pnlSecStore.Controls.Add(this._lblMaxStorage);
            this._pnlSecStore.Controls.Add(this.lblPORNote);
            this._pnlSecStore.Controls.Add(this.pnlCacheSize);
            this._pnlSecStore.Controls.Add(this._pnlMovable);
            this._pnlSecStore.Location = new System.Drawing.Point(0, 0);
            this._pnlSecStore.Name = "_pnlSecStore";
            this._pnlSecStore.Size = new System.Drawing.Size(552, 280);
            this._pnlSecStore.TabIndex = 0;
            // 
            // CacheCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._pnlSecStore);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CacheCfgControl";
            this.Size = new System.Drawing.Size(552, 290);
            this._pnlSecStore.ResumeLayout(false);
            this._pnlMovable.ResumeLayout(false);
            this.pnlCacheSize.ResumeLayout(false);
            this.pnlActualSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxObjs)).EndInit();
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
        /// The configuration this tab edits; the same object SaveSettings writes into.
        /// </summary>
        public CacheServerConfig CacheSettings
        {
            get { return _localCache; }
        }

        #endregion

        #region	/                 --- Events ---           /

        public virtual void OnChangeIsolation(object sender, EventArgs e)
        {
            // On a reload, _loaded is already true, so selection changes made by LoadNewSettings
            // land here and set IsDirty. LoadNewSettings clears IsDirty again at its end.
            if (_loaded) IsDirty = true;
        }

        private void OnChangeStorage(object sender, EventArgs e)
        {
            if (_loaded) IsDirty = true;
        }

        private void OnChangeSize(object sender, EventArgs e)
        {
            // The label is refreshed before the _loaded check, so it follows the value even while
            // the tab loads.
            ShowActualSize();
            if (_loaded) IsDirty = true;
        }

        /// <summary>
        /// Each partitioned-replica node also holds a replica, so it takes twice the cache size.
        /// </summary>
        private void ShowActualSize()
        {
            // Worked example: a size of 250 gives "Actual Size: 500 MB". The text is kept current
            // even while its panel stays hidden.
            _lblActualSize.Text = "Actual Size: " + (_nudMaxObjs.Value * 2) + " MB";
        }

        /// <summary>
        /// Controls in notHotAppliableCtrls are editable only while the cache is stopped.
        /// </summary>
        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            // The dictionary serves as a set of controls: only its keys are read. Each registered
            // control is enabled exactly when settings.IsRunning is false.
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }
        }

        #endregion

        #region	/                 --- IView ---           /

        /// <summary>
        /// Fills the store type, size and isolation level from the configuration.
        /// </summary>
        public virtual void LoadNewSettings()
        {
            try
            {
                if (_localCache != null)
                {
                    if (_localCache.Storage != null)
                    {
                        string type = _localCache.Storage.Type;
                        // A store type the list does not know is added, so saving keeps it.
                        if (!string.IsNullOrEmpty(type) && !_cmbPrimaryStorage.Items.Contains(type))
                            _cmbPrimaryStorage.Items.Add(type);
                        // Worked example: the type "heap" selects the designer's item. An unknown
                        // type is first appended by the line above and then selected. An empty
                        // type selects Items[0], which is "heap" because items are only ever
                        // appended after it.
                        _cmbPrimaryStorage.SelectedItem = string.IsNullOrEmpty(type) ? _cmbPrimaryStorage.Items[0] : type;
                        NumericUpDownHelper.SafeAssign(_nudMaxObjs, _localCache.Storage.Size);
                    }
                    else if (_cmbPrimaryStorage.SelectedIndex < 0)
                        _cmbPrimaryStorage.SelectedIndex = 0;

                    // A mirror cache has no InProc item; its selection is then left as it is.
                    string isolation = _localCache.InProc ? IN_PROC : OUT_PROC;
                    // When a mirror cache's configuration says InProc, nothing gets selected here.
                    // SaveSettings then sees no selection and leaves InProc unchanged.
                    if (_cmbIsolationLevel.Items.Contains(isolation))
                        _cmbIsolationLevel.SelectedItem = isolation;
                    ShowActualSize();
                }
            }
            catch (Exception e)
            {
                // A failure partway through leaves the remaining controls as they were. The tab is
                // still marked loaded and clean below.
                UIShell.ErrorBox(this, "Error loading configuration: " + e.Message);
            }
            // This is set after all selections so that the handlers ignore them on the first load.
            // IsDirty is cleared last because, on reloads, the handlers run with _loaded already
            // true.
            _loaded = true;
            IsDirty = false;
        }

        /// <summary>
        /// Writes the store type, size and isolation level into the configuration.
        /// </summary>
        public virtual void SaveSettings()
        {
            if (_localCache != null)
            {
                // A configuration with no Storage gets a new one, so the size is always written.
                if (_localCache.Storage == null) _localCache.Storage = new Storage();
                if (_cmbPrimaryStorage.SelectedItem != null)
                    _localCache.Storage.Type = _cmbPrimaryStorage.SelectedItem.ToString();
                // The control's range of 1 to 2147483647 always fits in a long.
                _localCache.Storage.Size = Convert.ToInt64(_nudMaxObjs.Value);
                if (_cmbIsolationLevel.SelectedItem != null)
                    _localCache.InProc = _cmbIsolationLevel.SelectedItem.ToString() == IN_PROC;
            }
            // This is cleared even when _localCache is null and nothing was written.
            IsDirty = false;
        }

        /// <summary>
        /// Takes the new configuration; the controls show it after LoadNewSettings.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // The controls keep showing the previous configuration until LoadNewSettings runs.
            _localCache = cache;
        }

        public override void ValidateUserInput()
        {
        }

        #endregion
    }
}
