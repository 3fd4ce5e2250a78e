/*
 * Shows and edits a client node's socket settings (connection timeout, request timeout, connection
 * retries and retry interval), which are held in a client configuration object. The constructor
 * only stores the configuration and builds the controls. Until LoadNewSettings copies the node's
 * values in, the spinners show designer defaults. Any spinner change marks the tab dirty through
 * one shared handler. SaveSettings writes the spinner values back into the configuration, creating
 * its node section if it is absent, and then clears the flag. The server port is displayed here
 * but never edited.
 */
using System;
using System.Windows.Forms;


namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientView
{
	/// <summary>
	/// Settings tab for a client node's socket connection, bound to one client configuration.
	/// </summary>
	internal class ConnectionCfgControl : ViewTab
	{
		private System.Windows.Forms.Label _lblPort;
		private System.Windows.Forms.Label _lblConnectionTimeout;
		private System.Windows.Forms.Label _lblConnectionRetries;
		private System.Windows.Forms.Label _lblRetryInterval;
		private System.Windows.Forms.Label _lblPortDescription;
		private System.Windows.Forms.Label _lblPortNumber;
		private System.Windows.Forms.Label _lblConnectionTimeoutDescription;
		private System.Windows.Forms.Label _lblRetriesDescription;
		private System.Windows.Forms.Label _lblRetryIntervalDescription;
		private System.Windows.Forms.NumericUpDown _nudConnectionTimeout;
		private System.Windows.Forms.NumericUpDown _nudRetries;
		private System.Windows.Forms.NumericUpDown _nudRetryInterval;
		private System.Windows.Forms.Label _lblRequestTimeoutDescription;
		private System.Windows.Forms.Label _lblRequestTimeout;
		private System.Windows.Forms.NumericUpDown _nudRequestTimeout;
		private System.Windows.Forms.Label _lblDescription;

		//utilities
		string _clusterId;
		string _nodeId;
		private System.Windows.Forms.Label _separator;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
        /// <summary>
        /// This is the one configuration the tab reads from and writes to, and only ResetSettings
        /// replaces it.
        /// </summary>
        Management.ClientConfiguration.Dom.ClientConfiguration _configuration;

		#region	/                 --- ViewTab Overrides ---           /

        public ConnectionCfgControl(string clusterId, string nodeId, Management.ClientConfiguration.Dom.ClientConfiguration configuration, IView parent) : base(parent)
		{
			//
			// Required for Windows Form Designer support
			//

			this._clusterId = clusterId;
			this._nodeId = nodeId;
            this._configuration = configuration;
			InitializeComponent();
		}

		#endregion
		#region	/              --- Overriden Component Designer code ---     /

		/// <summary>
		/// Each spinner's Value is set before its ValueChanged handler is attached, so building the
		/// form doesn't mark the tab dirty.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionCfgControl));
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblPort = new System.Windows.Forms.Label();
            this._lblConnectionTimeout = new System.Windows.Forms.Label();
            this._lblConnectionRetries = new System.Windows.Forms.Label();
            this._lblRetryInterval = new System.Windows.Forms.Label();
            this._lblPortDescription = new System.Windows.Forms.Label();
            this._lblPortNumber = new System.Windows.Forms.Label();
            this._lblConnectionTimeoutDescription = new System.Windows.Forms.Label();
            this._lblRetriesDescription = new System.Windows.Forms.Label();
            this._lblRetryIntervalDescription = new System.Windows.Forms.Label();
            this._nudConnectionTimeout = new System.Windows.Forms.NumericUpDown();
            this._nudRetries = new System.Windows.Forms.NumericUpDown();
            this._nudRetryInterval = new System.Windows.Forms.NumericUpDown();
            this._lblRequestTimeoutDescription = new System.Windows.Forms.Label();
            this._lblRequestTimeout = new System.Windows.Forms.Label();
            this._nudRequestTimeout = new System.Windows.Forms.NumericUpDown();
            this._separator = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._nudConnectionTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudRetryInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudRequestTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(14, 14);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(524, 41);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "Client nodes establish a socket connection with cache server to perform the cache" +
                " operations. Settings on this page help you control the behavior of the socket c" +
                "onnection for this client node.";
            // 
            // _lblPort
            // 
            this._lblPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPort.Location = new System.Drawing.Point(16, 90);
            this._lblPort.Name = "_lblPort";
            this._lblPort.Size = new System.Drawing.Size(100, 18);
            this._lblPort.TabIndex = 1;
            this._lblPort.Text = "Server Port:";
            // 
            // _lblConnectionTimeout
            // 
            this._lblConnectionTimeout.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblConnectionTimeout.Location = new System.Drawing.Point(16, 218);
            this._lblConnectionTimeout.Name = "_lblConnectionTimeout";
            this._lblConnectionTimeout.Size = new System.Drawing.Size(163, 20);
            this._lblConnectionTimeout.TabIndex = 2;
            this._lblConnectionTimeout.Text = "Connection Timeout (sec.):";
            // 
            // _lblConnectionRetries
            // 
            this._lblConnectionRetries.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblConnectionRetries.Location = new System.Drawing.Point(16, 325);
            this._lblConnectionRetries.Name = "_lblConnectionRetries";
            this._lblConnectionRetries.Size = new System.Drawing.Size(122, 23);
            this._lblConnectionRetries.TabIndex = 3;
            this._lblConnectionRetries.Text = "Connection Retries:";
            // 
            // _lblRetryInterval
            // 
            this._lblRetryInterval.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetryInterval.Location = new System.Drawing.Point(16, 420);
            this._lblRetryInterval.Name = "_lblRetryInterval";
            this._lblRetryInterval.Size = new System.Drawing.Size(128, 23);
            this._lblRetryInterval.TabIndex = 4;
            this._lblRetryInterval.Text = "Retry Interval (sec.):";
            // 
            // _lblPortDescription
            // 
            this._lblPortDescription.Location = new System.Drawing.Point(14, 64);
            this._lblPortDescription.Name = "_lblPortDescription";
            this._lblPortDescription.Size = new System.Drawing.Size(501, 23);
            this._lblPortDescription.TabIndex = 5;
            this._lblPortDescription.Text = "This is the port at which cache server listens for incoming connection requests." +
                "";
            // 
            // _lblPortNumber
            // 
            this._lblPortNumber.Location = new System.Drawing.Point(217, 90);
            this._lblPortNumber.Name = "_lblPortNumber";
            this._lblPortNumber.Size = new System.Drawing.Size(67, 18);
            this._lblPortNumber.TabIndex = 6;
            // 
            // _lblConnectionTimeoutDescription
            // 
            this._lblConnectionTimeoutDescription.Location = new System.Drawing.Point(14, 155);
            this._lblConnectionTimeoutDescription.Name = "_lblConnectionTimeoutDescription";
            this._lblConnectionTimeoutDescription.Size = new System.Drawing.Size(524, 59);
            this._lblConnectionTimeoutDescription.TabIndex = 7;
            this._lblConnectionTimeoutDescription.Text = resources.GetString("_lblConnectionTimeoutDescription.Text");
            // 
            // _lblRetriesDescription
            // 
            this._lblRetriesDescription.Location = new System.Drawing.Point(14, 283);
            this._lblRetriesDescription.Name = "_lblRetriesDescription";
            this._lblRetriesDescription.Size = new System.Drawing.Size(524, 35);
            this._lblRetriesDescription.TabIndex = 8;
            this._lblRetriesDescription.Text = resources.GetString("_lblRetriesDescription.Text");
            // 
            // _lblRetryIntervalDescription
            // 
            this._lblRetryIntervalDescription.Location = new System.Drawing.Point(14, 390);
            this._lblRetryIntervalDescription.Name = "_lblRetryIntervalDescription";
            this._lblRetryIntervalDescription.Size = new System.Drawing.Size(524, 20);
            this._lblRetryIntervalDescription.TabIndex = 9;
            this._lblRetryIntervalDescription.Text = "Retry interval is the time client API waits before going through another iteratio" +
                "n of connection-retries.";
            // 
            // _nudConnectionTimeout
            // 
            this._nudConnectionTimeout.Location = new System.Drawing.Point(217, 217);
            this._nudConnectionTimeout.Name = "_nudConnectionTimeout";
            this._nudConnectionTimeout.Size = new System.Drawing.Size(67, 21);
            this._nudConnectionTimeout.TabIndex = 10;
            this._nudConnectionTimeout.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._nudConnectionTimeout.ValueChanged += new EventHandler(OnValueChanged);
            // 
            // _nudRetries
            // 
            this._nudRetries.Location = new System.Drawing.Point(217, 324);
            this._nudRetries.Name = "_nudRetries";
            this._nudRetries.Size = new System.Drawing.Size(67, 21);
            this._nudRetries.TabIndex = 11;
            this._nudRetries.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._nudRetries.ValueChanged += new EventHandler(OnValueChanged);
            // 
            // _nudRetryInterval
            // 
            this._nudRetryInterval.Location = new System.Drawing.Point(217, 419);
            this._nudRetryInterval.Name = "_nudRetryInterval";
            this._nudRetryInterval.Size = new System.Drawing.Size(67, 21);
            this._nudRetryInterval.TabIndex = 12;
            this._nudRetryInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudRetryInterval.ValueChanged += new EventHandler(OnValueChanged);
            // 
            // _lblRequestTimeoutDescription
            // 
            this._lblRequestTimeoutDescription.Location = new System.Drawing.Point(16, 480);
            this._lblRequestTimeoutDescription.Name = "_lblRequestTimeoutDescription";
            this._lblRequestTimeoutDescription.Size = new System.Drawing.Size(522, 40);
            this._lblRequestTimeoutDescription.TabIndex = 13;
            this._lblRequestTimeoutDescription.Text = resources.GetString("_lblRequestTimeoutDescription.Text");
            // 
            // _lblRequestTimeout
            // 
            this._lblRequestTimeout.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRequestTimeout.Location = new System.Drawing.Point(16, 527);
            this._lblRequestTimeout.Name = "_lblRequestTimeout";
            this._lblRequestTimeout.Size = new System.Drawing.Size(181, 23);
            this._lblRequestTimeout.TabIndex = 14;
            this._lblRequestTimeout.Text = "Client Request Timeout (sec.):";
            // 
            // _nudRequestTimeout
            // 
            this._nudRequestTimeout.Location = new System.Drawing.Point(217, 526);
            this._nudRequestTimeout.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this._nudRequestTimeout.Name = "_nudRequestTimeout";
            this._nudRequestTimeout.Size = new System.Drawing.Size(67, 21);
            this._nudRequestTimeout.TabIndex = 15;
            this._nudRequestTimeout.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this._nudRequestTimeout.ValueChanged += new EventHandler(OnValueChanged);
            // 
            // _separator
            // 
            this._separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._separator.Location = new System.Drawing.Point(19, 120);
            this._separator.Name = "_separator";
            this._separator.Size = new System.Drawing.Size(265, 2);
            this._separator.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(19, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(265, 2);
            this.label1.TabIndex = 17;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(19, 355);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(265, 2);
            this.label2.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(19, 450);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(265, 2);
            this.label3.TabIndex = 19;
            // 
            // ConnectionCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._separator);
            this.Controls.Add(this._nudRequestTimeout);
            this.Controls.Add(this._lblRequestTimeout);
            this.Controls.Add(this._lblRequestTimeoutDescription);
            this.Controls.Add(this._nudRetryInterval);
            this.Controls.Add(this._nudRetries);
            this.Controls.Add(this._nudConnectionTimeout);
            this.Controls.Add(this._lblRetryIntervalDescription);
            this.Controls.Add(this._lblRetriesDescription);
            this.Controls.Add(this._lblConnectionTimeoutDescription);
            this.Controls.Add(this._lblPortNumber);
            this.Controls.Add(this._lblPortDescription);
            this.Controls.Add(this._lblRetryInterval);
            this.Controls.Add(this._lblConnectionRetries);
            this.Controls.Add(this._lblConnectionTimeout);
            this.Controls.Add(this._lblPort);
            this.Controls.Add(this._lblDescription);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ConnectionCfgControl";
            this.Size = new System.Drawing.Size(555, 659);
            ((System.ComponentModel.ISupportInitialize)(this._nudConnectionTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudRetryInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudRequestTimeout)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region	/                     --- Event Handlers ---                   /

		/// <summary>
		/// All four spinners share this handler, so it can't tell which value changed. The port
		/// label has no handler and never marks the tab dirty.
		/// </summary>
		private void OnValueChanged(object sender, EventArgs e)
		{
			this.IsDirty = true;
		}
		#endregion

        /// <summary>
        /// Only swaps the configuration reference; the controls show the new values after
        /// LoadNewSettings runs.
        /// </summary>
        public virtual void ResetSettings(Management.ClientConfiguration.Dom.ClientConfiguration configuration)
        {
            _configuration = configuration;
        }

		public virtual void LoadNewSettings()
		{		
            Management.ClientConfiguration.Dom.NodeConfiguration clientNode = _configuration.NodeConfiguration;
			
			// With no node configuration the designer defaults stay (5, 5, 1 and 90) and the port
			// label stays empty.
			if(clientNode!=null)
			{
				// Each value must lie within the spinner's range (0 to 100 by default, 0 to 300
				// for request timeout) or NumericUpDown throws.
				_nudConnectionTimeout.Value = (decimal)clientNode.ConnectionTimeout;
                _nudRequestTimeout.Value = (decimal)clientNode.RequestTimeout;
				_nudRetries.Value = (decimal)clientNode.ConnectionRetries;
				_nudRetryInterval.Value = (decimal)clientNode.RetryInterval;
                // The port is display only: SaveSettings ignores this label and derives the port
                // itself.
                _lblPortNumber.Text = clientNode.ServerPort.ToString();
			}

			// Setting the values above raises ValueChanged, which marks the tab dirty, so the flag
			// is cleared afterwards.
			this.IsDirty = false;

		}
		public virtual void SaveSettings()
		{

            Management.ClientConfiguration.Dom.NodeConfiguration clientNode = _configuration.NodeConfiguration;
			
			if(clientNode==null)
			{
                // A missing node section is created and attached first, so the values below always
                // have a node to be written into.
                clientNode = new Management.ClientConfiguration.Dom.NodeConfiguration();
                _configuration.NodeConfiguration = clientNode;
			}

            // The port isn't taken from the UI; it follows the first cache's runtime context: 9800
            // for GARDARIA, otherwise 9600. This needs at least one cache configuration.
            if (_configuration.CacheConfigurations[0].ServerRuntimeContext == Common.RtContextValue.GARDARIA)
                clientNode.ServerPort = 9800;
            else
                clientNode.ServerPort = 9600;
			
			// The spinners have no decimal places, so the cast keeps the whole number shown.
			clientNode.ConnectionTimeout= (int)this._nudConnectionTimeout.Value;
			clientNode.RequestTimeout= (int)this._nudRequestTimeout.Value;
			clientNode.ConnectionRetries = (int)this._nudRetries.Value;
			clientNode.RetryInterval = (int)this._nudRetryInterval.Value;
		
			// Once the values are in the configuration object, clearing the flag stops the tab
			// from reporting unsaved edits.
			this.IsDirty = false;

		}
	}
}
