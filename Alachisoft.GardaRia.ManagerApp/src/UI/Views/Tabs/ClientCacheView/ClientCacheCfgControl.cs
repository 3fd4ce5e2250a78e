/*
 * Specializes the shared cache configuration page for a client cache. It shows the cache name,
 * hides the actual-size and note controls, and ties the isolation-level and primary-storage combos
 * to the client-cache state. The constructor registers those two combos in notHotAppliableCtrls,
 * and OnCacheStatusModified disables them while the client cache is enabled. Changing the maximum
 * size sets both IsDirty and MainWindow.IsHotApplyDirty, and LoadNewSettings clears both. Other
 * load, save and reset work is delegated to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.FeatureUsageReport;

using Alachisoft.GardaRia.ManagerApp.UI.Views;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientCacheView
{

    /// <summary>
    /// Configuration page of a client cache.
    /// </summary>
    internal class ClientCacheCfgControl : CacheCfgControl
    {
        #region	/                 --- Member Variables ---           /

        private System.Windows.Forms.Button _btnStartCluster;
        private System.Windows.Forms.Label _name;
        private System.Windows.Forms.Label _lblTop;
        private string _atNode;
        protected System.Windows.Forms.Panel panel1;
        #endregion

        #region     /         -- VIEW GENERATED CODE --          /
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private string _logPath;




        /// <summary>
        /// Skips the node assignment, control hiding and registration done by the other
        /// constructor.
        /// </summary>
        public ClientCacheCfgControl() : base(null, null)
        {
           
            InitializeComponent();
        }
        
             /// <param name="parent">A reference to cache setting dialog window</param>
        public ClientCacheCfgControl(CacheServerConfig localCache, string atNode, IView parent): base(localCache, parent)
        {
            InitializeComponent();
            _atNode = atNode;
            lblPORNote.Visible = pnlActualSize.Visible = false;
            // Always true right after the assignment above. The size panel moves up 10 pixels to
            // fill the note's gap, so Top 88 becomes 78.
            if (!lblPORNote.Visible) pnlCacheSize.Top -= 10;
            SetNotHotAppliableCtrls();
        }

        private void SetNotHotAppliableCtrls()
        {
            // Only the keys matter. The indexer adds or replaces an entry, so the values stay null
            // and a control is never listed twice.
            notHotAppliableCtrls[_cmbIsolationLevel] = null;
            notHotAppliableCtrls[_cmbPrimaryStorage] = null;
         }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null ) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }



        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._name = new System.Windows.Forms.Label();
            this._lblTop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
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
            this.label2.Size = new System.Drawing.Size(460, 75);
            this.label2.TabIndex = 0;
            // 
            // _cmbIsolationLevel
            // 
            this._cmbIsolationLevel.Location = new System.Drawing.Point(155, 88);
            this._cmbIsolationLevel.Size = new System.Drawing.Size(106, 21);
            this._cmbIsolationLevel.TabIndex = 0;
            // 
            // _lblIsolation
            // 
            this._lblIsolation.Location = new System.Drawing.Point(7, 90);
            // 
            // _pnlMovable
            // 
            this._pnlMovable.Location = new System.Drawing.Point(15, 121);
            this._pnlMovable.Size = new System.Drawing.Size(496, 131);
            this._pnlMovable.TabIndex = 2;
            // 
            // _pnlSecStore
            // 
            this._pnlSecStore.Controls.Add( this.panel1 );
            this._pnlSecStore.Location = new System.Drawing.Point(0, 40);
            this._pnlSecStore.Size = new System.Drawing.Size(568, 291);
            this._pnlSecStore.Controls.SetChildIndex( this.label7, 0 );
            this._pnlSecStore.Controls.SetChildIndex( this._cmbPrimaryStorage, 0 );
            this._pnlSecStore.Controls.SetChildIndex( this._lblMaxStorage, 0 );
            this._pnlSecStore.Controls.SetChildIndex( this._pnlMovable, 0 );
            this._pnlSecStore.Controls.SetChildIndex( this.lblPORNote, 0 );
            this._pnlSecStore.Controls.SetChildIndex( this.pnlCacheSize, 0 );
            this._pnlSecStore.Controls.SetChildIndex( this.panel1, 0 );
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
            // _name
            // 
            this._name.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._name.Location = new System.Drawing.Point(169, 13);
            this._name.Name = "_name";
            this._name.Size = new System.Drawing.Size(200, 21);
            this._name.TabIndex = 2;
            // 
            // _lblTop
            // 
            this._lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTop.Location = new System.Drawing.Point(22, 13);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(141, 16);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Cache Name:  ";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.panel1.Location = new System.Drawing.Point(15, 236);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(233, 35);
            this.panel1.TabIndex = 3;
            // 
            // ClientCacheCfgControl
            // 
            this.Controls.Add(this._lblTop);
            this.Controls.Add(this._name);
            this.Name = "ClientCacheCfgControl";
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
            this.ResumeLayout(false);

        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            // Each registered control ends up disabled when settings.IsClientCacheEnabled is true,
            // and enabled otherwise.
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                System.Collections.IDictionaryEnumerator enu = notHotAppliableCtrls.GetEnumerator();
                while (enu.MoveNext())
                {
                    ((Control)enu.Key).Enabled = !settings.IsClientCacheEnabled; ;
                }
            }
        }
         #endregion





        /// <summary>
        /// Methods that loads the propoer control with new or user-defined settings.
        /// </summary>
        public override void LoadNewSettings()
        {
            base.LoadNewSettings();

            // Relies on _localCache and MainWindow being non-null when loading.
            _name.Text = _localCache.Name;
                                                
            // now reset the IsDirty property.
            IsDirty = false;
			// Clears the hot-apply flag too, so a fresh load leaves nothing pending for either a
			// normal save or a hot apply.
			MainWindow.IsHotApplyDirty = false;
        }

        #region /                 --- Events ---           /

        private void OnPathChanged( object sender, EventArgs e )
        {
            IsDirty = true;
           
        }

        private void OnCheckedChanged( object sender, EventArgs e )
        {
            IsDirty = true;
        }

        #endregion
  
		#region /           --- IView.SaveSettings ---          /

		/// <summary>
		/// Saves the changes made in user interface to our object model.
		/// </summary>
		public override void SaveSettings()
		{
            base.SaveSettings();
            
            // The base save runs first, and the page then counts as unchanged.
            // MainWindow.IsHotApplyDirty is left as it was.
            IsDirty = false;

            
		}

		#endregion
		
        #region /            --- IView.ResetSettings ---       /

        /// <summary>
        /// Resets all settings.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings( cache );
            // Assigned after the base reset, so the name label reads the new configuration on the
            // next LoadNewSettings.
            _localCache = cache;

        }

        #endregion
        #region / IIsolation /
        public override void OnChangeIsolation(object sender, EventArgs e)
        {
            base.OnChangeIsolation(sender, e);
        }
        #endregion

        public override void ValidateUserInput()
        {
        }

        private void OnCacheSizeChanged(object sender, EventArgs e)
        {
            IsDirty = true;
			// Cache size is flagged as hot-appliable, unlike the combos in notHotAppliableCtrls.
			// MainWindow must be set before the value changes.
			MainWindow.IsHotApplyDirty = true;
        }

    }
}
