/*
 * Provides the settings tab for one local cache on a given node, built on the shared cache
 * configuration control. The constructor records the node, hides the persistence note and
 * actual-size panel, and registers the isolation and primary-storage combos as controls that are
 * disabled while the cache runs. LoadNewSettings fills the name, the Start/Stop caption and the
 * autostart box from the node's live cache, then clears the dirty flags. Size and autostart edits
 * set both the tab's and the main window's hot-apply dirty flags, and SaveSettings copies the
 * autostart choice into the config before the base save.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    internal class LocalCacheCfgControl : CacheCfgControl
    {
        private Button _btnStartCluster;
        private Label _name;
        private Label _lblTop;
        private string _atNode;
        protected Panel panel1;
        private CheckBox _chkMainTabAutoStartCacheOnServiceStartup;
        private string _logPath;

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Passes a null config and parent to the base and skips the node setup done by the other
        /// constructor, so _atNode stays null.
        /// </summary>
        public LocalCacheCfgControl() : base((CacheServerConfig)null, (IView)null)
        {
            InitializeComponent();
        }

        #endregion


        public LocalCacheCfgControl(CacheServerConfig localCache, string atNode, IView parent)
            : base(localCache, parent)
        {
            InitializeComponent();
            _atNode = atNode;
            lblPORNote.Visible = pnlActualSize.Visible = false;

            // Visible was just set to false, so the cache-size panel is moved up 10 pixels to
            // close the gap.
            if (!lblPORNote.Visible)
                pnlCacheSize.Top = pnlCacheSize.Top - 10;

            SetNotHotAppliableCtrls();
        }

        /// <summary>
        /// Only the dictionary keys are used, by OnCacheStatusModified, so the values stay null.
        /// </summary>
        private void SetNotHotAppliableCtrls()
        {
            notHotAppliableCtrls[_cmbIsolationLevel] = null; // isolation level
            notHotAppliableCtrls[_cmbPrimaryStorage] = null; // store type, primary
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnStartCluster = new System.Windows.Forms.Button();
            this._name = new System.Windows.Forms.Label();
            this._lblTop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._chkMainTabAutoStartCacheOnServiceStartup = new System.Windows.Forms.CheckBox();
            this._pnlMovable.SuspendLayout();
            this._pnlSecStore.SuspendLayout();
            this.pnlCacheSize.SuspendLayout();
            this.pnlActualSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxObjs)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblMaxStorage
            // 
            this._lblMaxStorage.Location = new System.Drawing.Point(22, 29);
            this._lblMaxStorage.Text = "Specify an upper limit on the size of cache in MB. The amount of items in cache is limited by maximum size of cache and amount of free memory (physical and virtual).";
            // 
            // _cmbPrimaryStorage
            // 
            this._cmbPrimaryStorage.Location = new System.Drawing.Point(170, 3);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(22, 8);
            this.label7.Size = new System.Drawing.Size(152, 16);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 10);
            this.label2.Size = new System.Drawing.Size(500, 64);
            this.label2.TabIndex = 0;
            // 
            // _cmbIsolationLevel
            // 
            this._cmbIsolationLevel.Location = new System.Drawing.Point(155, 77);
            this._cmbIsolationLevel.Size = new System.Drawing.Size(106, 21);
            this._cmbIsolationLevel.TabIndex = 0;
            this._cmbIsolationLevel.SelectedIndexChanged += new System.EventHandler(this._cmbIsolationLevel_SelectedIndexChanged);
            // 
            // _lblIsolation
            // 
            this._lblIsolation.Location = new System.Drawing.Point(7, 79);
            // 
            // _pnlMovable
            // 
            this._pnlMovable.Location = new System.Drawing.Point(15, 121);
            this._pnlMovable.Size = new System.Drawing.Size(513, 109);
            this._pnlMovable.TabIndex = 2;
            // 
            // _pnlSecStore
            // 
            this._pnlSecStore.Controls.Add(this._chkMainTabAutoStartCacheOnServiceStartup);
            this._pnlSecStore.Controls.Add(this.panel1);
            this._pnlSecStore.Location = new System.Drawing.Point(0, 40);
            this._pnlSecStore.Size = new System.Drawing.Size(568, 313);
            this._pnlSecStore.Controls.SetChildIndex(this.label7, 0);
            this._pnlSecStore.Controls.SetChildIndex(this._cmbPrimaryStorage, 0);
            this._pnlSecStore.Controls.SetChildIndex(this._lblMaxStorage, 0);
            this._pnlSecStore.Controls.SetChildIndex(this._pnlMovable, 0);
            this._pnlSecStore.Controls.SetChildIndex(this.lblPORNote, 0);
            this._pnlSecStore.Controls.SetChildIndex(this.pnlCacheSize, 0);
            this._pnlSecStore.Controls.SetChildIndex(this.panel1, 0);
            this._pnlSecStore.Controls.SetChildIndex(this._chkMainTabAutoStartCacheOnServiceStartup, 0);
            // 
            // lblPORNote
            // 
            this.lblPORNote.Location = new System.Drawing.Point(19, 69);
            // 
            // pnlCacheSize
            // 
            this.pnlCacheSize.Location = new System.Drawing.Point(16, 88);
            this.pnlCacheSize.Size = new System.Drawing.Size(512, 37);
            this.pnlCacheSize.TabIndex = 1;
            // 
            // pnlActualSize
            // 
            this.pnlActualSize.Location = new System.Drawing.Point(265, 3);
            // 
            // _lblPrimaryMemUnit
            // 
            this._lblPrimaryMemUnit.Location = new System.Drawing.Point(230, 11);
            // 
            // _nudMaxObjs
            // 
            this._nudMaxObjs.Location = new System.Drawing.Point(154, 8);
            this._nudMaxObjs.TabIndex = 0;
            this._nudMaxObjs.ValueChanged += new System.EventHandler(this.OnCacheSizeChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 8);
            this.label10.Size = new System.Drawing.Size(100, 16);
            this.label10.Text = "Cache Max. Size:";
            // 
            // _btnStartCluster

            // 
            this._btnStartCluster.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this._btnStartCluster.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._btnStartCluster.Location = new System.Drawing.Point(7, 2);
            this._btnStartCluster.Name = "_btnStartCluster";
            this._btnStartCluster.Size = new System.Drawing.Size(72, 24);
            this._btnStartCluster.TabIndex = 0;
            this._btnStartCluster.Text = "&Start";
            this._btnStartCluster.UseVisualStyleBackColor = false;
            this._btnStartCluster.Click += new System.EventHandler(this.StartStopCache);
            // 
            // _name
            // 

            this._name.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._name.Location = new System.Drawing.Point(169, 13);
            this._name.Name = "_name";
            this._name.Size = new System.Drawing.Size(200, 21);
            this._name.TabIndex = 2;
            // 
            // _lblTop
            // 
            this._lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

            this._lblTop.Location = new System.Drawing.Point(22, 13);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(141, 16);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Cache Name:  ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnStartCluster);
            this.panel1.Location = new System.Drawing.Point(15, 247);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(159, 30);
            this.panel1.TabIndex = 3;
            // 
            // _chkMainTabAutoStartCacheOnServiceStartup
            // 
            this._chkMainTabAutoStartCacheOnServiceStartup.AutoSize = true;
            this._chkMainTabAutoStartCacheOnServiceStartup.Location = new System.Drawing.Point(22, 224);
            this._chkMainTabAutoStartCacheOnServiceStartup.Name = "_chkMainTabAutoStartCacheOnServiceStartup";
            this._chkMainTabAutoStartCacheOnServiceStartup.Size = new System.Drawing.Size(213, 17);
            this._chkMainTabAutoStartCacheOnServiceStartup.TabIndex = 20;
            this._chkMainTabAutoStartCacheOnServiceStartup.Text = "Autostart this cache on service startup";
            this._chkMainTabAutoStartCacheOnServiceStartup.UseVisualStyleBackColor = true;
            this._chkMainTabAutoStartCacheOnServiceStartup.CheckedChanged += new System.EventHandler(this._chkMainTabAutoStartCacheOnServiceStartup_CheckedChanged);
            // 
            // LocalCacheCfgControl
            // 
            this.Controls.Add(this._lblTop);
            this.Controls.Add(this._name);
            this.Name = "LocalCacheCfgControl";
            this.Size = new System.Drawing.Size(571, 334);
            this.Controls.SetChildIndex(this._pnlSecStore, 0);
            this.Controls.SetChildIndex(this._name, 0);
            this.Controls.SetChildIndex(this._lblTop, 0);
            this._pnlMovable.ResumeLayout(false);
            this._pnlSecStore.ResumeLayout(false);
            this._pnlSecStore.PerformLayout();
            this.pnlCacheSize.ResumeLayout(false);
            this.pnlActualSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxObjs)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region / --- Internal Methods --- /

        /// <summary>
        /// Each registered control is enabled only while the cache is stopped; for a running cache
        /// the isolation and storage combos are greyed out.
        /// </summary>
        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    Control ctrl = (Control)ide.Key;
                    ctrl.Enabled = !settings.IsRunning;
                }
            }
        }

        #endregion

        public override void LoadNewSettings()
        {
            base.LoadNewSettings();
            // Start/Stop is usable only when isolation index 1 is selected.
            _btnStartCluster.Enabled = _cmbIsolationLevel.SelectedIndex == 1;
            _name.Text = _localCache.Name;

            // Looks up the live cache by name, node and runtime context; its running state and
            // autostart flag drive the caption and checkbox rather than the edited config.
            CacheServerConfig cache = AppManager.FindLocalCache(_localCache.Name, _atNode, _localCache.RuntimeContext);
            SetMainTabAutoStartCacheOnServiceStartupOption(cache.AutoStartCacheOnServiceStartup);
            if (cache.IsRunning) _btnStartCluster.Text = "St&op";
            else _btnStartCluster.Text = "&Start";
            _btnStartCluster.Focus();
            // Cleared last because setting the checkbox above can raise its CheckedChanged
            // handler, which sets both dirty flags.
            IsDirty = false;
            MainWindow.IsHotApplyDirty = false;
        }

        /// <summary>
        /// Refreshes the caption from the live cache state and disables the button for in-process
        /// caches.
        /// </summary>
        public void CacheStarted(bool started)
        {
            CacheServerConfig localCache = AppManager.FindLocalCache(_localCache.Name, _atNode, _localCache.RuntimeContext);
            if (localCache.IsRunning) _btnStartCluster.Text = "St&op";
            else _btnStartCluster.Text = "&Start";
            _btnStartCluster.Enabled =! localCache.InProc;
        }

        public bool GetMainTabAutoStartCacheOnServiceStartupOption()
        {
            return this._chkMainTabAutoStartCacheOnServiceStartup.Checked;
        }
        public void SetMainTabAutoStartCacheOnServiceStartupOption(bool status)
        {
            this._chkMainTabAutoStartCacheOnServiceStartup.Checked = status;
        }
        /// <summary>
        /// The action depends on the exact caption set by LoadNewSettings or CacheStarted. The node
        /// is selected first so the main window starts or stops this cache.
        /// </summary>
        private void StartStopCache(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            MainWindow.SelectNode(_localCache.Name, _atNode);
            if (button.Text == "&Start") MainWindow.StartCache();
            else MainWindow.StopCache(false);
        }

        private void OnPathChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        public override void SaveSettings()
        {
            // Copied into the config before the base save so the autostart choice is included.
            this._localCache.AutoStartCacheOnServiceStartup = this.GetMainTabAutoStartCacheOnServiceStartupOption();
            base.SaveSettings();
            IsDirty = false;
        }

        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // Kept after the base reset so later lookups by name use the new config.
            _localCache = cache;
        }

        public override void OnChangeIsolation(object sender, EventArgs e)
        {
            base.OnChangeIsolation(sender, e);
        }

        public override void ValidateUserInput()
        {
        }

        private void OnCacheSizeChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            MainWindow.IsHotApplyDirty = true;
        }

        private void _chkMainTabAutoStartCacheOnServiceStartup_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            MainWindow.IsHotApplyDirty = true;
            
        }

        private void _cmbIsolationLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 forces autostart off and locks the box; any other index only unlocks it and
            // leaves it unchecked.
            if (_cmbIsolationLevel.SelectedIndex == 0)
            {
                this._chkMainTabAutoStartCacheOnServiceStartup.Checked = false;
                this._chkMainTabAutoStartCacheOnServiceStartup.Enabled = false;
            }
            else
            {
                this._chkMainTabAutoStartCacheOnServiceStartup.Enabled = true;
            }
        }
    }
}
