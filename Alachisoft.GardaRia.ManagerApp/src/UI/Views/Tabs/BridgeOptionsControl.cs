/*
 * Edits a bridge's performance-counter switch through one checkbox bound to
 * _bridge.PerfCounterConfig.PerfEnabled. The Load event and LoadNewSettings copy the config value
 * into the checkbox and clear IsDirty. The CheckedChanged handler marks the page dirty, and
 * SaveSettings writes the checkbox back only when it is dirty. ResetBridgeSettings points the page
 * at another configuration, and Refresh(bool) locks the checkbox while the bridge runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Bridging.Configuration;
namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Options page of a bridge.
    /// </summary>
    internal class BridgeOptionsControl : ViewTab
    {
        private System.Windows.Forms.Label _lblExplanation;
        private MainFrame _mainWindow;
        private System.Windows.Forms.Label _lblPerfCountDes;
        private System.Windows.Forms.CheckBox _chkEnablePerfCounters;
		private System.Windows.Forms.GroupBox _gbxPerfCounters;
        private Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration _bridge = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

        private Container components = null;

        public BridgeOptionsControl( Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration bridgeConfig, IView parent ): base( parent )
        {
            _bridge = bridgeConfig;
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing ) 
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public MainFrame MainWindow
        {
            get{ return _mainWindow; }
            set{ _mainWindow = value; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BridgeOptionsControl));
            this._lblExplanation = new System.Windows.Forms.Label();
            this._lblPerfCountDes = new System.Windows.Forms.Label();
            this._chkEnablePerfCounters = new System.Windows.Forms.CheckBox();
			this._gbxPerfCounters = new System.Windows.Forms.GroupBox();           
			this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            
			this._gbxPerfCounters.SuspendLayout();
            this.SuspendLayout();

            // 
            // _lblExplanation
            // 
            this._lblExplanation.Location = new System.Drawing.Point(6, 17);
            this._lblExplanation.Name = "_lblExplanation";
            this._lblExplanation.Size = new System.Drawing.Size(485, 52);
            this._lblExplanation.TabIndex = 0;
            this._lblExplanation.Text = resources.GetString("_lblExplanation.Text");
          
			//
            // _lblPerfCountDes
            // 
            this._lblPerfCountDes.Location = new System.Drawing.Point(6, 17);
            this._lblPerfCountDes.Name = "_lblPerfCountDes";
            this._lblPerfCountDes.Size = new System.Drawing.Size(500, 33);
            this._lblPerfCountDes.TabIndex = 5;
            this._lblPerfCountDes.Text = "Performance counters are used to show the statistics of the bidge. Disabling performance counters may increase the performance of the bridge.";
            
			// 
            // _chkEnablePerfCounters
            // 
            this._chkEnablePerfCounters.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._chkEnablePerfCounters.Location = new System.Drawing.Point(22, 54);
            this._chkEnablePerfCounters.Name = "_chkEnablePerfCounters";
            this._chkEnablePerfCounters.Size = new System.Drawing.Size(195, 17);
            this._chkEnablePerfCounters.TabIndex = 6;
            this._chkEnablePerfCounters.Text = "Enable performance counters.";
			           
			//  
			// _gbxPerfCounters
            //             
			this._gbxPerfCounters.Controls.Add(this._lblPerfCountDes);
            this._gbxPerfCounters.Controls.Add(this._chkEnablePerfCounters);  			
			this._gbxPerfCounters.Location = new System.Drawing.Point(19, 18);
            this._gbxPerfCounters.Name = "_gbxPerfCounters";
            this._gbxPerfCounters.Size = new System.Drawing.Size(507, 83);
            this._gbxPerfCounters.TabIndex = 8;
            this._gbxPerfCounters.TabStop = false;
            this._gbxPerfCounters.Text = "Performance Counters";
						
			this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 0;
			// 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            // 
            // BridgeOptionsControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;          
			this.Controls.Add(this._gbxPerfCounters);  
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "BridgeOptionsControl";
            this.Size = new System.Drawing.Size(552, 504);
            this.Load += new System.EventHandler(this.OnEventsLoad);
            _gbxPerfCounters.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
 
        /// <summary>
        /// Populates this page with properties.
        /// </summary>
        /// <param name="isStarted">Whether the bridge is running</param>
        public void PopulatePageProperties( bool isStarted )
        {
            // _bridge must be non-null here. The value is set before the CheckedChanged handler is
            // attached, so this first assignment does not mark the page dirty.
            _chkEnablePerfCounters.Checked = _bridge.PerfCounterConfig.PerfEnabled;
            _chkEnablePerfCounters.CheckedChanged += new EventHandler(OnEnablePerfCounters);
            
            // Passing true disables the checkbox, so perf counters can only be changed while the
            // bridge is stopped.
            Refresh( isStarted );
        }

        private void OnEventsLoad( object sender, EventArgs e )
        {
            LoadNewSettings();
        }

        
        public void LoadNewSettings()
        {
            if( _bridge != null )
            {
                _chkEnablePerfCounters.Checked = _bridge.PerfCounterConfig.PerfEnabled;
            }
            // Cleared after the assignment because setting Checked can raise CheckedChanged, which
            // sets IsDirty.
            IsDirty = false;
        }

        public void SaveSettings()
        {
            // Only a page changed since the last load or save writes back; otherwise the
            // configuration is left untouched.
            if( IsDirty )
            {
                if( _bridge != null )
                {
                    _bridge.PerfCounterConfig.PerfEnabled = _chkEnablePerfCounters.Checked;
                }
                IsDirty = false;
            }
        }

        private void OnEnablePerfCounters( object sender, EventArgs e )
        {
            IsDirty = true;
        }

        #region	/                   --- IView ---           /

        public override void ValidateUserInput()
        {
        }
        
        public bool PerfEnabled
        {
            // Reflects the unsaved checkbox state, which may differ from the configuration until
            // SaveSettings runs.
            get{ return _chkEnablePerfCounters.Checked; }
        }

        public override void ResetBridgeSettings( BridgeConfiguration bridgeConfig )
        {
            base.ResetBridgeSettings( bridgeConfig );

            _bridge = bridgeConfig;
            _chkEnablePerfCounters.Checked = _bridge.PerfCounterConfig.PerfEnabled;
            // Reset after the assignment so the new configuration counts as unchanged.
            IsDirty = false;
        }
        
        #endregion

        #region	/                 --- IRefreshable ---          /

        public override void Refresh()
        {
            // The parameterless refresh treats the bridge as stopped, which re-enables the
            // checkbox.
            Refresh( false );
        }

        public void Refresh( bool started )
        {
            _chkEnablePerfCounters.Enabled = !started;
            // Calls base.Refresh rather than this.Refresh, because the override above calls back
            // into this method and would recurse.
            base.Refresh();
        }

        #endregion
    }
}
