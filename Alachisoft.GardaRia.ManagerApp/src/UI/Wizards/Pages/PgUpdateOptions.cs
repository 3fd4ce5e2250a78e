/*
 * Wizard page that asks how remote client nodes get their client configuration updated,
 * automatically or manually, and whether a client cache should be enabled. The hosting wizard
 * reads the choices through UpdateOption and AddClientCache. Activating the page always turns on
 * the wizard's Next button, because both radio choices and the checkbox are valid as they stand.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Microsoft.Win32;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgUpdateOptions : WizardPageBase
	{
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton _rdoAuto;
        private System.Windows.Forms.Label _lblType;
        private System.Windows.Forms.RadioButton _rdomanual;
        private System.Windows.Forms.Label _lblClientCache;
        private System.Windows.Forms.CheckBox _chkAddClientCache;
        private System.Windows.Forms.LinkLabel _lnkAboutClientCache;

		private System.ComponentModel.IContainer components = null;
		public PgUpdateOptions()
		{
			InitializeComponent();
            // This runs after InitializeComponent, so it replaces the label text the designer
            // sets; placed above that call, the designer text would win.
            this._lblType.Text = "Select the way you want to update the client.ncconf on remote client nodes.\r\n"; 
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

        #region [ Windows Form Designer generated code ]
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this._lnkAboutClientCache = new System.Windows.Forms.LinkLabel();
            this._lblClientCache = new System.Windows.Forms.Label();
            this._chkAddClientCache = new System.Windows.Forms.CheckBox();
            this._rdoAuto = new System.Windows.Forms.RadioButton();
            this._lblType = new System.Windows.Forms.Label();
            this._rdomanual = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lnkAboutClientCache);
            this.panel1.Controls.Add(this._lblClientCache);
            this.panel1.Controls.Add(this._chkAddClientCache);
            this.panel1.Controls.Add(this._rdoAuto);
            this.panel1.Controls.Add(this._lblType);
            this.panel1.Controls.Add(this._rdomanual);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 240);
            this.panel1.TabIndex = 1;
            // 
            // _lnkAboutClientCache
            // 
            this._lnkAboutClientCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lnkAboutClientCache.Location = new System.Drawing.Point(200, 129);
            this._lnkAboutClientCache.Name = "_lnkAboutClientCache";
            this._lnkAboutClientCache.Size = new System.Drawing.Size(128, 13);
            this._lnkAboutClientCache.TabIndex = 23;
            this._lnkAboutClientCache.TabStop = true;
            this._lnkAboutClientCache.Text = "Client Cache feature";
            this._lnkAboutClientCache.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkAboutClientCache_LinkClicked);
            // 
            // _lblClientCache
            // 
            this._lblClientCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblClientCache.Location = new System.Drawing.Point(6, 104);
            this._lblClientCache.Name = "_lblClientCache";
            this._lblClientCache.Size = new System.Drawing.Size(347, 47);
            this._lblClientCache.TabIndex = 4;
            this._lblClientCache.Text = "You can also keep “client cache” on your remote client servers which is a subset " +
                "of the larger distributed cache but stays synchronized with the distributed cache" +
                ". Read more about";
            // 
            // _chkAddClientCache
            // 
            this._chkAddClientCache.AutoSize = true;
            this._chkAddClientCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkAddClientCache.Location = new System.Drawing.Point(24, 161);
            this._chkAddClientCache.Name = "_chkAddClientCache";
            this._chkAddClientCache.Size = new System.Drawing.Size(135, 17);
            this._chkAddClientCache.TabIndex = 3;
            this._chkAddClientCache.Text = "Enable Client Cache";
            this._chkAddClientCache.UseVisualStyleBackColor = true;
            // 
            // _rdoAuto
            // 
            this._rdoAuto.Checked = true;
            this._rdoAuto.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoAuto.Location = new System.Drawing.Point(24, 38);
            this._rdoAuto.Name = "_rdoAuto";
            this._rdoAuto.Size = new System.Drawing.Size(264, 16);
            this._rdoAuto.TabIndex = 1;
            this._rdoAuto.TabStop = true;
            this._rdoAuto.Tag = "mirror-server";
            this._rdoAuto.Text = "Automatically update clients ";
            // 
            // _lblType
            // 
            this._lblType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblType.Location = new System.Drawing.Point(3, 3);
            this._lblType.Name = "_lblType";
            this._lblType.Size = new System.Drawing.Size(436, 32);
            this._lblType.TabIndex = 0;
            this._lblType.Text = "Select the way you want to update the client.conf on remote client nodes.\r\n";
            // 
            // _rdomanual
            // 
            this._rdomanual.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdomanual.Location = new System.Drawing.Point(24, 58);
            this._rdomanual.Name = "_rdomanual";
            this._rdomanual.Size = new System.Drawing.Size(180, 22);
            this._rdomanual.TabIndex = 2;
            this._rdomanual.TabStop = true;
            this._rdomanual.Tag = "partitioned-server";
            this._rdomanual.Text = "Manually update clients";
            // 
            // PgUpdateOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "PgUpdateOptions";
            this.Size = new System.Drawing.Size(1011, 571);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public string UpdateOption
        {
            get
            {
                // Starts as "Automatic", so the result is still "Automatic" when neither radio
                // button is checked; _rdoAuto is checked by default in the designer.
                string option =  "Automatic"; 
                if (_rdoAuto.Checked) option= "Automatic";
                else if (_rdomanual.Checked) option= "Manual";
                return option;
            }
        }

        public bool AddClientCache
        {
            get { return _chkAddClientCache.Checked; }
        }
		
		internal override void OnActivate()
        {
            UpdateUIControls();
        }

		private void UpdateUIControls()
        {
            // The |= sets only the Next flag and leaves the other wizard button flags as they
            // were.
            this.WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
        }

        private void _lnkAboutClientCache_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception from opening help is swallowed, so a failed help launch leaves the
                // page as it was.
                HelpBrowser.OpenHelpContents(AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Client Cache Operations\client_cache.html");
            }
            catch (Exception) { }
        }
	}
}
