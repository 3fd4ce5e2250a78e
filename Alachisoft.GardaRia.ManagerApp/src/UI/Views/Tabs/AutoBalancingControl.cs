/*
 * Provides the settings tab for a cache's automatic load balancing: a checkbox turns balancing on,
 * and two spin boxes hold the threshold (20 to 80) and the interval in seconds (10 to 43200, step
 * 10). LoadNewSettings copies the held CacheServerConfig into the controls, and SaveSettings
 * writes the control values back into that same object. Any edit marks the tab dirty. While the
 * cache runs, all three inputs are disabled; once it stops, the checkbox comes back and decides
 * whether the spin boxes are enabled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    internal class AutoBalancingControl : ViewTab
    {
        /// <summary>
        /// Config object that is read and written in place. ResetSettings can replace it, after
        /// which LoadNewSettings must run to refresh the controls.
        /// </summary>
        protected CacheServerConfig _clusterSettings;
        protected System.Windows.Forms.ToolTip toolTip;
        protected System.Windows.Forms.Label _lblThreshold;
        private System.Windows.Forms.CheckBox _chkEnableBalancing;
        protected System.Windows.Forms.Label _lblEnableBalancing;
        protected System.Windows.Forms.Label _lblBalancingInterval;
        protected System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblThresholDescription;
        private System.Windows.Forms.Label _lblIntervalDescription;
        protected System.Windows.Forms.NumericUpDown _nudThreshold;
        protected System.Windows.Forms.NumericUpDown _nudInterval;
        private System.ComponentModel.IContainer components;

        public AutoBalancingControl()
            : base(null)
        {
            InitializeComponent();
        }
        /// <summary>
        /// The config must be stored after InitializeComponent, because the designer code replaces
        /// every control field.
        /// </summary>
        public AutoBalancingControl(CacheServerConfig cluster, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _clusterSettings = cluster;
            SetNotHotAppliableCtrls();
        }

        /// <summary>
        /// Registers the three inputs as keys of the inherited notHotAppliableCtrls table, which
        /// OnCacheStatusModified walks when the cache is running. The values are unused.
        /// </summary>
        private void SetNotHotAppliableCtrls()
        {
            this.notHotAppliableCtrls[(object)this._chkEnableBalancing] = null;
            this.notHotAppliableCtrls[(object)this._nudInterval] = null;
            this.notHotAppliableCtrls[(object)this._nudThreshold] = null;
        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            if (settings.IsRunning)
            {
                // Every registered key is cast to Control, so only controls may be added to this
                // table.
                if (this.notHotAppliableCtrls != null && this.notHotAppliableCtrls.Count > 0)
                {
                    IDictionaryEnumerator enu = this.notHotAppliableCtrls.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        ((Control)enu.Key).Enabled = false;
                    }
                }
            }
            else
            {
                // When stopped, the spin boxes are enabled only if balancing is checked. If it is
                // unchecked they stay disabled, as the checkbox handler left them.
                this._chkEnableBalancing.Enabled = true;
                if (_chkEnableBalancing.Checked)
                {
                    this._nudInterval.Enabled = true;
                    this._nudThreshold.Enabled = true;
                }
            }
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

        #region [ Component Designer generated code ]

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoBalancingControl));
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblBalancingInterval = new System.Windows.Forms.Label();
            this._nudThreshold = new System.Windows.Forms.NumericUpDown();
            this._nudInterval = new System.Windows.Forms.NumericUpDown();
            this._lblThreshold = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._chkEnableBalancing = new System.Windows.Forms.CheckBox();
            this._lblEnableBalancing = new System.Windows.Forms.Label();
            this._lblThresholDescription = new System.Windows.Forms.Label();
            this._lblIntervalDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._nudThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Font = new System.Drawing.Font("Tahoma",8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDescription.Location = new System.Drawing.Point(14, 14);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(480, 58);
            this._lblDescription.TabIndex = 5;
            this._lblDescription.Text = resources.GetString("_lblDescription.Text");
            // 
            // _lblBalancingInterval
            // 
            this._lblBalancingInterval.Font = new System.Drawing.Font("Tahoma",8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBalancingInterval.Location = new System.Drawing.Point(14, 240);
            this._lblBalancingInterval.Name = "_lblBalancingInterval";
            this._lblBalancingInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBalancingInterval.Size = new System.Drawing.Size(154, 16);
            this._lblBalancingInterval.TabIndex = 8;
            this._lblBalancingInterval.Text = "Balancing Interval (sec.):";
            this._lblBalancingInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudThreshold
            // 
            this._nudThreshold.Font = new System.Drawing.Font("Tahoma",8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._nudThreshold.Location = new System.Drawing.Point(196, 167);
            this._nudThreshold.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this._nudThreshold.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._nudThreshold.Name = "_nudThreshold";
            this._nudThreshold.Size = new System.Drawing.Size(56, 21);
            this._nudThreshold.TabIndex = 1;
            this.toolTip.SetToolTip(this._nudThreshold, "Specifies the percentage of items removed to make space for new items. A value of " +
        "10 means that the cache size is reduced by 10% and items are evicted based upon " +
        "the policy.");
            this._nudThreshold.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._nudThreshold.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudThreshold.Validated += new System.EventHandler(this.OnValidated);
            this._nudThreshold.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _nudInterval
            // 
            this._nudInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._nudInterval.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudInterval.Location = new System.Drawing.Point(196, 240);
            this._nudInterval.Maximum = new decimal(new int[] {
            43200,
            0,
            0,
            0});
            this._nudInterval.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudInterval.Name = "_nudInterval";
            this._nudInterval.Size = new System.Drawing.Size(56, 21);
            this._nudInterval.TabIndex = 2;
            this.toolTip.SetToolTip(this._nudInterval, "Specifies the time in seconds between consecutive data load balances.");
            this._nudInterval.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this._nudInterval.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudInterval.Validated += new System.EventHandler(this.OnValidated);
            this._nudInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _lblThreshold
            // 
            this._lblThreshold.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblThreshold.Location = new System.Drawing.Point(14, 167);
            this._lblThreshold.Name = "_lblThreshold";
            this._lblThreshold.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblThreshold.Size = new System.Drawing.Size(128, 16);
            this._lblThreshold.TabIndex = 5;
            this._lblThreshold.Text = "Balancing Threshold:";
            this._lblThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _chkEnableBalancing
            // 
            this._chkEnableBalancing.Checked = true;
            this._chkEnableBalancing.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkEnableBalancing.Location = new System.Drawing.Point(17, 77);
            this._chkEnableBalancing.Name = "_chkEnableBalancing";
            this._chkEnableBalancing.Size = new System.Drawing.Size(16, 16);
            this._chkEnableBalancing.TabIndex = 0;
            this._chkEnableBalancing.CheckedChanged += new System.EventHandler(this._chkEnableBalancing_CheckedChanged);
            // 
            // _lblEnableBalancing
            // 
            this._lblEnableBalancing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEnableBalancing.Location = new System.Drawing.Point(39, 76);
            this._lblEnableBalancing.Name = "_lblEnableBalancing";
            this._lblEnableBalancing.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblEnableBalancing.Size = new System.Drawing.Size(168, 16);
            this._lblEnableBalancing.TabIndex = 13;
            this._lblEnableBalancing.Text = "Enable Auto Load Balancing.";
            this._lblEnableBalancing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblThresholDescription
            // 
            this._lblThresholDescription.Font = new System.Drawing.Font("Tahoma",8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblThresholDescription.Location = new System.Drawing.Point(14, 116);
            this._lblThresholDescription.Name = "_lblThresholDescription";
            this._lblThresholDescription.Size = new System.Drawing.Size(480, 40);
            this._lblThresholDescription.TabIndex = 14;
            this._lblThresholDescription.Text = resources.GetString("_lblThresholDescription.Text");
            // 
            // _lblIntervalDescription
            // 
            this._lblIntervalDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblIntervalDescription.Location = new System.Drawing.Point(14, 213);
            this._lblIntervalDescription.Name = "_lblIntervalDescription";
            this._lblIntervalDescription.Size = new System.Drawing.Size(480, 20);
            this._lblIntervalDescription.TabIndex = 15;
            this._lblIntervalDescription.Text = "Auto balancing task will look for the need of data load balancing periodically af" +
    "ter this interval.";
            // 
            // AutoBalancingControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._lblIntervalDescription);
            this.Controls.Add(this._lblThresholDescription);
            this.Controls.Add(this._lblEnableBalancing);
            this.Controls.Add(this._chkEnableBalancing);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._lblBalancingInterval);
            this.Controls.Add(this._nudThreshold);
            this.Controls.Add(this._nudInterval);
            this.Controls.Add(this._lblThreshold);
            this.Name = "AutoBalancingControl";
            this.Size = new System.Drawing.Size(506, 320);
            ((System.ComponentModel.ISupportInitialize)(this._nudThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudInterval)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region [ Private Stuff ]

        private void OnChangeAutobalancingCtrl(object sender, EventArgs e)
        {
        }

        #region [Control Events]
        private void OnChangeValue(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }
        #endregion

        #region [User Input Validation and Persistence]
        /// <summary>
        /// Assigning Checked or Value raises the change handlers, which set IsDirty. It is
        /// therefore cleared at the end. If AutoLoadBalancing is null, the controls keep their
        /// current values and are still marked clean.
        /// </summary>
        public virtual void LoadNewSettings()
        {
            try
            {
                if (_clusterSettings != null)
                {
                    if (_clusterSettings.AutoLoadBalancing != null)
                    {
                        this._chkEnableBalancing.Checked = _clusterSettings.AutoLoadBalancing.Enabled;
                        Utility.NumericUpDownHelper.SafeAssign(_nudInterval,(decimal)_clusterSettings.AutoLoadBalancing.Interval);
                        Utility.NumericUpDownHelper.SafeAssign(_nudThreshold,(decimal)_clusterSettings.AutoLoadBalancing.Threshold);
                    }
                    this.IsDirty = false;
                }
            }
            catch (Exception e)
            {
                // A load failure is shown to the user and not rethrown, so the controls may be
                // partly updated.
                UIShell.ErrorBox(this, "Error loading configuration: " + e.Message);
            }
        }

        /// <summary>
        /// Creates the config and its AutoLoadBalancing section when missing, so saving never fails
        /// on null.
        /// </summary>
        public virtual void SaveSettings()
        {
            if (_clusterSettings == null) _clusterSettings = new CacheServerConfig();
            if (_clusterSettings.AutoLoadBalancing == null) _clusterSettings.AutoLoadBalancing = new AutoLoadBalancing();

            _clusterSettings.AutoLoadBalancing.Enabled = this._chkEnableBalancing.Checked;
            // Both boxes have no decimal places and integer steps, so conversion loses nothing.
            // For example, 43200 stays 43200.
            _clusterSettings.AutoLoadBalancing.Interval = Convert.ToInt32(_nudInterval.Value);
            _clusterSettings.AutoLoadBalancing.Threshold = Convert.ToInt32(_nudThreshold.Value);

            this.IsDirty = false;
        }

        /// <summary>
        /// Reading Value makes the spin box commit any typed text, clamped to its range. Writing it
        /// back raises ValueChanged only if the value actually changed.
        /// </summary>
        private void OnValidated(object sender, System.EventArgs e)
        {
            NumericUpDown ctrl = (NumericUpDown)sender;
            ctrl.Value = ctrl.Value;
        }

        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            this.IsDirty = true;
        }
        #endregion

        #region	[ViewTab ]
        public override void ResetSettings(CacheServerConfig cluster)
        {
            base.ResetSettings(cluster);
            _clusterSettings = cluster;
        }

        public override void ValidateUserInput()
        { 
        }
        #endregion
        #endregion

        /// <summary>
        /// A single assignment keeps both spin boxes in step with the checkbox, and the toggle
        /// marks the tab dirty.
        /// </summary>
        private void _chkEnableBalancing_CheckedChanged(object sender, EventArgs e)
        {
            _nudThreshold.Enabled = _nudInterval.Enabled = _chkEnableBalancing.Checked;
            this.IsDirty = true;
        }
    }
}
