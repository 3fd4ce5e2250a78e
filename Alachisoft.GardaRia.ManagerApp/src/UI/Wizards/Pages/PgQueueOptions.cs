/*
 * Wizard page that collects a bridge port, a maximum queue size, a replicator queue size and a
 * queue optimization flag through spin boxes and a check box. The designer code seeds the
 * defaults: port 10000 and both sizes 500, with the sizes labelled in MB. The port is bounded to
 * 1..32767. The public properties read and write those controls directly, so the controls
 * themselves hold the page's state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.Util;
using Alachisoft.GardaRia.Common.Net;
using Alachisoft.GardaRia.ManagerApp.Forms;
using Alachisoft.GardaRia.NetJNIBridge;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgQueueOptions : WizardPageBase
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblPortDescription;
		private System.Windows.Forms.Label _lblMaxStorage;
		private System.Windows.Forms.CheckBox _chkOptimized;
		private System.Windows.Forms.Label _lblQueueSize;
		private System.Windows.Forms.Label _lblBridgePort;
		private System.Windows.Forms.NumericUpDown _nudBridgePort;
		private System.Windows.Forms.NumericUpDown _nudQueueSize;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown _replicatorQueueSize;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
        private System.ComponentModel.Container components = null;

        public PgQueueOptions()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this._replicatorQueueSize = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._chkOptimized = new System.Windows.Forms.CheckBox();
			this._nudQueueSize = new System.Windows.Forms.NumericUpDown();
			this._lblQueueSize = new System.Windows.Forms.Label();
			this._lblMaxStorage = new System.Windows.Forms.Label();
			this._nudBridgePort = new System.Windows.Forms.NumericUpDown();
			this._lblBridgePort = new System.Windows.Forms.Label();
			this._lblPortDescription = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._replicatorQueueSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudQueueSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudBridgePort)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this._replicatorQueueSize);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this._chkOptimized);
			this.panel1.Controls.Add(this._nudQueueSize);
			this.panel1.Controls.Add(this._lblQueueSize);
			this.panel1.Controls.Add(this._lblMaxStorage);
			this.panel1.Controls.Add(this._nudBridgePort);
			this.panel1.Controls.Add(this._lblBridgePort);
			this.panel1.Controls.Add(this._lblPortDescription);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 336);
			this.panel1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(292, 186);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 47;
			this.label1.Text = "MB";
			// 
			// _replicatorQueueSize
			// 
			this._replicatorQueueSize.Location = new System.Drawing.Point(214, 183);
			this._replicatorQueueSize.Maximum = new decimal(new int[] {
                                                                          0,
                                                                          -2147483648,
                                                                          0,
                                                                          0});
			this._replicatorQueueSize.Minimum = new decimal(new int[] {
                                                                          1,
                                                                          0,
                                                                          0,
                                                                          0});
			this._replicatorQueueSize.Name = "_replicatorQueueSize";
			this._replicatorQueueSize.Size = new System.Drawing.Size(72, 21);
			this._replicatorQueueSize.TabIndex = 37;
			this._replicatorQueueSize.Value = new decimal(new int[] {
                                                                        500,
                                                                        0,
                                                                        0,
                                                                        0});
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(17, 187);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(139, 24);
			this.label3.TabIndex = 45;
			this.label3.Text = "Replicator Queue Size:";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(1, 157);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(442, 32);
			this.label4.TabIndex = 44;
			this.label4.Text = "Specify each Replicator Queue Size (Virtual Size)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(292, 127);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 43;
			this.label2.Text = "MB";
			// 
			// _chkOptimized
			// 
			this._chkOptimized.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._chkOptimized.Location = new System.Drawing.Point(20, 227);
			this._chkOptimized.Name = "_chkOptimized";
			this._chkOptimized.Size = new System.Drawing.Size(269, 16);
			this._chkOptimized.TabIndex = 38;
			this._chkOptimized.Text = "Enable Queue Optimization";
			// 
			// _nudQueueSize
			// 
			this._nudQueueSize.Location = new System.Drawing.Point(214, 124);
			this._nudQueueSize.Maximum = new decimal(new int[] {
                                                                   0,
                                                                   -2147483648,
                                                                   0,
                                                                   0});
			this._nudQueueSize.Minimum = new decimal(new int[] {
                                                                   1,
                                                                   0,
                                                                   0,
                                                                   0});
			this._nudQueueSize.Name = "_nudQueueSize";
			this._nudQueueSize.Size = new System.Drawing.Size(72, 21);
			this._nudQueueSize.TabIndex = 36;
			this._nudQueueSize.Value = new decimal(new int[] {
                                                                 500,
                                                                 0,
                                                                 0,
                                                                 0});
			// 
			// _lblQueueSize
			// 
			this._lblQueueSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblQueueSize.Location = new System.Drawing.Point(17, 127);
			this._lblQueueSize.Name = "_lblQueueSize";
			this._lblQueueSize.Size = new System.Drawing.Size(139, 24);
			this._lblQueueSize.TabIndex = 35;
			this._lblQueueSize.Text = "Maximum Queue Size:";
			// 
			// _lblMaxStorage
			// 
			this._lblMaxStorage.Location = new System.Drawing.Point(1, 85);
			this._lblMaxStorage.Name = "_lblMaxStorage";
			this._lblMaxStorage.Size = new System.Drawing.Size(442, 32);
			this._lblMaxStorage.TabIndex = 34;
			this._lblMaxStorage.Text = "Specify an upper limit for the size of the queue in MB. The amount of items in qu" +
				"eue is limited by maximum queue size and amount of free memory (physical and vir" +
				"tual)";
			// 
			// _nudBridgePort
			// 
			this._nudBridgePort.Location = new System.Drawing.Point(214, 52);
			this._nudBridgePort.Maximum = new decimal(new int[] {
                                                                    32767,
                                                                    0,
                                                                    0,
                                                                    0});
			this._nudBridgePort.Minimum = new decimal(new int[] {
                                                                    1,
                                                                    0,
                                                                    0,
                                                                    0});
			this._nudBridgePort.Name = "_nudBridgePort";
			this._nudBridgePort.Size = new System.Drawing.Size(72, 21);
			this._nudBridgePort.TabIndex = 10;
			this._nudBridgePort.Value = new decimal(new int[] {
                                                                  10000,
                                                                  0,
                                                                  0,
                                                                  0});
			// 
			// _lblBridgePort
			// 
			this._lblBridgePort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblBridgePort.Location = new System.Drawing.Point(17, 57);
			this._lblBridgePort.Name = "_lblBridgePort";
			this._lblBridgePort.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblBridgePort.Size = new System.Drawing.Size(80, 16);
			this._lblBridgePort.TabIndex = 9;
			this._lblBridgePort.Text = "Bridge Port:";
			this._lblBridgePort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblPortDescription
			// 
			this._lblPortDescription.Location = new System.Drawing.Point(0, 9);
			this._lblPortDescription.Name = "_lblPortDescription";
			this._lblPortDescription.Size = new System.Drawing.Size(442, 40);
			this._lblPortDescription.TabIndex = 8;
			this._lblPortDescription.Text = "Each node on a bridge listens on it\'s specific Port to accept connections from o" +
				"ther bridge Nodes. Every Bridge must have a unique Port to allow the existence of" +
				" multiple bridges created on same node.";
			// 
			// PgQueueOptions
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "PgQueueOptions";
			this.Size = new System.Drawing.Size(1011, 571);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._replicatorQueueSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudQueueSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudBridgePort)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region	/                 --- Properties ---           /

        public int BridgePort
        {
            // The spin box holds a decimal that the getter converts. The setter relies on
            // NumericUpDown rejecting out-of-range values with ArgumentOutOfRangeException, so
            // assigning 40000 throws rather than clamping to 32767.
            get {return Convert.ToInt32(_nudBridgePort.Value); }
            set
            {
                _nudBridgePort.Value = value;
            }
        }

		public int QueueSize
		{
			get { return Convert.ToInt32(this._nudQueueSize.Value); }
			set {  _nudQueueSize.Value = value; }
		}

		public bool Optimized
		{
			get { return _chkOptimized.Checked; }
			set { _chkOptimized.Checked = value; }
		}

		/// <summary>
		/// Reports success unconditionally; any range checking rests on the spin boxes' own Minimum
		/// and Maximum.
		/// </summary>
		public bool ValidateUserInput()
		{
			return true;
		}

		/// <summary>
		/// Read-only, unlike the other settings, so callers can collect this value but never
		/// preload it; the designer default of 500 is what first shows.
		/// </summary>
		public int ReplicatorQueueSize
		{
			get { return Convert.ToInt32(_replicatorQueueSize.Value); }
		}

#endregion

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}
    }
}
