using Alachisoft.GardaRia.NCMonitor.View.Dialogs.Pages;
using Alachisoft.NCMonitor.Components.DOM.Preferences;

namespace Alachisoft.GardaRia.NCMonitor.View.Dialogs
{
    internal partial class Options : System.Windows.Forms.Form
    {

        private PreferenceConfig _preferenceConfig;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._optionsCtrl = new Alachisoft.NCControls.OptionCtrl.OptionsCtrl();
            this.SuspendLayout();
            // 
            // _optionsCtrl
            // 
            this._optionsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._optionsCtrl.Location = new System.Drawing.Point(0, 0);
            this._optionsCtrl.Name = "_optionsCtrl";
            this._optionsCtrl.Size = new System.Drawing.Size(491, 362);
            this._optionsCtrl.TabIndex = 0;
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 362);
            this.Controls.Add(this._optionsCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Alachisoft.NCControls.OptionCtrl.OptionsCtrl _optionsCtrl;

        public Options()
        {
            InitializeComponent();
        }

        private void Options_Load(object sender, System.EventArgs e)
        {
            GeneralOptions generalOptions = new GeneralOptions();
            generalOptions.SetGeneralOptions(_preferenceConfig.GeneralOptions);

            GraphOptions graphsOptions = new GraphOptions();
            graphsOptions.SetGraphOptions(_preferenceConfig.GraphOptions);

            _optionsCtrl.Pages.Add(generalOptions);
            _optionsCtrl.Pages.Add(graphsOptions);

            SystemEventOptions systemEventOptions = new SystemEventOptions();
            systemEventOptions.SetSystemAlertOptions(_preferenceConfig.SystemAlerts);

            _optionsCtrl.Pages.Add(systemEventOptions);

            _optionsCtrl.Initialize();
        }

        public void SetPreferences(PreferenceConfig preferenceConfig)
        {
            _preferenceConfig = preferenceConfig;
        }
    }
}
