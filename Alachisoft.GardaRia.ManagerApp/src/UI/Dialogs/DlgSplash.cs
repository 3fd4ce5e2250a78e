using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Splash screen shown while the manager starts: the product's name and version, from the
	/// executable's assembly, over the product's image. It is shown before the main window is
	/// built and closed by the main window once that has loaded.
	/// </summary>
	internal class DlgSplash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox _picHeader;
		private System.Windows.Forms.Label _lblProduct;
		private System.Windows.Forms.Label _lblVersion;
		private System.Windows.Forms.Label _lblLoading;
		/// <summary>
		/// The main window being started; set once it is created.
		/// </summary>
		private MainFrame _parentForm;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgSplash()
		{
			InitializeComponent();

			Assembly assembly = typeof(DlgSplash).Assembly;
			AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
			_lblProduct.Text = product != null ? product.Product : assembly.GetName().Name;
			_lblVersion.Text = "Version " + assembly.GetName().Version.ToString();
		}

		/// <summary>
		/// The main window being started, which the splash screen stands for until it shows.
		/// </summary>
		public new MainFrame ParentForm
		{
			get { return _parentForm; }
			set { _parentForm = value; }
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

		/// <summary>
		/// Paints the splash screen as it is shown: it is shown before the application's message
		/// loop runs, so it would otherwise stay blank while the main window is built. Painting
		/// waits for the window to be mapped, so the pending messages are handled here.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (value)
				System.Windows.Forms.Application.DoEvents();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._picHeader = new System.Windows.Forms.PictureBox();
			this._lblProduct = new System.Windows.Forms.Label();
			this._lblVersion = new System.Windows.Forms.Label();
			this._lblLoading = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._picHeader)).BeginInit();
			this.SuspendLayout();
			// 
			// _picHeader
			// 
			this._picHeader.Image = global::Alachisoft.GardaRia.ManagerApp.Properties.Resources.about_GardaRia;
			this._picHeader.Location = new System.Drawing.Point(0, 0);
			this._picHeader.Name = "_picHeader";
			this._picHeader.Size = new System.Drawing.Size(400, 63);
			this._picHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._picHeader.TabIndex = 0;
			this._picHeader.TabStop = false;
			// 
			// _lblProduct
			// 
			this._lblProduct.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblProduct.Location = new System.Drawing.Point(16, 80);
			this._lblProduct.Name = "_lblProduct";
			this._lblProduct.Size = new System.Drawing.Size(368, 28);
			this._lblProduct.TabIndex = 1;
			// 
			// _lblVersion
			// 
			this._lblVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblVersion.Location = new System.Drawing.Point(16, 112);
			this._lblVersion.Name = "_lblVersion";
			this._lblVersion.Size = new System.Drawing.Size(368, 16);
			this._lblVersion.TabIndex = 2;
			// 
			// _lblLoading
			// 
			this._lblLoading.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblLoading.Location = new System.Drawing.Point(16, 152);
			this._lblLoading.Name = "_lblLoading";
			this._lblLoading.Size = new System.Drawing.Size(368, 16);
			this._lblLoading.TabIndex = 3;
			this._lblLoading.Text = "Loading...";
			// 
			// DlgSplash
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(400, 180);
			this.ControlBox = false;
			this.Controls.Add(this._lblLoading);
			this.Controls.Add(this._lblVersion);
			this.Controls.Add(this._lblProduct);
			this.Controls.Add(this._picHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DlgSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "GardaRia Manager";
			((System.ComponentModel.ISupportInitialize)(this._picHeader)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
