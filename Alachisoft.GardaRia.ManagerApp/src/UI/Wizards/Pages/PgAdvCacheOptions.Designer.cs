namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    partial class PgAdvCacheOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PgAdvCacheOptions()
        {
            InitializeComponent();
        }

        public PgAdvCacheOptions(bool showCacheStartOption):this()
        {
            _chkStartCache.Visible = showCacheStartOption;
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
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this._chkAutoStartCacheOnServiceStartup = new System.Windows.Forms.CheckBox();
            this._chkStartCache = new System.Windows.Forms.CheckBox();
            this.expressEditionNote1 = new Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote();
            this._nudCleanPercent = new System.Windows.Forms.NumericUpDown();
            this._nudCleanInterval = new System.Windows.Forms.NumericUpDown();
            this._lblCleanSize = new System.Windows.Forms.Label();
            this._lblCleanInterval = new System.Windows.Forms.Label();
            this._nudEvictionRatio = new System.Windows.Forms.NumericUpDown();
            this._lblRatio = new System.Windows.Forms.Label();
            this._lblDefPriority = new System.Windows.Forms.Label();
            this._cboDefPriority = new System.Windows.Forms.ComboBox();
            this._rdoLRU = new System.Windows.Forms.RadioButton();
            this._rdoLFU = new System.Windows.Forms.RadioButton();
            this._rdoPriority = new System.Windows.Forms.RadioButton();
            this._lblExpiration = new System.Windows.Forms.Label();
            this._lblEviction = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudEvictionRatio)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._chkAutoStartCacheOnServiceStartup);
            this.panel1.Controls.Add(this._chkStartCache);
            this.panel1.Controls.Add(this.expressEditionNote1);
            this.panel1.Controls.Add(this._nudCleanPercent);
            this.panel1.Controls.Add(this._nudCleanInterval);
            this.panel1.Controls.Add(this._lblCleanSize);
            this.panel1.Controls.Add(this._lblCleanInterval);
            this.panel1.Controls.Add(this._nudEvictionRatio);
            this.panel1.Controls.Add(this._lblRatio);
            this.panel1.Controls.Add(this._lblDefPriority);
            this.panel1.Controls.Add(this._cboDefPriority);
            this.panel1.Controls.Add(this._rdoLRU);
            this.panel1.Controls.Add(this._rdoLFU);
            this.panel1.Controls.Add(this._rdoPriority);
            this.panel1.Controls.Add(this._lblExpiration);
            this.panel1.Controls.Add(this._lblEviction);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(432, 273);
            this.panel1.TabIndex = 0;
            // 
            // _chkAutoStartCacheOnServiceStartup
            // 
            this._chkAutoStartCacheOnServiceStartup.AutoSize = true;
            this._chkAutoStartCacheOnServiceStartup.Location = new System.Drawing.Point(3, 226);
            this._chkAutoStartCacheOnServiceStartup.Name = "_chkAutoStartCacheOnServiceStartup";
            this._chkAutoStartCacheOnServiceStartup.Size = new System.Drawing.Size(216, 17);
            this._chkAutoStartCacheOnServiceStartup.TabIndex = 17;
            this._chkAutoStartCacheOnServiceStartup.Text = "Auto start this cache on service startup";
            this._chkAutoStartCacheOnServiceStartup.UseVisualStyleBackColor = true;
            // 
            // _chkStartCache
            // 
            this._chkStartCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkStartCache.Location = new System.Drawing.Point(3, 206);
            this._chkStartCache.Name = "_chkStartCache";
            this._chkStartCache.Size = new System.Drawing.Size(149, 18);
            this._chkStartCache.TabIndex = 15;
            this._chkStartCache.Text = "Start this cache on Finish";
            // 
            // expressEditionNote1
            // 
            this.expressEditionNote1.AutoSize = true;
            this.expressEditionNote1.Location = new System.Drawing.Point(-2, 249);
            this.expressEditionNote1.Name = "expressEditionNote1";
            this.expressEditionNote1.Size = new System.Drawing.Size(321, 17);
            this.expressEditionNote1.TabIndex = 14;
            // 
            // _nudCleanPercent
            // 
            this._nudCleanPercent.Location = new System.Drawing.Point(371, 189);
            this._nudCleanPercent.Name = "_nudCleanPercent";
            this._nudCleanPercent.Size = new System.Drawing.Size(16, 21);
            this._nudCleanPercent.TabIndex = 12;
            this.toolTip.SetToolTip(this._nudCleanPercent, "Specifies the number of items checked for expiration per clean. A value of 0 means" +
                    " all items are checked for expiration.");
            this._nudCleanPercent.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this._nudCleanPercent.Visible = false;
            this._nudCleanPercent.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // _nudCleanInterval
            // 
            this._nudCleanInterval.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudCleanInterval.Location = new System.Drawing.Point(160, 164);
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
            this._nudCleanInterval.TabIndex = 10;
            this.toolTip.SetToolTip(this._nudCleanInterval, "Specified the time in seconds between consecutive cleans.");
            this._nudCleanInterval.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this._nudCleanInterval.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // _lblCleanSize
            // 
            this._lblCleanSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCleanSize.Location = new System.Drawing.Point(368, 192);
            this._lblCleanSize.Name = "_lblCleanSize";
            this._lblCleanSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCleanSize.Size = new System.Drawing.Size(32, 16);
            this._lblCleanSize.TabIndex = 11;
            this._lblCleanSize.Text = "Clean percentage:";
            this._lblCleanSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblCleanSize.Visible = false;
            // 
            // _lblCleanInterval
            // 
            this._lblCleanInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCleanInterval.Location = new System.Drawing.Point(24, 170);
            this._lblCleanInterval.Name = "_lblCleanInterval";
            this._lblCleanInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCleanInterval.Size = new System.Drawing.Size(136, 16);
            this._lblCleanInterval.TabIndex = 9;
            this._lblCleanInterval.Text = "Clean interval (sec.):";
            this._lblCleanInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nudEvictionRatio
            // 
            this._nudEvictionRatio.Location = new System.Drawing.Point(160, 116);
            this._nudEvictionRatio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudEvictionRatio.Name = "_nudEvictionRatio";
            this._nudEvictionRatio.Size = new System.Drawing.Size(56, 21);
            this._nudEvictionRatio.TabIndex = 7;
            this.toolTip.SetToolTip(this._nudEvictionRatio, "Specifies the percentage of items removed to make space for new items. A value of" +
                    " 10 means that the cache size is reduced by 10% and items are evicted based upon" +
                    " the policy.");
            this._nudEvictionRatio.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._nudEvictionRatio.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // _lblRatio
            // 
            this._lblRatio.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRatio.Location = new System.Drawing.Point(24, 120);
            this._lblRatio.Name = "_lblRatio";
            this._lblRatio.Size = new System.Drawing.Size(128, 13);
            this._lblRatio.TabIndex = 6;
            this._lblRatio.Text = "Eviction percentage:";
            // 
            // _lblDefPriority
            // 
            this._lblDefPriority.Enabled = false;
            this._lblDefPriority.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDefPriority.Location = new System.Drawing.Point(54, 93);
            this._lblDefPriority.Name = "_lblDefPriority";
            this._lblDefPriority.Size = new System.Drawing.Size(98, 17);
            this._lblDefPriority.TabIndex = 4;
            this._lblDefPriority.Text = "Default priority:";
            // 
            // _cboDefPriority
            // 
            this._cboDefPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboDefPriority.Enabled = false;
            this._cboDefPriority.Items.AddRange(new object[] {
            "high",
            "above-normal",
            "normal",
            "below-normal",
            "low"});
            this._cboDefPriority.Location = new System.Drawing.Point(160, 89);
            this._cboDefPriority.Name = "_cboDefPriority";
            this._cboDefPriority.Size = new System.Drawing.Size(112, 21);
            this._cboDefPriority.TabIndex = 5;
            this.toolTip.SetToolTip(this._cboDefPriority, "Specifies the default priority of items for priority based eviction.");
            // 
            // _rdoLRU
            // 
            this._rdoLRU.Checked = true;
            this._rdoLRU.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoLRU.Location = new System.Drawing.Point(24, 36);
            this._rdoLRU.Name = "_rdoLRU";
            this._rdoLRU.Size = new System.Drawing.Size(144, 16);
            this._rdoLRU.TabIndex = 2;
            this._rdoLRU.TabStop = true;
            this._rdoLRU.Text = "Least Recently Used";
            // 
            // _rdoLFU
            // 
            this._rdoLFU.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoLFU.Location = new System.Drawing.Point(24, 53);
            this._rdoLFU.Name = "_rdoLFU";
            this._rdoLFU.Size = new System.Drawing.Size(152, 16);
            this._rdoLFU.TabIndex = 3;
            this._rdoLFU.Text = "Least Frequently Used";
            // 
            // _rdoPriority
            // 
            this._rdoPriority.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoPriority.Location = new System.Drawing.Point(24, 71);
            this._rdoPriority.Name = "_rdoPriority";
            this._rdoPriority.Size = new System.Drawing.Size(104, 16);
            this._rdoPriority.TabIndex = 4;
            this._rdoPriority.Text = "Priority based";
            this._rdoPriority.CheckedChanged += new System.EventHandler(this.OnChkChangePriority);
            // 
            // _lblExpiration
            // 
            this._lblExpiration.Location = new System.Drawing.Point(0, 144);
            this._lblExpiration.Name = "_lblExpiration";
            this._lblExpiration.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpiration.Size = new System.Drawing.Size(440, 16);
            this._lblExpiration.TabIndex = 8;
            this._lblExpiration.Text = "Customize the default periodic interval for item expiration checking.";
            // 
            // _lblEviction
            // 
            this._lblEviction.Location = new System.Drawing.Point(0, 3);
            this._lblEviction.Name = "_lblEviction";
            this._lblEviction.Size = new System.Drawing.Size(448, 29);
            this._lblEviction.TabIndex = 0;
            this._lblEviction.Text = "Customize the way cache will remove existing items to accommodate space for new i" +
                "tems. Items will be removed based upon any of the following eviction strategies" +
                ".";
            // 
            // PgAdvCacheOptions
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgAdvCacheOptions";
            this.Size = new System.Drawing.Size(1011, 488);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCleanInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudEvictionRatio)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblExpiration;
        private System.Windows.Forms.Label _lblEviction;
        private System.Windows.Forms.NumericUpDown _nudEvictionRatio;
        private System.Windows.Forms.Label _lblRatio;
        private System.Windows.Forms.Label _lblDefPriority;
        private System.Windows.Forms.ComboBox _cboDefPriority;
        private System.Windows.Forms.RadioButton _rdoLRU;
        private System.Windows.Forms.RadioButton _rdoLFU;
        private System.Windows.Forms.RadioButton _rdoPriority;
        private System.Windows.Forms.NumericUpDown _nudCleanInterval;
        private System.Windows.Forms.Label _lblCleanSize;
        private System.Windows.Forms.Label _lblCleanInterval;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.NumericUpDown _nudCleanPercent;

        private Alachisoft.GardaRia.ManagerApp.UI.Controls.ExpressEditionNote expressEditionNote1;
        private System.Windows.Forms.CheckBox _chkStartCache;
        private System.Windows.Forms.CheckBox _chkAutoStartCacheOnServiceStartup;
    }
}
