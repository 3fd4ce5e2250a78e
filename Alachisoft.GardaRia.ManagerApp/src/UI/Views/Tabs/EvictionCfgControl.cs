/*
 * A tab for editing a cache's eviction and expiration settings, which live in a CacheServerConfig.
 * LoadNewSettings copies the cleanup interval, eviction ratio, policy string, default priority and
 * enabled flag into the controls. SaveSettings writes them back, and both clear the tab's and the
 * main window's dirty flags. Control events set those flags, and the policy and "turn off"
 * handlers enable or disable dependent controls. Controls registered in the inherited
 * notHotAppliableCtrls are disabled by OnCacheStatusModified while the cache is running. The
 * MainWindow property must be set before loading, saving or editing, because those paths use
 * mainWindow without a null check.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
	/// <summary>
	/// Tab to configure the eviction and expiration properties.
	/// </summary>
	internal class EvictionCfgControl : ViewTab
	{
		#region	/                 --- Windows Form Designer generated code ---           /

        protected Label _lblExpiration;

        /// <summary>
        /// Returns the same config object that LoadNewSettings reads and SaveSettings writes, so
        /// edits saved here show up through this property.
        /// </summary>
        public CacheServerConfig CacheSettings
        {
            get { return _localCache; }
        }

        private GroupBox _evictionPolicyBox;
        private GroupBox _expirationPolicy;

		/// <summary>
		/// Constructor.
		/// </summary>
		public EvictionCfgControl() : base(null)
		{
			InitializeComponent();	
		}

        /// <summary>
        /// InitializeComponent runs first so the controls exist before they are used as keys in
        /// notHotAppliableCtrls.
        /// </summary>
        public EvictionCfgControl(CacheServerConfig cluster, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _localCache = cluster;
            SetNotHotAppliableCtrls();
        }

        private void SetNotHotAppliableCtrls()
        {
            // Only the keys matter; OnCacheStatusModified walks the keys and ignores the null
            // values.
            this.notHotAppliableCtrls[_chkEvictionDisabled] = null;
            this.notHotAppliableCtrls[_cmbEvictionPolicy] = null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        protected Label _lblEviction;
        protected Label label14;
        protected NumericUpDown _nudEvictionRatio;
        protected ComboBox _cmbEvictionPolicy;
        protected Label _lblPriority;
        protected NumericUpDown _nudCleanInterval;
        protected ComboBox _cmbDefaultPriority;
        protected Label label15;
        /// <summary>
        /// The config being edited; ResetSettings replaces it, and LoadNewSettings does nothing
        /// while it is null.
        /// </summary>
        protected CacheServerConfig _localCache;
        protected ToolTip toolTip;
        protected NumericUpDown _nudCleanPercent;
        protected Label _lblEvictPolicy;
        protected Label _lblEvictPct;
        protected CheckBox _chkEvictionDisabled;

        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._lblExpiration = new System.Windows.Forms.Label();
            this._lblEviction = new System.Windows.Forms.Label();
            this._lblEvictPolicy = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this._nudEvictionRatio = new System.Windows.Forms.NumericUpDown();
            this._cmbEvictionPolicy = new System.Windows.Forms.ComboBox();
            this._nudCleanPercent = new System.Windows.Forms.NumericUpDown();
            this._lblPriority = new System.Windows.Forms.Label();
            this._nudCleanInterval = new System.Windows.Forms.NumericUpDown();
            this._cmbDefaultPriority = new System.Windows.Forms.ComboBox();
            this._lblEvictPct = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._chkEvictionDisabled = new System.Windows.Forms.CheckBox();
            this._evictionPolicyBox = new System.Windows.Forms.GroupBox();
            this._expirationPolicy = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this._nudEvictionRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanInterval)).BeginInit();
            this._evictionPolicyBox.SuspendLayout();
            this._expirationPolicy.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblExpiration
            // 
            this._lblExpiration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpiration.Location = new System.Drawing.Point(6, 16);
            this._lblExpiration.Name = "_lblExpiration";
            this._lblExpiration.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpiration.Size = new System.Drawing.Size(479, 15);
            this._lblExpiration.TabIndex = 7;
            this._lblExpiration.Text = "Customize the default periodic interval for item expiration checking. ";
            // 
            // _lblEviction
            // 
            this._lblEviction.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblEviction.Location = new System.Drawing.Point(6, 16);
            this._lblEviction.Name = "_lblEviction";
            this._lblEviction.Size = new System.Drawing.Size(496, 26);
            this._lblEviction.TabIndex = 0;
            this._lblEviction.Text = "Customize the way cache will remove existing items to accommodate new items. Exis" +
                "ting items will be removed based upon any of the following eviction strategies."+"";
            // 
            // _lblEvictPolicy
            // 
            this._lblEvictPolicy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblEvictPolicy.Location = new System.Drawing.Point(6, 61);
            this._lblEvictPolicy.Name = "_lblEvictPolicy";
            this._lblEvictPolicy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblEvictPolicy.Size = new System.Drawing.Size(98, 16);
            this._lblEvictPolicy.TabIndex = 1;
            this._lblEvictPolicy.Text = "Eviction Policy:";
            this._lblEvictPolicy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label14.Location = new System.Drawing.Point(6, 43);
            this.label14.Name = "label14";
            this.label14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label14.Size = new System.Drawing.Size(130, 16);
            this.label14.TabIndex = 8;
            this.label14.Text = "Clean Interval (sec.):";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudEvictionRatio
            // 
            this._nudEvictionRatio.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._nudEvictionRatio.Location = new System.Drawing.Point(160, 108);
            this._nudEvictionRatio.Name = "_nudEvictionRatio";
            this._nudEvictionRatio.Size = new System.Drawing.Size(56, 21);
            this._nudEvictionRatio.TabIndex = 2;
            this.toolTip.SetToolTip(this._nudEvictionRatio, "Specifies the percentage of items removed to make space for new items. A value of" +
                    " 10 means that the cache size is reduced by 10% and items are evicted based upon th" +
                    "e policy.");
            this._nudEvictionRatio.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudEvictionRatio.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudEvictionRatio.Validated += new System.EventHandler(this.OnValidated);
            this._nudEvictionRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _cmbEvictionPolicy
            // 
            this._cmbEvictionPolicy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbEvictionPolicy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._cmbEvictionPolicy.Items.AddRange(new object[] {
            "Priority Based",
            "Least Frequently Used",
            "Least Recently Used"});
            this._cmbEvictionPolicy.Location = new System.Drawing.Point(160, 56);
            this._cmbEvictionPolicy.Name = "_cmbEvictionPolicy";
            this._cmbEvictionPolicy.Size = new System.Drawing.Size(136, 21);
            this._cmbEvictionPolicy.TabIndex = 0;
            this.toolTip.SetToolTip(this._cmbEvictionPolicy, "Specifies the item eviction strategy.");
            this._cmbEvictionPolicy.SelectedIndexChanged += new System.EventHandler(this.OnChangeEvictionPolicy);
            this._cmbEvictionPolicy.ValueMemberChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // _nudCleanPercent
            // 
            this._nudCleanPercent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._nudCleanPercent.Location = new System.Drawing.Point(256, 43);
            this._nudCleanPercent.Name = "_nudCleanPercent";
            this._nudCleanPercent.Size = new System.Drawing.Size(40, 21);
            this._nudCleanPercent.TabIndex = 5;
            this.toolTip.SetToolTip(this._nudCleanPercent, "Specifies the number of items checked for expiration per clean. A value of 0 mean" +
                    "s all items are checked for expiration.");
            this._nudCleanPercent.Visible = false;
            this._nudCleanPercent.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudCleanPercent.Validated += new System.EventHandler(this.OnValidated);
            this._nudCleanPercent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _lblPriority
            // 
            this._lblPriority.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblPriority.Location = new System.Drawing.Point(6, 87);
            this._lblPriority.Name = "_lblPriority";
            this._lblPriority.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPriority.Size = new System.Drawing.Size(100, 16);
            this._lblPriority.TabIndex = 3;
            this._lblPriority.Text = "Default Priority:";
            this._lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudCleanInterval
            // 
            this._nudCleanInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._nudCleanInterval.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudCleanInterval.Location = new System.Drawing.Point(160, 43);
            this._nudCleanInterval.Maximum = new decimal(new int[] {
            43200,
            0,
            0,
            0});
            this._nudCleanInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._nudCleanInterval.Name = "_nudCleanInterval";
            this._nudCleanInterval.Size = new System.Drawing.Size(56, 21);
            this._nudCleanInterval.TabIndex = 4;
            this.toolTip.SetToolTip(this._nudCleanInterval, "Specifies the time in seconds between consecutive cleans.");
            this._nudCleanInterval.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this._nudCleanInterval.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudCleanInterval.Validated += new System.EventHandler(this.OnValidated);
            this._nudCleanInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _cmbDefaultPriority
            // 
            this._cmbDefaultPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbDefaultPriority.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._cmbDefaultPriority.Items.AddRange(new object[] {
            "high",
            "above-normal",
            "normal",
            "below-normal",
            "low"});
            this._cmbDefaultPriority.Location = new System.Drawing.Point(160, 82);
            this._cmbDefaultPriority.Name = "_cmbDefaultPriority";
            this._cmbDefaultPriority.Size = new System.Drawing.Size(136, 21);
            this._cmbDefaultPriority.TabIndex = 1;
            this.toolTip.SetToolTip(this._cmbDefaultPriority, "Specifies the default priority of items for priority based eviction.");
            this._cmbDefaultPriority.SelectedIndexChanged += new System.EventHandler(this.OnChangeValue);
            this._cmbDefaultPriority.ValueMemberChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // _lblEvictPct
            // 
            this._lblEvictPct.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblEvictPct.Location = new System.Drawing.Point(6, 114);
            this._lblEvictPct.Name = "_lblEvictPct";
            this._lblEvictPct.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblEvictPct.Size = new System.Drawing.Size(122, 16);
            this._lblEvictPct.TabIndex = 5;
            this._lblEvictPct.Text = "Eviction Percentage:";
            this._lblEvictPct.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label15.Location = new System.Drawing.Point(302, 43);
            this.label15.Name = "label15";
            this.label15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label15.Size = new System.Drawing.Size(55, 16);
            this.label15.TabIndex = 10;
            this.label15.Text = "Clean Percentage:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label15.Visible = false;
            // 
            // _chkEvictionDisabled
            // 
            this._chkEvictionDisabled.Location = new System.Drawing.Point(160, 130);
            this._chkEvictionDisabled.Name = "_chkEvictionDisabled";
            this._chkEvictionDisabled.Size = new System.Drawing.Size(136, 24);
            this._chkEvictionDisabled.TabIndex = 3;
            this._chkEvictionDisabled.Text = "Turn off Eviction";
            this.toolTip.SetToolTip(this._chkEvictionDisabled, "Specifies either to use eviction or not");
            this._chkEvictionDisabled.CheckedChanged += new System.EventHandler(this.OnEvictionEnabled);
            // 
            // _evictionPolicyBox
            // 
            this._evictionPolicyBox.Controls.Add(this._lblEviction);
            this._evictionPolicyBox.Controls.Add(this._lblEvictPct);
            this._evictionPolicyBox.Controls.Add(this._chkEvictionDisabled);
            this._evictionPolicyBox.Controls.Add(this._cmbDefaultPriority);
            this._evictionPolicyBox.Controls.Add(this._lblPriority);
            this._evictionPolicyBox.Controls.Add(this._lblEvictPolicy);
            this._evictionPolicyBox.Controls.Add(this._cmbEvictionPolicy);
            this._evictionPolicyBox.Controls.Add(this._nudEvictionRatio);
            this._evictionPolicyBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._evictionPolicyBox.Location = new System.Drawing.Point(17, 13);
            this._evictionPolicyBox.Name = "_evictionPolicyBox";
            this._evictionPolicyBox.Size = new System.Drawing.Size(508, 172);
            this._evictionPolicyBox.TabIndex = 15;
            this._evictionPolicyBox.TabStop = false;
            this._evictionPolicyBox.Text = "Eviction Policy";
            // 
            // _expirationPolicy
            // 
            this._expirationPolicy.Controls.Add(this._lblExpiration);
            this._expirationPolicy.Controls.Add(this.label15);
            this._expirationPolicy.Controls.Add(this._nudCleanInterval);
            this._expirationPolicy.Controls.Add(this._nudCleanPercent);
            this._expirationPolicy.Controls.Add(this.label14);
            this._expirationPolicy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._expirationPolicy.Location = new System.Drawing.Point(17, 191);
            this._expirationPolicy.Name = "_expirationPolicy";
            this._expirationPolicy.Size = new System.Drawing.Size(508, 79);
            this._expirationPolicy.TabIndex = 16;
            this._expirationPolicy.TabStop = false;
            this._expirationPolicy.Text = "Expiration Policy";
            // 
            // EvictionCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._evictionPolicyBox);
            this.Controls.Add(this._expirationPolicy);
            this.Name = "EvictionCfgControl";
            this.Size = new System.Drawing.Size(544, 287);
            this.Load += new System.EventHandler(this.EvictionCfgControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this._nudEvictionRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanInterval)).EndInit();
            this._evictionPolicyBox.ResumeLayout(false);
            this._expirationPolicy.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Write-only; the change, key-press, load and save paths all set IsHotApplyDirty through
        /// the frame assigned here.
        /// </summary>
        public MainFrame MainWindow
        {
            set { mainWindow = value; }
        }

        protected MainFrame mainWindow;
        /// <summary>
        /// Index 0 is "Priority Based", the only policy that uses a default priority. Choosing it
        /// registers the priority combo as not hot-appliable, enables it and resets it to "high".
        /// Any other policy unregisters and disables it.
        /// </summary>
        private void OnChangeEvictionPolicy(object sender, EventArgs e)
        {
            ComboBox ctrl = (ComboBox)sender;
            if (ctrl.SelectedIndex == 0)
            {
                this.notHotAppliableCtrls[_cmbDefaultPriority] = null;
                _cmbDefaultPriority.Enabled = true;
                _lblPriority.Enabled = true;
                // This assignment also fires OnChangeValue through the priority combo's
                // SelectedIndexChanged.
                _cmbDefaultPriority.SelectedIndex = 0;

            }
            else
            {
                this.notHotAppliableCtrls.Remove(_cmbDefaultPriority);
                _cmbDefaultPriority.Enabled = false;
                _lblPriority.Enabled = false;
            }
            OnChangeValue(sender, e);
        }

        /// <summary>
        /// For a client cache view, the registered controls are disabled while the client cache is
        /// enabled; otherwise they are disabled while the cache runs. For example, IsRunning true
        /// gives Enabled false.
        /// </summary>
        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {

                IDictionaryEnumerator i = notHotAppliableCtrls.GetEnumerator();
                while (i.MoveNext())
                {
                    if (this.View is Views.ClientCacheView)
                        ((Control)i.Key).Enabled = !settings.IsClientCacheEnabled;
                    else
                        ((Control)i.Key).Enabled = !settings.IsRunning;
                }
            }


        }
        /// <summary>
        /// Shared by most control events. It marks both this tab and the main window's hot-apply
        /// state as changed.
        /// </summary>
        private void OnChangeValue(object sender, System.EventArgs e)
        {
            IsDirty = true;
            mainWindow.IsHotApplyDirty=true;

        }

        /// <summary>
		/// Loads the eviction and expiration settings into the controls.
		/// </summary>
		public virtual void LoadNewSettings()
        {
            try
            {
                // With no config, the controls keep their designer defaults (interval 180, ratio
                // 10) and no error is shown.
                if (_localCache != null)
                {

                    // assigned values to the controls
                    NumericUpDownHelper.SafeAssign(_nudCleanInterval, (decimal)_localCache.Cleanup.Interval);

                    NumericUpDownHelper.SafeAssign(_nudEvictionRatio, Convert.ToDecimal(_localCache.EvictionPolicy.EvictionRatio));
                    // Starting at index 0 makes any unrecognised policy string display as Priority
                    // Based, and in that case the priority combo is left unchanged. Changing
                    // SelectedIndex fires OnChangeEvictionPolicy, which resets the priority to
                    // "high", so the real priority is applied after it.
                    _cmbEvictionPolicy.SelectedIndex = 0;
                    if (_localCache.EvictionPolicy.Policy == "lfu")
                        _cmbEvictionPolicy.SelectedIndex = 1;
                    else if (_localCache.EvictionPolicy.Policy == "lru")
                        _cmbEvictionPolicy.SelectedIndex = 2;
                    else if (_localCache.EvictionPolicy.Policy == "priority")
                    {
                        this.notHotAppliableCtrls[_cmbDefaultPriority] = null;
                        _cmbEvictionPolicy.SelectedIndex = 0;

                        if (_localCache.EvictionPolicy.DefaultPriority == "high")
                            _cmbDefaultPriority.SelectedIndex = 0;
                        else if (_localCache.EvictionPolicy.DefaultPriority == "above-normal")
                            _cmbDefaultPriority.SelectedIndex = 1;
                        else if (_localCache.EvictionPolicy.DefaultPriority == "normal")
                            _cmbDefaultPriority.SelectedIndex = 2;
                        else if (_localCache.EvictionPolicy.DefaultPriority == "below-normal")
                            _cmbDefaultPriority.SelectedIndex = 3;
                        else if (_localCache.EvictionPolicy.DefaultPriority == "low")
                            _cmbDefaultPriority.SelectedIndex = 4;

                    }

                    // The checkbox means "turn off", so it holds the inverse of Enabled.
                    if (_localCache.EvictionPolicy.Enabled)
                        _chkEvictionDisabled.Checked = false;
                    else
                        _chkEvictionDisabled.Checked = true;
                    // Cleared last because the assignments above fire change handlers that set the
                    // dirty flags.
                    IsDirty = false;
                    mainWindow.IsHotApplyDirty=false;
                }
            }
            catch (Exception e)
            {
                UIShell.ErrorBox(this, "Error loading configuration: " + e.Message);
            }
        }

		/// <summary>
		/// Saves the eviction and expiration settings from the controls.
		/// </summary>
		public virtual void SaveSettings()
        {
            // Convert.ToInt32 rounds the decimal; the control already keeps the value between 5
            // and 43200 seconds.
            _localCache.Cleanup.Interval = Convert.ToInt32(_nudCleanInterval.Value);

            _localCache.EvictionPolicy.EvictionRatio = Convert.ToDecimal(_nudEvictionRatio.Value);
            // Any index other than 0 or 1 is saved as "lru".
            if (_cmbEvictionPolicy.SelectedIndex == 0)
                _localCache.EvictionPolicy.Policy = "priority";
            else if (_cmbEvictionPolicy.SelectedIndex == 1)
                _localCache.EvictionPolicy.Policy = "lfu";
            else
                _localCache.EvictionPolicy.Policy = "lru";

            // The priority is written whatever the policy is; when nothing is selected (index -1),
            // the stored value is left as it was.
            if (_cmbDefaultPriority.SelectedIndex == 0)
                _localCache.EvictionPolicy.DefaultPriority = "high";
            else if (_cmbDefaultPriority.SelectedIndex == 1)
                _localCache.EvictionPolicy.DefaultPriority = "above-normal";
            else if (_cmbDefaultPriority.SelectedIndex == 2)
                _localCache.EvictionPolicy.DefaultPriority = "normal";
            else if (_cmbDefaultPriority.SelectedIndex == 3)
                _localCache.EvictionPolicy.DefaultPriority = "below-normal";
            else if (_cmbDefaultPriority.SelectedIndex == 4)
                _localCache.EvictionPolicy.DefaultPriority = "low";

            if (_chkEvictionDisabled.Checked)
                _localCache.EvictionPolicy.Enabled = false;
            else
                _localCache.EvictionPolicy.Enabled = true;



            IsDirty = false;
            mainWindow.IsHotApplyDirty=false;
        }

        /// <summary>
        /// Reading NumericUpDown.Value makes the control parse and clamp any typed text. Assigning
        /// it back commits what the user typed when focus leaves, for example typing 2 in the
        /// interval box becomes 5.
        /// </summary>
        private void OnValidated(object sender, EventArgs e)
        {
            NumericUpDown ctrl = (NumericUpDown)sender;
            ctrl.Value = ctrl.Value;
        }

        /// <summary>
        /// Typing marks the tab dirty before ValueChanged fires, which happens only once the text
        /// is committed.
        /// </summary>
        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            IsDirty = true;
            mainWindow.IsHotApplyDirty=true;
        }

        /// <summary>
        /// Reset settings.
        /// </summary>
        public override void ResetSettings(Config.Dom.CacheServerConfig cache)
        {
            // Only swaps the config reference; the controls show the new values after
            // LoadNewSettings is called.
            base.ResetSettings(cache);
            _localCache = cache;
        }

        /// <summary>
        /// No extra checks are made here; the numeric ranges are enforced by the controls
        /// themselves.
        /// </summary>
        public override void ValidateUserInput()
        {
        }
        
        /// <summary>
        /// Checked means eviction is off, so every eviction input is disabled. On re-enabling, the
        /// priority combo comes back only when Priority Based is selected.
        /// </summary>
        private void OnEvictionEnabled(object sender, EventArgs e)
        {
            CheckBox ctrl = (CheckBox)sender;

            if (ctrl.Checked)
            {
                _cmbEvictionPolicy.Enabled = false;
                _cmbDefaultPriority.Enabled = false;
                _nudEvictionRatio.Enabled = false;
            }
            else
            {
                _cmbEvictionPolicy.Enabled = true;
                if (_cmbEvictionPolicy.SelectedIndex == 0)
                {
                    _cmbDefaultPriority.Enabled = true;
                }
                _nudEvictionRatio.Enabled = true;
            }
            IsDirty = true;

        }

        private void EvictionCfgControl_Load(object sender, EventArgs e)
        {

        }

    }
}
