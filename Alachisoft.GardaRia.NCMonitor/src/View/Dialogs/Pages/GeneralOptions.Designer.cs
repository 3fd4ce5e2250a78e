using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;

namespace Alachisoft.GardaRia.NCMonitor.View.Dialogs.Pages
{
    internal partial class GeneralOptions : Alachisoft.NCControls.OptionCtrl.PropertyPage
    {
        private GeneralOptionsConfig _generalOptionsConfig;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this._lblSamplingRate = new System.Windows.Forms.Label();
            this._numericUpDownSampleRate = new System.Windows.Forms.NumericUpDown();
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblStatsSource = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._radioButtonIPAddress = new System.Windows.Forms.RadioButton();
            this._radioButtonServerName = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownSampleRate)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblSamplingRate
            // 
            this._lblSamplingRate.AutoSize = true;
            this._lblSamplingRate.Location = new System.Drawing.Point(6, 36);
            this._lblSamplingRate.Name = "_lblSamplingRate";
            this._lblSamplingRate.Size = new System.Drawing.Size(102, 13);
            this._lblSamplingRate.TabIndex = 1;
            this._lblSamplingRate.Text = "Sampling Rate (sec)";
            // 
            // _numericUpDownSampleRate
            // 
            this._numericUpDownSampleRate.Location = new System.Drawing.Point(114, 29);
            this._numericUpDownSampleRate.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._numericUpDownSampleRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._numericUpDownSampleRate.Name = "_numericUpDownSampleRate";
            this._numericUpDownSampleRate.Size = new System.Drawing.Size(55, 20);
            this._numericUpDownSampleRate.TabIndex = 3;
            this._numericUpDownSampleRate.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(6, 9);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(352, 13);
            this._lblDescription.TabIndex = 6;
            this._lblDescription.Text = "Sample rate is time interval after which data will be collected from all node";
            // 
            // _lblStatsSource
            // 
            this._lblStatsSource.AutoSize = true;
            this._lblStatsSource.Location = new System.Drawing.Point(9, 96);
            this._lblStatsSource.Name = "_lblStatsSource";
            this._lblStatsSource.Size = new System.Drawing.Size(109, 13);
            this._lblStatsSource.TabIndex = 7;
            this._lblStatsSource.Text = "Fetch Statistics Using";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._radioButtonIPAddress);
            this.panel1.Controls.Add(this._radioButtonServerName);
            this.panel1.Location = new System.Drawing.Point(12, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(411, 81);
            this.panel1.TabIndex = 8;
            // 
            // _radioButtonIPAddress
            // 
            this._radioButtonIPAddress.AutoSize = true;
            this._radioButtonIPAddress.Location = new System.Drawing.Point(158, 12);
            this._radioButtonIPAddress.Name = "_radioButtonIPAddress";
            this._radioButtonIPAddress.Size = new System.Drawing.Size(76, 17);
            this._radioButtonIPAddress.TabIndex = 1;
            this._radioButtonIPAddress.Text = "IP Address";
            this._radioButtonIPAddress.UseVisualStyleBackColor = true;
            // 
            // _radioButtonServerName
            // 
            this._radioButtonServerName.AutoSize = true;
            this._radioButtonServerName.Location = new System.Drawing.Point(11, 12);
            this._radioButtonServerName.Name = "_radioButtonServerName";
            this._radioButtonServerName.Size = new System.Drawing.Size(87, 17);
            this._radioButtonServerName.TabIndex = 0;
            this._radioButtonServerName.Text = "Server Name";
            this._radioButtonServerName.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Note: This change will reflect on the new graphs only";
            // 
            // GeneralOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._lblStatsSource);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._numericUpDownSampleRate);
            this.Controls.Add(this._lblSamplingRate);
            this.Name = "GeneralOptions";
            this.Size = new System.Drawing.Size(426, 316);
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownSampleRate)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lblSamplingRate;
        private System.Windows.Forms.NumericUpDown _numericUpDownSampleRate;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblStatsSource;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton _radioButtonServerName;
        private System.Windows.Forms.RadioButton _radioButtonIPAddress;
        private System.Windows.Forms.Label label1;

        public GeneralOptions()
        {
            InitializeComponent();
        }

        public void SetGeneralOptions(GeneralOptionsConfig generalOptionsConfig)
        {
            _generalOptionsConfig = generalOptionsConfig;
        }

        public override void OnSetActive()
        {
            _numericUpDownSampleRate.Value = _generalOptionsConfig.SampleRate;
            if (_generalOptionsConfig.StatSource == "machinename")
            {
                _radioButtonServerName.Checked = true;
            }
            else if (_generalOptionsConfig.StatSource == "ip")
            {
                _radioButtonIPAddress.Checked = true;
            }
        }

        public override void OnApply()
        {
            _generalOptionsConfig.SampleRate = (int)_numericUpDownSampleRate.Value;

            if (_radioButtonIPAddress.Checked)
            {
                CommonStatsCorrelator.Instance.IfSourceIP = true;
                _generalOptionsConfig.StatSource = "ip";
            }
            else if (_radioButtonServerName.Checked)
            {
                CommonStatsCorrelator.Instance.IfSourceIP = false;
                _generalOptionsConfig.StatSource = "machinename";
            }
        }

        public override string Text
        {
            get
            {
                return "General";
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.generaloptions;
            }
        }
    }
}
