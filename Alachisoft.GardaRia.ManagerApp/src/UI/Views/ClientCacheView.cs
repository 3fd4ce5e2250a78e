/*
 * An MDI child form for editing one client cache's configuration at one node, with the settings
 * split across tabs that each hold a settings control. The constructor fetches an editable copy of
 * the cache through AppManager and also collects the editable copies of the same cache on the
 * cluster's client nodes. The Load handler then creates six settings controls, all bound to that
 * one copy, and LoadNewSettings copies their sections onto every client node copy. The IView
 * members (IsDirty, SaveSettings, ResetSettings, Refresh) fan out to all six controls, so they
 * depend on Load having run first. Status changes raised by MainFrame are filtered by cluster id
 * and passed on through this view's own event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Exceptions;
using Alachisoft.GardaRia.ManagerApp.UI.Configuration;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs;
using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientCacheView;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Runtime.Caching;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
    /// <summary>
    /// Summary description for ClientCacheView.
    /// </summary>
    internal class ClientCacheView : System.Windows.Forms.Form, IView
    {
        #region / Data Members / 

        /// <summary>
        /// Only the Main, Policies, Options and Alerts pages are added to this tab control in
        /// InitializeComponent; the data sharing and compact serialization pages are created but
        /// never placed on it.
        /// </summary>
        private System.Windows.Forms.TabControl _tabCache;
        private System.Windows.Forms.TabPage _tabPageCache;
        private System.Windows.Forms.TabPage _tabPageEviction;
        private System.Windows.Forms.TabPage _tabPageOptions;
        private System.Windows.Forms.TabPage _tabPageDataSharing;
        private System.Windows.Forms.TabPage _tabPageCmptSerialization;
        private System.Windows.Forms.TabPage _tabAlertNotification;

        /// <summary>
        /// These are created in the Load handler, not in the constructor, so they stay null until
        /// the form has loaded.
        /// </summary>
        private ClientCacheCfgControl _clientCacheCtrl;
        private EvictionCfgControl _evictionCtrl;
        private DataSharingControl _dataSharingCtrl;
        private CmptSerializationControl _serializationCtrl;
        private ClientCacheOptionsCfgCtrl _optionsCfgCtrl;
        private AlertsCfgCtrl _alertNotificationCtrl;

        /// <summary>
        /// Editable configuration of this client cache at _atNode, shared by all six controls;
        /// ResetSettings replaces it with a freshly fetched copy.
        /// </summary>
        private CacheServerConfig _localCache;
        /// <summary>
        /// Runtime context given to the constructor, kept so that ResetSettings can fetch the cache
        /// again with the same context.
        /// </summary>
        private RtContextValue _viewRtContext;
        private ExpressEditionNote expressEditionNote1;
        private string _atNode;
        private string _cacheName;
        private string _id;
        private MainFrame _parent;
        /// <summary>
        /// Editable copies of the same cache on each client node that could be looked up; nodes
        /// whose lookup threw are left out, so this can hold fewer entries than the cluster has
        /// client nodes.
        /// </summary>
        private List<CacheServerConfig> _clientNodes = new List<CacheServerConfig>();

        // cluster id.
        private string _clusterId;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        internal delegate void CacheStatusModified(CacheServerConfig settings);
        /// <summary>
        /// Has subscribers only through the accessor below; OnCacheModified and Refresh raise it
        /// after checking it is not null.
        /// </summary>
        private event CacheStatusModified _cacheStatusModified;
        internal event CacheStatusModified OnCacheStatusModified
        {
            add { _cacheStatusModified += value; }
            remove { _cacheStatusModified -= value; }
        }


        #endregion
        #region / Constructors / 

        /// <summary>
        /// InitializeComponent runs first so the designer fields exist; if a lookup throws, the
        /// exception propagates before the handler below is attached to the parent's event.
        /// </summary>
        public ClientCacheView(string localCache, string atNode, MainFrame parent, string clusterId, RtContextValue rtContext)
        {

			InitializeComponent();

            this._cacheName = localCache;
            this._clusterId = clusterId;

            try
            {
                this._localCache = AppManager.FindEditableLocalCache(localCache, atNode, rtContext);
                FindClientNodes();
            }
            catch (Exception e)
            {
                throw;
            }

            this._atNode = atNode;
			this._parent = parent;
			this._parent.OnCacheStatusModified += new MainFrame.CacheStatusModified(OnCacheModified);
            _viewRtContext = rtContext;
        }

        /// <summary>
        /// Fills _clientNodes with the editable settings of this client cache on every client node
        /// of the cluster, as the document now holds them.
        /// </summary>
        private void FindClientNodes()
        {
            // Cleared first so that a call from ResetSettings replaces the entries instead of
            // adding a second set.
            this._clientNodes.Clear();
            CacheServerConfig cluster = AppManager.FindCluster(_clusterId);
            if (cluster.ClientNodes != null && cluster.ClientNodes.Nodes != null)
            {
                foreach (ClientNode node in cluster.ClientNodes.Nodes)
                {
                    // A failed lookup on one node is swallowed so the remaining nodes are still
                    // collected; the list keeps the order of cluster.ClientNodes.Nodes.
                    try
                    {
                        this._clientNodes.Add(AppManager.FindEditableLocalCache(_cacheName, node.Name,
                            node.ClientRuntimeContext));
                    }catch (Exception ex)
                    {
                    }
                }
            }
        }


        /// <summary>
        /// Handler for MainFrame's status event; it passes an event on only when it concerns this
        /// view's cluster.
        /// </summary>
        private void OnCacheModified(CacheServerConfig settings)
        {
            // The comparison ignores case through ToLower, so settings named "Cluster1" match a
            // _clusterId of "cluster1".
            if (settings.Name.ToLower() == _clusterId.ToLower())
            {
                if (_cacheStatusModified != null)
                    this._cacheStatusModified(settings);
            }
        }

		#endregion

        #region / Windows Form Designer generated code / 
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing is true; the base class always
			// gets the call.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientCacheView));
            this._tabCache = new System.Windows.Forms.TabControl();
            this._tabPageCache = new System.Windows.Forms.TabPage();
            this._tabPageEviction = new System.Windows.Forms.TabPage();
            this._tabPageCmptSerialization = new System.Windows.Forms.TabPage();
            this._tabPageDataSharing = new System.Windows.Forms.TabPage();
            this._tabPageOptions = new System.Windows.Forms.TabPage();
            this._tabAlertNotification = new System.Windows.Forms.TabPage();
            this.expressEditionNote1 = new Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote();
            this._tabCache.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCache
            // 
            this._tabCache.AllowDrop = true;
            this._tabCache.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this._tabCache.Controls.Add(this._tabPageCache);
            this._tabCache.Controls.Add(this._tabPageEviction);
      
            this._tabCache.Controls.Add(this._tabPageOptions);
            this._tabCache.Controls.Add(this._tabAlertNotification);
            this._tabCache.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tabCache.Location = new System.Drawing.Point(0, 0);
            this._tabCache.Name = "_tabCache";
            this._tabCache.SelectedIndex = 0;
            this._tabCache.Size = new System.Drawing.Size(610, 418);
            this._tabCache.TabIndex = 0;
            // 
            // tabPageCache
            // 
            this._tabPageCache.AutoScroll = true;
            this._tabPageCache.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageCache.Location = new System.Drawing.Point(4, 25);
            this._tabPageCache.Name = "_tabPageCache";
            this._tabPageCache.Size = new System.Drawing.Size(602, 389);
            this._tabPageCache.TabIndex = 0;
            this._tabPageCache.Text = "Main";
            this._tabPageCache.UseVisualStyleBackColor = true;
            // 
            // tabPageEviction
            // 
            this._tabPageEviction.AutoScroll = true;
            this._tabPageEviction.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageEviction.Location = new System.Drawing.Point(4, 25);
            this._tabPageEviction.Name = "_tabPageEviction";
            this._tabPageEviction.Size = new System.Drawing.Size(602, 389);
            this._tabPageEviction.TabIndex = 1;
            this._tabPageEviction.Text = "Policies";
            this._tabPageEviction.UseVisualStyleBackColor = true;
      
            // 
            // _tabPageCmptSerialization
            // 
            this._tabPageCmptSerialization.AutoScroll = true;
            this._tabPageCmptSerialization.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageCmptSerialization.Location = new System.Drawing.Point(4, 25);
            this._tabPageCmptSerialization.Name = "_tabPageCmptSerialization";
            this._tabPageCmptSerialization.Size = new System.Drawing.Size(602, 389);
            this._tabPageCmptSerialization.TabIndex = 5;
            this._tabPageCmptSerialization.Text = "Compact Serialization";
            this._tabPageCmptSerialization.UseVisualStyleBackColor = true;
            // 
            // _tabPageDataSharing
            // 
            this._tabPageDataSharing.AutoScroll = true;
            this._tabPageDataSharing.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageDataSharing.Location = new System.Drawing.Point(4, 25);
            this._tabPageDataSharing.Name = "_tabPageDataSharing";
            this._tabPageDataSharing.Padding = new System.Windows.Forms.Padding(3);
            this._tabPageDataSharing.Size = new System.Drawing.Size(602, 389);
            this._tabPageDataSharing.TabIndex = 6;
            this._tabPageDataSharing.Text = "Data Sharing";
            this._tabPageDataSharing.UseVisualStyleBackColor = true;
            // 
            // tabPageOptions
            // 
            this._tabPageOptions.AutoScroll = true;
            this._tabPageOptions.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageOptions.Location = new System.Drawing.Point(4, 25);
            this._tabPageOptions.Name = "_tabPageOptions";
            this._tabPageOptions.Size = new System.Drawing.Size(602, 389);
            this._tabPageOptions.TabIndex = 7;
            this._tabPageOptions.Text = "Options";
            this._tabPageOptions.UseVisualStyleBackColor = true;
            // 
            // expressEditionNote1
            // 
            this.expressEditionNote1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.expressEditionNote1.Location = new System.Drawing.Point(0, 418);
            this.expressEditionNote1.Name = "expressEditionNote1";
            this.expressEditionNote1.Size = new System.Drawing.Size(610, 30);
            this.expressEditionNote1.TabIndex = 12;
            // 
            // _tabAlertNotification
            // 
            this._tabAlertNotification.AutoScroll = true;
            this._tabAlertNotification.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabAlertNotification.Name = "_tabAlertsNotifications";
            this._tabAlertNotification.Size = new System.Drawing.Size(592, 475);
            this._tabAlertNotification.Text = "Alerts";
            // 
            // ClientCacheView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(610, 448);
            this.Controls.Add(this._tabCache);
            this.Controls.Add(this.expressEditionNote1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ClientCacheView";
            this.Load += new System.EventHandler(this.LocalCacheView_Load);
            this.Activated += new System.EventHandler(this.LocalCacheView_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this._tabCache.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Keeps the explorer tree in step with the active window; the cast needs the MDI parent to
        /// be a MainFrame.
        /// </summary>
        private void LocalCacheView_Activated(object sender, System.EventArgs e)
        {
            ((MainFrame)MdiParent).SynchronizeExplorerSelection(_clusterId, _cacheName);
        }

       
        private void LocalCacheView_Load(object sender, System.EventArgs e)
        {
            // All controls are built against the same _localCache object, so an edit saved by one
            // control is seen by the others.
            _clientCacheCtrl = new ClientCacheCfgControl(_localCache,_atNode, this);
            _evictionCtrl = new EvictionCfgControl(_localCache, this);
            _optionsCfgCtrl = new ClientCacheOptionsCfgCtrl(_localCache, false, this);
            _dataSharingCtrl = new DataSharingControl(_localCache, this);
            _serializationCtrl = new CmptSerializationControl(_localCache, this);
            // These two controls are hidden and put on no tab page, yet they still take part in
            // IsDirty, SaveSettings, LoadNewSettings, ResetSettings and Refresh.
            _serializationCtrl.Visible = _dataSharingCtrl.Visible = false;

            // The chained assignment gives the five controls above the same MainFrame reference.
            _serializationCtrl.MainWindow = _dataSharingCtrl.MainWindow = _optionsCfgCtrl.MainWindow = _evictionCtrl.MainWindow = _clientCacheCtrl.MainWindow = (MainFrame)MdiParent;

           _alertNotificationCtrl = new AlertsCfgCtrl(_localCache, this);
            _alertNotificationCtrl.MainWindow = (MainFrame)MdiParent;
            // The alerts control is set up separately with the check-box layout meant for local
            // and client caches.
            _alertNotificationCtrl.SetCheckBoxVisibleForLocalAndCLientCache();
            _tabAlertNotification.Controls.Add(_alertNotificationCtrl);

            // Add controls onto their respective tabs.
			_tabPageCache.Controls.Add(_clientCacheCtrl);
			_tabPageEviction.Controls.Add(_evictionCtrl);
			_tabPageOptions.Controls.Add(_optionsCfgCtrl);

             this.AutoScroll = true;
             _tabPageCache.AutoScroll = true;
             _tabPageOptions.AutoScroll = true;
             _tabAlertNotification.AutoScroll = true;

            // Must run after every control exists, because LoadNewSettings calls into all six of
            // them.
            LoadNewSettings();

            expressEditionNote1.Visible = false;
            _tabCache.Dock = DockStyle.Fill;
        }
        #endregion

        #region / IView Interface Impl / 

        /// <summary>
        /// The getter is true when any of the six controls is dirty; the setter writes the same
        /// flag to all six. Both need the controls built by the Load handler.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                bool bDirty = _clientCacheCtrl.IsDirty || _evictionCtrl.IsDirty || _optionsCfgCtrl.IsDirty ||
                              _serializationCtrl.IsDirty || _dataSharingCtrl.IsDirty || _alertNotificationCtrl.IsDirty;
                return bDirty;
            }

            set
            {
                _clientCacheCtrl.IsDirty = value;
                _evictionCtrl.IsDirty = value;
                _optionsCfgCtrl.IsDirty = value;
                _dataSharingCtrl.IsDirty = value;
                _serializationCtrl.IsDirty = value;
                _alertNotificationCtrl.IsDirty = value;
            }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public MainFrame Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// The title shows the ID with a trailing "*" while any control is dirty: for an ID of
        /// "cache1" that becomes "cache1*", and "cache1" once clean.
        /// </summary>
        public void UpdateUI()
        {
            if (IsDirty)
                this.Text = this.ID + "*";
            else
                this.Text = this.ID;

            // For opening the selected cache view on node...
            this.Tag = this.ID;
        }

        /// <summary>
        /// Each control reloads from its settings first; then every client node copy is given the
        /// control values, so the node copies match what the view shows.
        /// </summary>
        public void LoadNewSettings()
        {
            _clientCacheCtrl.LoadNewSettings();
            _evictionCtrl.LoadNewSettings();
            _optionsCfgCtrl.LoadNewSettings();
            _dataSharingCtrl.LoadNewSettings();
            _serializationCtrl.LoadNewSettings();
            _alertNotificationCtrl.LoadNewSettings();

            if (_clientNodes != null)
            {
                foreach (CacheServerConfig cacheSetting in _clientNodes)
                {
                    // Storage, eviction, cleanup, log, perf counter and compression sections are
                    // cloned so each node copy owns its own objects, while InProc is a plain
                    // value.
                    cacheSetting.Storage = (Storage)_clientCacheCtrl.CacheSettings.Storage.Clone();
                    cacheSetting.InProc = _clientCacheCtrl.CacheSettings.InProc;

                    cacheSetting.EvictionPolicy = (EvictionPolicy)_evictionCtrl.CacheSettings.EvictionPolicy.Clone();
                    cacheSetting.Cleanup = (Cleanup)_evictionCtrl.CacheSettings.Cleanup.Clone();

                    cacheSetting.Log = (Log)_optionsCfgCtrl.CacheSettings.Log.Clone();
                    cacheSetting.PerfCounters = (PerfCounters)_optionsCfgCtrl.CacheSettings.PerfCounters.Clone();
                    cacheSetting.Compression = (Compression)_optionsCfgCtrl.CacheSettings.Compression.Clone();
                    // When there is no SQL dependency configuration, the node copies keep whatever
                    // they held before.
                    if (_optionsCfgCtrl.CacheSettings.SQLDependencyConfig != null)
                    {
                        // Calls clone in the data member to avoid cross references
                        cacheSetting.SQLDependencyConfig = (SQLDependencyConfig)_optionsCfgCtrl.CacheSettings.SQLDependencyConfig.Clone();
                    }

                    // DataSharing and CompactSerialization are assigned without Clone, unlike the
                    // sections above.
                    cacheSetting.DataSharing = _dataSharingCtrl.Settings.DataSharing;
                    cacheSetting.CompactSerialization = _serializationCtrl.Settings.CompactSerialization;
                    
                }
            }
           
            UpdateUI();
        }

        /// <summary>
        /// Validates every ViewTab control on the pages in _tabCache before saving anything; the
        /// first invalid input focuses the form, selects its tab and rethrows, so no control saves
        /// in that case.
        /// </summary>
        public void SaveSettings()
        {
            foreach (TabPage tabPage in _tabCache.TabPages)
            {
                foreach (Control control in tabPage.Controls)
                {
                    try
                    {
                        if (control is ViewTab)
                            ((ViewTab)control).ValidateUserInput();
                    }
                    catch (InvalidUserInputException e)
                    {
                        this.Focus();

                        _tabCache.SelectedTab = tabPage;
                        throw e;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }

            // Only dirty controls save, in a fixed order, once all validation has passed.
            if (_clientCacheCtrl.IsDirty)
                _clientCacheCtrl.SaveSettings();

            if (_evictionCtrl.IsDirty)
                _evictionCtrl.SaveSettings();

            if (_optionsCfgCtrl.IsDirty)
                _optionsCfgCtrl.SaveSettings();

            if (_dataSharingCtrl.IsDirty)
                _dataSharingCtrl.SaveSettings();

            if (_serializationCtrl.IsDirty)
                _serializationCtrl.SaveSettings();

            if (_alertNotificationCtrl.IsDirty)
                _alertNotificationCtrl.SaveSettings();

            // After saving, the same section copy as in LoadNewSettings brings the client node
            // copies up to date with the saved values.
            if (_clientNodes != null)
            {
                foreach (CacheServerConfig cacheSetting in _clientNodes)
                {
                    cacheSetting.Storage = (Storage)_clientCacheCtrl.CacheSettings.Storage.Clone();
                    cacheSetting.InProc = _clientCacheCtrl.CacheSettings.InProc;

                    cacheSetting.EvictionPolicy = (EvictionPolicy)_evictionCtrl.CacheSettings.EvictionPolicy.Clone();
                    cacheSetting.Cleanup = (Cleanup)_evictionCtrl.CacheSettings.Cleanup.Clone();

                    cacheSetting.Log = (Log)_optionsCfgCtrl.CacheSettings.Log.Clone();
                    cacheSetting.PerfCounters = (PerfCounters)_optionsCfgCtrl.CacheSettings.PerfCounters.Clone();
                    cacheSetting.Compression = (Compression)_optionsCfgCtrl.CacheSettings.Compression.Clone();
                    if (_optionsCfgCtrl.CacheSettings.SQLDependencyConfig != null)
                    {
                        // Calls clone in the data member to avoid cross references
                        cacheSetting.SQLDependencyConfig = (SQLDependencyConfig)_optionsCfgCtrl.CacheSettings.SQLDependencyConfig.Clone();
                    }
                    cacheSetting.DataSharing = _dataSharingCtrl.Settings.DataSharing;
                    cacheSetting.CompactSerialization = _serializationCtrl.Settings.CompactSerialization;
                }
            }
            // The title's "*" depends on the dirty flags as the controls' own SaveSettings left
            // them; this method does not clear IsDirty itself.
            UpdateUI();
        }

        /// <summary>
        /// Fetches the cache again, rebinds every control to the new object, updates the client
        /// node copies, and then reloads everything through LoadNewSettings.
        /// </summary>
        public void ResetSettings()
        {
            try
            {
                _localCache = AppManager.FindEditableLocalCache(_cacheName, _atNode, this._viewRtContext);
                // The reset put new copies in the document on the client nodes too.
                FindClientNodes();
            }
            catch (Exception e)
            {
                throw;
            }

            // Each control gets the new _localCache object; before this they still point at the
            // copy that was just replaced.
            _clientCacheCtrl.ResetSettings(_localCache);
            _optionsCfgCtrl.ResetSettings(_localCache);
            _evictionCtrl.ResetSettings(_localCache);
            _dataSharingCtrl.ResetSettings(_localCache);
            _serializationCtrl.ResetSettings(_localCache);
            _alertNotificationCtrl.ResetSettings(_localCache);

            if (_clientNodes != null)
            {
                foreach (CacheServerConfig cacheSetting in _clientNodes)
                {
                    cacheSetting.Storage = (Storage)_clientCacheCtrl.CacheSettings.Storage.Clone();
                    cacheSetting.InProc = _clientCacheCtrl.CacheSettings.InProc;

                    cacheSetting.EvictionPolicy = (EvictionPolicy)_evictionCtrl.CacheSettings.EvictionPolicy.Clone();
                    cacheSetting.Cleanup = (Cleanup)_evictionCtrl.CacheSettings.Cleanup.Clone();

                    cacheSetting.Log = (Log)_optionsCfgCtrl.CacheSettings.Log.Clone();
                    cacheSetting.PerfCounters = (PerfCounters)_optionsCfgCtrl.CacheSettings.PerfCounters.Clone();
                    cacheSetting.Compression = (Compression)_optionsCfgCtrl.CacheSettings.Compression.Clone();
                    if (_optionsCfgCtrl.CacheSettings.SQLDependencyConfig != null)
                    {
                        // Calls clone in the data member to avoid cross references
                        cacheSetting.SQLDependencyConfig = (SQLDependencyConfig)_optionsCfgCtrl.CacheSettings.SQLDependencyConfig.Clone();
                    }
                    cacheSetting.DataSharing = _dataSharingCtrl.Settings.DataSharing;
                    cacheSetting.CompactSerialization = _serializationCtrl.Settings.CompactSerialization;
                }
            }
            // This reloads the controls from the new copy, copies the sections to the client nodes
            // again, and refreshes the title.
            LoadNewSettings();
        }

        /// <summary>
        /// If anyone listens, the current configuration is looked up with FindLocalCache and raised
        /// through this view's status event before any reload.
        /// </summary>
        public void Refresh(bool statusOnly)
        {
            if (this._localCache != null)
            {
                if (_cacheStatusModified != null)
                {
                    CacheServerConfig cacheModified = AppManager.FindLocalCache(_localCache.Name, this._atNode,
                        _localCache.RuntimeContext);
                    if (cacheModified != null)
                        this._cacheStatusModified(cacheModified);
                }
            }
            if (statusOnly)
            {
                CacheServerConfig settings = AppManager.FindLocalCache(this._localCache.Name, this._atNode,
                    _localCache.RuntimeContext);
            }
            else
            {
                // This full refresh reloads every control and updates the client node copies, but
                // unlike LoadNewSettings it does not call UpdateUI, so the title is left
                // unchanged.
                _clientCacheCtrl.LoadNewSettings();
                _evictionCtrl.LoadNewSettings();
                _optionsCfgCtrl.LoadNewSettings();
                _dataSharingCtrl.LoadNewSettings();
                _serializationCtrl.LoadNewSettings();
                _alertNotificationCtrl.LoadNewSettings();

                if (_clientNodes != null)
                {
                    foreach (CacheServerConfig cacheSetting in _clientNodes)
                    {
                        cacheSetting.Storage = (Storage)_clientCacheCtrl.CacheSettings.Storage.Clone();
                        cacheSetting.InProc = _clientCacheCtrl.CacheSettings.InProc;

                        cacheSetting.EvictionPolicy = (EvictionPolicy)_evictionCtrl.CacheSettings.EvictionPolicy.Clone();
                        cacheSetting.Cleanup = (Cleanup)_evictionCtrl.CacheSettings.Cleanup.Clone();

                        cacheSetting.Log = (Log)_optionsCfgCtrl.CacheSettings.Log.Clone();
                        cacheSetting.PerfCounters = (PerfCounters)_optionsCfgCtrl.CacheSettings.PerfCounters.Clone();
                        cacheSetting.Compression = (Compression)_optionsCfgCtrl.CacheSettings.Compression.Clone();
                        if (_optionsCfgCtrl.CacheSettings.SQLDependencyConfig != null)
                        {
                            // Calls clone in the data member to avoid cross references
                            cacheSetting.SQLDependencyConfig = (SQLDependencyConfig)_optionsCfgCtrl.CacheSettings.SQLDependencyConfig.Clone();
                        }

                        cacheSetting.DataSharing = _dataSharingCtrl.Settings.DataSharing;
                        cacheSetting.CompactSerialization = _serializationCtrl.Settings.CompactSerialization;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Unsaved changes prompt Yes, No or Cancel. Yes saves through MainFrame first and cancels
        /// the close if that returns false; Cancel keeps the form open; No closes without saving.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsDirty)
            {
                DialogResult dr = MessageBox.Show(this, "Do you want to save the changes you made to " + _localCache.Name + " at node " + _atNode + "?", "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dr == DialogResult.Yes)
                {
                    // This view's own SaveSettings runs only after MainFrame reports success.
                    bool result = ((MainFrame)MdiParent).SaveSettings();
                    if (result)
                        SaveSettings();
                    else
                        e.Cancel = true;
                }
                else if (dr == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }
    }
}
