using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Wizard page for the name of a new clustered cache; the new bridge wizard uses it for the
	/// bridge's name and sets its own description text.
	/// </summary>
	internal class PgNewClusterId : WizardPageBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.Label _lblTop;
		private System.Windows.Forms.TextBox _clusterId;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PgNewClusterId()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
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
			this.panel1 = new System.Windows.Forms.Panel();
			this._lblName = new System.Windows.Forms.Label();
			this._lblTop = new System.Windows.Forms.Label();
			this._clusterId = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._lblName);
			this.panel1.Controls.Add(this._lblTop);
			this.panel1.Controls.Add(this._clusterId);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 240);
			this.panel1.TabIndex = 0;
			// 
			// _lblName
			// 
			this._lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this._lblName.Location = new System.Drawing.Point(16, 48);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(48, 16);
			this._lblName.TabIndex = 1;
			this._lblName.Text = "Name:";
			// 
			// _lblTop
			// 
			this._lblTop.Location = new System.Drawing.Point(0, 8);
			this._lblTop.Name = "_lblTop";
			this._lblTop.Size = new System.Drawing.Size(432, 28);
			this._lblTop.TabIndex = 0;
			this._lblTop.Text = "Provide a unique identifier for the clustered cache. The identifier has to be unique on all nodes that are part of the cluster.";
			// 
			// _clusterId
			// 
			this._clusterId.Location = new System.Drawing.Point(70, 45);
			this._clusterId.MaxLength = 256;
			this._clusterId.Name = "_clusterId";
			this._clusterId.Size = new System.Drawing.Size(184, 21);
			this._clusterId.TabIndex = 2;
			this._clusterId.Text = "ClusteredCache";
			this._clusterId.TextChanged += new System.EventHandler(this.OnIdTextChange);
			// 
			// PgNewClusterId
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "PgNewClusterId";
			this.Size = new System.Drawing.Size(474, 246);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		[Category("GardaRia Manager")]
		[Description("ID of the clustered cache.")]
		[Browsable(true)]
		public string Id
		{
			// Trimmed like the cache name page, so a name of only spaces counts as empty.
			get { return _clusterId.Text.Trim(); }
			set { _clusterId.Text = value; }
		}

		public string Channel
		{
			// The wizard's steps always lead through the TCP page and never to the UDP page, so
			// the page always reports the tcp channel.
			get { return "tcp"; }
		}

		/// <summary>
		/// The text above the name box; the bridge wizard replaces the clustered cache wording.
		/// </summary>
		public string PageDescriptionLabel
		{
			get { return _lblTop.Text; }
			set { _lblTop.Text = value; }
		}

		/// <summary>
		/// Shows an error and refocuses the name box on the first failing rule. It returns true
		/// only if the name is non-empty and has no white space.
		/// </summary>
		public bool ValidateUserInput()
		{
			//Name must not be empty
			if(Id.Length < 1)
			{
				UIShell.ErrorBox(this, "Please specify a name");
				_clusterId.Focus();
				return false;
			}
			//Check if name contains white spaces
			else if (AppUtil.HasWhiteSpace(Id))
			{
				UIShell.ErrorBox(this, "White spaces are not allowed in name");
				_clusterId.Focus();
				return false;
			}
			return true;
		}

		internal override void OnActivate()
		{
			UpdateUIControls();
		}

		private void OnIdTextChange(object sender, EventArgs e)
		{
			UpdateUIControls();
		}

		/// <summary>
		/// Next stays enabled only while the trimmed name is non-empty. Validation beyond that
		/// waits until Next is pressed.
		/// </summary>
		private void UpdateUIControls()
		{
			if(Id.Length > 0)
				WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}
	}
}
