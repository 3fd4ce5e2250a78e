/*
 * A Windows Forms tab that lets the user pick the default read-through and write-through
 * backing-source providers for one cache in a client configuration. The constructor stores the
 * cache id, node id, server-side cache settings and client configuration, then builds the
 * controls. LoadNewSettings fills both drop-downs from the provider lists in the server settings.
 * It also preselects the defaults recorded in the client configuration's entry for the cache.
 * SaveSettings writes the chosen names back into that entry, and both methods clear the inherited
 * IsDirty flag, which any selection change sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;


using System.Windows.Forms;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;

using Alachisoft.GardaRia.Management.ClientConfiguration;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientView
{
    internal class BackSrcCfgControl : ViewTab
	{
        /// <summary>Required designer variable.</summary>
		private Label 		_lblDescription;
		/// <summary> Parent cluster server whose client needs to be configured. </summary>
		private string _clusterId;
		/// Node whose configurations are to be loaded.
		private string _nodeId = null;
		/// <summary> Client configuration of a particular server. </summary>
		private ClientConfiguration _configuration;
        /// <summary> Providers groupbox. </summary>
        private System.Windows.Forms.GroupBox _gpProviders;
        /// <summary> Write-thru provider combo box. </summary>
        private System.Windows.Forms.ComboBox _cmbWriteThru;
        /// <summary> Read-thru provier combo box. </summary>
        private System.Windows.Forms.ComboBox _cmbReadThru;
        /// <summary> Write-thru provider label. </summary>
        private System.Windows.Forms.Label _lblWriteThruProvider;
        /// <summary> Read-thru provider label. </summary>
        private System.Windows.Forms.Label _lblReadThruProvider;
        /// <summary>
        /// Server configurations
        /// </summary>
        private Alachisoft.GardaRia.Config.Dom.CacheServerConfig _clusterSettings;

        /// <summary>
        /// Public constructor
        /// </summary>
		public BackSrcCfgControl(string clusterId, string nodeId, Alachisoft.GardaRia.Config.Dom.CacheServerConfig clusterSettings, ClientConfiguration configuration, IView parent)
            : base(parent)
		{
			_clusterId = clusterId;
			_nodeId = nodeId;
			_configuration = configuration;
            _clusterSettings = clusterSettings;
			InitializeComponent();
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblDescription = new System.Windows.Forms.Label();
            this._gpProviders = new System.Windows.Forms.GroupBox();
            this._cmbWriteThru = new System.Windows.Forms.ComboBox();
            this._cmbReadThru = new System.Windows.Forms.ComboBox();
            this._lblWriteThruProvider = new System.Windows.Forms.Label();
            this._lblReadThruProvider = new System.Windows.Forms.Label();
            this._gpProviders.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(14, 14);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(457, 37);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "If you are using Read-Thru or Write-Thru features of cache, here you can select the default Read-Thru or Write-Thru provider from the list of cache providers.";
            // 
            // _gpProviders
            // 
            this._gpProviders.Controls.Add(this._cmbWriteThru);
            this._gpProviders.Controls.Add(this._cmbReadThru);
            this._gpProviders.Controls.Add(this._lblWriteThruProvider);
            this._gpProviders.Controls.Add(this._lblReadThruProvider);
            this._gpProviders.Location = new System.Drawing.Point(17, 66);
            this._gpProviders.Name = "_gpProviders";
            this._gpProviders.Size = new System.Drawing.Size(454, 104);
            this._gpProviders.TabIndex = 5;
            this._gpProviders.TabStop = false;
            this._gpProviders.Text = "Default Providers";
            // 
            // _cmbWriteThru
            // 
            this._cmbWriteThru.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbWriteThru.FormattingEnabled = true;
            this._cmbWriteThru.Location = new System.Drawing.Point(104, 66);
            this._cmbWriteThru.Name = "_cmbWriteThru";
            this._cmbWriteThru.Size = new System.Drawing.Size(335, 21);
            this._cmbWriteThru.TabIndex = 6;
            this._cmbWriteThru.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // _cmbReadThru
            // 
            this._cmbReadThru.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbReadThru.FormattingEnabled = true;
            this._cmbReadThru.Location = new System.Drawing.Point(104, 25);
            this._cmbReadThru.Name = "_cmbReadThru";
            this._cmbReadThru.Size = new System.Drawing.Size(335, 21);
            this._cmbReadThru.TabIndex = 5;
            this._cmbReadThru.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // _lblWriteThruProvider
            // 
            this._lblWriteThruProvider.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblWriteThruProvider.Location = new System.Drawing.Point(17, 68);
            this._lblWriteThruProvider.Name = "_lblWriteThruProvider";
            this._lblWriteThruProvider.Size = new System.Drawing.Size(89, 23);
            this._lblWriteThruProvider.TabIndex = 3;
            this._lblWriteThruProvider.Text = "Write-Thru:";
            // 
            // _lblReadThruProvider
            // 
            this._lblReadThruProvider.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblReadThruProvider.Location = new System.Drawing.Point(17, 27);
            this._lblReadThruProvider.Name = "_lblReadThruProvider";
            this._lblReadThruProvider.Size = new System.Drawing.Size(91, 23);
            this._lblReadThruProvider.TabIndex = 2;
            this._lblReadThruProvider.Text = "Read-Thru:";
            // 
            // BackSrcCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._gpProviders);
            this.Controls.Add(this._lblDescription);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BackSrcCfgControl";
            this.Size = new System.Drawing.Size(488, 233);
            this.Load += new System.EventHandler(this.BackSrcCfgControl_Load);
            this._gpProviders.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Invoked when a value is changed at this control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnValueChanged(object sender, EventArgs e)
        {
            // Selections made by LoadNewSettings also raise this event, which is why that method
            // clears the flag again at its end.
            IsDirty = true;
        }

		/// <summary>
		/// Resets the client configuration.
		/// </summary>
        public virtual void ResetSettings(ClientConfiguration configuration)
		{
			// Only the reference is replaced; the drop-downs keep showing the old values until
			// LoadNewSettings runs again.
			_configuration = configuration;
        }

		/// <summary>
		/// Loads new settings
		/// </summary>
        public virtual void LoadNewSettings()
        {
            
            string readDefaultProvider = string.Empty;
            string writeDefaultProvider = string.Empty;

            _cmbReadThru.Items.Clear();
            _cmbWriteThru.Items.Clear();

            CacheConfiguration cacheConfig = null;
            // Entries are looked up by the lower-cased cache id; with no entry, both defaults stay
            // empty strings.
            _configuration.CacheConfigurationsMap.TryGetValue(_clusterId.ToLower(), out cacheConfig);
            if (cacheConfig != null)
            {
                readDefaultProvider = cacheConfig.DefaultReadThruProvider;
                writeDefaultProvider = cacheConfig.DefaultWriteThruProvider;
                
            }

            // Without a backing source in the server settings, each list holds just a blank entry
            // and nothing is preselected.
            if (_clusterSettings.BackingSource != null)
            {
                int index = 0;
                if (_clusterSettings.BackingSource.Readthru != null && _clusterSettings.BackingSource.Readthru.Providers != null)
                {
                    // Item 0 is a blank entry standing for no default, so providers start at index
                    // 1. For example, providers A and B with stored default "b" give items "", A,
                    // B, and B is selected at index 2 because the match ignores case.
                    index = 1;
                    _cmbReadThru.Items.Add("");
                    foreach (Alachisoft.GardaRia.Config.Dom.Provider provider in _clusterSettings.BackingSource.Readthru.Providers)
                    {
                        _cmbReadThru.Items.Add(provider.ProviderName);
                        // If no provider name matches the stored default, this loop selects
                        // nothing.
                        if (provider.ProviderName.ToLower().CompareTo(readDefaultProvider.ToLower()) == 0)
                            _cmbReadThru.SelectedIndex = index;
                        index++;
                    }
                }

                if (_clusterSettings.BackingSource.Writethru != null && _clusterSettings.BackingSource.Writethru.Providers != null)
                {
                    // The counter restarts at 1 because the write-thru list has its own blank
                    // entry at index 0.
                    index = 1;
                    _cmbWriteThru.Items.Add("");
                    foreach (Alachisoft.GardaRia.Config.Dom.Provider provider in _clusterSettings.BackingSource.Writethru.Providers)
                    {
                        _cmbWriteThru.Items.Add(provider.ProviderName);
                        if (provider.ProviderName.ToLower().CompareTo(writeDefaultProvider.ToLower()) == 0)
                            _cmbWriteThru.SelectedIndex = index;
                        index++;
                    }
                }
            }
            else
            {
                _cmbReadThru.Items.Add("");
                _cmbWriteThru.Items.Add("");            
            }

            // Marks the freshly loaded values as unchanged, undoing the flag set by the
            // programmatic selections above.
            IsDirty = false;
        }

		/// <summary>
		/// Saves settings.
		/// </summary>
        public virtual void SaveSettings()
        {
            CacheConfiguration cacheConfig = null;
            // The same lower-cased key as in LoadNewSettings, so the values land in the entry that
            // was read.
            _configuration.CacheConfigurationsMap.TryGetValue(_clusterId.ToLower(), out cacheConfig);

            if (cacheConfig == null)
                //Least possibility but still to check!!
                cacheConfig = new CacheConfiguration();

            // A null SelectedItem leaves the stored default as it was, while choosing the blank
            // entry stores an empty string.
            if (_cmbReadThru.SelectedItem != null)
                cacheConfig.DefaultReadThruProvider = _cmbReadThru.SelectedItem.ToString();
            if (_cmbWriteThru.SelectedItem != null)
                cacheConfig.DefaultWriteThruProvider = _cmbWriteThru.SelectedItem.ToString();

            IsDirty = false;
        }
        private void BackSrcCfgControl_Load(object sender, EventArgs e)
        {

        }
	}
}
