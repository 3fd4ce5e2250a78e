/*
 * Edits the read-thru and write-thru provider lists of one cache configuration. LoadNewSettings
 * copies the configured providers into two list boxes, and selecting one shows it in the Provider
 * box through ShowProvider. The name, class, library and parameter handlers then write straight
 * into that selected copy and mark the tab dirty. SaveSettings copies the lists back into a fresh
 * backing source, and ValidateUserInput checks every listed provider. The _showing flag keeps
 * programmatic filling of controls from counting as an edit, and OnCacheStatusModified locks the
 * editing controls while the cache runs. Deploy sends chosen library files to the cache's nodes
 * through AppUtil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.AssemblyBrowser;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.Exceptions;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Runtime.DatasourceProviders;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Backing source tab of a cache: the read-thru and write-thru providers it reads from and
    /// writes to its data source, each with its library, class and parameters, and a button that
    /// copies provider libraries to the cache's nodes. (A client node's default providers are
    /// chosen in the client view's own BackSrcCfgControl.)
    /// </summary>
    internal class BackSrcCfgControl : ViewTab
    {
        /// <summary>
        /// A provider as the lists show it, and which list it is in.
        /// </summary>
        private class ProviderItem
        {
            /// <summary>
            /// Always a private copy, never the configuration's own object, so edits reach the
            /// configuration only through SaveSettings.
            /// </summary>
            public Provider Provider;
            /// <summary>
            /// Tells which list the item lives in and which provider interface OnBrowse filters
            /// classes by.
            /// </summary>
            public bool ReadThru;

            /// <summary>
            /// The list boxes display this text but do not re-read it by themselves after a rename,
            /// which is why OnNameChanged reassigns the item.
            /// </summary>
            public override string ToString()
            {
                return Provider.ProviderName;
            }
        }

        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.GroupBox _gbxReadThru;
        private System.Windows.Forms.ListBox _lstReadThru;
        private System.Windows.Forms.Button _btnAddReadThru;
        private System.Windows.Forms.Button _btnRemoveReadThru;
        private System.Windows.Forms.GroupBox _gbxWriteThru;
        private System.Windows.Forms.ListBox _lstWriteThru;
        private System.Windows.Forms.Button _btnAddWriteThru;
        private System.Windows.Forms.Button _btnRemoveWriteThru;
        private System.Windows.Forms.GroupBox _gbxProvider;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.TextBox _txtName;
        private System.Windows.Forms.Label _lblAssembly;
        private System.Windows.Forms.TextBox _txtAssembly;
        private System.Windows.Forms.Button _btnBrowse;
        private System.Windows.Forms.Label _lblClass;
        private System.Windows.Forms.ComboBox _cmbClass;
        private System.Windows.Forms.Label _lblParameters;
        private ParameterControl _paramControl;
        private System.Windows.Forms.Label _lblDeployDescription;
        private System.Windows.Forms.Button _btnDeploy;

        /// <summary>
        /// Set by the constructor and replaced by ResetSettings; may be null, which LoadNewSettings
        /// and SaveSettings allow for.
        /// </summary>
        private CacheServerConfig _cacheSettings;
        private string _atNode;
        private MainFrame _mainWindow;
        /// <summary>The provider shown in the Provider box; null when none is selected.</summary>
        private ProviderItem _current;
        /// <summary>Set while the Provider box or a list is being filled, so filling is not an edit.</summary>
        private bool _showing;
        /// <summary>The providers cannot change while the cache runs.</summary>
        private bool _cacheRunning;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The configuration is kept by reference, and nothing is shown until LoadNewSettings runs.
        /// </summary>
        public BackSrcCfgControl(CacheServerConfig cacheSettings, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _cacheSettings = cacheSettings;
            SetNotHotAppliableCtrls();
        }

        private void SetNotHotAppliableCtrls()
        {
            // These controls change the configuration in ways that cannot apply to a running
            // cache. OnCacheStatusModified enables or disables every key of this table, and the
            // stored value is not read here.
            notHotAppliableCtrls[_btnAddReadThru] = null;
            notHotAppliableCtrls[_btnRemoveReadThru] = null;
            notHotAppliableCtrls[_btnAddWriteThru] = null;
            notHotAppliableCtrls[_btnRemoveWriteThru] = null;
            notHotAppliableCtrls[_gbxProvider] = null;
            notHotAppliableCtrls[_btnDeploy] = null;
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
            this._lblDescription = new System.Windows.Forms.Label();
            this._gbxReadThru = new System.Windows.Forms.GroupBox();
            this._lstReadThru = new System.Windows.Forms.ListBox();
            this._btnAddReadThru = new System.Windows.Forms.Button();
            this._btnRemoveReadThru = new System.Windows.Forms.Button();
            this._gbxWriteThru = new System.Windows.Forms.GroupBox();
            this._lstWriteThru = new System.Windows.Forms.ListBox();
            this._btnAddWriteThru = new System.Windows.Forms.Button();
            this._btnRemoveWriteThru = new System.Windows.Forms.Button();
            this._gbxProvider = new System.Windows.Forms.GroupBox();
            this._lblName = new System.Windows.Forms.Label();
            this._txtName = new System.Windows.Forms.TextBox();
            this._lblAssembly = new System.Windows.Forms.Label();
            this._txtAssembly = new System.Windows.Forms.TextBox();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._lblClass = new System.Windows.Forms.Label();
            this._cmbClass = new System.Windows.Forms.ComboBox();
            this._lblParameters = new System.Windows.Forms.Label();
            this._paramControl = new ParameterControl();
            this._lblDeployDescription = new System.Windows.Forms.Label();
            this._btnDeploy = new System.Windows.Forms.Button();
            this._gbxReadThru.SuspendLayout();
            this._gbxWriteThru.SuspendLayout();
            this._gbxProvider.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(19, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(510, 32);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "Read-Thru providers load the items a cache misses from the data source; Write-Thru providers write the cache's updates to it. Clients call a provider by its name.";
            // 
            // _lstReadThru
            // 
            this._lstReadThru.Location = new System.Drawing.Point(9, 20);
            this._lstReadThru.Name = "_lstReadThru";
            this._lstReadThru.Size = new System.Drawing.Size(160, 69);
            this._lstReadThru.TabIndex = 0;
            this._lstReadThru.SelectedIndexChanged += new System.EventHandler(this.OnSelectProvider);
            // 
            // _btnAddReadThru
            // 
            this._btnAddReadThru.Location = new System.Drawing.Point(175, 20);
            this._btnAddReadThru.Name = "_btnAddReadThru";
            this._btnAddReadThru.Size = new System.Drawing.Size(72, 23);
            this._btnAddReadThru.TabIndex = 1;
            this._btnAddReadThru.Text = "Add";
            this._btnAddReadThru.UseVisualStyleBackColor = true;
            this._btnAddReadThru.Click += new System.EventHandler(this.OnAddReadThru);
            // 
            // _btnRemoveReadThru
            // 
            this._btnRemoveReadThru.Location = new System.Drawing.Point(175, 50);
            this._btnRemoveReadThru.Name = "_btnRemoveReadThru";
            this._btnRemoveReadThru.Size = new System.Drawing.Size(72, 23);
            this._btnRemoveReadThru.TabIndex = 2;
            this._btnRemoveReadThru.Text = "Remove";
            this._btnRemoveReadThru.UseVisualStyleBackColor = true;
            this._btnRemoveReadThru.Click += new System.EventHandler(this.OnRemoveProvider);
            // 
            // _gbxReadThru
            // 
            this._gbxReadThru.Controls.Add(this._lstReadThru);
            this._gbxReadThru.Controls.Add(this._btnAddReadThru);
            this._gbxReadThru.Controls.Add(this._btnRemoveReadThru);
            this._gbxReadThru.Location = new System.Drawing.Point(17, 48);
            this._gbxReadThru.Name = "_gbxReadThru";
            this._gbxReadThru.Size = new System.Drawing.Size(255, 100);
            this._gbxReadThru.TabIndex = 1;
            this._gbxReadThru.TabStop = false;
            this._gbxReadThru.Text = "Read-Thru Providers";
            // 
            // _lstWriteThru
            // 
            this._lstWriteThru.Location = new System.Drawing.Point(9, 20);
            this._lstWriteThru.Name = "_lstWriteThru";
            this._lstWriteThru.Size = new System.Drawing.Size(160, 69);
            this._lstWriteThru.TabIndex = 0;
            this._lstWriteThru.SelectedIndexChanged += new System.EventHandler(this.OnSelectProvider);
            // 
            // _btnAddWriteThru
            // 
            this._btnAddWriteThru.Location = new System.Drawing.Point(175, 20);
            this._btnAddWriteThru.Name = "_btnAddWriteThru";
            this._btnAddWriteThru.Size = new System.Drawing.Size(72, 23);
            this._btnAddWriteThru.TabIndex = 1;
            this._btnAddWriteThru.Text = "Add";
            this._btnAddWriteThru.UseVisualStyleBackColor = true;
            this._btnAddWriteThru.Click += new System.EventHandler(this.OnAddWriteThru);
            // 
            // _btnRemoveWriteThru
            // 
            this._btnRemoveWriteThru.Location = new System.Drawing.Point(175, 50);
            this._btnRemoveWriteThru.Name = "_btnRemoveWriteThru";
            this._btnRemoveWriteThru.Size = new System.Drawing.Size(72, 23);
            this._btnRemoveWriteThru.TabIndex = 2;
            this._btnRemoveWriteThru.Text = "Remove";
            this._btnRemoveWriteThru.UseVisualStyleBackColor = true;
            this._btnRemoveWriteThru.Click += new System.EventHandler(this.OnRemoveProvider);
            // 
            // _gbxWriteThru
            // 
            this._gbxWriteThru.Controls.Add(this._lstWriteThru);
            this._gbxWriteThru.Controls.Add(this._btnAddWriteThru);
            this._gbxWriteThru.Controls.Add(this._btnRemoveWriteThru);
            this._gbxWriteThru.Location = new System.Drawing.Point(278, 48);
            this._gbxWriteThru.Name = "_gbxWriteThru";
            this._gbxWriteThru.Size = new System.Drawing.Size(255, 100);
            this._gbxWriteThru.TabIndex = 2;
            this._gbxWriteThru.TabStop = false;
            this._gbxWriteThru.Text = "Write-Thru Providers";
            // 
            // _lblName
            // 
            this._lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblName.Location = new System.Drawing.Point(9, 23);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(100, 16);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Provider Name:";
            // 
            // _txtName
            // 
            this._txtName.Location = new System.Drawing.Point(115, 20);
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(280, 21);
            this._txtName.TabIndex = 1;
            this._txtName.TextChanged += new System.EventHandler(this.OnNameChanged);
            // 
            // _lblAssembly
            // 
            this._lblAssembly.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAssembly.Location = new System.Drawing.Point(9, 51);
            this._lblAssembly.Name = "_lblAssembly";
            this._lblAssembly.Size = new System.Drawing.Size(100, 16);
            this._lblAssembly.TabIndex = 2;
            this._lblAssembly.Text = "Library Name:";
            // 
            // _txtAssembly
            // 
            this._txtAssembly.Location = new System.Drawing.Point(115, 48);
            this._txtAssembly.Name = "_txtAssembly";
            this._txtAssembly.ReadOnly = true;
            this._txtAssembly.Size = new System.Drawing.Size(280, 21);
            this._txtAssembly.TabIndex = 3;
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Location = new System.Drawing.Point(401, 47);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(28, 23);
            this._btnBrowse.TabIndex = 4;
            this._btnBrowse.Text = "...";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this.OnBrowse);
            // 
            // _lblClass
            // 
            this._lblClass.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblClass.Location = new System.Drawing.Point(9, 79);
            this._lblClass.Name = "_lblClass";
            this._lblClass.Size = new System.Drawing.Size(100, 16);
            this._lblClass.TabIndex = 5;
            this._lblClass.Text = "Class Name:";
            // 
            // _cmbClass
            // 
            this._cmbClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbClass.Location = new System.Drawing.Point(115, 76);
            this._cmbClass.Name = "_cmbClass";
            this._cmbClass.Size = new System.Drawing.Size(280, 21);
            this._cmbClass.TabIndex = 6;
            this._cmbClass.SelectedIndexChanged += new System.EventHandler(this.OnClassChanged);
            // 
            // _lblParameters
            // 
            this._lblParameters.Location = new System.Drawing.Point(9, 105);
            this._lblParameters.Name = "_lblParameters";
            this._lblParameters.Size = new System.Drawing.Size(420, 16);
            this._lblParameters.TabIndex = 7;
            this._lblParameters.Text = "Specify the startup parameters in key/value format for this provider.";
            // 
            // _paramControl
            // 
            this._paramControl.BackColor = System.Drawing.Color.WhiteSmoke;
            this._paramControl.Location = new System.Drawing.Point(9, 124);
            this._paramControl.Name = "_paramControl";
            this._paramControl.Size = new System.Drawing.Size(416, 160);
            this._paramControl.TabIndex = 8;
            this._paramControl.OnParameterChanged += new ParameterChangedCallback(this.OnParameterChanged);
            // 
            // _gbxProvider
            // 
            this._gbxProvider.Controls.Add(this._lblName);
            this._gbxProvider.Controls.Add(this._txtName);
            this._gbxProvider.Controls.Add(this._lblAssembly);
            this._gbxProvider.Controls.Add(this._txtAssembly);
            this._gbxProvider.Controls.Add(this._btnBrowse);
            this._gbxProvider.Controls.Add(this._lblClass);
            this._gbxProvider.Controls.Add(this._cmbClass);
            this._gbxProvider.Controls.Add(this._lblParameters);
            this._gbxProvider.Controls.Add(this._paramControl);
            this._gbxProvider.Enabled = false;
            this._gbxProvider.Location = new System.Drawing.Point(17, 154);
            this._gbxProvider.Name = "_gbxProvider";
            this._gbxProvider.Size = new System.Drawing.Size(516, 292);
            this._gbxProvider.TabIndex = 3;
            this._gbxProvider.TabStop = false;
            this._gbxProvider.Text = "Provider";
            // 
            // _lblDeployDescription
            // 
            this._lblDeployDescription.Location = new System.Drawing.Point(19, 454);
            this._lblDeployDescription.Name = "_lblDeployDescription";
            this._lblDeployDescription.Size = new System.Drawing.Size(510, 30);
            this._lblDeployDescription.TabIndex = 4;
            this._lblDeployDescription.Text = "Deploy Providers copies/updates the provider assemblies on the cache nodes. After adding a provider, use it to select the assemblies to deploy.";
            // 
            // _btnDeploy
            // 
            this._btnDeploy.Location = new System.Drawing.Point(19, 488);
            this._btnDeploy.Name = "_btnDeploy";
            this._btnDeploy.Size = new System.Drawing.Size(126, 23);
            this._btnDeploy.TabIndex = 5;
            this._btnDeploy.Text = "Deploy Providers";
            this._btnDeploy.UseVisualStyleBackColor = true;
            this._btnDeploy.Click += new System.EventHandler(this.OnDeploy);
            // 
            // BackSrcCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._gbxReadThru);
            this.Controls.Add(this._gbxWriteThru);
            this.Controls.Add(this._gbxProvider);
            this.Controls.Add(this._lblDeployDescription);
            this.Controls.Add(this._btnDeploy);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BackSrcCfgControl";
            this.Size = new System.Drawing.Size(552, 525);
            this._gbxReadThru.ResumeLayout(false);
            this._gbxWriteThru.ResumeLayout(false);
            this._gbxProvider.ResumeLayout(false);
            this._gbxProvider.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region	/                 --- Properties ---           /

        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// The node whose cache this is; provider libraries are deployed from it.
        /// </summary>
        public string AtNode
        {
            get { return _atNode; }
            set { _atNode = value; }
        }

        #endregion

        #region	/                 --- Providers ---           /

        /// <summary>
        /// A copy of a configured provider, so edits reach the configuration only when saved.
        /// </summary>
        private static Provider Copy(Provider provider)
        {
            // Parameters are copied one by one, so the copy shares no Parameter objects with the
            // source; a null Parameters array stays null.
            Provider copy = new Provider();
            copy.ProviderName = provider.ProviderName;
            copy.AssemblyName = provider.AssemblyName;
            copy.ClassName = provider.ClassName;
            copy.FullProviderName = provider.FullProviderName;
            if (provider.Parameters != null)
            {
                copy.Parameters = new Parameter[provider.Parameters.Length];
                for (int i = 0; i < provider.Parameters.Length; i++)
                {
                    copy.Parameters[i] = new Parameter();
                    copy.Parameters[i].Name = provider.Parameters[i].Name;
                    copy.Parameters[i].ParamValue = provider.Parameters[i].ParamValue;
                }
            }
            return copy;
        }

        private static Provider[] ProvidersOf(ListBox list)
        {
            // An empty list gives null rather than an empty array, which SaveSettings reads as
            // having no such section.
            if (list.Items.Count == 0) return null;
            Provider[] providers = new Provider[list.Items.Count];
            for (int i = 0; i < providers.Length; i++)
                providers[i] = Copy(((ProviderItem)list.Items[i]).Provider);
            return providers;
        }

        private static void Fill(ListBox list, Provider[] providers, bool readThru)
        {
            // The list is emptied even when providers is null, so a configuration without that
            // section shows an empty list.
            list.Items.Clear();
            if (providers == null) return;
            foreach (Provider provider in providers)
            {
                ProviderItem item = new ProviderItem();
                item.Provider = Copy(provider);
                item.ReadThru = readThru;
                list.Items.Add(item);
            }
        }

        /// <summary>
        /// The search goes through FindProvider, which ignores case: with ReadThruProvider1 and
        /// ReadThruProvider3 listed, n stops at 2. Selecting the new item fires OnSelectProvider,
        /// so the new provider opens in the Provider box straight away.
        /// </summary>
        private void AddProvider(ListBox list, bool readThru, string baseName)
        {
            // The new provider gets the first free name of the form ReadThruProvider1.
            int n = 1;
            while (FindProvider(list, baseName + n) != null) n++;

            ProviderItem item = new ProviderItem();
            item.Provider = new Provider();
            item.Provider.ProviderName = baseName + n;
            item.ReadThru = readThru;
            list.Items.Add(item);
            list.SelectedItem = item;
            IsDirty = true;
        }

        private static ProviderItem FindProvider(ListBox list, string name)
        {
            foreach (ProviderItem item in list.Items)
            {
                // string.Compare with ignoreCase true makes 'Provider1' and 'PROVIDER1' the same
                // name. The first match in list order is returned, which ValidateUserInput relies
                // on to spot duplicates.
                if (string.Compare(item.Provider.ProviderName, name, true) == 0) return item;
            }
            return null;
        }

        private void OnAddReadThru(object sender, EventArgs e)
        {
            AddProvider(_lstReadThru, true, "ReadThruProvider");
        }

        private void OnAddWriteThru(object sender, EventArgs e)
        {
            AddProvider(_lstWriteThru, false, "WriteThruProvider");
        }

        private void OnRemoveProvider(object sender, EventArgs e)
        {
            // Both Remove buttons share this handler, and the sender picks the list.
            ListBox list = sender == _btnRemoveReadThru ? _lstReadThru : _lstWriteThru;
            if (list.SelectedItem == null) return;
            // The Provider box is cleared first when it shows the item being removed, so no edit
            // can reach a provider that is no longer listed.
            if (list.SelectedItem == _current) ShowProvider(null);
            list.Items.Remove(list.SelectedItem);
            IsDirty = true;
        }

        /// <summary>
        /// Shows the provider selected in either list; selecting in one list clears the other.
        /// </summary>
        private void OnSelectProvider(object sender, EventArgs e)
        {
            ListBox list = (ListBox)sender;
            // A null selection comes from clearing a list, as the next lines do to the other one,
            // so that nested event returns at once. _showing covers the reselection done by
            // OnNameChanged.
            if (_showing || list.SelectedItem == null) return;
            ListBox other = list == _lstReadThru ? _lstWriteThru : _lstReadThru;
            other.SelectedIndex = -1;
            ShowProvider((ProviderItem)list.SelectedItem);
        }

        private void ShowProvider(ProviderItem item)
        {
            // _showing stays raised for the whole fill, so the name and class handlers ignore the
            // control changes made here.
            _showing = true;
            _current = item;
            // Editable only while a provider is shown and the cache is stopped.
            _gbxProvider.Enabled = item != null && !_cacheRunning;
            // Until Browse reads a library, the class box offers only the stored class name, so
            // choosing a different class means browsing the library again.
            _cmbClass.Items.Clear();
            Hashtable parameters = new Hashtable();
            if (item != null)
            {
                Provider provider = item.Provider;
                _txtName.Text = provider.ProviderName;
                _txtAssembly.Text = provider.AssemblyName;
                if (!string.IsNullOrEmpty(provider.ClassName))
                {
                    _cmbClass.Items.Add(provider.ClassName);
                    _cmbClass.SelectedIndex = 0;
                }
                if (provider.Parameters != null)
                {
                    // Parameters go into a new table each time, so the grid never edits the
                    // provider's array directly; a repeated name keeps its last value.
                    foreach (Parameter param in provider.Parameters)
                        parameters[param.Name] = param.ParamValue;
                }
            }
            else
                _txtName.Text = _txtAssembly.Text = string.Empty;
            // Assigning the table redraws the grid. The setter raises no OnParameterChanged, so
            // showing a provider does not mark the tab dirty.
            _paramControl.Parameters = parameters;
            _showing = false;
        }

        /// <summary>
        /// Shows the renamed provider in its list at once.
        /// </summary>
        private void OnNameChanged(object sender, EventArgs e)
        {
            if (_showing || _current == null) return;
            // The name is stored as typed, untrimmed; ValidateUserInput trims it only to test for
            // a blank name.
            _current.Provider.ProviderName = _txtName.Text;
            ListBox list = _current.ReadThru ? _lstReadThru : _lstWriteThru;
            int index = list.Items.IndexOf(_current);
            _showing = true;
            // Reassigning the same item makes the list redraw its text. The selection is then
            // restored with _showing set, so OnSelectProvider does not reload the Provider box in
            // the middle of typing.
            list.Items[index] = _current;
            list.SelectedIndex = index;
            _showing = false;
            IsDirty = true;
        }

        private void OnClassChanged(object sender, EventArgs e)
        {
            if (_showing || _current == null) return;
            // With the drop-down list style, Text is the selected entry.
            _current.Provider.ClassName = _cmbClass.Text;
            IsDirty = true;
        }

        private void OnParameterChanged()
        {
            if (_current == null) return;
            Parameter[] parameters = null;
            // An empty table leaves Parameters null rather than an empty array.
            if (_paramControl.Parameters.Count > 0)
            {
                parameters = new Parameter[_paramControl.Parameters.Count];
                int i = 0;
                IDictionaryEnumerator ide = _paramControl.Parameters.GetEnumerator();
                while (ide.MoveNext())
                {
                    parameters[i] = new Parameter();
                    parameters[i].Name = ide.Key.ToString();
                    parameters[i].ParamValue = ide.Value.ToString();
                    i++;
                }
            }
            // The array is rebuilt from the whole table, in the table's order, on every change.
            _current.Provider.Parameters = parameters;
            IsDirty = true;
        }

        /// <summary>
        /// Lists the classes of the chosen library that implement the provider interface of the
        /// list the provider is in: .NET assemblies, or Java archives for a JvCache cache.
        /// </summary>
        private void OnBrowse(object sender, EventArgs e)
        {
            if (_current == null) return;
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                // The runtime context decides both the file filter and the discoverer. A JvCache
                // cache takes a Java archive and records only its file name; otherwise the
                // assembly's full name is recorded.
                bool java = _cacheSettings.RuntimeContext == RtContextValue.JVCACHE;
                ofd.Filter = java ? FileBrowseFilter.JavaBrowseFilter : FileBrowseFilter.DotNetBrowseFilter;
                ofd.CheckFileExists = ofd.CheckPathExists = true;
                if (ofd.ShowDialog() != DialogResult.OK) return;

                // The filter uses the interface of the list the provider sits in, so a read-thru
                // provider is only offered IReadThruProvider classes.
                ClassTypeFilter filter = new ClassTypeFilter(_current.ReadThru ? typeof(IReadThruProvider) : typeof(IWriteThruProvider));
                string[] classNames;
                string assemblyName;
                if (java)
                {
                    classNames = new DiscoverJAR().GetClassTypeNames(ofd.FileName, filter);
                    assemblyName = Path.GetFileName(ofd.FileName);
                }
                else
                {
                    DiscoverAssembly discover = new DiscoverAssembly();
                    classNames = discover.GetClassTypeNames(ofd.FileName, filter);
                    assemblyName = discover.AssemblyFullName(ofd.FileName);
                }

                // Nothing is stored unless at least one matching class is found, so a failed
                // browse leaves the provider as it was.
                if (classNames == null || classNames.Length == 0)
                {
                    UIShell.ErrorBox(this, "No suitable implementation found");
                    return;
                }
                _current.Provider.AssemblyName = assemblyName;
                // FullProviderName takes the file name without its folder.
                _current.Provider.FullProviderName = ofd.SafeFileName;
                _txtAssembly.Text = assemblyName;
                _cmbClass.Items.Clear();
                _cmbClass.Items.AddRange(classNames);
                // Selecting the first class records it in the provider through OnClassChanged.
                _cmbClass.SelectedIndex = 0;
                IsDirty = true;
            }
            catch (Exception exc)
            {
                // Any failure, whether in the dialog, the discovery or the file, is shown and
                // logged rather than thrown.
                UIShell.ErrorBox(this, exc.Message);
                ErrorLogger.WriteToLog(exc);
            }
        }

        private void OnDeploy(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = true;
                ofd.Filter = FileBrowseFilter.BrowseFilter;
                ofd.CheckFileExists = ofd.CheckPathExists = true;
                // The chosen files, possibly several, go to the cache's nodes from the node in
                // AtNode; Cancel copies nothing.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    Utility.AppUtil.CopyAssembliesToNodes(_atNode, ofd.FileNames, null, _cacheSettings, this);
                }
            }
            catch (Exception exc)
            {
                UIShell.ErrorBox(this, exc.Message);
                ErrorLogger.WriteToLog(exc);
            }
        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            // Every registered control is enabled exactly when the cache is stopped.
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }
            // Remembered so that a provider selected later opens read-only while the cache runs.
            _cacheRunning = settings.IsRunning;
            // With no provider selected there is nothing to edit, running or not.
            if (_current == null) _gbxProvider.Enabled = false;
        }

        #endregion

        #region	/                 --- IView ---           /

        public void LoadNewSettings()
        {
            // The Provider box is emptied first so it does not keep showing a provider that the
            // reloaded lists no longer hold.
            ShowProvider(null);
            BackingSource backingSource = _cacheSettings != null ? _cacheSettings.BackingSource : null;
            Fill(_lstReadThru, backingSource != null && backingSource.Readthru != null ? backingSource.Readthru.Providers : null, true);
            Fill(_lstWriteThru, backingSource != null && backingSource.Writethru != null ? backingSource.Writethru.Providers : null, false);
            // The freshly loaded state counts as unchanged.
            IsDirty = false;
        }

        /// <summary>
        /// Writes the providers listed; a list left empty removes that section, and with both
        /// empty the cache has no backing source.
        /// </summary>
        public void SaveSettings()
        {
            if (_cacheSettings != null)
            {
                Provider[] readThru = ProvidersOf(_lstReadThru);
                Provider[] writeThru = ProvidersOf(_lstWriteThru);
                if (readThru == null && writeThru == null)
                    _cacheSettings.BackingSource = null;
                else
                {
                    // A new BackingSource replaces the old one whole, so any other setting the old
                    // one held is not carried over.
                    BackingSource backingSource = new BackingSource();
                    if (readThru != null)
                    {
                        backingSource.Readthru = new Readthru();
                        backingSource.Readthru.Providers = readThru;
                    }
                    if (writeThru != null)
                    {
                        backingSource.Writethru = new Writethru();
                        backingSource.Writethru.Providers = writeThru;
                    }
                    _cacheSettings.BackingSource = backingSource;
                }
            }
            IsDirty = false;
        }

        /// <summary>
        /// Takes the new configuration; the lists show it after LoadNewSettings.
        /// </summary>
        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // From here on, saves, browsing and deploying use the new configuration, even before
            // the lists are reloaded.
            _cacheSettings = cache;
        }

        /// <summary>
        /// Every provider needs a name unique in its list, a library and a class.
        /// </summary>
        public override void ValidateUserInput()
        {
            // The same name may appear once in each list, because uniqueness is checked per list.
            foreach (ListBox list in new ListBox[] { _lstReadThru, _lstWriteThru })
            {
                foreach (ProviderItem item in list.Items)
                {
                    Provider provider = item.Provider;
                    // A name made only of spaces counts as missing.
                    if (provider.ProviderName == null || provider.ProviderName.Trim().Length == 0)
                        throw new InvalidUserInputException("Please specify the name of each provider");
                    // FindProvider returns the first case-insensitive match, so if 'Db' and 'DB'
                    // are both listed, the second one fails this test.
                    if (FindProvider(list, provider.ProviderName) != item)
                        throw new InvalidUserInputException("Provider name '" + provider.ProviderName + "' is used more than once");
                    // Library and class are tested untrimmed; the library can only be set by
                    // browsing.
                    if (string.IsNullOrEmpty(provider.AssemblyName) || string.IsNullOrEmpty(provider.ClassName))
                        throw new InvalidUserInputException("Please configure the library and class of provider '" + provider.ProviderName + "'");
                }
            }
        }

        #endregion
    }
}
