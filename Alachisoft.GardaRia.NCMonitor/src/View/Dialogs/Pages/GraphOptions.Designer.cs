using Alachisoft.NCMonitor.Components.DOM.Preferences;

namespace Alachisoft.GardaRia.NCMonitor.View.Dialogs.Pages
{
    internal partial class GraphOptions : Alachisoft.NCControls.OptionCtrl.PropertyPage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown _numericUpDownTimeInterval;
        private System.Windows.Forms.Label _lblTimeInterval;
        private System.Windows.Forms.Label _lblDescription;
        private GraphOptionsConfig _graphOptionsConfig;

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
            this._numericUpDownTimeInterval = new System.Windows.Forms.NumericUpDown();
            this._lblTimeInterval = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownTimeInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // _numericUpDownTimeInterval
            // 
            this._numericUpDownTimeInterval.Location = new System.Drawing.Point(114, 29);
            this._numericUpDownTimeInterval.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._numericUpDownTimeInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._numericUpDownTimeInterval.Name = "_numericUpDownTimeInterval";
            this._numericUpDownTimeInterval.Size = new System.Drawing.Size(55, 20);
            this._numericUpDownTimeInterval.TabIndex = 6;
            this._numericUpDownTimeInterval.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // _lblTimeInterval
            // 
            this._lblTimeInterval.AutoSize = true;
            this._lblTimeInterval.Location = new System.Drawing.Point(6, 36);
            this._lblTimeInterval.Name = "_lblTimeInterval";
            this._lblTimeInterval.Size = new System.Drawing.Size(93, 13);
            this._lblTimeInterval.TabIndex = 5;
            this._lblTimeInterval.Text = "Time Interval (min)";
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(6, 9);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(255, 13);
            this._lblDescription.TabIndex = 7;
            this._lblDescription.Text = "Duration for which you want to graph to be displayed";
            // 
            // GraphOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._numericUpDownTimeInterval);
            this.Controls.Add(this._lblTimeInterval);
            this.Name = "GraphOptions";
            this.Size = new System.Drawing.Size(426, 316);
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownTimeInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public GraphOptions()
        {
            InitializeComponent();
        }

        public void SetGraphOptions(GraphOptionsConfig graphOptionsConfig)
        {
            _graphOptionsConfig = graphOptionsConfig;
        }

        public override void OnSetActive()
        {
            _numericUpDownTimeInterval.Value = _graphOptionsConfig.TimeInterval;
        }

        public override void OnApply()
        {
            _graphOptionsConfig.TimeInterval = (int)_numericUpDownTimeInterval.Value;
        }

        public override string Text
        {
            get
            {
                return "Graph";
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.graphoptions;
            }
        }
    }
}
