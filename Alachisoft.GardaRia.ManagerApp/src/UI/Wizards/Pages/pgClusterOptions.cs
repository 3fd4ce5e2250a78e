/*
 * A wizard page for choosing a clustered cache topology from four radio buttons and setting two
 * timing values for the cluster. ServerNodeType and ClientNodeType turn the checked button into a
 * server or client type string, and the server strings match the buttons' Tag values. Partitioned
 * Replica starts checked. Checking it or Partitioned sets the statistics interval to 60 seconds,
 * and unchecking either sets it to 600. The timeout (60–60000) and interval (1–600) are read as
 * whole seconds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgClusterOptions : WizardPageBase
	{
		private System.Windows.Forms.Panel		panel1;
		private System.Windows.Forms.Label		_lblInterval;
		private System.Windows.Forms.Label		_lblTimeout;
		private System.Windows.Forms.RadioButton _rdoReplicated;
		private System.Windows.Forms.RadioButton _rdoPartitioned;
		private System.Windows.Forms.NumericUpDown _nudStatRepInterval;
		private System.Windows.Forms.NumericUpDown _nudOpTimeout;
		private System.Windows.Forms.Label		_lblOptions;
		private System.Windows.Forms.Label		_lblType;
		private System.Windows.Forms.ToolTip	toolTip;
        private System.Windows.Forms.RadioButton _rdoPartReplica;
        private System.Windows.Forms.RadioButton _rdoMirror;
        private ExpressEditionNote expressEditionNote1;
        
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public PgClusterOptions()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Releases the resources used by the form.
		/// </summary>
		/// <param name="disposing">true if resources should be disposed of.</param>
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
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is called automatically to initialize the form's controls.
		/// It contains a Windows Form Designer generated code and
		/// must be left unmodified.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			panel1 = new System.Windows.Forms.Panel();
            expressEditionNote1 = new ExpressEditionNote();
			this._rdoPartReplica = new System.Windows.Forms.RadioButton();
			this._rdoMirror = new System.Windows.Forms.RadioButton();
			this._nudStatRepInterval = new System.Windows.Forms.NumericUpDown();
			this._nudOpTimeout = new System.Windows.Forms.NumericUpDown();
			this._lblInterval = new System.Windows.Forms.Label();
			this._lblTimeout = new System.Windows.Forms.Label();
			this._lblOptions = new System.Windows.Forms.Label();
			this._lblType = new System.Windows.Forms.Label();
			this._rdoReplicated = new System.Windows.Forms.RadioButton();
			this._rdoPartitioned = new System.Windows.Forms.RadioButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudStatRepInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudOpTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
            panel1.Controls.Add(expressEditionNote1);
			this.panel1.Controls.Add(this._rdoPartReplica);
			this.panel1.Controls.Add(this._rdoMirror);
			this.panel1.Controls.Add(this._nudStatRepInterval);
			this.panel1.Controls.Add(this._nudOpTimeout);
			this.panel1.Controls.Add(this._lblInterval);
			this.panel1.Controls.Add(this._lblTimeout);
			this.panel1.Controls.Add(this._lblOptions);
			this.panel1.Controls.Add(this._lblType);
			this.panel1.Controls.Add(this._rdoReplicated);
			this.panel1.Controls.Add(this._rdoPartitioned);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 240);
			this.panel1.TabIndex = 0;
			// 
            // expressEditionNote1
            // 
            expressEditionNote1.Location = new System.Drawing.Point(0, 209);
            expressEditionNote1.Name = "expressEditionNote1";
            expressEditionNote1.Size = new System.Drawing.Size(343, 31);
            expressEditionNote1.TabIndex = 12;
			// 
			// _rdoPartReplica
			// 
			this._rdoPartReplica.Checked = true;
			this._rdoPartReplica.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rdoPartReplica.Location = new System.Drawing.Point(24, 38);
			this._rdoPartReplica.Name = "_rdoPartReplica";
			this._rdoPartReplica.Size = new System.Drawing.Size(191, 16);
			this._rdoPartReplica.TabIndex = 1;
			this._rdoPartReplica.TabStop = true;
			this._rdoPartReplica.Tag = "partitioned-replicas-server";
			this._rdoPartReplica.Text = "P&artitioned Replica Cache";
			this._rdoPartReplica.CheckedChanged += new System.EventHandler(this._rdoPartReplica_CheckedChanged);
			// 
			// _rdoMirror
			// 
			this._rdoMirror.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rdoMirror.Location = new System.Drawing.Point(24, 78);
			this._rdoMirror.Name = "_rdoMirror";
			this._rdoMirror.Size = new System.Drawing.Size(264, 16);
			this._rdoMirror.TabIndex = 3;
            this._rdoMirror.Tag = "mirror-server";
			this._rdoMirror.Text = "&Mirrored Cache (2 Node active/passive)";
			this._rdoMirror.CheckedChanged += new System.EventHandler(this._rdoMirror_CheckedChanged);
			// 
			// _nudStatRepInterval
			// 
			this._nudStatRepInterval.Location = new System.Drawing.Point(232, 163);
			this._nudStatRepInterval.Maximum = new System.Decimal(new int[] {
																				600,
																				0,
																				0,
																				0});
			this._nudStatRepInterval.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this._nudStatRepInterval.Name = "_nudStatRepInterval";
			this._nudStatRepInterval.Size = new System.Drawing.Size(49, 21);
			this._nudStatRepInterval.TabIndex = 6;
			this.toolTip.SetToolTip(this._nudStatRepInterval, "Specifies the interval in seconds for nodes in the cluster to publish their statis" +
				"tics to other nodes in the cluster.");
			this._nudStatRepInterval.Value = new System.Decimal(new int[] {
																			 600,
																			 0,
																			 0,
																			 0});
			// 
			// _nudOpTimeout
			// 
			this._nudOpTimeout.Location = new System.Drawing.Point(232, 136);
			this._nudOpTimeout.Maximum = new System.Decimal(new int[] {
																		  60000,
																		  0,
																		  0,
																		  0});
			this._nudOpTimeout.Minimum = new System.Decimal(new int[] {
																		  60,
																		  0,
																		  0,
																		  0});
			this._nudOpTimeout.Name = "_nudOpTimeout";
			this._nudOpTimeout.Size = new System.Drawing.Size(49, 21);
			this._nudOpTimeout.TabIndex = 5;
			this.toolTip.SetToolTip(this._nudOpTimeout, "Specifies the default timeout in seconds for all cluster operations.");
			this._nudOpTimeout.Value = new System.Decimal(new int[] {
																		60,
																		0,
																		0,
																		0});
			// 
			// _lblInterval
			// 
			this._lblInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblInterval.Location = new System.Drawing.Point(24, 167);
			this._lblInterval.Name = "_lblInterval";
			this._lblInterval.Size = new System.Drawing.Size(208, 12);
			this._lblInterval.TabIndex = 9;
			this._lblInterval.Text = "Statistic replication interval (sec.):";
			this._lblInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblTimeout
			// 
			this._lblTimeout.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblTimeout.Location = new System.Drawing.Point(24, 144);
			this._lblTimeout.Name = "_lblTimeout";
			this._lblTimeout.Size = new System.Drawing.Size(176, 12);
			this._lblTimeout.TabIndex = 8;
			this._lblTimeout.Text = "Operation timeout  (sec.):";
			this._lblTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblOptions
			// 
			this._lblOptions.Location = new System.Drawing.Point(0, 120);
			this._lblOptions.Name = "_lblOptions";
			this._lblOptions.Size = new System.Drawing.Size(152, 16);
			this._lblOptions.TabIndex = 7;
			this._lblOptions.Text = "Advanced cluster options";
			// 
			// _lblType
			// 
			this._lblType.Location = new System.Drawing.Point(0, 0);
			this._lblType.Name = "_lblType";
			this._lblType.Size = new System.Drawing.Size(442, 32);
			this._lblType.TabIndex = 0;
			this._lblType.Text = "Select a caching topology. The replicated topology provides data replication on " +
				"all the nodes, whereas the partitioned topology partitions the data across the c" +
				"luster.";
			// 
			// _rdoReplicated
			// 
			this._rdoReplicated.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rdoReplicated.Location = new System.Drawing.Point(24, 98);
			this._rdoReplicated.Name = "_rdoReplicated";
			this._rdoReplicated.Size = new System.Drawing.Size(128, 16);
			this._rdoReplicated.TabIndex = 4;
			this._rdoReplicated.TabStop = true;
            this._rdoReplicated.Tag = "replicated-server";
            this._rdoReplicated.Text = "&Replicated Cache";
			// 
			// _rdoPartitioned
			// 
			this._rdoPartitioned.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rdoPartitioned.Location = new System.Drawing.Point(24, 58);
			this._rdoPartitioned.Name = "_rdoPartitioned";
			this._rdoPartitioned.Size = new System.Drawing.Size(128, 16);
			this._rdoPartitioned.TabIndex = 2;
            this._rdoPartitioned.Tag = "partitioned-server";
			this._rdoPartitioned.Text = "&Partitioned Cache";
			this._rdoPartitioned.CheckedChanged += new System.EventHandler(this._rdoPartitioned_CheckedChanged);
			// 
			// PgClusterOptions
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "PgClusterOptions";
			this.Size = new System.Drawing.Size(1011, 488);
			this.Load += new System.EventHandler(this.OnLoad);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._nudStatRepInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudOpTimeout)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Switching from Partitioned to Replicated or Mirrored fires this handler for the button
		/// being unchecked, which restores the interval to 600.
		/// </summary>
		private void _rdoPartitioned_CheckedChanged(object sender, EventArgs e)
		{
			if(_rdoPartitioned.Checked)
				_nudStatRepInterval.Value = new decimal(60);
			else
				_nudStatRepInterval.Value = new decimal(600);
		}

		/// <summary>
		/// Same rule as the partitioned handler. Example: moving from Partitioned Replica to
		/// Mirrored sets the interval to 600, and moving back sets it to 60.
		/// </summary>
		private void _rdoPartReplica_CheckedChanged(object sender, EventArgs e)
		{
			if (_rdoPartReplica.Checked)
				_nudStatRepInterval.Value = new decimal(60);
			else
				_nudStatRepInterval.Value = new decimal(600);
		}

        private void _rdoMirror_CheckedChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Returns the server node type for the selected radio button.
        /// </summary>
        public string ServerNodeType
		{
			get 
			{
                // Stays empty only if no button is checked. Partitioned Replica is checked at
                // start, and radio buttons in one panel cannot all be unchecked by clicking.
                string type = string.Empty;
                if (_rdoReplicated.Checked) type = "replicated-server";
                else if (_rdoPartitioned.Checked) type = "partitioned-server";
                else if(_rdoPartReplica.Checked) type = "partitioned-replicas-server";
                else if (_rdoMirror.Checked) type = "mirror-server";
                return type;
			}
		}

        /// <summary>
        /// Returns the client node type for the selected radio button.
        /// </summary>
        public string ClientNodeType
		{
			get
			{
                string type = string.Empty;
                if (_rdoReplicated.Checked) type = "replicated-client";
                else if (_rdoPartitioned.Checked) type = "partitioned-client";
                else if (_rdoPartReplica.Checked) type = "partitioned-replicas-client";
                else if (_rdoMirror.Checked) type = "mirror-client";
                return type;
			}
		}

        /// <summary>
        /// The getter has no condition, so every caller gets false whatever is selected.
        /// </summary>
        public bool EnableClientCache
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the value in OperationTimeout text box.
        /// </summary>
        public int OperationTimeout
		{
			// Convert.ToInt32 turns the decimal into an int; the control keeps the value between
			// 60 and 60000.
			get { return Convert.ToInt32(_nudOpTimeout.Value);}
		}

        /// <summary>
        /// Returns the value in StatRepInterval text box.
        /// </summary>
		public int StatsReplicationInterval
		{
			get {return Convert.ToInt32(_nudStatRepInterval.Value);}
		}

		private void OnLoad(object sender, System.EventArgs e)
        {
            // The note is hidden before the DesignMode check, so it is hidden in the designer as
            // well as at run time.
            expressEditionNote1.Visible = false;

			if(this.DesignMode) return;
			
			// Next is turned on without checks, since a topology is preselected and both numbers
			// are limited by their controls.
			this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next; 
		}
	}
}
