/*
 * An About box that shows the application title from AppUtil.APP_TITLE and the version of the
 * executing assembly. Both are filled once InitializeComponent has created the labels, and OK
 * serves as both the accept and the cancel button.
 */
using System.Reflection;
using System.Windows.Forms;

using Alachisoft.GardaRia.NCMonitor.Util;

namespace Alachisoft.GardaRia.NCMonitor.View.Dialogs
{
    /// <summary>
    /// Names the monitor and its version.
    /// </summary>
    internal class AboutDialog : Form
    {
        private System.Windows.Forms.Label _lblProduct;
        private System.Windows.Forms.Label _lblVersion;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Button _btnOK;

        public AboutDialog()
        {
            InitializeComponent();
            _lblProduct.Text = AppUtil.APP_TITLE;
            _lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._lblProduct = new System.Windows.Forms.Label();
            this._lblVersion = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblProduct
            // 
            this._lblProduct.AutoSize = true;
            this._lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblProduct.Location = new System.Drawing.Point(12, 15);
            this._lblProduct.Name = "_lblProduct";
            this._lblProduct.Size = new System.Drawing.Size(110, 13);
            this._lblProduct.TabIndex = 0;
            // 
            // _lblVersion
            // 
            this._lblVersion.AutoSize = true;
            this._lblVersion.Location = new System.Drawing.Point(12, 38);
            this._lblVersion.Name = "_lblVersion";
            this._lblVersion.Size = new System.Drawing.Size(60, 13);
            this._lblVersion.TabIndex = 1;
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(12, 61);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(300, 30);
            this._lblDescription.TabIndex = 2;
            this._lblDescription.Text = "Monitors the counters of a cache on every node of its cluster.";
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(237, 100);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 3;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // AboutDialog
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnOK;
            this.ClientSize = new System.Drawing.Size(324, 135);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._lblVersion);
            this.Controls.Add(this._lblProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
