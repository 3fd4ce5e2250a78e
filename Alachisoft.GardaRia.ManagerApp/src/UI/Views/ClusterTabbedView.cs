/*
 * Hosts the editor for one cache cluster as a borderless MDI child form, with one settings control
 * per tab. All of those controls share a single editable CacheServerConfig that is fetched from
 * AppManager by cluster name. The tab pages are built in InitializeComponent, but the controls
 * inside them are created only in the Load handler, so the IView members work only after Load.
 * Those members fan each call out across every control: combining dirty flags, loading, validating
 * then saving, resetting and refreshing. Status changes from MainFrame are filtered by cluster
 * name and raised again to this view's own subscribers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Domain;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.Exceptions;


namespace Alachisoft.GardaRia.ManagerApp.UI.Views {
	internal class ClusterTabbedView : System.Windows.Forms.Form, IView {
        
        #region	Event Delegates

		/// <summary>
		/// Signature shared by the status event this view raises and the one it receives from
		/// MainFrame.
		/// </summary>
		internal delegate void CacheStatusModified(Config.Dom.CacheServerConfig settings);

		/// <summary>
		/// Stays null until a handler is added, so every raise site checks it for null first.
		/// </summary>
		private event CacheStatusModified _cacheStatusModified;

		/// <summary>
		/// Wraps the private delegate so that outside code can only subscribe or unsubscribe, while
		/// raising stays inside this class.
		/// </summary>
		internal event CacheStatusModified OnCacheStatusModified { add { _cacheStatusModified += value; } remove { _cacheStatusModified -= value; } }

		#endregion

		#region	/                 --- Controls to display ---           /

		protected System.Windows.Forms.TabControl _tabCluster;
		protected System.Windows.Forms.TabPage _tabPageAutoBalancing;
		protected System.Windows.Forms.TabPage _tabPageCluster;
		protected System.Windows.Forms.TabPage _tabPageClusterSettings;
		protected System.Windows.Forms.TabPage _tabPageEviction;
		protected System.Windows.Forms.TabPage _tabPageQIndex;
		protected System.Windows.Forms.TabPage _tabPageBackSrc;
        protected System.Windows.Forms.TabPage _tabPageCacheLoader;
        protected System.Windows.Forms.TabPage _tabConflictResolution;
        protected System.Windows.Forms.TabPage _tabDataSharing;
        protected System.Windows.Forms.TabPage _tabPageOptions;
		protected System.Windows.Forms.TabPage _tabPageSecurity;
		protected System.Windows.Forms.TabPage _tabPageCmptSerialization;
        protected System.Windows.Forms.TabPage _tabAlertsNotifications;
        /// <summary>
        /// Docked at the bottom of the form, but hidden at the end of the Load handler.
        /// </summary>
        private ExpressEditionNote expressEditionNote1;
        
		/// <summary>
		/// Each control below is created in ClusterTabbedView_Load, not in the constructor, and
		/// stays null until the form has loaded.
		/// </summary>
		protected ClusterCfgControl		    _clusterCtrl;
		protected DataCfgControl			_serverNodeCtrl; 
        protected ClusterSettingsCfgControl _clusterSettingsCtrl;
		protected AutoBalancingControl		_autoBalCtrl;
		protected ClusterEvictionCfgControl		_evictionCtrl;
		protected BackSrcCfgControl			_backSrcCtrl;
        protected CacheStartupLoaderCtrl          _cacheLoaderCtrl;
        protected BridgeConflictResolverControl _conflictResolutionControl;
        protected DataSharingControl  _dataSharingControl;
        protected QueryControl _queryIndxCtrl;
		protected OptionsCfgControl _optionsCtrl;
		protected SecurityCfgControl _securityCtrl;
		protected CmptSerializationControl _serializationCtrl;
        protected AlertsCfgCtrl _alertsNotificationCtrl;

		#endregion

		#region	/                 --- data ---           /
		/// <summary>
		/// Used to look up the editable configuration from AppManager and to decide whether the
		/// auto-balancing tab is shown.
		/// </summary>
		protected string					_clusterName;
		/// <summary>
		/// The one configuration object handed to every tab control; ResetSettings replaces it with
		/// a fresh copy.
		/// </summary>
		protected Alachisoft.GardaRia.Config.Dom.CacheServerConfig		_clusterSettings;
		/// <summary>
		/// Set from outside through ID; UpdateUI uses it as the window title and Tag.
		/// </summary>
		protected string					_id;
		/// <summary>
		/// Holds the same value as _clusterName; used to match status events and to sync the
		/// explorer selection.
		/// </summary>
		protected string                    _clusterID;
		/// <summary>
		/// Separate from MdiParent: status events come from this frame, while the tab controls and
		/// the explorer sync use MdiParent.
		/// </summary>
		private MainFrame					_parent;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;

		/// <summary>
		/// The assignment order matters: InitializeComponent reads _clusterName to decide whether
		/// to add the auto-balancing tab, and GetIcon reads _clusterSettings. parent must be
		/// non-null because the constructor subscribes to its status event.
		/// </summary>
		public ClusterTabbedView(string cluster, MainFrame parent) 
        {
            _clusterName = cluster;
            _clusterID = cluster;
            _parent = parent;
            _clusterSettings = AppManager.FindEditableCluster(_clusterName);
            //
			// Required for Windows Form Designer support
			//            
			InitializeComponent();
			
            //event subscription.
            _parent.OnCacheStatusModified += new GardaRia.ManagerApp.UI.MainFrame.CacheStatusModified(OnCacheModified);
			
            //Setting the icon for the topology type.
			Icon = GetIcon();

		}

        public System.Windows.Forms.TabControl TabView
        {
            get { return _tabCluster; }
        }

		#region /                     --- NCFLAG ---          /

		public System.Windows.Forms.TabPage SecurityTab
		{
			get{ return this._tabPageSecurity; }
		}

		#endregion


		
		/// <summary>
		/// Picks the window icon from the topology, the runtime context and the running state. For
		/// example, a topology of "Partitioned-Server" is lowercased to "partitioned-server"; with
		/// a GARDARIA context and a running cache this yields "part", and with any other context it
		/// yields "jvcache-part-dis". An unknown topology falls through to "repl".
		/// </summary>
		private Icon GetIcon()
		{
			ResourceManager resourceManager = new ResourceManager(typeof(ClusterTabbedView));
			

			switch(_clusterSettings.Cluster.Topology.ToLower())
			{
				case "replicated-server":
					// A runtime context other than GARDARIA uses the "jvcache" icon set for the same
					// topology.
					if(_clusterSettings.RuntimeContext != RtContextValue.GARDARIA)
					{
						if(_clusterSettings.IsRunning)
							return resourceManager.GetObject("jvcache-repl") as Icon;
						else
							return resourceManager.GetObject("jvcache-repl-dis") as Icon;
					}
					if(_clusterSettings.IsRunning)
						return (resourceManager.GetObject("repl") as Icon);
					return (resourceManager.GetObject("repl-dis") as Icon);
			
				case "mirror-server":
					if(_clusterSettings.RuntimeContext != RtContextValue.GARDARIA)
					{
						if(_clusterSettings.IsRunning)
							return resourceManager.GetObject("jvcache-mirror") as Icon;
						else
							return resourceManager.GetObject("jvcache-mirror-unavailable") as Icon;
					}
					if(_clusterSettings.IsRunning)
						return (resourceManager.GetObject("mirror") as Icon);
					else
						return (resourceManager.GetObject("mirror-disconnected") as Icon);

				case "partitioned-replicas-server":
					if(_clusterSettings.RuntimeContext != RtContextValue.GARDARIA)
					{
						if(_clusterSettings.IsRunning)
							return resourceManager.GetObject("jvcache-por") as Icon;
						else
							return resourceManager.GetObject("jvcache-por-disconnected") as Icon;
					}
					if(_clusterSettings.IsRunning)
						return (resourceManager.GetObject("por") as Icon);
					else
						return (resourceManager.GetObject("por-disconnected") as Icon);

				case "partitioned-server":
					if(_clusterSettings.RuntimeContext != RtContextValue.GARDARIA)
					{
						if(_clusterSettings.IsRunning)
							return resourceManager.GetObject("jvcache-part-dis") as Icon;
						else
							return resourceManager.GetObject("jvcache-part-un") as Icon;
					}
					if(_clusterSettings.IsRunning)
						return (resourceManager.GetObject("part") as Icon);
					else
						return (resourceManager.GetObject("part-dis") as Icon);
			}
			return (resourceManager.GetObject("repl") as Icon);
		}

		/// <summary>
		/// Passes MainFrame's status change on only when it concerns this cluster. Both names are
		/// lowercased before comparing, so "MyCache" matches "mycache"; events for other clusters
		/// are ignored.
		/// </summary>
		private void OnCacheModified(Config.Dom.CacheServerConfig settings)
		{
            if (settings.Name.ToLower() == _clusterID.ToLower())
            {
                if (_cacheStatusModified != null) _cacheStatusModified(settings);
            }
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Declared with new, so it hides Form.Parent only when accessed through a
		/// ClusterTabbedView reference; code that holds the form as a Control still gets the base
		/// property.
		/// </summary>
		public new MainFrame Parent
		{
			get{ return _parent; }
			set{ _parent = value; }
		}


	

		#region	/                 --- Control Designers ---           /
		/// <summary>
		/// The auto-balancing page is added to _tabCluster only for partitioned clusters, yet its
		/// control is still created and takes part in the dirty, load, save and reset calls. It is
		/// only validated by SaveSettings, though, when the page is present.
		/// </summary>
		private void InitializeComponent()
		{
            ResourceManager res_man = new ResourceManager(typeof(ClusterTabbedView));
           

			this._tabCluster = new System.Windows.Forms.TabControl();
			this._tabPageCluster = new System.Windows.Forms.TabPage();
			this._tabPageEviction = new System.Windows.Forms.TabPage();
			this._tabPageCmptSerialization = new System.Windows.Forms.TabPage();
			this._tabPageBackSrc = new System.Windows.Forms.TabPage();
            this._tabPageCacheLoader = new System.Windows.Forms.TabPage();
            this._tabConflictResolution = new System.Windows.Forms.TabPage();
            this._tabDataSharing = new System.Windows.Forms.TabPage();
			this._tabPageClusterSettings = new System.Windows.Forms.TabPage();
			this._tabPageAutoBalancing = new System.Windows.Forms.TabPage();
			this._tabPageQIndex = new System.Windows.Forms.TabPage();
			this._tabPageOptions = new System.Windows.Forms.TabPage();
			this._tabPageSecurity = new System.Windows.Forms.TabPage();
			this._tabAlertsNotifications = new System.Windows.Forms.TabPage();
            this.expressEditionNote1 = new ManagerApp.UI.Controls.ExpressEditionNote();
			this._tabCluster.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tabCluster
			// 
			this._tabCluster.AllowDrop = true;
			this._tabCluster.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this._tabCluster.Controls.Add(this._tabPageCluster);
            this._tabCluster.Controls.Add(this._tabPageClusterSettings);
			this._tabCluster.Controls.Add(this._tabPageEviction);
            if (ManagerApp.Utility.TreeViewHelper.isPartitionedCluster(_clusterName))
            {
                this._tabCluster.Controls.Add(this._tabPageAutoBalancing);
            }
			this._tabCluster.Controls.Add(this._tabPageCmptSerialization);
			this._tabCluster.Controls.Add(this._tabPageQIndex);
			this._tabCluster.Controls.Add(this._tabPageBackSrc);
			this._tabCluster.Controls.Add(this._tabPageCacheLoader);
			this._tabCluster.Controls.Add(this._tabDataSharing);
            this._tabCluster.Controls.Add(this._tabConflictResolution);
			this._tabCluster.Controls.Add(this._tabPageOptions);
			this._tabCluster.Controls.Add(this._tabPageSecurity);
			this._tabCluster.Controls.Add(this._tabAlertsNotifications);
			this._tabCluster.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabCluster.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._tabCluster.Location = new System.Drawing.Point(0, 0);
			this._tabCluster.Name = "_tabCluster";
			this._tabCluster.SelectedIndex = 0;
			this._tabCluster.Size = new System.Drawing.Size(600, 550);
			this._tabCluster.TabIndex = 0;
			this._tabCluster.SelectedIndexChanged += new System.EventHandler(this._tabCluster_SelectedIndexChanged);
			// 
			// _tabPageCluster
			// 
			this._tabPageCluster.AutoScroll = true;
			this._tabPageCluster.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageCluster.Location = new System.Drawing.Point(4, 25);
			this._tabPageCluster.Name = "_tabPageCluster";
			this._tabPageCluster.Size = new System.Drawing.Size(592, 475);
			this._tabPageCluster.TabIndex = 0;
			this._tabPageCluster.Text = "Main";
			// 
			// _tabPageEviction
			// 
			this._tabPageEviction.AutoScroll = true;
			this._tabPageEviction.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageEviction.Location = new System.Drawing.Point(4, 25);
			this._tabPageEviction.Name = "_tabPageEviction";
			this._tabPageEviction.Size = new System.Drawing.Size(592, 475);
			this._tabPageEviction.TabIndex = 3;
			this._tabPageEviction.Text = "Policies";
			// 
			// _tabPageCmptSerialization
			// 
			this._tabPageCmptSerialization.AutoScroll = true;
			this._tabPageCmptSerialization.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageCmptSerialization.Location = new System.Drawing.Point(4, 25);
			this._tabPageCmptSerialization.Name = "_tabPageCmptSerialization";
			this._tabPageCmptSerialization.Size = new System.Drawing.Size(592, 475);
			this._tabPageCmptSerialization.TabIndex = 7;
			this._tabPageCmptSerialization.Text = "Compact Serialization";
			// 
			// _tabPageBackSrc
			// 
			this._tabPageBackSrc.AutoScroll = true;
			this._tabPageBackSrc.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageBackSrc.Location = new System.Drawing.Point(4, 25);
			this._tabPageBackSrc.Name = "_tabPageBackSrc";
			this._tabPageBackSrc.Size = new System.Drawing.Size(592, 475);
			this._tabPageBackSrc.TabIndex = 4;
			this._tabPageBackSrc.Text = "Backing Source";
			// 
			// _tabPageCacheLoader
			// 
			this._tabPageCacheLoader.AutoScroll = true;
			this._tabPageCacheLoader.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageCacheLoader.Location = new System.Drawing.Point(4, 25);
            this._tabPageCacheLoader.Name = "_tabPageCacheLoader";
			this._tabPageCacheLoader.Size = new System.Drawing.Size(592, 475);
			this._tabPageCacheLoader.TabIndex = 4;
			this._tabPageCacheLoader.Text = "Cache Loader";
			// 
			// _tabDataSharing
			// 
			this._tabDataSharing.AutoScroll = true;
			this._tabDataSharing.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabDataSharing.Location = new System.Drawing.Point(4, 25);
            this._tabDataSharing.Name = "_tabDataSharing";
			this._tabDataSharing.Size = new System.Drawing.Size(592, 475);
			this._tabDataSharing.TabIndex = 5;
			this._tabDataSharing.Text = "Data Sharing";
			// 
			// _tabConflictResolution
			// 
			this._tabConflictResolution.AutoScroll = true;
			this._tabConflictResolution.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabConflictResolution.Location = new System.Drawing.Point(4, 25);
            this._tabConflictResolution.Name = "_tabConflictResolution";
			this._tabConflictResolution.Size = new System.Drawing.Size(592, 475);
			this._tabConflictResolution.TabIndex = 4;
			this._tabConflictResolution.Text = "Conflict Resolver";
			// 
			// _tabPageClusterSettings
			// 
			this._tabPageClusterSettings.AutoScroll = true;
			this._tabPageClusterSettings.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageClusterSettings.Location = new System.Drawing.Point(4, 25);
			this._tabPageClusterSettings.Name = "_tabPageClusterSettings";
			this._tabPageClusterSettings.Size = new System.Drawing.Size(592, 475);
			this._tabPageClusterSettings.TabIndex = 1;
			this._tabPageClusterSettings.Text = "Cluster Settings";
			// 
			// _tabPageQIndex
			// 
			this._tabPageQIndex.AutoScroll = true;
			this._tabPageQIndex.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageQIndex.Location = new System.Drawing.Point(4, 25);
			this._tabPageQIndex.Name = "_tabPageQIndex";
			this._tabPageQIndex.Size = new System.Drawing.Size(592, 475);
			this._tabPageQIndex.TabIndex = 6;
			this._tabPageQIndex.Text = "Query Indexes ";
			// 
			// _tabPageOptions
			// 
			this._tabPageOptions.AutoScroll = true;
			this._tabPageOptions.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageOptions.Location = new System.Drawing.Point(4, 25);
			this._tabPageOptions.Name = "_tabPageOptions";
			this._tabPageOptions.Size = new System.Drawing.Size(592, 475);
			this._tabPageOptions.TabIndex = 7;
			this._tabPageOptions.Text = "Options";
			// 
			// _tabPageSecurity
			// 
			this._tabPageSecurity.AutoScroll = true;
			this._tabPageSecurity.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageSecurity.Name = "_tabPageSecurity";
			this._tabPageSecurity.Size = new System.Drawing.Size(592, 475);
			this._tabPageSecurity.Text = "Security";
			// 
			// _tabPageAutoBalancing
			// 
			this._tabPageAutoBalancing.AutoScroll = true;
			this._tabPageAutoBalancing.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageAutoBalancing.Location = new System.Drawing.Point(4, 25);
			this._tabPageAutoBalancing.Name = "_tabPageAutoBalancing";
			this._tabPageAutoBalancing.Size = new System.Drawing.Size(592, 475);
			this._tabPageAutoBalancing.TabIndex = 3;
			this._tabPageAutoBalancing.Text = "Auto Load Balancing";
			// 
			// _tabAlertsNotifications
			// 
			this._tabAlertsNotifications.AutoScroll = true;
			this._tabAlertsNotifications.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabAlertsNotifications.Name = "_tabAlertsNotifications";
			this._tabAlertsNotifications.Size = new System.Drawing.Size(592, 475);
			this._tabAlertsNotifications.Text = "Alerts";
			// 
			// expressEditionNote1
			// 
			this.expressEditionNote1.Location = new System.Drawing.Point(0, 209);
			this.expressEditionNote1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.expressEditionNote1.Name = "expressEditionNote1";
			this.expressEditionNote1.Size = new System.Drawing.Size(343, 30);
			this.expressEditionNote1.TabIndex = 12;

			// 
			// ClusterTabbedView
			// 
		    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(600, 504);
			this.Controls.Add(this._tabCluster);
            this.Controls.Add(this.expressEditionNote1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ClusterTabbedView";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new EventHandler(ClusterTabbedView_Load);
			this._tabCluster.ResumeLayout(false);
			this.Activated += ClusterTabbedView_Activated;
			this.ResumeLayout(false);

		}
		#endregion


     

        /// <summary>
        /// Keeps the explorer tree in step with the active MDI child; this assumes MdiParent is a
        /// MainFrame.
        /// </summary>
        void ClusterTabbedView_Activated(object sender, EventArgs e)
        {
            ((MainFrame)MdiParent).SynchronizeExplorerSelection(_clusterID);
        }
		
		/// <summary>
		/// Builds every tab control around the shared _clusterSettings, gives some of them the MDI
		/// parent as MainWindow, and places each one in its page. It finishes with LoadNewSettings,
		/// which fills the controls and sets the title through UpdateUI.
		/// </summary>
		protected virtual void ClusterTabbedView_Load(object sender, System.EventArgs e)
		{
            _clusterCtrl = new ClusterCfgControl(_clusterID, _clusterSettings, this);
			_serverNodeCtrl = new DataCfgControl(_clusterSettings, this);
            _clusterSettingsCtrl = new ClusterSettingsCfgControl(_clusterID, _clusterSettings, this);
			_evictionCtrl = new ClusterEvictionCfgControl(_clusterSettings, this);
            _autoBalCtrl = new AutoBalancingControl(_clusterSettings, this);
			_backSrcCtrl = new BackSrcCfgControl(_clusterSettings, this);
			_backSrcCtrl.MainWindow = (MainFrame)this.MdiParent;
			_cacheLoaderCtrl = new CacheStartupLoaderCtrl(_clusterSettings, this);
            _conflictResolutionControl = new BridgeConflictResolverControl(_clusterSettings, this);
            _dataSharingControl = new DataSharingControl(_clusterSettings, this);
            _alertsNotificationCtrl = new AlertsCfgCtrl(_clusterSettings, this);
            _alertsNotificationCtrl.MainWindow = (MainFrame)this.MdiParent;
			// A chained assignment that gives all three controls the same MainFrame.
			_clusterCtrl.MainWindow = _evictionCtrl.MainWindow = _serverNodeCtrl.MainWindow = (MainFrame)this.MdiParent;
			_queryIndxCtrl = new QueryControl(_clusterSettings, this);

			_optionsCtrl = new OptionsCfgControl(_clusterSettings, true, this);
			_optionsCtrl.MainWindow = (MainFrame)this.MdiParent;
			_securityCtrl = new SecurityCfgControl(_clusterSettings, this);
			_securityCtrl.MainWindow = (MainFrame)this.MdiParent;
			_serializationCtrl =new CmptSerializationControl(_clusterSettings,this);
            _serializationCtrl.MainWindow = (MainFrame)this.MdiParent;

            _tabPageCluster.Controls.Add(_clusterCtrl);
			_tabPageClusterSettings.Controls.Add(_clusterSettingsCtrl);
			_tabPageEviction.Controls.Add(_evictionCtrl);
			_tabPageAutoBalancing.Controls.Add(_autoBalCtrl);
			_tabPageBackSrc.Controls.Add(_backSrcCtrl);
            _tabPageCacheLoader.Controls.Add(_cacheLoaderCtrl);
            _tabConflictResolution.Controls.Add(_conflictResolutionControl);
            _tabDataSharing.Controls.Add(_dataSharingControl);
            _tabPageQIndex.Controls.Add(_queryIndxCtrl);
			_tabPageOptions.Controls.Add(_optionsCtrl);
			_tabPageSecurity.Controls.Add(_securityCtrl);
			_tabPageCmptSerialization.Controls.Add(_serializationCtrl);
			_tabAlertsNotifications.Controls.Add(_alertsNotificationCtrl);
            
			
			//to show scroll bar for mainview and eviction policy view
			this.AutoScroll = true;
			_tabPageCluster.AutoScroll = true;
			_tabPageClusterSettings.AutoScroll = true;
			_tabPageCacheLoader.AutoScroll = true;
			_conflictResolutionControl.AutoScroll = true;
            _dataSharingControl.AutoScroll = true;
			_tabPageQIndex.AutoScroll = true;
			_tabPageBackSrc.AutoScroll = true;
			_tabPageEviction.AutoScroll = true;
			_tabPageAutoBalancing.AutoScroll = true;
			_tabPageOptions.AutoScroll = true;
			_tabPageSecurity.AutoScroll = true;
			_tabPageCmptSerialization.AutoScroll = true;
			_tabAlertsNotifications.AutoScroll = true;
            _dataSharingControl.AutoScroll = true;
            _conflictResolutionControl.AutoScroll = true;
			// Must run after every control exists, because it calls into each one.
			LoadNewSettings();
			expressEditionNote1.Visible = false;
            _tabCluster.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Switches auto-scroll on for only a subset of the pages; the Policies, auto-balancing,
		/// options, security, serialization and loader pages are not affected.
		/// </summary>
		protected void SetTagPageAutoScrollOn()
		{
			_tabPageCluster.AutoScroll = true;
			_tabPageClusterSettings.AutoScroll = true;
			_tabPageQIndex.AutoScroll = true;
			_tabPageBackSrc.AutoScroll = true;
			_tabAlertsNotifications.AutoScroll = true;
			_tabDataSharing.AutoScroll = true;
			_tabConflictResolution.AutoScroll = true;
		}
		/// <summary>
		/// Mirrors SetTagPageAutoScrollOn for the same subset of pages.
		/// </summary>
		protected void SetTagPageAutoScrollOff()
		{
			_tabPageCluster.AutoScroll = false;
			_tabPageClusterSettings.AutoScroll = false;
			_tabPageQIndex.AutoScroll = false;
			_tabPageBackSrc.AutoScroll = false;
			_tabAlertsNotifications.AutoScroll = false;
			_tabDataSharing.AutoScroll = false;
			_tabConflictResolution.AutoScroll = false;
		}

		#region	/                 --- IView ---           /
		/// <summary>
		/// Getting the value reports true if any control is dirty; setting it pushes the same flag
		/// to every control. Both throw before Load because the controls are still null.
		/// </summary>
		public virtual bool IsDirty
		{
			get
			{ 
                return (_serverNodeCtrl.IsDirty 
					|| _evictionCtrl.IsDirty || _clusterCtrl.IsDirty
					|| _backSrcCtrl.IsDirty || _alertsNotificationCtrl.IsDirty || _conflictResolutionControl.IsDirty 
                    || _dataSharingControl.IsDirty || _queryIndxCtrl.IsDirty || _optionsCtrl.IsDirty
					|| _serializationCtrl.IsDirty
					|| _autoBalCtrl.IsDirty || _clusterSettingsCtrl.IsDirty || _securityCtrl.IsDirty || _cacheLoaderCtrl.IsDirty); 
			}
			set
			{ 
				_clusterCtrl.IsDirty = value;
				_serverNodeCtrl.IsDirty = value;
				_evictionCtrl.IsDirty = value;
				_autoBalCtrl.IsDirty = value;
				_backSrcCtrl.IsDirty = value;
                _alertsNotificationCtrl.IsDirty = value;
                _conflictResolutionControl.IsDirty = value;
                _dataSharingControl.IsDirty = value;
				_queryIndxCtrl.IsDirty = value;
				_optionsCtrl.IsDirty = value;
				_serializationCtrl.IsDirty = value;
				_clusterSettingsCtrl.IsDirty = value;
				_securityCtrl.IsDirty = value;
				_cacheLoaderCtrl.IsDirty = value;
			}		
		}

		public string ID
		{
			get{ return _id; }
			set{ _id = value; }
		}

		/// <summary>
		/// Appends "*" to the title when any tab is dirty. An in-proc cache that is not running
		/// switches the main control to its in-proc layout; an out-of-proc cache switches it to
		/// out-of-proc; an in-proc cache that is running leaves it as it is.
		/// </summary>
		public void UpdateUI()
		{
			if (IsDirty)
				this.Text = this.ID + "*";
			else
				this.Text = this.ID;
			this.Tag = this.ID;
			if(_clusterSettings.InProc == true && _clusterSettings.IsRunning == false)
				_clusterCtrl.ShowInProc();
			else if (_clusterSettings.InProc == false)
				_clusterCtrl.ShowOutProc();
		}

		/// <summary>
		/// Every control reloads from the shared configuration, then UpdateUI refreshes the title.
		/// </summary>
		public virtual void LoadNewSettings()
		{
			_clusterCtrl.LoadNewSettings();
			_serverNodeCtrl.LoadNewSettings();
			_evictionCtrl.LoadNewSettings();
			_autoBalCtrl.LoadNewSettings();
			_backSrcCtrl.LoadNewSettings();
			_cacheLoaderCtrl.LoadNewSettings();
			_conflictResolutionControl.LoadNewSettings();
			_dataSharingControl.LoadNewSettings();
			_queryIndxCtrl.LoadNewSettings();
			_optionsCtrl.LoadNewSettings();
			_serializationCtrl.LoadNewSettings();
			_clusterSettingsCtrl.LoadNewSettings();
			_securityCtrl.LoadNewSettings();
			_alertsNotificationCtrl.LoadNewSettings();
			UpdateUI();
		}

		/// <summary>
		/// Runs in two passes. First, every ViewTab on every page currently in the tab control
		/// validates its input; the first InvalidUserInputException focuses the form, selects the
		/// failing page and rethrows, so nothing is saved. Only if all pages pass are the dirty
		/// controls saved, and clean ones are skipped.
		/// </summary>
		public virtual void SaveSettings()
		{
			foreach (TabPage tabPage in _tabCluster.TabPages)
			{
				foreach (Control control in tabPage.Controls)
				{
					try
					{
						if (control is ViewTab)
							((ViewTab)control).ValidateUserInput();
					}
					catch (InvalidUserInputException excep)
					{
						Focus();
						_tabCluster.SelectedTab = tabPage;
						throw excep;
					}
					catch (System.Exception exception)
					{
						throw exception;
					}
				}
			}
	
            if (_clusterCtrl.IsDirty)				_clusterCtrl.SaveSettings();
			if (_serverNodeCtrl.IsDirty)			_serverNodeCtrl.SaveSettings();
			if (_evictionCtrl.IsDirty)				_evictionCtrl.SaveSettings();
			if (_autoBalCtrl.IsDirty)				_autoBalCtrl.SaveSettings();
			if (_backSrcCtrl.IsDirty)				_backSrcCtrl.SaveSettings();
			if(_conflictResolutionControl.IsDirty)
			{
				_conflictResolutionControl.SaveSettings();
			}
            if (_dataSharingControl.IsDirty)			_dataSharingControl.SaveSettings();
			if (_queryIndxCtrl.IsDirty)				_queryIndxCtrl.SaveSettings();
			if (_optionsCtrl.IsDirty)				_optionsCtrl.SaveSettings();
			if (_serializationCtrl.IsDirty)
			{
				_serializationCtrl.SaveSettings(); 
			}
			if (_clusterSettingsCtrl.IsDirty)		_clusterSettingsCtrl.SaveSettings();
			if (_securityCtrl.IsDirty)				_securityCtrl.SaveSettings();
			if (_alertsNotificationCtrl.IsDirty)	_alertsNotificationCtrl.SaveSettings();
			if (_cacheLoaderCtrl.IsDirty)           _cacheLoaderCtrl.SaveSettings();
			UpdateUI();
		}
		#endregion

		public void ShowClusterCfg()
		{
			_tabCluster.SelectedTab = _tabPageCluster;
		}

		public void ShowServerNoderCfg()
		{
			_tabCluster.SelectedTab = _tabPageClusterSettings;
		}

		public void ShowClientNodeCfg()
		{
		}

		/// <summary>
		/// First re-raises the status event with a freshly looked-up, non-editable config if one is
		/// found and there is a subscriber. When started is true, only the main control is told;
		/// otherwise every control reloads from the shared editable settings.
		/// </summary>
		public virtual void Refresh(bool started)
		{
			if(_clusterSettings != null && _cacheStatusModified != null)
			{
				Config.Dom.CacheServerConfig cluster = AppManager.FindCluster(_clusterSettings.Name);
                if (cluster != null) _cacheStatusModified(cluster);
			}

			if(started)
				_clusterCtrl.ClusterStarted(started);
			else{
				_clusterCtrl.LoadNewSettings();
				_serverNodeCtrl.LoadNewSettings();
				_evictionCtrl.LoadNewSettings();
				_autoBalCtrl.LoadNewSettings();
				_queryIndxCtrl.LoadNewSettings();
                _backSrcCtrl.LoadNewSettings();
				_conflictResolutionControl.LoadNewSettings();
				_dataSharingControl.LoadNewSettings();
				_optionsCtrl.LoadNewSettings();
				_serializationCtrl.LoadNewSettings();
				_clusterSettingsCtrl.LoadNewSettings(); 
				_securityCtrl.LoadNewSettings();
				_alertsNotificationCtrl.LoadNewSettings();
				_cacheLoaderCtrl.LoadNewSettings();
			}
			
			UpdateUI();
		}
		
		/// <summary>
		/// Discards edits by fetching a new editable config, handing it to every control, and then
		/// reloading them all, which also clears the "*" through UpdateUI.
		/// </summary>
		public virtual void ResetSettings()
		{
			_clusterSettings = AppManager.FindEditableCluster(_clusterName);
			_clusterCtrl.ResetSettings(_clusterSettings);
			_serverNodeCtrl.ResetSettings(_clusterSettings);
			_evictionCtrl.ResetSettings(_clusterSettings);
			_autoBalCtrl.ResetSettings(_clusterSettings);
			_backSrcCtrl.ResetSettings(_clusterSettings);
			_conflictResolutionControl.ResetSettings(_clusterSettings);
            _dataSharingControl.ResetSettings(_clusterSettings);
			_queryIndxCtrl.ResetSettings(_clusterSettings);
			_optionsCtrl.ResetSettings(_clusterSettings);
			_serializationCtrl.ResetSettings(_clusterSettings);
			_clusterSettingsCtrl.ResetSettings(_clusterSettings);
			_securityCtrl.ResetSettings(_clusterSettings);
			_alertsNotificationCtrl.ResetSettings(_clusterSettings);
			_cacheLoaderCtrl.ResetSettings(_clusterSettings);
			LoadNewSettings();
		}

		/// <summary>
		/// When the view is dirty, Yes first asks MainFrame to save; if that returns false, the
		/// close is cancelled, and if it succeeds, this view saves too. A validation error shows a
		/// message and keeps the form open. No closes without saving; Cancel keeps the form open.
		/// </summary>
		protected void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (IsDirty)
			{

				DialogResult dResult = MessageBox.Show(this, "Do you want to save the changes you made to " + _clusterSettings.Name + "?", "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

				if (dResult == DialogResult.Yes)
				{
					if (((MainFrame)this.MdiParent).SaveSettings())
					{
						try 
						{
							SaveSettings();
						}
						catch(InvalidUserInputException exception)
						{
							Utility.UIShell.ErrorBox(this, exception.Message);
							e.Cancel = true;
						}
					}
					else
						e.Cancel = true;
				}
				else if (dResult == DialogResult.Cancel)
					e.Cancel = true;
			}
		}

        protected void _tabCluster_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
	}
}
