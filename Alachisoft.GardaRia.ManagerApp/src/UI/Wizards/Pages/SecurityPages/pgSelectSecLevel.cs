using System;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
	/// <summary>
	/// First page of the security wizard: security for the management of the servers, or for the
	/// use of one cache through the API.
	/// </summary>
	internal class pgSelectSecLevel : WizardPageBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton _rdoManagement;
		private System.Windows.Forms.Label _lblManagement;
		private System.Windows.Forms.RadioButton _rdoApi;
		private System.Windows.Forms.Label _lblApi;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public pgSelectSecLevel()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._rdoManagement = new System.Windows.Forms.RadioButton();
			this._lblManagement = new System.Windows.Forms.Label();
			this._rdoApi = new System.Windows.Forms.RadioButton();
			this._lblApi = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._rdoManagement);
			this.groupBox1.Controls.Add(this._lblManagement);
			this.groupBox1.Controls.Add(this._rdoApi);
			this.groupBox1.Controls.Add(this._lblApi);
			this.groupBox1.Location = new System.Drawing.Point(11, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(443, 180);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Security configuration level";
			// 
			// _rdoManagement
			// 
			this._rdoManagement.AutoSize = true;
			this._rdoManagement.Checked = true;
			this._rdoManagement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._rdoManagement.Location = new System.Drawing.Point(16, 24);
			this._rdoManagement.Name = "_rdoManagement";
			this._rdoManagement.Size = new System.Drawing.Size(180, 17);
			this._rdoManagement.TabIndex = 0;
			this._rdoManagement.TabStop = true;
			this._rdoManagement.Tag = "Management";
			this._rdoManagement.Text = "Management level security";
			this._rdoManagement.UseVisualStyleBackColor = true;
			// 
			// _lblManagement
			// 
			this._lblManagement.Location = new System.Drawing.Point(34, 44);
			this._lblManagement.Name = "_lblManagement";
			this._lblManagement.Size = new System.Drawing.Size(400, 44);
			this._lblManagement.TabIndex = 1;
			this._lblManagement.Text = "Select the GardaRia servers and the users who may administer them. Only these users can then configure, start or stop caches on the selected servers.";
			// 
			// _rdoApi
			// 
			this._rdoApi.AutoSize = true;
			this._rdoApi.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._rdoApi.Location = new System.Drawing.Point(16, 96);
			this._rdoApi.Name = "_rdoApi";
			this._rdoApi.Size = new System.Drawing.Size(130, 17);
			this._rdoApi.TabIndex = 2;
			this._rdoApi.Tag = "API";
			this._rdoApi.Text = "API level security";
			this._rdoApi.UseVisualStyleBackColor = true;
			// 
			// _lblApi
			// 
			this._lblApi.Location = new System.Drawing.Point(34, 116);
			this._lblApi.Name = "_lblApi";
			this._lblApi.Size = new System.Drawing.Size(400, 44);
			this._lblApi.TabIndex = 3;
			this._lblApi.Text = "Select a cache and the users who may use it. Only these users can then connect to the cache from client applications.";
			// 
			// pgSelectSecLevel
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "pgSelectSecLevel";
			this.Size = new System.Drawing.Size(474, 252);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// "Management" or "API", the tag of the checked button; the wizard branches on it.
		/// </summary>
		public string ConfigLevel
		{
			get { return _rdoApi.Checked ? (string)_rdoApi.Tag : (string)_rdoManagement.Tag; }
		}

		internal override void OnActivate()
		{
			// One of the two levels is always selected, so Next is always available here.
			WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
		}
	}
}
