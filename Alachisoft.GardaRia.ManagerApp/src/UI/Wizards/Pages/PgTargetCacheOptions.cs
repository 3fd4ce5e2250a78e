/*
 * A wizard page that collects how often queued data is replicated to a target cache and how often
 * a lost connection is retried, using two numeric spinners exposed as whole-second integer
 * properties. A browse handler runs a cluster wizard, then stores the chosen cluster's
 * configuration and its host list with the port suffix removed, for the caller to read through the
 * getters.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Management.Statistics;
using Alachisoft.GardaRia.Management.ExceptionHandling;
using Alachisoft.GardaRia.Common.Logger;
using Alachisoft.GardaRia.Management.Communication;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Config;
namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Summary description for PgTargetCacheOptions.
	/// </summary>
	internal class PgTargetCacheOptions : WizardPageBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblMaxStorage;
		private System.Windows.Forms.Label _lblQueueSize;
		private System.Windows.Forms.Label _lblBridgePort;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown _nudRetryInterval;
		private System.Windows.Forms.NumericUpDown _nudReplicationInterval;
        /// <summary>
        /// Stays null until the browse handler finishes without cancel.
        /// </summary>
        string _targetServerList;
        private Alachisoft.GardaRia.Config.Dom.CacheServerConfig _targetCacheSettings;
        private Label label3;
        private System.Windows.Forms.CheckBox _chkAutoStartBridgeOnServiceStartup;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PgTargetCacheOptions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this._chkAutoStartBridgeOnServiceStartup = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._nudRetryInterval = new System.Windows.Forms.NumericUpDown();
            this._lblQueueSize = new System.Windows.Forms.Label();
            this._lblMaxStorage = new System.Windows.Forms.Label();
            this._nudReplicationInterval = new System.Windows.Forms.NumericUpDown();
            this._lblBridgePort = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudRetryInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReplicationInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._chkAutoStartBridgeOnServiceStartup);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._nudRetryInterval);
            this.panel1.Controls.Add(this._lblQueueSize);
            this.panel1.Controls.Add(this._lblMaxStorage);
            this.panel1.Controls.Add(this._nudReplicationInterval);
            this.panel1.Controls.Add(this._lblBridgePort);
            this.panel1.Location = new System.Drawing.Point(16, -35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 336);
            this.panel1.TabIndex = 1;
            // 
            // _chkAutoStartBridgeOnServiceStartup
            // 
            this._chkAutoStartBridgeOnServiceStartup.AutoSize = true;
            this._chkAutoStartBridgeOnServiceStartup.Location = new System.Drawing.Point(16, 263);
            this._chkAutoStartBridgeOnServiceStartup.Name = "_chkAutoStartBridgeOnServiceStartup";
            this._chkAutoStartBridgeOnServiceStartup.Size = new System.Drawing.Size(192, 17);
            this._chkAutoStartBridgeOnServiceStartup.TabIndex = 44;
            this._chkAutoStartBridgeOnServiceStartup.Text = "Start this bridge on Service restart";
            this._chkAutoStartBridgeOnServiceStartup.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(270, 159);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 43;
            this.label3.Text = "sec";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(270, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 42;
            this.label2.Text = "sec";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(442, 37);
            this.label1.TabIndex = 41;
            this.label1.Text = "Specify time interval in seconds between two consecutive replication operation on" +
    " target cache.";
            // 
            // _nudRetryInterval
            // 
            this._nudRetryInterval.Location = new System.Drawing.Point(192, 157);
            this._nudRetryInterval.Maximum = new decimal(new int[] {
            0,
            -2147483648,
            0,
            0});
            this._nudRetryInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudRetryInterval.Name = "_nudRetryInterval";
            this._nudRetryInterval.Size = new System.Drawing.Size(72, 21);
            this._nudRetryInterval.TabIndex = 36;
            this._nudRetryInterval.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // _lblQueueSize
            // 
            this._lblQueueSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblQueueSize.Location = new System.Drawing.Point(16, 159);
            this._lblQueueSize.Name = "_lblQueueSize";
            this._lblQueueSize.Size = new System.Drawing.Size(160, 16);
            this._lblQueueSize.TabIndex = 35;
            this._lblQueueSize.Text = "Connection Retry Interval:";
            // 
            // _lblMaxStorage
            // 
            this._lblMaxStorage.Location = new System.Drawing.Point(0, 117);
            this._lblMaxStorage.Name = "_lblMaxStorage";
            this._lblMaxStorage.Size = new System.Drawing.Size(442, 32);
            this._lblMaxStorage.TabIndex = 34;
            this._lblMaxStorage.Text = "Specify time interval in seconds between consecutive connection retries to target" +
    " cache if not connected.";
            // 
            // _nudReplicationInterval
            // 
            this._nudReplicationInterval.Location = new System.Drawing.Point(192, 85);
            this._nudReplicationInterval.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this._nudReplicationInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudReplicationInterval.Name = "_nudReplicationInterval";
            this._nudReplicationInterval.Size = new System.Drawing.Size(72, 21);
            this._nudReplicationInterval.TabIndex = 10;
            this._nudReplicationInterval.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // _lblBridgePort
            // 
            this._lblBridgePort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBridgePort.Location = new System.Drawing.Point(16, 85);
            this._lblBridgePort.Name = "_lblBridgePort";
            this._lblBridgePort.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBridgePort.Size = new System.Drawing.Size(168, 16);
            this._lblBridgePort.TabIndex = 9;
            this._lblBridgePort.Text = "Queue Replication Interval:";
            this._lblBridgePort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PgTargetCacheOptions
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgTargetCacheOptions";
            this.Size = new System.Drawing.Size(820, 571);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudRetryInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReplicationInterval)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// Gets or sets a value indicating the Replication interval
		/// </summary>
		public int ReplicationInterval
		{
			get
			{
				// Convert.ToInt32 rounds the decimal, so the whole-number spinner value comes back
				// unchanged; for example, 2 yields 2.
				return Convert.ToInt32(_nudReplicationInterval.Value);
			}
			set
			{
				// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
				// which is 1..32767 here, so setting 0 fails.
				_nudReplicationInterval.Value = (decimal)value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating the retry interval
		/// </summary>
		public int RetryInterval
		{
			get
			{
				return Convert.ToInt32(_nudRetryInterval.Value);
			}
			set
			{
				// The minimum is 1, so setting 0 or a negative value throws
				// ArgumentOutOfRangeException.
				_nudRetryInterval.Value = (decimal)value;
			}
		}
        /// <summary>
        /// Gets the Target cacheid.
        /// </summary>
        public string TargetCacheID
        {
            get
            {
                return "";
            }
        }
		/// <summary>
		/// Gets Target server list.
		/// </summary>
		public string TargetServerList
		{
			get 
			{
				// Returns null until a browse completes.
				return _targetServerList;

			}
		}
		/// <summary>
		/// Gets Target server config.
		/// </summary>
		public CacheServerConfig TargetCacheSettings
		{
			get { return _targetCacheSettings; }
		}

        public bool ValidateUserInput()
        {
            return true;
        }
		#region -- Event Handlers --

		private void btn_Browse_Click(object sender, System.EventArgs e)
		{
			WizAddCluster wizAddCluster = new WizAddCluster(false, true, false);
			// A cancelled dialog leaves the earlier server list and settings untouched.
			if (wizAddCluster.ShowDialog(this) == DialogResult.Cancel)
				return;
			string hostWithPort = wizAddCluster.ClusterSettings.Cluster.Channel.InitialHosts;
			// Only the bracketed port equal to TcpPort is removed. For example,
			// "hostA[7800],hostB[7800]" with TcpPort 7800 becomes "hostA,hostB", while a host with
			// a different port keeps its brackets.
			this._targetServerList = hostWithPort.Replace("[" + wizAddCluster.ClusterSettings.Cluster.Channel.TcpPort.ToString() + "]", "");
			// The whole configuration is kept, not just the host list, so callers can read every
			// cluster setting.
			this._targetCacheSettings = wizAddCluster.ClusterSettings;
		}
		#endregion

		
	}
}
