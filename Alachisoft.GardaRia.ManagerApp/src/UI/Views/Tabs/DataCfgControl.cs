/*
 * Adapts the inherited data-storage settings form to a cache's cluster topology. The constructor
 * first builds the designer layout, then stores the settings and adjusts controls by topology:
 * mirror-server drops the first isolation-level choice, and partitioned-replicas-server shows the
 * note and the actual-size panel. Saving defers to the base class and then refreshes the owning
 * view.
 */
using System;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config.Dom;


namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
	/// <summary>
	/// Tab that edits the data storage settings of a cache.
	/// </summary>
    internal class DataCfgControl : CacheCfgControl
	{
        private System.Windows.Forms.Label _lblClient;
        private CacheServerConfig _settings;

        /// <summary>
        /// Passes null settings and parent, so the topology switch is skipped and only the designer
        /// layout is built.
        /// </summary>
        public DataCfgControl() : this(null, null) { }

        /// <summary>
        /// Creates the tab for the given cache settings.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="parent"></param>
        public DataCfgControl(CacheServerConfig settings, IView parent)
            : base(settings, parent)
        {
            //Required by Windows.Forms designer
            InitializeComponent();
            _settings = settings;

            if (settings != null && settings.Cluster != null)
            {
                switch (settings.Cluster.Topology.ToLower())
                {
                    case "mirror-server":
                        // RemoveAt(0) shifts the remaining items down, so selecting index 0 picks
                        // what was the second entry.
                        _cmbIsolationLevel.Items.RemoveAt(0);
                        _cmbIsolationLevel.SelectedIndex = 0;
                        break;

                    case "partitioned-replicas-server":
                        // Both controls start hidden, and this is the only case that makes them
                        // visible.
                        lblPORNote.Visible = pnlActualSize.Visible = true;
                        break;
                }
            }

            // While the note stays hidden, the cache size panel moves up 10 pixels to close the
            // gap the note would use.
            if (!lblPORNote.Visible)
                pnlCacheSize.Top -= 10;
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

        #region [ Component Designer generated code ]
        private System.ComponentModel.IContainer components = null;

        public override void SaveSettings()
        {
            base.SaveSettings();
            // Runs only after the base save, so the view refresh happens once the settings are
            // saved.
            View.UpdateUI();
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblClient = new System.Windows.Forms.Label();
            this._pnlMovable.SuspendLayout();
            this._pnlSecStore.SuspendLayout();
            this.pnlCacheSize.SuspendLayout();
            this.pnlActualSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxObjs)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblMaxStorage
            // 
            this._lblMaxStorage.Size = new System.Drawing.Size(500, 40);
            // 
            // _cmbPrimaryStorage
            // 
            this._cmbPrimaryStorage.Location = new System.Drawing.Point(177, 3);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 6);
            // 
            // label2
            // 
            this.label2.Size = new System.Drawing.Size(500, 64);
            // 
            // _cmbIsolationLevel
            // 
            this._cmbIsolationLevel.Location = new System.Drawing.Point(161, 80);
            this._cmbIsolationLevel.Size = new System.Drawing.Size(106, 21);
            // 
            // _pnlMovable
            // 
            this._pnlMovable.Size = new System.Drawing.Size(519, 113);
            // 
            // _pnlSecStore
            // 
            this._pnlSecStore.Location = new System.Drawing.Point(0, 56);
            this._pnlSecStore.Size = new System.Drawing.Size(552, 376);
            // 
            // lblPORNote
            // 
			this.lblPORNote.Size = new System.Drawing.Size(500, 35);
            // 
            // pnlCacheSize
            // 
            this.pnlCacheSize.Size = new System.Drawing.Size(519, 37);
            // 
            // pnlActualSize
            // 
            this.pnlActualSize.Visible = false;
            // 
            // _lblPrimaryMemUnit
            // 
            this._lblPrimaryMemUnit.Location = new System.Drawing.Point(239, 12);
            // 
            // _nudMaxObjs
            // 
            this._nudMaxObjs.Location = new System.Drawing.Point(161, 10);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(4, 10);
            // 
            // _lblClient
            // 
            this._lblClient.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblClient.Location = new System.Drawing.Point(16, 16);
            this._lblClient.Name = "_lblClient";
            this._lblClient.Size = new System.Drawing.Size(424, 32);
            this._lblClient.TabIndex = 1;
            this._lblClient.Text = "Server Nodes can be added to a cluster.";
            // 
            // DataCfgControl
            // 
            this.Controls.Add(this._lblClient);
            this.Name = "DataCfgControl";
            this.Size = new System.Drawing.Size(559, 446);
            this.Controls.SetChildIndex(this._pnlSecStore, 0);
            this.Controls.SetChildIndex(this._lblClient, 0);
            this._pnlMovable.ResumeLayout(false);
            this._pnlSecStore.ResumeLayout(false);
            this.pnlCacheSize.ResumeLayout(false);
            this.pnlActualSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxObjs)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // Keeps _settings pointing at the cache just passed to the base reset.
            _settings = cache;
        }

        public override void LoadNewSettings()
        {
            base.LoadNewSettings();
        }

        public override void ValidateUserInput()
        {
  
        }
    }
}
