/*
 * A tab page that shows one bridge's name and run state and lets the user edit its port, its two
 * queue sizes and its queue optimization flag. The constructor only stores the bridge id and
 * configuration; ShowSettings, reached through PopulatePageProperties or ResetBridgeSettings,
 * copies the configuration into the spinners and checkbox and then clears IsDirty. Any value
 * change or keypress in an editable control sets IsDirty again. Refresh locks those controls while
 * the bridge runs.
 */
using System;
using System.Windows.Forms;

using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Main page of a bridge: its status, the port its nodes listen on, and the size and
    /// optimization of its queues. The bridge view reads the values back through the properties
    /// when it saves.
    /// </summary>
    internal class BridgeCfgControl : ViewTab
    {
        private System.Windows.Forms.Label _lblTop;
        private System.Windows.Forms.Label _name;
        private System.Windows.Forms.Label _lblStatus;
        private System.Windows.Forms.Label _status;
        private System.Windows.Forms.GroupBox _gbxPort;
        private System.Windows.Forms.Label _lblPortDescription;
        private System.Windows.Forms.Label _lblBridgePort;
        private System.Windows.Forms.NumericUpDown _nudBridgePort;
        private System.Windows.Forms.GroupBox _gbxQueue;
        private System.Windows.Forms.Label _lblQueueDescription;
        private System.Windows.Forms.Label _lblQueueSize;
        private System.Windows.Forms.NumericUpDown _nudQueueSize;
        private System.Windows.Forms.Label _lblQueueUnit;
        private System.Windows.Forms.Label _lblReplicatorQueueSize;
        private System.Windows.Forms.NumericUpDown _nudReplicatorQueueSize;
        private System.Windows.Forms.Label _lblReplicatorUnit;
        private System.Windows.Forms.CheckBox _chkOptimized;

        /// <summary>
        /// Shown as the bridge name; it is never read from the configuration.
        /// </summary>
        private string _bridgeId;
        /// <summary>
        /// May be null from the constructor, in which case the controls keep their designer
        /// defaults (port 10000, both queues 500) until ResetBridgeSettings supplies a
        /// configuration.
        /// </summary>
        private BridgeConfiguration _bridge;
        /// <summary>
        /// Only stored and returned through MainWindow; nothing else in this class reads it.
        /// </summary>
        private MainFrame _mainWindow;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The controls exist once InitializeComponent returns, but they hold no bridge values
        /// until PopulatePageProperties or ResetBridgeSettings is called.
        /// </summary>
        public BridgeCfgControl(string bridgeId, BridgeConfiguration bridge, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _bridgeId = bridgeId;
            _bridge = bridge;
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
            this._lblTop = new System.Windows.Forms.Label();
            this._name = new System.Windows.Forms.Label();
            this._lblStatus = new System.Windows.Forms.Label();
            this._status = new System.Windows.Forms.Label();
            this._gbxPort = new System.Windows.Forms.GroupBox();
            this._lblPortDescription = new System.Windows.Forms.Label();
            this._lblBridgePort = new System.Windows.Forms.Label();
            this._nudBridgePort = new System.Windows.Forms.NumericUpDown();
            this._gbxQueue = new System.Windows.Forms.GroupBox();
            this._lblQueueDescription = new System.Windows.Forms.Label();
            this._lblQueueSize = new System.Windows.Forms.Label();
            this._nudQueueSize = new System.Windows.Forms.NumericUpDown();
            this._lblQueueUnit = new System.Windows.Forms.Label();
            this._lblReplicatorQueueSize = new System.Windows.Forms.Label();
            this._nudReplicatorQueueSize = new System.Windows.Forms.NumericUpDown();
            this._lblReplicatorUnit = new System.Windows.Forms.Label();
            this._chkOptimized = new System.Windows.Forms.CheckBox();
            this._gbxPort.SuspendLayout();
            this._gbxQueue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudBridgePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudQueueSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReplicatorQueueSize)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblTop
            // 
            this._lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTop.Location = new System.Drawing.Point(22, 13);
            this._lblTop.Name = "_lblTop";
            this._lblTop.Size = new System.Drawing.Size(141, 16);
            this._lblTop.TabIndex = 0;
            this._lblTop.Text = "Bridge Name:";
            // 
            // _name
            // 
            this._name.Location = new System.Drawing.Point(169, 13);
            this._name.Name = "_name";
            this._name.Size = new System.Drawing.Size(300, 16);
            this._name.TabIndex = 1;
            // 
            // _lblStatus
            // 
            this._lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStatus.Location = new System.Drawing.Point(22, 35);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(141, 16);
            this._lblStatus.TabIndex = 2;
            this._lblStatus.Text = "Status:";
            // 
            // _status
            // 
            this._status.Location = new System.Drawing.Point(169, 35);
            this._status.Name = "_status";
            this._status.Size = new System.Drawing.Size(300, 16);
            this._status.TabIndex = 3;
            // 
            // _lblPortDescription
            // 
            this._lblPortDescription.Location = new System.Drawing.Point(6, 17);
            this._lblPortDescription.Name = "_lblPortDescription";
            this._lblPortDescription.Size = new System.Drawing.Size(490, 40);
            this._lblPortDescription.TabIndex = 0;
            this._lblPortDescription.Text = "Each node on a bridge listens on its specific Port to accept connections from other bridge Nodes. Every Bridge must have a unique Port to allow the existence of multiple bridges created on same node.";
            // 
            // _lblBridgePort
            // 
            this._lblBridgePort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBridgePort.Location = new System.Drawing.Point(6, 64);
            this._lblBridgePort.Name = "_lblBridgePort";
            this._lblBridgePort.Size = new System.Drawing.Size(140, 16);
            this._lblBridgePort.TabIndex = 1;
            this._lblBridgePort.Text = "Bridge Port:";
            // 
            // _nudBridgePort
            // 
            this._nudBridgePort.Location = new System.Drawing.Point(197, 62);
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
            this._nudBridgePort.TabIndex = 2;
            this._nudBridgePort.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this._nudBridgePort.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudBridgePort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _gbxPort
            // 
            this._gbxPort.Controls.Add(this._lblPortDescription);
            this._gbxPort.Controls.Add(this._lblBridgePort);
            this._gbxPort.Controls.Add(this._nudBridgePort);
            this._gbxPort.Location = new System.Drawing.Point(17, 62);
            this._gbxPort.Name = "_gbxPort";
            this._gbxPort.Size = new System.Drawing.Size(508, 95);
            this._gbxPort.TabIndex = 4;
            this._gbxPort.TabStop = false;
            this._gbxPort.Text = "Bridge Port";
            // 
            // _lblQueueDescription
            // 
            this._lblQueueDescription.Location = new System.Drawing.Point(6, 17);
            this._lblQueueDescription.Name = "_lblQueueDescription";
            this._lblQueueDescription.Size = new System.Drawing.Size(490, 32);
            this._lblQueueDescription.TabIndex = 0;
            this._lblQueueDescription.Text = "Specify an upper limit for the size of the queue in MB, and the size of each replicator queue (virtual size).";
            // 
            // _lblQueueSize
            // 
            this._lblQueueSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblQueueSize.Location = new System.Drawing.Point(6, 58);
            this._lblQueueSize.Name = "_lblQueueSize";
            this._lblQueueSize.Size = new System.Drawing.Size(180, 16);
            this._lblQueueSize.TabIndex = 1;
            this._lblQueueSize.Text = "Maximum Queue Size:";
            // 
            // _nudQueueSize
            // 
            this._nudQueueSize.Location = new System.Drawing.Point(197, 56);
            this._nudQueueSize.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._nudQueueSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudQueueSize.Name = "_nudQueueSize";
            this._nudQueueSize.Size = new System.Drawing.Size(72, 21);
            this._nudQueueSize.TabIndex = 2;
            this._nudQueueSize.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this._nudQueueSize.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudQueueSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _lblQueueUnit
            // 
            this._lblQueueUnit.Location = new System.Drawing.Point(275, 58);
            this._lblQueueUnit.Name = "_lblQueueUnit";
            this._lblQueueUnit.Size = new System.Drawing.Size(30, 16);
            this._lblQueueUnit.TabIndex = 3;
            this._lblQueueUnit.Text = "MB";
            // 
            // _lblReplicatorQueueSize
            // 
            this._lblReplicatorQueueSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblReplicatorQueueSize.Location = new System.Drawing.Point(6, 86);
            this._lblReplicatorQueueSize.Name = "_lblReplicatorQueueSize";
            this._lblReplicatorQueueSize.Size = new System.Drawing.Size(180, 16);
            this._lblReplicatorQueueSize.TabIndex = 4;
            this._lblReplicatorQueueSize.Text = "Replicator Queue Size:";
            // 
            // _nudReplicatorQueueSize
            // 
            this._nudReplicatorQueueSize.Location = new System.Drawing.Point(197, 84);
            this._nudReplicatorQueueSize.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._nudReplicatorQueueSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudReplicatorQueueSize.Name = "_nudReplicatorQueueSize";
            this._nudReplicatorQueueSize.Size = new System.Drawing.Size(72, 21);
            this._nudReplicatorQueueSize.TabIndex = 5;
            this._nudReplicatorQueueSize.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this._nudReplicatorQueueSize.ValueChanged += new System.EventHandler(this.OnChangeValue);
            this._nudReplicatorQueueSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // _lblReplicatorUnit
            // 
            this._lblReplicatorUnit.Location = new System.Drawing.Point(275, 86);
            this._lblReplicatorUnit.Name = "_lblReplicatorUnit";
            this._lblReplicatorUnit.Size = new System.Drawing.Size(30, 16);
            this._lblReplicatorUnit.TabIndex = 6;
            this._lblReplicatorUnit.Text = "MB";
            // 
            // _chkOptimized
            // 
            this._chkOptimized.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkOptimized.Location = new System.Drawing.Point(9, 114);
            this._chkOptimized.Name = "_chkOptimized";
            this._chkOptimized.Size = new System.Drawing.Size(269, 18);
            this._chkOptimized.TabIndex = 7;
            this._chkOptimized.Text = "Enable Queue Optimization";
            this._chkOptimized.CheckedChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // _gbxQueue
            // 
            this._gbxQueue.Controls.Add(this._lblQueueDescription);
            this._gbxQueue.Controls.Add(this._lblQueueSize);
            this._gbxQueue.Controls.Add(this._nudQueueSize);
            this._gbxQueue.Controls.Add(this._lblQueueUnit);
            this._gbxQueue.Controls.Add(this._lblReplicatorQueueSize);
            this._gbxQueue.Controls.Add(this._nudReplicatorQueueSize);
            this._gbxQueue.Controls.Add(this._lblReplicatorUnit);
            this._gbxQueue.Controls.Add(this._chkOptimized);
            this._gbxQueue.Location = new System.Drawing.Point(17, 167);
            this._gbxQueue.Name = "_gbxQueue";
            this._gbxQueue.Size = new System.Drawing.Size(508, 142);
            this._gbxQueue.TabIndex = 5;
            this._gbxQueue.TabStop = false;
            this._gbxQueue.Text = "Queue";
            // 
            // BridgeCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._lblTop);
            this.Controls.Add(this._name);
            this.Controls.Add(this._lblStatus);
            this.Controls.Add(this._status);
            this.Controls.Add(this._gbxPort);
            this.Controls.Add(this._gbxQueue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BridgeCfgControl";
            this.Size = new System.Drawing.Size(544, 330);
            ((System.ComponentModel.ISupportInitialize)(this._nudBridgePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudQueueSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReplicatorQueueSize)).EndInit();
            this._gbxPort.ResumeLayout(false);
            this._gbxQueue.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region	/                 --- Properties ---           /

        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>The port shown, saved or not.</summary>
        public int BridgePort
        {
            // The spinner allows only whole values from 1 to 32767, so this conversion cannot
            // overflow or round.
            get { return Convert.ToInt32(_nudBridgePort.Value); }
        }

        /// <summary>The maximum queue size shown, in MB.</summary>
        public int QueueSize
        {
            // Limited to 1 through int.MaxValue by the spinner, so the value always fits in an
            // int.
            get { return Convert.ToInt32(_nudQueueSize.Value); }
        }

        public bool Optimized
        {
            get { return _chkOptimized.Checked; }
        }

        /// <summary>The replicator queue size shown, in MB.</summary>
        public int ReplicatorQueueSize
        {
            get { return Convert.ToInt32(_nudReplicatorQueueSize.Value); }
        }

        #endregion

        private void OnChangeValue(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Marks the page dirty on any key, including one that changes nothing, because typed text
        /// reaches ValueChanged only when the spinner commits it.
        /// </summary>
        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Fills the page from the bridge configuration and shows whether the bridge is running.
        /// </summary>
        public void PopulatePageProperties(bool isStarted)
        {
            _name.Text = _bridgeId;
            // With no configuration, only the name, the lock state and the status are updated.
            if (_bridge != null) ShowSettings();
            // Lock state and status text both come from the same flag, so they always agree after
            // this call.
            Refresh(isStarted);
            UpdateBridgeStatus(isStarted);
        }

        /// <summary>
        /// The port and queues can be changed only while the bridge is stopped.
        /// </summary>
        public void Refresh(bool started)
        {
            _nudBridgePort.Enabled = !started;
            _nudQueueSize.Enabled = !started;
            _nudReplicatorQueueSize.Enabled = !started;
            _chkOptimized.Enabled = !started;
            // Repaints the page after the enabled states change.
            base.Refresh();
        }

        public void UpdateBridgeStatus(bool started)
        {
            _status.Text = started ? "Running" : "Stopped";
        }

        /// <summary>
        /// Takes a new bridge configuration and shows it; the page is then clean.
        /// </summary>
        public override void ResetBridgeSettings(BridgeConfiguration bridgeConfig)
        {
            // The configuration is swapped before ShowSettings runs, so the controls show the new
            // values and its final IsDirty reset wins over the change events raised while filling.
            base.ResetBridgeSettings(bridgeConfig);
            _bridge = bridgeConfig;
            ShowSettings();
        }

        private void ShowSettings()
        {
            NumericUpDownHelper.SafeAssign(_nudBridgePort, _bridge.BridgePort);
            NumericUpDownHelper.SafeAssign(_nudQueueSize, _bridge.QueueConfig.Size);
            NumericUpDownHelper.SafeAssign(_nudReplicatorQueueSize, _bridge.ReplicatorVirtualQueueSize);
            _chkOptimized.Checked = _bridge.QueueConfig.OptimizationEnabled;
            // Filling the controls raises their change handlers; loading is not an edit.
            IsDirty = false;
        }

        /// <summary>
        /// Adds no checks beyond the spinners' own minimum and maximum limits.
        /// </summary>
        public override void ValidateUserInput()
        {
        }
    }
}
