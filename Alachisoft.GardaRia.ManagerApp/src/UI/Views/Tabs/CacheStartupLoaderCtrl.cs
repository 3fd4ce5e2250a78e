/*
 * Edits the startup loader settings of one cache's CacheServerConfig: whether it is enabled, the
 * provider library and class, key/value parameters, and the retry count and interval.
 * LoadNewSettings copies the config's CacheLoader into the controls, and SaveSettings writes the
 * controls back into that same object, creating CacheLoader and Provider when they are absent. The
 * browse button loads the chosen file inside a separate AppDomain and lists the classes that match
 * an ICacheLoader type filter, taking one path for .dll/.exe files and another for anything else.
 * Edits set IsDirty, and OnCacheStatusModified locks the registered controls while the cache is
 * running. The deploy button hands chosen files to AppUtil.CopyAssembliesToNodes.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Alachisoft.GardaRia.ManagerApp.Exceptions;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Common.AssemblyBrowser;
using System.IO;
using System.Reflection;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;


namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    internal class CacheStartupLoaderCtrl : ViewTab
    {
        private System.Windows.Forms.Label _lblLAssembly;
        private System.Windows.Forms.CheckBox _chkCacheLoader;
        private System.Windows.Forms.Label _lblLClsName;
        private Alachisoft.GardaRia.ManagerApp.UI.Controls.ParameterControl _cacheLoaderParamControl;
        private System.Windows.Forms.Label _lblAdditionParams;
        private Label _lbRetries;
        private Label _lbRetryInterval;
        private NumericUpDown _numNoOfRetries;
        private NumericUpDown _numRetryInterval;
        private Label _lblRetryDescription;
        private Button _btnBrowseCacheLoader;
        private TextBox _txtLAssembly;
        private ComboBox _comboClassName;
        private Label _lblDeployDescription;
        private Button _btnDeployCacheLoader;
        private Label _lbCacheLoaderDescription;
        /// <summary>
        /// Node passed to AppUtil.CopyAssembliesToNodes when deploying; it is only set from outside
        /// through AtNode.
        /// </summary>
        private string _atNode;
        /// <summary>
        /// Copied from the config in the constructor and in ResetSettings; the browse dialog uses
        /// the Java file filter only when this is JVCACHE.
        /// </summary>
        private RtContextValue _runtimeContext;


        /// <summary>
        /// Read by LoadNewSettings and changed in place by SaveSettings. It stays null after the
        /// parameterless constructor, so loading and saving then do nothing.
        /// </summary>
        protected Alachisoft.GardaRia.Config.Dom.CacheServerConfig _cacheSettings = null;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls only: no config is attached and no controls are registered as not
        /// hot-appliable, so OnCacheStatusModified has nothing to lock.
        /// </summary>
        public CacheStartupLoaderCtrl()
        {
            InitializeComponent();
        }

        public CacheStartupLoaderCtrl(Alachisoft.GardaRia.Config.Dom.CacheServerConfig cache, IView parent):base(parent)
        {
            InitializeComponent();
            _cacheSettings = cache;
            _runtimeContext = cache.RuntimeContext;
			// Must run after InitializeComponent, because the control fields it uses as keys are
			// still null before it.
			SetNotHotAppliableCtrls();
        }

        /// <summary>
        /// Only the keys matter here; the values are null. While the cache runs,
        /// OnCacheStatusModified disables every control registered here, including the enable
        /// checkbox and the deploy button.
        /// </summary>
        private void SetNotHotAppliableCtrls()
        {
            notHotAppliableCtrls[_chkCacheLoader] = null;
            notHotAppliableCtrls[_txtLAssembly] = null;
            notHotAppliableCtrls[_comboClassName] = null;
            notHotAppliableCtrls[_cacheLoaderParamControl] = null;
            notHotAppliableCtrls[_btnBrowseCacheLoader] = null;
            notHotAppliableCtrls[_numNoOfRetries] = null;
            notHotAppliableCtrls[_numRetryInterval] = null;
            notHotAppliableCtrls[_btnDeployCacheLoader] = null;
        }

        public string AtNode
        {
            get { return _atNode; }
            set { _atNode = value; }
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

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CacheStartupLoaderCtrl));
			this._cacheLoaderParamControl = new Alachisoft.GardaRia.ManagerApp.UI.Controls.ParameterControl();
			this._lblLAssembly = new System.Windows.Forms.Label();
			this._chkCacheLoader = new System.Windows.Forms.CheckBox();
			this._lblLClsName = new System.Windows.Forms.Label();
			this._lblAdditionParams = new System.Windows.Forms.Label();
			this._lbRetries = new System.Windows.Forms.Label();
			this._lbRetryInterval = new System.Windows.Forms.Label();
			this._numNoOfRetries = new System.Windows.Forms.NumericUpDown();
			this._numRetryInterval = new System.Windows.Forms.NumericUpDown();
			this._lblRetryDescription = new System.Windows.Forms.Label();
			this._btnBrowseCacheLoader = new System.Windows.Forms.Button();
			this._txtLAssembly = new System.Windows.Forms.TextBox();
			this._comboClassName = new System.Windows.Forms.ComboBox();
			this._lblDeployDescription = new System.Windows.Forms.Label();
			this._btnDeployCacheLoader = new System.Windows.Forms.Button();
			this._lbCacheLoaderDescription = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._numNoOfRetries)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numRetryInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// _cacheLoaderParamControl
			// 
			this._cacheLoaderParamControl.BackColor = System.Drawing.Color.WhiteSmoke;
			this._cacheLoaderParamControl.Enabled = false;
			this._cacheLoaderParamControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._cacheLoaderParamControl.Location = new System.Drawing.Point(19, 153);
			this._cacheLoaderParamControl.Name = "_cacheLoaderParamControl";
			this._cacheLoaderParamControl.Size = new System.Drawing.Size(416, 160);
			this._cacheLoaderParamControl.TabIndex = 5;
			this._cacheLoaderParamControl.OnParameterChanged += new Alachisoft.GardaRia.ManagerApp.UI.Controls.ParameterChangedCallback(this.OnParameterChanged);
			// 
			// _lblLAssembly
			// 
			this._lblLAssembly.Enabled = false;
			this._lblLAssembly.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblLAssembly.Location = new System.Drawing.Point(19, 69);
			this._lblLAssembly.Name = "_lblLAssembly";
			this._lblLAssembly.Size = new System.Drawing.Size(101, 12);
			this._lblLAssembly.TabIndex = 2;
			this._lblLAssembly.Text = "Library Name:";
			// 
			// _chkCacheLoader
			// 
			this._chkCacheLoader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._chkCacheLoader.Location = new System.Drawing.Point(19, 45);
			this._chkCacheLoader.Name = "_chkCacheLoader";
			this._chkCacheLoader.Size = new System.Drawing.Size(230, 17);
			this._chkCacheLoader.TabIndex = 0;
			this._chkCacheLoader.Text = "Enable Cache Startup Loader";
			this._chkCacheLoader.CheckedChanged += new System.EventHandler(this._cacheLoader_CheckedChanged);
			// 
			// _lblLClsName
			// 
			this._lblLClsName.Enabled = false;
			this._lblLClsName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblLClsName.Location = new System.Drawing.Point(19, 100);
			this._lblLClsName.Name = "_lblLClsName";
			this._lblLClsName.Size = new System.Drawing.Size(101, 12);
			this._lblLClsName.TabIndex = 3;
			this._lblLClsName.Text = "Class Name:";
			// 
			// _lblAdditionParams
			// 
			this._lblAdditionParams.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblAdditionParams.Location = new System.Drawing.Point(19, 130);
			this._lblAdditionParams.Name = "_lblAdditionParams";
			this._lblAdditionParams.Size = new System.Drawing.Size(416, 20);
			this._lblAdditionParams.TabIndex = 15;
			this._lblAdditionParams.Text = "Specify the startup parameters in key/value format for this provider.";
			// 
			// _lbRetries
			// 
			this._lbRetries.Enabled = false;
			this._lbRetries.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lbRetries.Location = new System.Drawing.Point(19, 378);
			this._lbRetries.Name = "_lbRetries";
			this._lbRetries.Size = new System.Drawing.Size(90, 16);
			this._lbRetries.TabIndex = 21;
			this._lbRetries.Text = "No. of Retries:";
			// 
			// _lbRetryInterval
			// 
			this._lbRetryInterval.Enabled = false;
			this._lbRetryInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lbRetryInterval.Location = new System.Drawing.Point(19, 408);
			this._lbRetryInterval.Name = "_lbRetryInterval";
			this._lbRetryInterval.Size = new System.Drawing.Size(129, 16);
			this._lbRetryInterval.TabIndex = 22;
			this._lbRetryInterval.Text = "Retry Interval (sec.):";
			// 
			// _numNoOfRetries
			// 
			this._numNoOfRetries.Enabled = false;
			this._numNoOfRetries.Location = new System.Drawing.Point(148, 376);
			this._numNoOfRetries.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this._numNoOfRetries.Name = "_numNoOfRetries";
			this._numNoOfRetries.Size = new System.Drawing.Size(57, 21);
			this._numNoOfRetries.TabIndex = 23;
			// 
			// _numRetryInterval
			// 
			this._numRetryInterval.Enabled = false;
			this._numRetryInterval.Location = new System.Drawing.Point(148, 406);
			this._numRetryInterval.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this._numRetryInterval.Name = "_numRetryInterval";
			this._numRetryInterval.Size = new System.Drawing.Size(57, 21);
			this._numRetryInterval.TabIndex = 24;
			// 
			// _lblRetryDescription
			// 
			this._lblRetryDescription.Location = new System.Drawing.Point(19, 320);
			this._lblRetryDescription.Name = "_lblRetryDescription";
			this._lblRetryDescription.Size = new System.Drawing.Size(500, 55);
			this._lblRetryDescription.TabIndex = 26;
			this._lblRetryDescription.Text = resources.GetString("_lblRetryDescription.Text");
			// 
			// _btnBrowseCacheLoader
			// 
			this._btnBrowseCacheLoader.Enabled = false;
			this._btnBrowseCacheLoader.Location = new System.Drawing.Point(407, 64);
			this._btnBrowseCacheLoader.Name = "_btnBrowseCacheLoader";
			this._btnBrowseCacheLoader.Size = new System.Drawing.Size(28, 23);
			this._btnBrowseCacheLoader.TabIndex = 28;
			this._btnBrowseCacheLoader.Text = "...";
			this._btnBrowseCacheLoader.UseVisualStyleBackColor = true;
			this._btnBrowseCacheLoader.Click += new System.EventHandler(this._btnBrowseCacheLoader_Click);
			// 
			// _txtLAssembly
			// 
			this._txtLAssembly.Location = new System.Drawing.Point(121, 66);
			this._txtLAssembly.Name = "_txtLAssembly";
			this._txtLAssembly.ReadOnly = true;
			this._txtLAssembly.Size = new System.Drawing.Size(280, 21);
			this._txtLAssembly.TabIndex = 27;
			// 
			// _comboClassName
			// 
			this._comboClassName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboClassName.Enabled = false;
			this._comboClassName.Location = new System.Drawing.Point(121, 97);
			this._comboClassName.Name = "_comboClassName";
			this._comboClassName.Size = new System.Drawing.Size(280, 21);
			this._comboClassName.TabIndex = 29;
			this._comboClassName.SelectedIndexChanged += new System.EventHandler(this._comboClassName_SelectedIndexChanged);
			// 
			// _lblDeployDescription
			// 
			this._lblDeployDescription.Location = new System.Drawing.Point(19, 437);
			this._lblDeployDescription.Name = "_lblDeployDescription";
			this._lblDeployDescription.Size = new System.Drawing.Size(500, 32);
			this._lblDeployDescription.TabIndex = 32;
			this._lblDeployDescription.Text = "Deploy Cache Loader allows to copy/update assemblies to the cache nodes. On addin" +
    "g any cache loader, use the \'Deploy Cache Loader\' button to select the appropri" +
    "ate assemblies for deployment.";
			// 
			// _btnDeployCacheLoader
			// 
			this._btnDeployCacheLoader.Location = new System.Drawing.Point(19, 479);
			this._btnDeployCacheLoader.Name = "_btnDeployCacheLoader";
			this._btnDeployCacheLoader.Size = new System.Drawing.Size(126, 23);
			this._btnDeployCacheLoader.TabIndex = 31;
			this._btnDeployCacheLoader.Text = "Deploy Cache Loader";
			this._btnDeployCacheLoader.UseVisualStyleBackColor = true;
			this._btnDeployCacheLoader.Click += new System.EventHandler(this._btnDeployCacheLoader_Click);
			// 
			// _lbCacheLoaderDescription
			// 
			this._lbCacheLoaderDescription.Location = new System.Drawing.Point(19, 12);
			this._lbCacheLoaderDescription.Name = "_lbCacheLoaderDescription";
			this._lbCacheLoaderDescription.Size = new System.Drawing.Size(500, 32);
			this._lbCacheLoaderDescription.TabIndex = 33;
			this._lbCacheLoaderDescription.Text = "Through Cache Loader a user can preload the cache with given data at the time of " +
    "cache startup.";
			// 
			// CacheStartupLoaderCtrl
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this._lbCacheLoaderDescription);
			this.Controls.Add(this._lblDeployDescription);
			this.Controls.Add(this._btnDeployCacheLoader);
			this.Controls.Add(this._comboClassName);
			this.Controls.Add(this._btnBrowseCacheLoader);
			this.Controls.Add(this._txtLAssembly);
			this.Controls.Add(this._lblRetryDescription);
			this.Controls.Add(this._numRetryInterval);
			this.Controls.Add(this._numNoOfRetries);
			this.Controls.Add(this._lbRetryInterval);
			this.Controls.Add(this._lbRetries);
			this.Controls.Add(this._lblAdditionParams);
			this.Controls.Add(this._lblLAssembly);
			this.Controls.Add(this._chkCacheLoader);
			this.Controls.Add(this._lblLClsName);
			this.Controls.Add(this._cacheLoaderParamControl);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "CacheStartupLoaderCtrl";
			this.Size = new System.Drawing.Size(552, 545);
			this.Load += new System.EventHandler(this.BackSrcCfgControl_Load);
			((System.ComponentModel.ISupportInitialize)(this._numNoOfRetries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numRetryInterval)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        private void OnChangeValue(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Wired to the parameter control's OnParameterChanged callback in InitializeComponent, so
        /// any change to a key/value pair marks the tab dirty.
        /// </summary>
        private void OnParameterChanged()
        {
            IsDirty = true;
        }

        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Enables or disables the editing controls together with the checkbox, but the labels keep
        /// their initial disabled state. Any toggle sets IsDirty, including the one LoadNewSettings
        /// makes by assigning Checked; that method clears the flag again at its end.
        /// </summary>
        private void _cacheLoader_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            this._txtLAssembly.Enabled = chk.Checked;
            this._comboClassName.Enabled = chk.Checked;
            this._btnBrowseCacheLoader.Enabled = chk.Checked;
            this._cacheLoaderParamControl.Enabled = chk.Checked;
            _numNoOfRetries.Enabled = chk.Checked;
            _numRetryInterval.Enabled = chk.Checked;
            if (_btnBrowseCacheLoader.Enabled)
                this._btnBrowseCacheLoader.Focus();
            
            IsDirty = true;
        }

        #region	/                 --- IView ---           /

        public virtual void LoadNewSettings()
        {
            try
            {
                // With no CacheLoader in the config, the controls keep whatever they already show.
                if (_cacheSettings != null && _cacheSettings.CacheLoader != null)
                {
                    _chkCacheLoader.Checked = _cacheSettings.CacheLoader.Enabled;
                    _txtLAssembly.Text = _cacheSettings.CacheLoader.Provider.AssemblyName;
                    _comboClassName.Items.Clear();
                    // The combo holds only the saved class name until the user browses again. Tag
                    // keeps FullProviderName so that SaveSettings writes it back unchanged.
                    _comboClassName.Items.Add(_cacheSettings.CacheLoader.Provider.ClassName);
                    _comboClassName.Tag = _cacheSettings.CacheLoader.Provider.FullProviderName;
                    // Selecting index 0 raises SelectedIndexChanged, which sets IsDirty; this is
                    // undone further down.
                    _comboClassName.SelectedIndex = 0;
       
                    // NumericUpDown.Value throws when the stored value is outside the control's
                    // range (0 to 5 retries, 0 to 10 seconds). The catch then shows an error, and
                    // the remaining fields stay unloaded with IsDirty left set.
                    this._numNoOfRetries.Value = _cacheSettings.CacheLoader.Retries;
                    this._numRetryInterval.Value = _cacheSettings.CacheLoader.RetryInterval;
                    // A new table, so that parameters from an earlier load do not carry over.
                    this._cacheLoaderParamControl.Parameters = new Hashtable();
                    if (_cacheSettings.CacheLoader.Parameters != null)
                    {
                        foreach (Config.Dom.Parameter param in _cacheSettings.CacheLoader.Parameters)
                        {
                            this._cacheLoaderParamControl.Parameters[param.Name] = param.ParamValue;
                        }
                        // Assigns the filled table again so that the property setter runs with it;
                        // filling it through the getter alone does not go through the setter.
                        this._cacheLoaderParamControl.Parameters = this._cacheLoaderParamControl.Parameters;
                    }
                    this._cacheLoaderParamControl.DisableBtnCtrls();
                    IsDirty = false;
                }
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, "Error loading configuration: " + exc.Message);
            }
        }
		/// <summary>
		/// While running, every registered control is disabled. When stopped, the checkbox and
		/// deploy button come back, and the other editing controls come back only if the checkbox
		/// is checked, matching _cacheLoader_CheckedChanged. With no registered controls, nothing
		/// changes.
		/// </summary>
		protected override void OnCacheStatusModified(Alachisoft.GardaRia.Config.Dom.CacheServerConfig settings)
        {
            if (notHotAppliableCtrls != null)
            {
                if (notHotAppliableCtrls.Count > 0)
                {
                    if (settings.IsRunning)
                    {
                        IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                        while (ide.MoveNext())
                        {
                            (ide.Key as System.Windows.Forms.Control).Enabled = false;
                        }
                    }
                    else
                    {
                        _btnDeployCacheLoader.Enabled = true;
                        this._chkCacheLoader.Enabled = true;
                        if (this._chkCacheLoader.Checked)
                        {
                            this._txtLAssembly.Enabled = true;
                            this._comboClassName.Enabled = true;
                            this._btnBrowseCacheLoader.Enabled = true;
                            this._cacheLoaderParamControl.Enabled = true;
                            this._numNoOfRetries.Enabled = true;
                            this._numRetryInterval.Enabled = true;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// saves settings that are applied to the current cache object 
        /// from the current UI
        /// </summary>
        public virtual void SaveSettings()
        {
            // Without a config object there is nothing to write to, and IsDirty stays as it is.
            if (_cacheSettings != null)
            {
                if (_cacheSettings.CacheLoader == null) 
                    _cacheSettings.CacheLoader = new Alachisoft.GardaRia.Config.Dom.CacheLoader();
                    
                _cacheSettings.CacheLoader.Enabled = this._chkCacheLoader.Checked;

                if (_cacheSettings.CacheLoader.Provider == null) 
                    _cacheSettings.CacheLoader.Provider = new Alachisoft.GardaRia.Config.Dom.ProviderAssembly();
                
                _cacheSettings.CacheLoader.Provider.AssemblyName = this._txtLAssembly.Text;
                _cacheSettings.CacheLoader.Provider.ClassName = this._comboClassName.Text;
                // Tag is either FullProviderName from LoadNewSettings or the bare file name set by
                // browsing. A null Tag clears FullProviderName.
                if (this._comboClassName.Tag != null)
                    _cacheSettings.CacheLoader.Provider.FullProviderName = this._comboClassName.Tag.ToString();
                else
                    _cacheSettings.CacheLoader.Provider.FullProviderName = null;
				
                // The up-downs bound these values to 0..5 retries and 0..10 seconds.
                _cacheSettings.CacheLoader.Retries = Convert.ToInt32(_numNoOfRetries.Value);
                _cacheSettings.CacheLoader.RetryInterval = Convert.ToInt32( _numRetryInterval.Value);

                // Pairs are copied in the hashtable's enumeration order, not in entry order. An
                // empty table is stored as null rather than as an empty array.
                if (this._cacheLoaderParamControl.Parameters.Count > 0)
                {
                    int i = 0; //index
                    Config.Dom.Parameter[] parameters = new Config.Dom.Parameter[this._cacheLoaderParamControl.Parameters.Count];
                    IDictionaryEnumerator ide = _cacheLoaderParamControl.Parameters.GetEnumerator();
                    while (ide.MoveNext())
                    {
                        Alachisoft.GardaRia.Config.Dom.Parameter param = new Config.Dom.Parameter();
                        param.Name = ide.Key.ToString();
                        param.ParamValue = ide.Value.ToString();
                        parameters[i++] = param;
                    }
                    _cacheSettings.CacheLoader.Parameters = parameters;
                }
                else
                    _cacheSettings.CacheLoader.Parameters = null;
                IsDirty = false;
            }
        }

        /// <summary>
        /// Re-points the tab at another config but does not refresh the controls; they keep showing
        /// earlier values until LoadNewSettings runs.
        /// </summary>
        public override void ResetSettings(Config.Dom.CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            _cacheSettings = cache;
            _runtimeContext = cache.RuntimeContext;
        }

        /// <summary>
        /// validates the user input values into UI
        /// </summary>
        public override void ValidateUserInput()
        {
            // Only the library text is required when the loader is enabled; the class name is not
            // checked. For example, enabled with an empty library throws, and disabled with an
            // empty library passes.
            if (this._chkCacheLoader.Checked && string.IsNullOrEmpty(this._txtLAssembly.Text))
            {
                throw new InvalidUserInputException("Please configure cache startup loader");
            }
        }
        #endregion

        private void BackSrcCfgControl_Load(object sender, EventArgs e)
        {
        }
       
        private void _comboClassName_SelectedIndexChanged(object sender, EventArgs e)
        {
                IsDirty = true;
        }

        private void _btnBrowseCacheLoader_Click(object sender, EventArgs e)
        {
            // The finally block unloads the domain only while this stays true. The non-.dll/.exe
            // branch sets it false, so that domain is not unloaded here.
            bool inProc = true;
            AppDomain domain = null;

            try
            {
                OpenFileDialog ofd = new OpenFileDialog();

                // Any other runtime context gets the .NET filter.
                if (_runtimeContext == RtContextValue.JVCACHE)                   
                    ofd.Filter = FileBrowseFilter.JavaBrowseFilter;
                else
                    ofd.Filter = FileBrowseFilter.DotNetBrowseFilter;

                ofd.CheckFileExists = ofd.CheckPathExists = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // The class list is cleared as soon as a file is chosen, so a failed discovery
                    // leaves the combo empty while the library text and Tag keep their old values.
                    this._comboClassName.Items.Clear();
                    #region 	/* Browse C# Assebly(.dll) */
                    // Discovery keeps only classes matching the ICacheLoader type.
                    ClassTypeFilter filter = new ClassTypeFilter(typeof(Alachisoft.GardaRia.Runtime.CacheLoader.ICacheLoader));

                    // The new domain shares this domain's base directory and relative search path,
                    // with shadow copying off. The chosen file is loaded there instead of into the
                    // manager's own domain, so it can be dropped by unloading the domain.
                    domain = AppDomain.CreateDomain("Provider Domain", null, AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.RelativeSearchPath,false);
                    Assembly[] assem = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (Assembly a in assem)
                    {
                        // Every loaded assembly whose full name contains GardaRia.Runtime or
                        // GardaRia.Common is loaded into the new domain by full name, so the
                        // ICacheLoader type in the filter can be resolved there.
                        if (a.FullName.Contains("GardaRia.Runtime") || a.FullName.Contains("GardaRia.Common"))
                            domain.Load(a.FullName);
                            
                    }
                    // The extension test is case-sensitive: "loader.dll" takes this branch, but
                    // "LOADER.DLL" falls through to the archive branch.
                    if (ofd.FileName.EndsWith(".dll") || ofd.FileName.EndsWith(".exe"))
                    {
                        this._comboClassName.Items.Clear();
                        
                        // Loads the manager executable into the new domain and creates the
                        // discovery object there; calls on the wrapper then cross the domain
                        // boundary.
                        IDiscoverAssembly wrapper = (DiscoverAssembly)domain.CreateInstanceFromAndUnwrap(AppUtil.GetExecutableName(),
                                                                                "Alachisoft.GardaRia.ManagerApp.Data.DiscoverAssembly");
                        // Multiselect is off, so FileNames holds the single chosen file, and
                        // assemName[0] is that file's assembly full name.
                        string[] className = wrapper.GetClassTypeNames(ofd.FileNames, filter);
                        string[] assemName = wrapper.AssemblyFullName(ofd.FileNames);
                        wrapper.GetClassTypeNames(ofd.FileNames, filter);

                        if (className != null && className.Length > 0)
                        {
                            this._comboClassName.Items.AddRange(className);
                            // The first found class is preselected. Tag becomes the file name
                            // without its path, which SaveSettings stores as FullProviderName.
                            this._comboClassName.SelectedItem = className[0];
                            this._comboClassName.Tag = ofd.SafeFileName;
                            this._txtLAssembly.Text = assemName[0];
                        }
                        else
                        {
                            UIShell.ErrorBox(this,"No suitable implementation found");
                        }
                    }
                    #endregion
                    #region 	/* Broswe Java Archive File(.jar) */
                    else
                    {
                        // The archive path runs through DiscoverJAR, created in the same domain.
                        inProc = false;
                        IDiscoverAssembly wrapper = (DiscoverJAR)domain.CreateInstanceFromAndUnwrap(AppUtil.GetExecutableName(),
                                                                                "Alachisoft.GardaRia.ManagerApp.Data.DiscoverJAR");
                        string[] className = wrapper.GetClassTypeNames(ofd.FileName, filter);

                        className = wrapper.GetClassTypeNames(ofd.FileName, filter);


                        if (className != null && className.Length > 0)
                         {
                            // Here the library text is just the file name, while the .dll/.exe
                            // branch shows the assembly full name.
                            this._txtLAssembly.Text = Path.GetFileName(ofd.FileName);
                            this._comboClassName.Items.AddRange(className);
                            this._comboClassName.SelectedItem = className[0];
                            this._comboClassName.Tag = ofd.SafeFileName;
                         }
                        else
                            UIShell.InfoBox(this, "No suitable implementation found");
                    }
                    #endregion
                }
            }
            catch (Exception exc)
            {
                // Any failure in the dialog, the domain setup or discovery is shown and logged;
                // the finally block still runs afterwards.
                UIShell.ErrorBox(this, exc.Message);
                ErrorLogger.WriteToLog(exc);
            }
            finally
            {
                if (inProc)
                {
                    if (domain != null)
                        AppDomain.Unload(domain);
                }
            }
        }

        /// <summary>
        /// Multiple files of any type in the common filter can be chosen. They go to the nodes
        /// together with _atNode and the current config. Deploying does not set IsDirty.
        /// </summary>
        private void _btnDeployCacheLoader_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = true;
                ofd.Filter = FileBrowseFilter.BrowseFilter;
                ofd.CheckFileExists = ofd.CheckPathExists = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    AppUtil.CopyAssembliesToNodes(_atNode, ofd.FileNames, null, _cacheSettings, this);
                }
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, exc.Message);
                ErrorLogger.WriteToLog(exc);
            }
        }
    }


}
