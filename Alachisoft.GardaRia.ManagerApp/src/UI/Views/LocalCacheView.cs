/*
 * An MDI child form for editing the configuration of one local or client cache, fetched by cache
 * name and node through AppManager and spread over tab pages, each hosting a settings control. The
 * constructor fetches the configuration and, for a client cache, detaches six tab pages. The Load
 * handler then builds all ten controls around that one CacheServerConfig object, places them on
 * their pages and loads their values. IsDirty, LoadNewSettings, SaveSettings, ResetSettings and
 * Refresh each pass the call on to the ten controls, and UpdateUI adds an asterisk to the title
 * while any control is dirty. Status events from MainFrame are filtered by cache name and raised
 * again through this view's own event, and closing a dirty view asks whether to save first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;

using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Views;

using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.Exceptions;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
	/// <summary>
	/// Configuration view for a local or client cache.
	/// </summary>
	/// 
	internal class LocalCacheView : System.Windows.Forms.Form, IView
	{
        /// <summary>
        /// Handler shape for status notifications; the argument is the configuration of the cache
        /// whose status changed.
        /// </summary>
        internal delegate void CacheStatusModified(Alachisoft.GardaRia.Config.Dom.CacheServerConfig settings);
       
		/// <summary>
		/// Holds the tab pages. The constructor removes some of them for a client cache, and
		/// SaveSettings validates only the pages still held here.
		/// </summary>
		private System.Windows.Forms.TabControl _tabCache;
		private System.Windows.Forms.TabPage _tabPageCache;
        private System.Windows.Forms.TabPage _tabPageEviction;
        private System.Windows.Forms.TabPage _tabPageBackSrc;
        private System.Windows.Forms.TabPage _tabPageQIndex;
		private System.Windows.Forms.TabPage _tabPageOptions;
        protected System.Windows.Forms.TabPage _tabPageCacheLoader;
        private System.Windows.Forms.TabPage _tabPageSecurity;
        private System.Windows.Forms.TabPage _tabPageDataSharing;
        private System.Windows.Forms.TabPage _tabAlertNotification;

        private LocalCacheCfgControl        _localCacheCtrl;
        private EvictionCfgControl _evictionCtrl;
        private BackSrcCfgControl           _backSrcCtrl;
        private QueryControl    _queryIndxCtrl;
        private CmptSerializationControl _serializationCtrl;
        private OptionsCfgControl           _optionsCfgCtrl;
        protected CacheStartupLoaderCtrl    _cacheLoaderCtrl;
        private DataSharingControl          _dataSharingCtrl;
        private SecurityCfgControl         _securityCtrl;

        /// <summary>
        /// The one configuration object handed to every tab control in Load. ResetSettings replaces
        /// it with a newly fetched one and passes that to each control.
        /// </summary>
        private CacheServerConfig           _localCacheSettings;
        /// <summary>
        /// Hidden in Load, so the tab control is left to fill the form.
        /// </summary>
        private Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote expressEditionNote1;
        protected AlertsCfgCtrl              _alertsNotificationCtrl;

        /// <summary>
        /// Node name that is shown in the title and Tag and passed to the main, backing source and
        /// loader controls.
        /// </summary>
        private string              _atNode;
        private string              _cacheName;

        /// <summary>
        /// Set from outside through ID. The title and Tag are built from this value, not from
        /// _cacheName.
        /// </summary>
        private string              _id;
        private MainFrame           _parent;

        /// <summary>
        /// Set by the constructor when the cache type is "client-cache". Load reads it once the
        /// options control exists.
        /// </summary>
        private bool isClientCache = false;
        private System.Windows.Forms.TabPage _tabPageCmptSerialization;
        /// <summary>
        /// Kept so that ResetSettings can fetch again with the same runtime context the constructor
        /// used.
        /// </summary>
        private RtContextValue _viewRtContext;
        /// <summary>
        /// Private backing event. Outside code subscribes through OnCacheStatusModified, but only
        /// this class raises it.
        /// </summary>
        private  event CacheStatusModified _cacheStatusModified;

        internal event CacheStatusModified OnCacheStatusModified
        {
            add { _cacheStatusModified += value; }
            remove { _cacheStatusModified -= value; }
        }
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The settings are fetched before any tabs are removed, because the cache type decides
		/// which tabs stay. A failed fetch is passed on to the caller, because the next line relies
		/// on the fetch having succeeded.
		/// </summary>
		public LocalCacheView(string cacheName, string atNode, MainFrame parent, RtContextValue rtContext)
		{
            // Must run first, so the tab page fields exist before the client-cache branch removes
            // any of them.
            this.InitializeComponent();

            _cacheName = cacheName;

            _localCacheSettings = AppManager.FindEditableLocalCache(cacheName, atNode, rtContext);

            // The match is exact and case-sensitive, and every other type string keeps all tabs. A
            // null CacheType would throw a NullReferenceException here.
            if (_localCacheSettings.CacheType.CompareTo("client-cache") == 0)
            {
                // These pages are only detached from the tab control. The fields still point to
                // them, and Load still builds and fills their controls, so IsDirty, SaveSettings,
                // ResetSettings and Refresh still reach those controls.
                _tabCache.Controls.Remove(_tabPageQIndex);
                _tabCache.Controls.Remove(_tabPageCmptSerialization);
                _tabCache.Controls.Remove(_tabPageBackSrc);
                _tabCache.Controls.Remove(_tabPageCacheLoader);
                _tabCache.Controls.Remove(_tabPageDataSharing);
                _tabCache.Controls.Remove(_tabPageSecurity);
                isClientCache = true;
            }

            _atNode     = atNode;
            _parent     = parent;
            // Every status change the frame reports arrives here. OnCacheModified keeps only the
            // ones for this cache.
            _parent.OnCacheStatusModified += new MainFrame.CacheStatusModified(this.OnCacheModified);
            _viewRtContext = rtContext;


		}


        public System.Windows.Forms.TabControl TabView
        {
            get { return _tabCache; }
        }

        public System.Windows.Forms.TabPage SecurityTab
        {
            get { return _tabPageSecurity; }
        }


        /// <summary>
        /// Compares names after ToLower, so "MyCache" and "mycache" match. A matching notification
        /// is passed on only when this view's event has subscribers.
        /// </summary>
        private void OnCacheModified(CacheServerConfig settings)
        {
            // fire the new status from here, status change from this area
            if (settings.Name.ToLower() == _cacheName.ToLower())
            {
                if (_cacheStatusModified != null) _cacheStatusModified(settings);
          }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
              	if (components != null) 
				{
                    components.Dispose();
                }
            }
			
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalCacheView));
            this._tabCache = new System.Windows.Forms.TabControl();
            this._tabPageCache = new System.Windows.Forms.TabPage();
            this._tabPageEviction = new System.Windows.Forms.TabPage();
            this._tabPageQIndex = new System.Windows.Forms.TabPage();
            this._tabPageCmptSerialization = new System.Windows.Forms.TabPage();
            this._tabPageBackSrc = new System.Windows.Forms.TabPage();
            this._tabPageCacheLoader = new System.Windows.Forms.TabPage();
            this._tabPageOptions = new System.Windows.Forms.TabPage();
            this._tabPageSecurity = new System.Windows.Forms.TabPage();
            this._tabAlertNotification = new System.Windows.Forms.TabPage();
            this.expressEditionNote1 = new Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote();
            this._tabPageDataSharing = new System.Windows.Forms.TabPage();
            this._tabCache.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCache
            // 
            this._tabCache.AllowDrop = true;
            this._tabCache.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this._tabCache.Controls.Add(this._tabPageCache);
            this._tabCache.Controls.Add(this._tabPageEviction);
            this._tabCache.Controls.Add(this._tabPageQIndex);
            this._tabCache.Controls.Add(this._tabPageCmptSerialization);
            this._tabCache.Controls.Add(this._tabPageBackSrc);
            this._tabCache.Controls.Add(this._tabPageCacheLoader);
            this._tabCache.Controls.Add(this._tabPageDataSharing);
            this._tabCache.Controls.Add(this._tabPageOptions);
            this._tabCache.Controls.Add(this._tabPageSecurity);
            this._tabCache.Controls.Add(this._tabAlertNotification);
            this._tabCache.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tabCache.Location = new System.Drawing.Point(0, 0);
            this._tabCache.Name = "_tabCache";
            this._tabCache.SelectedIndex = 0;
            this._tabCache.Size = new System.Drawing.Size(610, 418);
            this._tabCache.TabIndex = 0;
            // 
            // _tabPageCache
            // 
            this._tabPageCache.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageCache.Location = new System.Drawing.Point(4, 25);
            this._tabPageCache.Name = "_tabPageCache";
            this._tabPageCache.Size = new System.Drawing.Size(602, 389);
            this._tabPageCache.TabIndex = 0;
            this._tabPageCache.Text = "Main";
            this._tabPageCache.UseVisualStyleBackColor = true;
            // 
            // _tabPageEviction
            // 
            this._tabPageEviction.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageEviction.Location = new System.Drawing.Point(4, 25);
            this._tabPageEviction.Name = "_tabPageEviction";
            this._tabPageEviction.Size = new System.Drawing.Size(602, 389);
            this._tabPageEviction.TabIndex = 1;
            this._tabPageEviction.Text = "Policies";
            this._tabPageEviction.UseVisualStyleBackColor = true;
            // 
            // _tabPageQIndex
            // 
            this._tabPageQIndex.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageQIndex.Location = new System.Drawing.Point(4, 25);
            this._tabPageQIndex.Name = "_tabPageQIndex";
            this._tabPageQIndex.Size = new System.Drawing.Size(602, 389);
            this._tabPageQIndex.TabIndex = 4;
            this._tabPageQIndex.Text = "Query Indexes";
            this._tabPageQIndex.UseVisualStyleBackColor = true;
            // 
            // _tabPageCmptSerialization
            // 
            this._tabPageCmptSerialization.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageCmptSerialization.Location = new System.Drawing.Point(4, 25);
            this._tabPageCmptSerialization.Name = "_tabPageCmptSerialization";
            this._tabPageCmptSerialization.Size = new System.Drawing.Size(602, 389);
            this._tabPageCmptSerialization.TabIndex = 5;
            this._tabPageCmptSerialization.Text = "Compact Serialization";
            this._tabPageCmptSerialization.UseVisualStyleBackColor = true;
            // 
            // _tabPageBackSrc
            // 
            this._tabPageBackSrc.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageBackSrc.Location = new System.Drawing.Point(4, 25);
            this._tabPageBackSrc.Name = "_tabPageBackSrc";
            this._tabPageBackSrc.Size = new System.Drawing.Size(602, 389);
            this._tabPageBackSrc.TabIndex = 2;
            this._tabPageBackSrc.Text = "Backing Source";
            this._tabPageBackSrc.UseVisualStyleBackColor = true;
            // 
            // _tabPageCacheLoader
            // 
            this._tabPageCacheLoader.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageCacheLoader.Location = new System.Drawing.Point(4, 25);
            this._tabPageCacheLoader.Name = "_tabPageCacheLoader";
            this._tabPageCacheLoader.Size = new System.Drawing.Size(602, 389);
            this._tabPageCacheLoader.TabIndex = 4;
            this._tabPageCacheLoader.Text = "Cache Loader";
            this._tabPageCacheLoader.UseVisualStyleBackColor = true;
            // 
            // _tabPageDataSharing
            // 
            this._tabPageDataSharing.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageDataSharing.Location = new System.Drawing.Point(4, 25);
            this._tabPageDataSharing.Name = "_tabPageDataSharing";
            this._tabPageDataSharing.Padding = new System.Windows.Forms.Padding(3);
            this._tabPageDataSharing.Size = new System.Drawing.Size(602, 389);
            this._tabPageDataSharing.TabIndex = 5;
            this._tabPageDataSharing.Text = "Data Sharing";
            this._tabPageDataSharing.UseVisualStyleBackColor = true;
            // 
            // _tabPageOptions
            // 
            this._tabPageOptions.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageOptions.Location = new System.Drawing.Point(4, 25);
            this._tabPageOptions.Name = "_tabPageOptions";
            this._tabPageOptions.Size = new System.Drawing.Size(602, 389);
            this._tabPageOptions.TabIndex = 6;
            this._tabPageOptions.Text = "Options";
            this._tabPageOptions.UseVisualStyleBackColor = true;
            // 
            // _tabPageSecurity
            // 
            this._tabPageSecurity.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageSecurity.Location = new System.Drawing.Point(4, 25);
            this._tabPageSecurity.Name = "_tabPageSecurity";
            this._tabPageSecurity.Size = new System.Drawing.Size(602, 389);
            this._tabPageSecurity.TabIndex = 7;
            this._tabPageSecurity.Text = "Security";
            this._tabPageSecurity.UseVisualStyleBackColor = true;
            // 
            // expressEditionNote1
            // 
            this.expressEditionNote1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.expressEditionNote1.Location = new System.Drawing.Point(0, 418);
            this.expressEditionNote1.Name = "expressEditionNote1";
            this.expressEditionNote1.Size = new System.Drawing.Size(610, 30);
            this.expressEditionNote1.TabIndex = 12;
            // 
            // LocalCacheView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(610, 448);
            this.Controls.Add(this._tabCache);
            this.Controls.Add(this.expressEditionNote1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LocalCacheView";
            this.Load += new System.EventHandler(this.LocalCacheView_Load);
            this.Activated += new System.EventHandler(this.LocalCacheView_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this._tabCache.ResumeLayout(false);
            this.ResumeLayout(false);
            //
            // _tabAlertsNotifications
            //
            this._tabAlertNotification.AutoScroll = true;
            this._tabAlertNotification.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabAlertNotification.Name = "_tabAlertsNotifications";
            this._tabAlertNotification.Size = new System.Drawing.Size(592, 475);
            this._tabAlertNotification.Text = "Alerts";
        }
		#endregion

        /// <summary>
        /// Casts MdiParent to MainFrame, so the view must be shown as an MDI child of a MainFrame.
        /// Each time the view becomes active, it passes its cache name to
        /// SynchronizeExplorerSelection.
        /// </summary>
        private void LocalCacheView_Activated(object sender, System.EventArgs e)
        {
            ((MainFrame)MdiParent).SynchronizeExplorerSelection(_cacheName);
        }

		/// <summary>
		/// The tab controls are null until this handler runs. IsDirty, LoadNewSettings,
		/// SaveSettings, ResetSettings, Refresh and OnClosing all read them, so they depend on Load
		/// having completed.
		/// </summary>
		private void LocalCacheView_Load(object sender, System.EventArgs e)
		{
            
            _localCacheCtrl     = new LocalCacheCfgControl(_localCacheSettings, _atNode, this);
            _evictionCtrl = new EvictionCfgControl(_localCacheSettings, this);
            _backSrcCtrl        = new BackSrcCfgControl(_localCacheSettings,this );
            // MdiParent is read here, so the form must already have its MDI parent when it loads.
            _backSrcCtrl.MainWindow = (MainFrame) MdiParent;
            _backSrcCtrl.AtNode = _atNode;
            _optionsCfgCtrl     = new OptionsCfgControl(_localCacheSettings, false, this);
            _queryIndxCtrl      = new QueryControl(_localCacheSettings, this);
            _serializationCtrl = new CmptSerializationControl(_localCacheSettings, this);
            _serializationCtrl.MainWindow = (MainFrame)MdiParent;            
            _cacheLoaderCtrl    = new CacheStartupLoaderCtrl(_localCacheSettings, this);
            _cacheLoaderCtrl.AtNode             = _atNode;
            _dataSharingCtrl    = new DataSharingControl(_localCacheSettings, this);
            _securityCtrl = new SecurityCfgControl(_localCacheSettings, this);

			// A chained assignment that gives four controls the same MainFrame reference in one
			// statement.
			_localCacheCtrl.MainWindow =_optionsCfgCtrl.MainWindow = _evictionCtrl.MainWindow =_securityCtrl.MainWindow= (MainFrame)MdiParent;

            _alertsNotificationCtrl = new AlertsCfgCtrl(_localCacheSettings, this);
            // Called right after construction and before LoadNewSettings runs on this control.
            _alertsNotificationCtrl.SetCheckBoxVisibleForLocalAndCLientCache();
            _alertsNotificationCtrl.MainWindow = (MainFrame)MdiParent;

            // Controls are added even to pages that were detached for a client cache. They exist
            // but are not shown.
            _tabPageCache.Controls.Add(_localCacheCtrl);
            _tabPageEviction.Controls.Add(_evictionCtrl);
            _tabPageBackSrc.Controls.Add(_backSrcCtrl);
            _tabPageQIndex.Controls.Add(_queryIndxCtrl);
            _tabPageCmptSerialization.Controls.Add(_serializationCtrl);
            _tabPageOptions.Controls.Add(_optionsCfgCtrl);
            _tabPageSecurity.Controls.Add(_securityCtrl);
            _tabPageDataSharing.Controls.Add(_dataSharingCtrl);            
            _tabAlertNotification.Controls.Add(_alertsNotificationCtrl);
            _tabPageCacheLoader.Controls.Add(_cacheLoaderCtrl);

            this.AutoScroll                     = true;
            _tabPageCache.AutoScroll            = true;
            _tabPageBackSrc.AutoScroll          = true;
            _tabPageQIndex.AutoScroll           = true;
            _tabPageOptions.AutoScroll          = true;
            _tabPageCacheLoader.AutoScroll      = true;
            _tabPageCacheLoader.AutoScroll      = true;
            _tabPageDataSharing.AutoScroll      = true;
            _tabPageCmptSerialization.AutoScroll = true;
            _tabPageSecurity.AutoScroll         = true;
            _tabAlertNotification.AutoScroll     = true;

            // Fills every control from the configuration and then sets the title through UpdateUI.
            LoadNewSettings();
            expressEditionNote1.Visible = false;
            _tabCache.Dock = DockStyle.Fill;

            // Only for a client cache, and only after the options control has loaded its settings.
            if (isClientCache)
            {
                _optionsCfgCtrl.SetVisibilityForClientCache();
            }
            
		}

        public bool IsDirty
        {
            get 
            {
                // True if any of the first nine controls is dirty. Otherwise the result is the
                // data sharing control's flag, so the value equals an OR of all ten, with
                // evaluation stopping at the first dirty control.
                bool dirty =  (_localCacheCtrl.IsDirty   
                            || _evictionCtrl.IsDirty
                            || _backSrcCtrl.IsDirty
                            || _queryIndxCtrl.IsDirty
                            || _optionsCfgCtrl.IsDirty
                            || _serializationCtrl.IsDirty
                            || _securityCtrl.IsDirty
                            || _alertsNotificationCtrl.IsDirty
                            || _cacheLoaderCtrl.IsDirty) ? true : _dataSharingCtrl.IsDirty;
                return dirty;
            }
            // Writes the same flag to all ten controls. For example, IsDirty = false clears every
            // one of them in a single assignment.
            set 
            {
                _localCacheCtrl.IsDirty     = value;
                _evictionCtrl.IsDirty = value;
                _backSrcCtrl.IsDirty        = value;
                _queryIndxCtrl.IsDirty      = value;
                _optionsCfgCtrl.IsDirty     = value;
                _serializationCtrl.IsDirty = value;
                _securityCtrl.IsDirty = value;
                _dataSharingCtrl.IsDirty    = value;
                _alertsNotificationCtrl.IsDirty = value;
                _cacheLoaderCtrl.IsDirty = value;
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
        /// With ID "c1" and node "n1", the title becomes "c1@n1*" while the view is dirty and
        /// "c1@n1" otherwise. Tag becomes "c1-n1" either way.
        /// </summary>
        public void UpdateUI()
        {
            if (IsDirty) this.Text = this.ID + "@" + _atNode + "*";
            else this.Text = this.ID + "@" + _atNode;

            this.Tag = this.ID + "-" + _atNode;
        }

		/// <summary>
		/// Asks all ten controls to load their settings, then updates the title so its asterisk
		/// matches the resulting dirty state.
		/// </summary>
		public void LoadNewSettings()
		{
            _localCacheCtrl.LoadNewSettings();
            _evictionCtrl.LoadNewSettings();
            _backSrcCtrl.LoadNewSettings();
            _queryIndxCtrl.LoadNewSettings();
            _optionsCfgCtrl.LoadNewSettings();
            _serializationCtrl.LoadNewSettings();
            _securityCtrl.LoadNewSettings();
            _dataSharingCtrl.LoadNewSettings();
            _alertsNotificationCtrl.LoadNewSettings();
            _cacheLoaderCtrl.LoadNewSettings();
  
            UpdateUI();
		}

		/// <summary>
		/// Two phases: every ViewTab on the visible pages is validated first, so a single invalid
		/// page stops the save before any control writes. The dirty controls then save in a fixed
		/// order.
		/// </summary>
		public void SaveSettings()
		{
            // first of all validate user input in case of any ovbious errors
            foreach (System.Windows.Forms.TabPage page in _tabCache.TabPages)
            {
                // Only direct children of each page are checked, and only those that are ViewTab
                // instances.
                foreach (System.Windows.Forms.Control ctrl in page.Controls)
                {
                    try
                    {
                        if (ctrl is ViewTab) ((ViewTab)ctrl).ValidateUserInput();
                    }
                    catch (InvalidUserInputException ex)
                    {
                        // Focuses the view and switches to the failing page before rethrowing, so
                        // the caller's error message appears over the page at fault.
                        this.Focus();
                        _tabCache.SelectedTab = page;
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
           
            // A control saves only while its own flag is set. The title is refreshed afterwards
            // from whatever IsDirty then reports.
            if (_localCacheCtrl.IsDirty)     _localCacheCtrl.SaveSettings();
            if (_evictionCtrl.IsDirty) _evictionCtrl.SaveSettings();
            if (_backSrcCtrl.IsDirty)        _backSrcCtrl.SaveSettings();
            if (_queryIndxCtrl.IsDirty)      _queryIndxCtrl.SaveSettings();
            if (_optionsCfgCtrl.IsDirty)     _optionsCfgCtrl.SaveSettings();
            if (_serializationCtrl.IsDirty) _serializationCtrl.SaveSettings();
            if (_securityCtrl.IsDirty)      _securityCtrl.SaveSettings();
            if (_dataSharingCtrl.IsDirty)    _dataSharingCtrl.SaveSettings();
            if (_alertsNotificationCtrl.IsDirty) _alertsNotificationCtrl.SaveSettings();
            if (_cacheLoaderCtrl.IsDirty) _cacheLoaderCtrl.SaveSettings();           

            UpdateUI();
		}

        /// <summary>
        /// Fetches the configuration again. Any failure is swallowed, so on error the controls are
        /// reset with the previous configuration object.
        /// </summary>
        public void ResetSettings()
        {
            try
            {
                _localCacheSettings = AppManager.FindEditableLocalCache(_cacheName, _atNode, _viewRtContext);
            }
            catch (Exception) { }

            _localCacheCtrl.ResetSettings(_localCacheSettings);
            _optionsCfgCtrl.ResetSettings(_localCacheSettings);
            _queryIndxCtrl.ResetSettings(_localCacheSettings);
            _backSrcCtrl.ResetSettings(_localCacheSettings);
            _evictionCtrl.ResetSettings(_localCacheSettings);
            _serializationCtrl.ResetSettings(_localCacheSettings);
            _securityCtrl.ResetSettings(_localCacheSettings);
            _dataSharingCtrl.ResetSettings(_localCacheSettings);
            _alertsNotificationCtrl.ResetSettings(_localCacheSettings);
            _cacheLoaderCtrl.ResetSettings(_localCacheSettings);
            // After every control has been reset, this reloads their values and updates the title.
            this.LoadNewSettings();
        }

        public void Refresh(bool statusOnly)
        {
            // When the view has a configuration and its event has subscribers, looks the cache up
            // again and raises the event with the found settings, unless the lookup returns null.
            if (_localCacheSettings != null && _cacheStatusModified != null)
            {
                CacheServerConfig settings = AppManager.FindLocalCache(_localCacheSettings.Name, _atNode, _localCacheSettings.RuntimeContext);
                if (settings != null) this._cacheStatusModified(settings);
            }

            // With statusOnly true, a second lookup runs, and only the main control is told
            // whether the cache is running. Otherwise all ten controls reload their settings.
            if (statusOnly)
            {
                CacheServerConfig settings = AppManager.FindLocalCache(_localCacheSettings.Name, _atNode, _localCacheSettings.RuntimeContext);
                if (settings != null) this._localCacheCtrl.CacheStarted(settings.IsRunning);

            }
            else
            {
                _localCacheCtrl.LoadNewSettings();
                _evictionCtrl.LoadNewSettings();
                _queryIndxCtrl.LoadNewSettings();
                _backSrcCtrl.LoadNewSettings();
                _optionsCfgCtrl.LoadNewSettings();
                _serializationCtrl.LoadNewSettings();
                _securityCtrl.LoadNewSettings();
                _dataSharingCtrl.LoadNewSettings();
                _alertsNotificationCtrl.LoadNewSettings();
                _cacheLoaderCtrl.LoadNewSettings();
            }
        }

        /// <summary>
        /// Only a dirty view prompts. Yes calls MainFrame.SaveSettings first and cancels the close
        /// if it returns false. It then saves this view, and any exception is shown in an error box
        /// and cancels the close. No closes without saving, and Cancel keeps the view open.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.IsDirty)
            {
                DialogResult answer = MessageBox.Show(this, "Do you want to save the changes you made to " + _localCacheSettings.Name + " at node " + _atNode + "?",
                                                                    "GardaRia Manager",  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (answer == DialogResult.Yes)
                {
                    bool status = ((MainFrame)MdiParent).SaveSettings();
                    if (status)
                    {
                        try
                        {
                            SaveSettings();
                        }
                        catch (Exception ex)
                        {
                            UIShell.ErrorBox(this, ex.Message);
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else if (answer == DialogResult.Cancel) e.Cancel = true;
            }
        }
	}
}
