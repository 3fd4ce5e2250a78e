using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.Licensing;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// The About box: the product's name, version and copyright, read from the executable's
	/// assembly, and the licence of this machine as LicenseManager reports it.
	/// </summary>
	internal class DlgAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel _pnlHeader;
		private System.Windows.Forms.Label _lblProduct;
		private System.Windows.Forms.Label _lblVersion;
		private System.Windows.Forms.Label _lblCopyright;
		private System.Windows.Forms.Label _lblLicense;
		private System.Windows.Forms.Button _btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgAbout()
		{
			InitializeComponent();

			// Reflection reads this class's own assembly, whichever executable loaded it.
			Assembly assembly = typeof(DlgAbout).Assembly;
			AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
			AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));

			_lblProduct.Text = product != null ? product.Product : assembly.GetName().Name;
			_lblVersion.Text = "Version " + assembly.GetName().Version.ToString();
			_lblCopyright.Text = copyright != null ? copyright.Copyright : string.Empty;
			_lblLicense.Text = GetLicenseText();
			this.Text = "About " + _lblProduct.Text;
		}

		/// <summary>
		/// The licence line: the kind of licence installed on this machine.
		/// </summary>
		private static string GetLicenseText()
		{
			// Any licence type other than Unlicensed is shown by its enum member name after
			// 'License: '.
			LicenseManager.LicenseType type = LicenseManager.LicenseMode(null);
			if (type == LicenseManager.LicenseType.Unlicensed)
				return "No license is installed on this machine.";
			return "License: " + type.ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._pnlHeader = new System.Windows.Forms.Panel();
			this._lblProduct = new System.Windows.Forms.Label();
			this._lblVersion = new System.Windows.Forms.Label();
			this._lblCopyright = new System.Windows.Forms.Label();
			this._lblLicense = new System.Windows.Forms.Label();
			this._btnOK = new System.Windows.Forms.Button();
			this._pnlHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnlHeader
			// 
			this._pnlHeader.BackColor = System.Drawing.Color.White;
			this._pnlHeader.BackgroundImage = global::Alachisoft.GardaRia.ManagerApp.Properties.Resources.about_GardaRia;
			this._pnlHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this._pnlHeader.Controls.Add(this._lblProduct);
			this._pnlHeader.Location = new System.Drawing.Point(0, 0);
			this._pnlHeader.Name = "_pnlHeader";
			this._pnlHeader.Size = new System.Drawing.Size(384, 63);
			this._pnlHeader.TabIndex = 0;
			// 
			// _lblProduct
			// 
			this._lblProduct.BackColor = System.Drawing.Color.Transparent;
			this._lblProduct.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblProduct.Location = new System.Drawing.Point(12, 20);
			this._lblProduct.Name = "_lblProduct";
			this._lblProduct.Size = new System.Drawing.Size(360, 24);
			this._lblProduct.TabIndex = 0;
			// 
			// _lblVersion
			// 
			this._lblVersion.Location = new System.Drawing.Point(12, 76);
			this._lblVersion.Name = "_lblVersion";
			this._lblVersion.Size = new System.Drawing.Size(360, 16);
			this._lblVersion.TabIndex = 1;
			// 
			// _lblCopyright
			// 
			this._lblCopyright.Location = new System.Drawing.Point(12, 96);
			this._lblCopyright.Name = "_lblCopyright";
			this._lblCopyright.Size = new System.Drawing.Size(360, 16);
			this._lblCopyright.TabIndex = 2;
			// 
			// _lblLicense
			// 
			this._lblLicense.Location = new System.Drawing.Point(12, 124);
			this._lblLicense.Name = "_lblLicense";
			this._lblLicense.Size = new System.Drawing.Size(360, 32);
			this._lblLicense.TabIndex = 3;
			// 
			// _btnOK
			// 
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(292, 164);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(80, 24);
			this._btnOK.TabIndex = 4;
			this._btnOK.Text = "&OK";
			// 
			// DlgAbout
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnOK;
			this.ClientSize = new System.Drawing.Size(384, 200);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._lblLicense);
			this.Controls.Add(this._lblCopyright);
			this.Controls.Add(this._lblVersion);
			this.Controls.Add(this._pnlHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this._pnlHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
