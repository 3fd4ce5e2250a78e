using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;

using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.Utility;




namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    class BridgeConflictResolverControl : ViewTab
    {
        System.Windows.Forms.Label _lblExplanation;
        MainFrame _mainWindow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        protected CacheServerConfig _cacheSettings;
        private System.Windows.Forms.ComboBox _comboClassName;
        private System.Windows.Forms.Button _btnBrowseConflictResolver;
        private System.Windows.Forms.TextBox _txtLAssembly;
        private System.Windows.Forms.Label _lbConflictResolverDescription;
        private System.Windows.Forms.Label _lblLAssemblyName;
        private System.Windows.Forms.CheckBox _chkConflictResolver;
        private System.Windows.Forms.Label _lblClsName;
        private System.Windows.Forms.Label _lblAdditionParams;
        private Controls.ParameterControl _conflictResolverParamControl;
        private System.Windows.Forms.Button _btnDeploy;
        private OpenFileDialog _fileDlg;
        private System.Windows.Forms.Label label3;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public BridgeConflictResolverControl(CacheServerConfig cacheSettings, IView parent) : base(parent)
        {
            _cacheSettings = cacheSettings;
            InitializeComponent();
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
        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BridgeConflictResolverControl));
            this._lblExplanation = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._comboClassName = new System.Windows.Forms.ComboBox();
            this._btnBrowseConflictResolver = new System.Windows.Forms.Button();
            this._txtLAssembly = new System.Windows.Forms.TextBox();
            this._lbConflictResolverDescription = new System.Windows.Forms.Label();
            this._lblLAssemblyName = new System.Windows.Forms.Label();
            this._chkConflictResolver = new System.Windows.Forms.CheckBox();
            this._lblClsName = new System.Windows.Forms.Label();
            this._lblAdditionParams = new System.Windows.Forms.Label();
            this._conflictResolverParamControl = new Controls.ParameterControl();
            this._btnDeploy = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblExplanation
            // 
            this._lblExplanation.Location = new System.Drawing.Point(6, 9);
            this._lblExplanation.Name = "_lblExplanation";
            this._lblExplanation.Size = new System.Drawing.Size(485, 52);
            this._lblExplanation.TabIndex = 0;
            this._lblExplanation.Text = resources.GetString("_lblExplanation.Text");
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, -8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, -8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            // 
            // _comboClassName
            // 
            this._comboClassName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboClassName.Enabled = false;
            this._comboClassName.Location = new System.Drawing.Point(124, 150);
            this._comboClassName.Name = "_comboClassName";
            this._comboClassName.Size = new System.Drawing.Size(280, 21);
            this._comboClassName.TabIndex = 36;
            this._comboClassName.SelectedIndexChanged += new System.EventHandler(this._comboClassName_SelectedIndexChanged);
            // 
            // _btnBrowseConflictResolver
            // 
            this._btnBrowseConflictResolver.Enabled = false;
            this._btnBrowseConflictResolver.Location = new System.Drawing.Point(410, 116);
            this._btnBrowseConflictResolver.Name = "_btnBrowseConflictResolver";
            this._btnBrowseConflictResolver.Size = new System.Drawing.Size(28, 23);
            this._btnBrowseConflictResolver.TabIndex = 35;
            this._btnBrowseConflictResolver.Text = "...";
            this._btnBrowseConflictResolver.UseVisualStyleBackColor = true;
            this._btnBrowseConflictResolver.Click += new System.EventHandler(this._btnBrowseConflictResolver_Click);
            // 
            // _txtLAssembly
            // 
            this._txtLAssembly.Location = new System.Drawing.Point(124, 118);
            this._txtLAssembly.Name = "_txtLAssembly";
            this._txtLAssembly.ReadOnly = true;
            this._txtLAssembly.Size = new System.Drawing.Size(280, 21);
            this._txtLAssembly.TabIndex = 34;
            // 
            // _lbConflictResolverDescription
            // 
            this._lbConflictResolverDescription.Location = new System.Drawing.Point(22, 12);
            this._lbConflictResolverDescription.Name = "_lbConflictResolverDescription";
            this._lbConflictResolverDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lbConflictResolverDescription.Size = new System.Drawing.Size(500, 83);
            this._lbConflictResolverDescription.TabIndex = 33;
            this._lbConflictResolverDescription.Text = resources.GetString("_lbConflictResolverDescription.Text");
            // 
            // _lblLAssemblyName
            // 
            this._lblLAssemblyName.Enabled = false;
            this._lblLAssemblyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLAssemblyName.Location = new System.Drawing.Point(22, 121);
            this._lblLAssemblyName.Name = "_lblLAssemblyName";
            this._lblLAssemblyName.Size = new System.Drawing.Size(101, 12);
            this._lblLAssemblyName.TabIndex = 31;
            this._lblLAssemblyName.Text = "Assembly Name:";
            // 
            // _chkConflictResolver
            // 
            this._chkConflictResolver.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkConflictResolver.Location = new System.Drawing.Point(22, 98);
            this._chkConflictResolver.Name = "_chkConflictResolver";
            this._chkConflictResolver.Size = new System.Drawing.Size(230, 17);
            this._chkConflictResolver.TabIndex = 30;
            this._chkConflictResolver.Text = "Enable Conflict Resolver";
            this._chkConflictResolver.CheckedChanged += new System.EventHandler(this._chkConflictResolver_CheckedChanged);
            // 
            // _lblClsName
            // 
            this._lblClsName.Enabled = false;
            this._lblClsName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblClsName.Location = new System.Drawing.Point(22, 153);
            this._lblClsName.Name = "_lblClsName";
            this._lblClsName.Size = new System.Drawing.Size(101, 12);
            this._lblClsName.TabIndex = 32;
            this._lblClsName.Text = "Class Name:";
            // 
            // _lblAdditionParams
            // 
            this._lblAdditionParams.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAdditionParams.Location = new System.Drawing.Point(22, 182);
            this._lblAdditionParams.Name = "_lblAdditionParams";
            this._lblAdditionParams.Size = new System.Drawing.Size(265, 16);
            this._lblAdditionParams.TabIndex = 38;
            this._lblAdditionParams.Text = "Specify additional configuration parameters";
            // 
            // _conflictResolverParamControl
            // 
            this._conflictResolverParamControl.BackColor = System.Drawing.Color.WhiteSmoke;
            this._conflictResolverParamControl.Enabled = false;
            this._conflictResolverParamControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._conflictResolverParamControl.Location = new System.Drawing.Point(22, 205);
            this._conflictResolverParamControl.Name = "_conflictResolverParamControl";
            this._conflictResolverParamControl.Size = new System.Drawing.Size(419, 160);
            this._conflictResolverParamControl.TabIndex = 37;
            this._conflictResolverParamControl.OnParameterChanged += new Alachisoft.GardaRia.ManagerApp.UI.Controls.ParameterChangedCallback(this.OnParameterChanged);
            // 
            // _btnDeploy
            // 
            this._btnDeploy.Location = new System.Drawing.Point(22, 423);
            this._btnDeploy.Name = "_btnDeploy";
            this._btnDeploy.Size = new System.Drawing.Size(139, 23);
            this._btnDeploy.TabIndex = 39;
            this._btnDeploy.Text = "Deploy Conflict Resolver";
            this._btnDeploy.UseVisualStyleBackColor = true;
            this._btnDeploy.Click += new System.EventHandler(this._btnDeploy_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(22, 369);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(500, 45);
            this.label3.TabIndex = 41;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // BridgeConflictResolverControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.label3);
            this.Controls.Add(this._btnDeploy);
            this.Controls.Add(this._lblAdditionParams);
            this.Controls.Add(this._conflictResolverParamControl);
            this.Controls.Add(this._comboClassName);
            this.Controls.Add(this._btnBrowseConflictResolver);
            this.Controls.Add(this._txtLAssembly);
            this.Controls.Add(this._lbConflictResolverDescription);
            this.Controls.Add(this._lblLAssemblyName);
            this.Controls.Add(this._chkConflictResolver);
            this.Controls.Add(this._lblClsName);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BridgeConflictResolverControl";
            this.Size = new System.Drawing.Size(552, 504);
            this.Load += new System.EventHandler(this.OnEventsLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        public void PopulatePageProperties(bool isStarted)
        {
            if (_cacheSettings != null && _cacheSettings.ConflictResolver != null) _chkConflictResolver.Checked = _cacheSettings.ConflictResolver.Enabled;
            _chkConflictResolver.CheckedChanged += OnEnableConflictResolver;
            Refresh(isStarted);
        }

        private void OnEventsLoad(System.Object sender, System.EventArgs e)
        {
            LoadNewSettings();
        }

        private void OnParameterChanged()
        {
            IsDirty = true;
        }
        /// <summary>
        /// Load new settings
        /// </summary>
        public void LoadNewSettings()
        {
            if (_cacheSettings != null && _cacheSettings.ConflictResolver != null)
            {
                _chkConflictResolver.Checked = _cacheSettings.ConflictResolver.Enabled;
                
                if (_cacheSettings.ConflictResolver.Provider != null)
                {
                    _txtLAssembly.Text = _cacheSettings.ConflictResolver.Provider.AssemblyName;
                    _comboClassName.Items.Clear();
                    _comboClassName.Items.Add(_cacheSettings.ConflictResolver.Provider.ClassName);
                    _comboClassName.Tag = _cacheSettings.ConflictResolver.Provider.FullProviderName;
                    _comboClassName.SelectedIndex = 0;
                }
                _conflictResolverParamControl.Parameters = new Hashtable();
                if (_cacheSettings.ConflictResolver.Parameters != null)
                {
                    foreach (Parameter param in _cacheSettings.ConflictResolver.Parameters)
                    {
                        _conflictResolverParamControl.Parameters[param.Name] = param.ParamValue;
                    }
                    _conflictResolverParamControl.Parameters = _conflictResolverParamControl.Parameters;
                }
            }
            IsDirty = false;
        }

       
        /// <summary>
        /// Save the settings from the Window controls to config
        /// </summary>
        public void SaveSettings()
        {
            if (IsDirty)
            {
                if (_cacheSettings != null)
                {
                    if (_cacheSettings.ConflictResolver == null) _cacheSettings.ConflictResolver = new BridgeConflictResolver();
               
                    _cacheSettings.ConflictResolver.Enabled = ConflictResolverEnabled;
                    if (_cacheSettings.ConflictResolver.Provider == null)
                    {
                        _cacheSettings.ConflictResolver.Provider = new ProviderAssembly();
                    }
                    _cacheSettings.ConflictResolver.Provider.AssemblyName = _txtLAssembly.Text;
                    _cacheSettings.ConflictResolver.Provider.ClassName = _comboClassName.Text;
                    _cacheSettings.ConflictResolver.Provider.FullProviderName = _comboClassName.Tag != null ? _comboClassName.Tag.ToString() : null;
                   

                    if (_conflictResolverParamControl.Parameters.Count > 0)
                    {
                        int counter = 0;
                        Parameter[] paramList = new Parameter[_conflictResolverParamControl.Parameters.Count];
                        IDictionaryEnumerator ide = _conflictResolverParamControl.Parameters.GetEnumerator();
                        while (ide.MoveNext())
                        {
                            Parameter param = new Parameter();
                            param.Name = ide.Key.ToString();
                            param.ParamValue = ide.Value.ToString();
                            paramList[counter++] = param;
                        }
                        _cacheSettings.ConflictResolver.Parameters = paramList;
                    }
                    else
                    {
                        _cacheSettings.ConflictResolver.Parameters = null;
                    }
                }
                IsDirty = false;
            }
        }
        private void OnEnableConflictResolver(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            if (settings.IsRunning)
            {
                _chkConflictResolver.Enabled = false;
                _txtLAssembly.Enabled = false;
                _comboClassName.Enabled = false;
                _btnBrowseConflictResolver.Enabled = false;
                _conflictResolverParamControl.Enabled = false;
                _btnDeploy.Enabled = false;
            }
            else
            {
                _chkConflictResolver.Enabled = true;
                _txtLAssembly.Enabled = _chkConflictResolver.Checked;
                _comboClassName.Enabled = _chkConflictResolver.Checked;
                _btnBrowseConflictResolver.Enabled = _chkConflictResolver.Checked;
                _conflictResolverParamControl.Enabled = _chkConflictResolver.Checked;
                _btnBrowseConflictResolver.Focus();
                _btnDeploy.Enabled = true;
            }
        }

        /// <summary>
        /// Validate the user input
        /// </summary>
        public override void ValidateUserInput()
        {
            if (_chkConflictResolver.Checked && string.IsNullOrEmpty(_txtLAssembly.Text))
            {
                throw new Exceptions.InvalidUserInputException("Please configure Bridge Conflict Resolver");
            }

        }
        public bool ConflictResolverEnabled { get { return _chkConflictResolver.Checked; } }
        public string ConflictResolverAssembly { get { return _txtLAssembly.Text; } }
        public string ConflictResolverClass { get { return _comboClassName.SelectedItem.ToString(); } }

        /// <summary>
        /// Reset all the settings
        /// </summary>
        public override void ResetSettings(CacheServerConfig cacheSettings)
        {
            base.ResetSettings(cacheSettings);
            _cacheSettings = cacheSettings;
            if (_cacheSettings != null && _cacheSettings.ConflictResolver != null) _chkConflictResolver.Checked = _cacheSettings.ConflictResolver.Enabled;
            IsDirty = false;
        }
        public override void Refresh()
        {
            Refresh(false);
        }

        public void Refresh(bool started)
        {
            _chkConflictResolver.Enabled = !started;
            base.Refresh();
        }

        private void _chkConflictResolver_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;

            _txtLAssembly.Enabled = chk.Checked;
            _comboClassName.Enabled = chk.Checked;
            _btnBrowseConflictResolver.Enabled = chk.Checked;
            _conflictResolverParamControl.Enabled = chk.Checked;

            _btnBrowseConflictResolver.Focus();
            IsDirty = true;
        }

        private void _btnBrowseConflictResolver_Click(object sender, EventArgs e)
        {
            bool nothingToUnload = true;
            AppDomain appDomain = null;
            try
            {
                OpenFileDialog fileDlg = new OpenFileDialog();
                fileDlg.Filter = FileBrowseFilter.BrowseFilter;
                fileDlg.CheckFileExists = fileDlg.CheckPathExists = true;
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    _comboClassName.Items.Clear();
                    appDomain =AppDomain.CreateDomain("Provider Domain", null, AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.RelativeSearchPath, false);
                    foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (asm.FullName.Contains("GardaRia.Runtime") || asm.FullName.Contains("GardaRia.Common"))
                            appDomain.Load(asm.FullName);
                    }
                    Common.AssemblyBrowser.ClassTypeFilter ctFilter = new Common.AssemblyBrowser.ClassTypeFilter(typeof(Alachisoft.GardaRia.Runtime.Bridge.IBridgeConflictResolver));
                    if (fileDlg.FileName.EndsWith(".dll") || fileDlg.FileName.EndsWith(".exe"))
                    {
                        ManagerApp.Data.IDiscoverAssembly objDiscoverAssembly = (ManagerApp.Data.DiscoverAssembly)appDomain.CreateInstanceFromAndUnwrap(Utility.AppUtil.GetExecutableName(), "Alachisoft.GardaRia.ManagerApp.Data.DiscoverAssembly");
                        _comboClassName.Items.Clear();
                        string[] types = objDiscoverAssembly.GetClassTypeNames(fileDlg.FileNames, ctFilter);
                        if (types != null && types.Length > 0)
                        {
                            _comboClassName.Items.AddRange(types);
                            _comboClassName.SelectedItem = types[0];
                            _comboClassName.Tag = fileDlg.SafeFileName;
                            _txtLAssembly.Text = objDiscoverAssembly.AssemblyFullName(fileDlg.FileNames)[0];
                        }
                    }
                    else
                    {
                        nothingToUnload = false;
                        Alachisoft.GardaRia.JNIBridge.Net.JavaWrappers.JARReflector reflector = new Alachisoft.GardaRia.JNIBridge.Net.JavaWrappers.JARReflector();
                        string[] types = null;
                        types = reflector.GetClassesNames(fileDlg.FileName, "com.alachisoft.gardaria.runtime.bridge.BridgeConflictResolver");
                        if (types != null && types.Length > 0)
                        {
                            _txtLAssembly.Text = System.IO.Path.GetFileName(fileDlg.FileName);
                            _comboClassName.Items.AddRange(types);
                            _comboClassName.SelectedItem = types[0];
                            _comboClassName.Tag = fileDlg.SafeFileName;
                        }
                        else
                            UIShell.InfoBox(this, "No suitable implementation found");
                    }
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
            }
            finally
            {
                if (nothingToUnload)
                {
                    if (appDomain != null)
                        AppDomain.Unload(appDomain);
                }
            }
        }

        private void _btnDeploy_Click(object sender, EventArgs e)
        {
            try
            {
                if (_fileDlg == null)
                {
                    _fileDlg = new OpenFileDialog();
                    _fileDlg.Multiselect = true;
                    _fileDlg.Filter = FileBrowseFilter.BrowseFilter;
                    _fileDlg.CheckFileExists = _fileDlg.CheckPathExists = true;
                }
                if (_fileDlg.ShowDialog() == DialogResult.OK)
                {
                    Utility.AppUtil.CopyAssembliesToNodes(null, _fileDlg.FileNames, null, _cacheSettings, this);
                }
            }
            catch (Exception ex)
            {
                Utility.UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
            }
        }


        private void _comboClassName_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
    }
}
