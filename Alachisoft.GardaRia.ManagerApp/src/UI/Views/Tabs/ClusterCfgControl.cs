/*
 * Extends the storage tab with a cluster's name, its topology and a Start/Stop button, and adapts
 * the inherited layout to the topology. A mirror cluster loses the InProc choice. A
 * partitioned-replica cluster shows the note and the doubled size, while for other topologies the
 * panels slide up over the hidden note. The button's caption holds its state: ClusterStarted sets
 * it, and StartStopCluster reads it to choose between MainWindow.Start and Stop. A change of cache
 * size marks the main window as having hot-applicable changes, while the store type and isolation
 * level are disabled while the cluster runs. MainWindow must be set before loading, saving,
 * changing the size or clicking, because each of these dereferences it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Main tab of a cluster: its name and topology, the storage settings of the base tab, and a
    /// button that starts or stops the cluster.
    /// </summary>
    internal class ClusterCfgControl : CacheCfgControl
    {
        private System.Windows.Forms.Label _lblTop;
        private System.Windows.Forms.Label _name;
        private System.Windows.Forms.Label _lblTopology;
        private System.Windows.Forms.Label _topology;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _btnStartCluster;
        private System.Windows.Forms.Label _lblInProc;
        /// <summary>
        /// This key is passed to AppManager.FindCluster and to the explorer selection. The edited
        /// configuration itself lives in the base's _localCache.
        /// </summary>
        private string _clusterId;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ClusterCfgControl(string clusterId, CacheServerConfig clusterSettings, IView parent)
            : base(clusterSettings, parent)
        {
            // This runs after the base constructor has built its controls. That order lets it add
            // panel1 to the base's _pnlSecStore and attach a second ValueChanged handler to
            // _nudMaxObjs.
            InitializeComponent();
            _clusterId = clusterId;

            if (clusterSettings != null && clusterSettings.Cluster != null)
            {
                _topology.Text = clusterSettings.Cluster.Topology;
                // Matching ignores case. Any other topology keeps both isolation items and leaves
                // the note hidden.
                switch (clusterSettings.Cluster.Topology.ToLower())
                {
                    case "mirror-server":
                        // A mirror cache cannot run InProc.
                        _cmbIsolationLevel.Items.Remove(IN_PROC);
                        break;

                    case "partitioned-replicas-server":
                        lblPORNote.Visible = pnlActualSize.Visible = true;
                        break;
                }
            }
            // Without the note, the panels below it move up into its place.
            if (!lblPORNote.Visible)
            {
                // The note is 30 pixels tall. For example, pnlCacheSize moves from 105 to 75 and
                // panel1 from 268 to 238, which places the cache size right under the storage text
                // that ends at 69.
                pnlCacheSize.Top -= 30;
                _pnlMovable.Top -= 30;
                panel1.Top -= 30;
            }

            SetNotHotAppliableCtrls();
        }

        private void SetNotHotAppliableCtrls()
        {
            // Only the keys matter. The size control is left out, so it stays editable while the
            // cluster runs.
            notHotAppliableCtrls[_cmbIsolationLevel] = null;
            notHotAppliableCtrls[_cmbPrimaryStorage] = null;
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
            this._lblTop = new System.Windows.Forms.Label();
            this._name = new System.Windows.Forms.Label();
            this._lblTopology = new System.Windows.Forms.Label();
            this._topology = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnStartCluster = new System.Windows.Forms.Button();
            this._lblInProc = new System.Windows.Forms.Label();
            this._pnlSecStore.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblTop
            // 
            this._lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTop.Location = new System.Drawing.Point(16, 13);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(141, 16);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Cluster Name:";
            // 
            // _name
            // 
            this._name.Location = new System.Drawing.Point(161, 13);
            this._name.Name = "_name";
            this._name.Size = new System.Drawing.Size(300, 16);
            this._name.TabIndex = 1;
            // 
            // _lblTopology
            // 
            this._lblTopology.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTopology.Location = new System.Drawing.Point(16, 35);
            this._lblTopology.Name = "_lblTopology";
            this._lblTopology.Size = new System.Drawing.Size(141, 16);
            this._lblTopology.TabIndex = 2;
            this._lblTopology.Text = "Topology:";
            // 
            // _topology
            // 
            this._topology.Location = new System.Drawing.Point(161, 35);
            this._topology.Name = "_topology";
            this._topology.Size = new System.Drawing.Size(300, 16);
            this._topology.TabIndex = 3;
            // 
            // _btnStartCluster
            // 
            this._btnStartCluster.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this._btnStartCluster.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnStartCluster.Location = new System.Drawing.Point(4, 3);
            this._btnStartCluster.Name = "_btnStartCluster";
            this._btnStartCluster.Size = new System.Drawing.Size(72, 24);
            this._btnStartCluster.TabIndex = 0;
            this._btnStartCluster.Text = "&Start";
            this._btnStartCluster.UseVisualStyleBackColor = false;
            this._btnStartCluster.Click += new System.EventHandler(this.StartStopCluster);
            // 
            // _lblInProc
            // 
            this._lblInProc.Location = new System.Drawing.Point(86, 8);
            this._lblInProc.Name = "_lblInProc";
            this._lblInProc.Size = new System.Drawing.Size(410, 16);
            this._lblInProc.TabIndex = 1;
            this._lblInProc.Text = "An InProc cluster starts with the applications that use it.";
            this._lblInProc.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnStartCluster);
            this.panel1.Controls.Add(this._lblInProc);
            this.panel1.Location = new System.Drawing.Point(12, 268);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(512, 30);
            this.panel1.TabIndex = 6;
            // 
            // _pnlSecStore
            // 
            this._pnlSecStore.Controls.Add(this.panel1);
            this._pnlSecStore.Location = new System.Drawing.Point(0, 56);
            this._pnlSecStore.Size = new System.Drawing.Size(552, 300);
            // 
            // _nudMaxObjs
            // 
            this._nudMaxObjs.ValueChanged += new System.EventHandler(this.OnCacheSizeChanged);
            // 
            // ClusterCfgControl
            // 
            this.Controls.Add(this._lblTop);
            this.Controls.Add(this._name);
            this.Controls.Add(this._lblTopology);
            this.Controls.Add(this._topology);
            this.Name = "ClusterCfgControl";
            this.Size = new System.Drawing.Size(559, 360);
            this._pnlSecStore.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// An InProc cluster is started by its applications, so the Start button is disabled.
        /// </summary>
        public void ShowInProc()
        {
            _btnStartCluster.Enabled = false;
            _lblInProc.Visible = true;
        }

        public void ShowOutProc()
        {
            _btnStartCluster.Enabled = true;
            _lblInProc.Visible = false;
        }

        /// <summary>
        /// Shows the cluster as started or stopped on the Start/Stop button.
        /// </summary>
        public void ClusterStarted(bool started)
        {
            // StartStopCluster compares against the exact caption "&Start", so any change to these
            // captions must be matched there.
            _btnStartCluster.Text = started ? "St&op" : "&Start";
        }

        private void StartStopCluster(object sender, EventArgs e)
        {
            // Start and Stop act on the explorer's selection, so the cluster is selected first.
            MainWindow.SynchronizeExplorerSelection(_clusterId);
            // Any caption other than "&Start", including "St&op", leads to Stop.
            if (_btnStartCluster.Text == "&Start") MainWindow.Start();
            else MainWindow.Stop();
        }

        public override void LoadNewSettings()
        {
            base.LoadNewSettings();
            _name.Text = _localCache.Name;
            // The button follows the cluster as the manager last saw it, not the edited copy.
            CacheServerConfig cluster = AppManager.FindCluster(_clusterId);
            // If no cluster is found for _clusterId, the button shows Start.
            ClusterStarted(cluster != null && cluster.IsRunning);
            IsDirty = false;
            // Loading can change _nudMaxObjs, and its OnCacheSizeChanged handler sets this flag,
            // so the flag is cleared after the base load.
            MainWindow.IsHotApplyDirty = false;
        }

        public override void SaveSettings()
        {
            base.SaveSettings();
            // This is cleared only after the base has written the size into the configuration.
            MainWindow.IsHotApplyDirty = false;
        }

        private void OnCacheSizeChanged(object sender, EventArgs e)
        {
            // The cache size can be hot applied to a running cluster.
            MainWindow.IsHotApplyDirty = true;
        }
    }
}
