/*
 * A wizard page that collects a multicast address and port. The port box limits values to 1
 * through 32767 and starts at 10001. The address box holds at most 15 characters and has a preset
 * default. Callers read McastAddress and McastPort after ValidateUserInput returns true.
 */
using System;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    internal class PgUdpOptions : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown _nudPort;
        private System.Windows.Forms.TextBox _mcAddr;
        private System.Windows.Forms.Label _lblPort;
        private System.Windows.Forms.Label _lblAddress;
        private System.Windows.Forms.Label _lblMid;
        private System.ComponentModel.Container components = null;

        public PgUdpOptions()
        {
            InitializeComponent();
        }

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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PgUdpOptions));
            this.panel1 = new System.Windows.Forms.Panel();
            this._nudPort = new System.Windows.Forms.NumericUpDown();
            this._mcAddr = new System.Windows.Forms.TextBox();
            this._lblPort = new System.Windows.Forms.Label();
            this._lblAddress = new System.Windows.Forms.Label();
            this._lblMid = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._nudPort);
            this.panel1.Controls.Add(this._mcAddr);
            this.panel1.Controls.Add(this._lblPort);
            this.panel1.Controls.Add(this._lblAddress);
            this.panel1.Controls.Add(this._lblMid);
            this.panel1.Location = new System.Drawing.Point(16, -8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 144);
            this.panel1.TabIndex = 1;
            // 
            // _nudPort
            // 
            this._nudPort.Location = new System.Drawing.Point(128, 92);
            this._nudPort.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this._nudPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudPort.Name = "_nudPort";
            this._nudPort.Size = new System.Drawing.Size(60, 21);
            this._nudPort.TabIndex = 7;
            this._nudPort.Value = new decimal(new int[] {
            10001,
            0,
            0,
            0});
            // 
            // _mcAddr
            // 
            this._mcAddr.Location = new System.Drawing.Point(128, 68);
            this._mcAddr.MaxLength = 15;
            this._mcAddr.Name = "_mcAddr";
            this._mcAddr.Size = new System.Drawing.Size(103, 21);
            this._mcAddr.TabIndex = 5;
            this._mcAddr.Text = "239.0.1.10";
            // 
            // _lblPort
            // 
            this._lblPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPort.Location = new System.Drawing.Point(16, 100);
            this._lblPort.Name = "_lblPort";
            this._lblPort.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPort.Size = new System.Drawing.Size(36, 8);
            this._lblPort.TabIndex = 6;
            this._lblPort.Text = "Port:";
            this._lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblAddress
            // 
            this._lblAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAddress.Location = new System.Drawing.Point(16, 72);
            this._lblAddress.Name = "_lblAddress";
            this._lblAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAddress.Size = new System.Drawing.Size(112, 16);
            this._lblAddress.TabIndex = 4;
            this._lblAddress.Text = "Multicast address:";
            this._lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblMid
            // 
            this._lblMid.Location = new System.Drawing.Point(0, 8);
            this._lblMid.Name = "_lblMid";
            this._lblMid.Size = new System.Drawing.Size(442, 48);
            this._lblMid.TabIndex = 3;
            this._lblMid.Text = resources.GetString("_lblMid.Text");
            // 
            // PgUdpOptions
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgUdpOptions";
            this.Size = new System.Drawing.Size(1011, 571);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPort)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        public string McastAddress
        {
            // Trimmed so stray spaces around a typed address do not fail the multicast check.
            get { return _mcAddr.Text.Trim(); }
        }
        public int McastPort
        {
            // The control's decimal value always lies between 1 and 32767, so the conversion to
            // int cannot overflow.
            get { return Convert.ToInt32(_nudPort.Value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// On an invalid address it shows an error, moves focus to the address box and returns
        /// false.
        /// </summary>
        public bool ValidateUserInput()
        {
            if (!Alachisoft.GardaRia.Common.Net.Address.isMulticastAddress(McastAddress))
            {
                Alachisoft.GardaRia.ManagerApp.Utility.UIShell.ErrorBox(this, "Multicast address is not valid");
                _mcAddr.Focus();
                return false;
            }
            return true;
        }
        #endregion
    }
}
