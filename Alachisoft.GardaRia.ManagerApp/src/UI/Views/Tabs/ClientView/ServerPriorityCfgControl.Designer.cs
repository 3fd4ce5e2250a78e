namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientView
{
    partial class ServerPriorityCfgControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerPriorityCfgControl));
            this._gpClientCache = new System.Windows.Forms.GroupBox();
            this._cmbSyncMode = new System.Windows.Forms.ComboBox();
            this._lblSyncMode = new System.Windows.Forms.Label();
            this._lblSyncModeDescription = new System.Windows.Forms.Label();
            this._lblClientCache = new System.Windows.Forms.Label();
            this._lblClientCacheId = new System.Windows.Forms.Label();
            this._gpServerPriority = new System.Windows.Forms.GroupBox();
            this._lblServerPriority = new System.Windows.Forms.Label();
            this._cmdMoveDown = new System.Windows.Forms.Button();
            this._cmdMoveUp = new System.Windows.Forms.Button();
            this._lstServers = new System.Windows.Forms.ListBox();
            this._lblClientBalancingDescription = new System.Windows.Forms.Label();
            this._chkClientLoadBalance = new System.Windows.Forms.CheckBox();
            this._gpClientCache.SuspendLayout();
            this._gpServerPriority.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gpClientCache
            // 
            this._gpClientCache.Controls.Add(this._cmbSyncMode);
            this._gpClientCache.Controls.Add(this._lblSyncMode);
            this._gpClientCache.Controls.Add(this._lblSyncModeDescription);
            this._gpClientCache.Controls.Add(this._lblClientCache);
            this._gpClientCache.Controls.Add(this._lblClientCacheId);
            this._gpClientCache.Location = new System.Drawing.Point(16, 374);
            this._gpClientCache.Name = "_gpClientCache";
            this._gpClientCache.Size = new System.Drawing.Size(505, 216);
            this._gpClientCache.TabIndex = 3;
            this._gpClientCache.TabStop = false;
            this._gpClientCache.Text = "Client Cache";
            // 
            // _cmbSyncMode
            // 
            this._cmbSyncMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbSyncMode.FormattingEnabled = true;
            this._cmbSyncMode.Items.AddRange(new object[] {
            "Optimistic",
            "Pessimistic"});
            this._cmbSyncMode.Location = new System.Drawing.Point(153, 163);
            this._cmbSyncMode.Name = "_cmbSyncMode";
            this._cmbSyncMode.Size = new System.Drawing.Size(121, 21);
            this._cmbSyncMode.TabIndex = 5;
            this._cmbSyncMode.SelectedIndexChanged += new System.EventHandler(this._cmbSyncMode_SelectedIndexChanged);
            // 
            // _lblSyncMode
            // 
            this._lblSyncMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSyncMode.Location = new System.Drawing.Point(16, 163);
            this._lblSyncMode.Name = "_lblSyncMode";
            this._lblSyncMode.Size = new System.Drawing.Size(100, 23);
            this._lblSyncMode.TabIndex = 3;
            this._lblSyncMode.Text = "Sync Mode:";
            // 
            // _lblSyncModeDescription
            // 
            this._lblSyncModeDescription.Location = new System.Drawing.Point(16, 75);
            this._lblSyncModeDescription.Name = "_lblSyncModeDescription";
            this._lblSyncModeDescription.Size = new System.Drawing.Size(471, 88);
            this._lblSyncModeDescription.TabIndex = 2;
            this._lblSyncModeDescription.Text = resources.GetString("_lblSyncModeDescription.Text");
            // 
            // _lblClientCache
            // 
            this._lblClientCache.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblClientCache.Location = new System.Drawing.Point(153, 31);
            this._lblClientCache.Name = "_lblClientCache";
            this._lblClientCache.Size = new System.Drawing.Size(202, 23);
            this._lblClientCache.TabIndex = 1;
            // 
            // _lblClientCacheId
            // 
            this._lblClientCacheId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblClientCacheId.Location = new System.Drawing.Point(16, 35);
            this._lblClientCacheId.Name = "_lblClientCacheId";
            this._lblClientCacheId.Size = new System.Drawing.Size(100, 20);
            this._lblClientCacheId.TabIndex = 0;
            this._lblClientCacheId.Text = "Client Cache Id:";
            // 
            // _gpServerPriority
            // 
            this._gpServerPriority.Controls.Add(this._lblServerPriority);
            this._gpServerPriority.Controls.Add(this._cmdMoveDown);
            this._gpServerPriority.Controls.Add(this._cmdMoveUp);
            this._gpServerPriority.Controls.Add(this._lstServers);
            this._gpServerPriority.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gpServerPriority.Location = new System.Drawing.Point(16, 121);
            this._gpServerPriority.Name = "_gpServerPriority";
            this._gpServerPriority.Size = new System.Drawing.Size(505, 232);
            this._gpServerPriority.TabIndex = 6;
            this._gpServerPriority.TabStop = false;
            this._gpServerPriority.Text = "Server Priority";
            // 
            // _lblServerPriority
            // 
            this._lblServerPriority.Location = new System.Drawing.Point(16, 23);
            this._lblServerPriority.Name = "_lblServerPriority";
            this._lblServerPriority.Size = new System.Drawing.Size(471, 47);
            this._lblServerPriority.TabIndex = 9;
            this._lblServerPriority.Text = resources.GetString("_lblServerPriority.Text");
            // 
            // _cmdMoveDown
            // 
            this._cmdMoveDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_cmdMoveDown.BackgroundImage")));
            this._cmdMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._cmdMoveDown.Enabled = false;
            this._cmdMoveDown.Location = new System.Drawing.Point(214, 144);
            this._cmdMoveDown.Name = "_cmdMoveDown";
            this._cmdMoveDown.Size = new System.Drawing.Size(29, 23);
            this._cmdMoveDown.TabIndex = 3;
            this._cmdMoveDown.UseVisualStyleBackColor = true;
            this._cmdMoveDown.Click += new System.EventHandler(this._cmdMoveDown_Click);
            // 
            // _cmdMoveUp
            // 
            this._cmdMoveUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_cmdMoveUp.BackgroundImage")));
            this._cmdMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._cmdMoveUp.Enabled = false;
            this._cmdMoveUp.Location = new System.Drawing.Point(214, 115);
            this._cmdMoveUp.Name = "_cmdMoveUp";
            this._cmdMoveUp.Size = new System.Drawing.Size(29, 23);
            this._cmdMoveUp.TabIndex = 2;
            this._cmdMoveUp.UseVisualStyleBackColor = true;
            this._cmdMoveUp.Click += new System.EventHandler(this._cmdMoveUp_Click);
            // 
            // _lstServers
            // 
            this._lstServers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lstServers.FormattingEnabled = true;
            this._lstServers.Location = new System.Drawing.Point(17, 79);
            this._lstServers.Name = "_lstServers";
            this._lstServers.Size = new System.Drawing.Size(177, 132);
            this._lstServers.TabIndex = 4;
            this._lstServers.SelectedIndexChanged += new System.EventHandler(this._lstServers_SelectedIndexChanged);
            // 
            // _lblClientBalancingDescription
            // 
            this._lblClientBalancingDescription.Location = new System.Drawing.Point(16, 22);
            this._lblClientBalancingDescription.Name = "_lblClientBalancingDescription";
            this._lblClientBalancingDescription.Size = new System.Drawing.Size(505, 60);
            this._lblClientBalancingDescription.TabIndex = 5;
            this._lblClientBalancingDescription.Text = resources.GetString("_lblClientBalancingDescription.Text");
            // 
            // _chkClientLoadBalance
            // 
            this._chkClientLoadBalance.AutoSize = true;
            this._chkClientLoadBalance.Checked = true;
            this._chkClientLoadBalance.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkClientLoadBalance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkClientLoadBalance.Location = new System.Drawing.Point(16, 88);
            this._chkClientLoadBalance.Name = "_chkClientLoadBalance";
            this._chkClientLoadBalance.Size = new System.Drawing.Size(185, 17);
            this._chkClientLoadBalance.TabIndex = 1;
            this._chkClientLoadBalance.Text = "Enable Client Load Balancing";
            this._chkClientLoadBalance.UseVisualStyleBackColor = true;
            this._chkClientLoadBalance.CheckedChanged += new System.EventHandler(this._chkClientLoadBalance_CheckedChanged);
            // 
            // ServerPriorityCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._gpServerPriority);
            this.Controls.Add(this._lblClientBalancingDescription);
            this.Controls.Add(this._chkClientLoadBalance);
            this.Controls.Add(this._gpClientCache);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ServerPriorityCfgControl";
            this.Size = new System.Drawing.Size(538, 618);
            this._gpClientCache.ResumeLayout(false);
            this._gpServerPriority.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox _gpClientCache;
        private System.Windows.Forms.Label _lblClientCache;
        private System.Windows.Forms.Label _lblClientCacheId;
        private System.Windows.Forms.Label _lblSyncModeDescription;
        private System.Windows.Forms.ComboBox _cmbSyncMode;
        private System.Windows.Forms.GroupBox _gpServerPriority;
        private System.Windows.Forms.Label _lblServerPriority;
        private System.Windows.Forms.Button _cmdMoveDown;
        private System.Windows.Forms.Button _cmdMoveUp;
        private System.Windows.Forms.ListBox _lstServers;
        private System.Windows.Forms.Label _lblClientBalancingDescription;
        private System.Windows.Forms.CheckBox _chkClientLoadBalance;
        private System.Windows.Forms.Label _lblSyncMode;
    }
}
