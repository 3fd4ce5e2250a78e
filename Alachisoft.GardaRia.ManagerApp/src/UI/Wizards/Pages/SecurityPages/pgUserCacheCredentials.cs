/*
 * Wizard page that collects a primary user id and password and, when a check box is ticked, a
 * secondary pair. Each change to a user id box or the check box, and each activation of the page,
 * reruns UpdateUIControls. That method enables the secondary group to match the check box and sets
 * or clears the Next flag. The wizard reads the entered values through the properties.
 */
using System;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
	/// <summary>
	/// Last page of the user credentials wizard: the user id and password the client nodes use for
	/// the cache, and optionally a second pair.
	/// </summary>
	internal class pgUserCacheCredentials : WizardPageBase
	{
		private System.Windows.Forms.GroupBox _grpPrimary;
		private System.Windows.Forms.Label _lblPriUserId;
		private System.Windows.Forms.TextBox _txtPriUserId;
		private System.Windows.Forms.Label _lblPriPassword;
		private System.Windows.Forms.TextBox _txtPriPassword;
		private System.Windows.Forms.CheckBox _chkSecondary;
		private System.Windows.Forms.GroupBox _grpSecondary;
		private System.Windows.Forms.Label _lblSecUserId;
		private System.Windows.Forms.TextBox _txtSecUserId;
		private System.Windows.Forms.Label _lblSecPassword;
		private System.Windows.Forms.TextBox _txtSecPassword;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public pgUserCacheCredentials()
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
			this._grpPrimary = new System.Windows.Forms.GroupBox();
			this._lblPriUserId = new System.Windows.Forms.Label();
			this._txtPriUserId = new System.Windows.Forms.TextBox();
			this._lblPriPassword = new System.Windows.Forms.Label();
			this._txtPriPassword = new System.Windows.Forms.TextBox();
			this._chkSecondary = new System.Windows.Forms.CheckBox();
			this._grpSecondary = new System.Windows.Forms.GroupBox();
			this._lblSecUserId = new System.Windows.Forms.Label();
			this._txtSecUserId = new System.Windows.Forms.TextBox();
			this._lblSecPassword = new System.Windows.Forms.Label();
			this._txtSecPassword = new System.Windows.Forms.TextBox();
			this._grpPrimary.SuspendLayout();
			this._grpSecondary.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grpPrimary
			// 
			this._grpPrimary.Controls.Add(this._lblPriUserId);
			this._grpPrimary.Controls.Add(this._txtPriUserId);
			this._grpPrimary.Controls.Add(this._lblPriPassword);
			this._grpPrimary.Controls.Add(this._txtPriPassword);
			this._grpPrimary.Location = new System.Drawing.Point(11, 6);
			this._grpPrimary.Name = "_grpPrimary";
			this._grpPrimary.Size = new System.Drawing.Size(443, 80);
			this._grpPrimary.TabIndex = 0;
			this._grpPrimary.TabStop = false;
			this._grpPrimary.Text = "Primary user credentials";
			// 
			// _lblPriUserId
			// 
			this._lblPriUserId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblPriUserId.Location = new System.Drawing.Point(16, 24);
			this._lblPriUserId.Name = "_lblPriUserId";
			this._lblPriUserId.Size = new System.Drawing.Size(88, 16);
			this._lblPriUserId.TabIndex = 0;
			this._lblPriUserId.Text = "User ID:";
			// 
			// _txtPriUserId
			// 
			this._txtPriUserId.Location = new System.Drawing.Point(112, 21);
			this._txtPriUserId.MaxLength = 256;
			this._txtPriUserId.Name = "_txtPriUserId";
			this._txtPriUserId.Size = new System.Drawing.Size(184, 21);
			this._txtPriUserId.TabIndex = 1;
			this._txtPriUserId.TextChanged += new System.EventHandler(this.OnCredentialsChanged);
			// 
			// _lblPriPassword
			// 
			this._lblPriPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblPriPassword.Location = new System.Drawing.Point(16, 51);
			this._lblPriPassword.Name = "_lblPriPassword";
			this._lblPriPassword.Size = new System.Drawing.Size(88, 16);
			this._lblPriPassword.TabIndex = 2;
			this._lblPriPassword.Text = "Password:";
			// 
			// _txtPriPassword
			// 
			this._txtPriPassword.Location = new System.Drawing.Point(112, 48);
			this._txtPriPassword.MaxLength = 256;
			this._txtPriPassword.Name = "_txtPriPassword";
			this._txtPriPassword.PasswordChar = '*';
			this._txtPriPassword.Size = new System.Drawing.Size(184, 21);
			this._txtPriPassword.TabIndex = 3;
			// 
			// _chkSecondary
			// 
			this._chkSecondary.AutoSize = true;
			this._chkSecondary.Location = new System.Drawing.Point(14, 96);
			this._chkSecondary.Name = "_chkSecondary";
			this._chkSecondary.Size = new System.Drawing.Size(200, 17);
			this._chkSecondary.TabIndex = 1;
			this._chkSecondary.Text = "Specify secondary user credentials";
			this._chkSecondary.UseVisualStyleBackColor = true;
			this._chkSecondary.CheckedChanged += new System.EventHandler(this.OnCredentialsChanged);
			// 
			// _grpSecondary
			// 
			this._grpSecondary.Controls.Add(this._lblSecUserId);
			this._grpSecondary.Controls.Add(this._txtSecUserId);
			this._grpSecondary.Controls.Add(this._lblSecPassword);
			this._grpSecondary.Controls.Add(this._txtSecPassword);
			this._grpSecondary.Enabled = false;
			this._grpSecondary.Location = new System.Drawing.Point(11, 120);
			this._grpSecondary.Name = "_grpSecondary";
			this._grpSecondary.Size = new System.Drawing.Size(443, 80);
			this._grpSecondary.TabIndex = 2;
			this._grpSecondary.TabStop = false;
			this._grpSecondary.Text = "Secondary user credentials";
			// 
			// _lblSecUserId
			// 
			this._lblSecUserId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblSecUserId.Location = new System.Drawing.Point(16, 24);
			this._lblSecUserId.Name = "_lblSecUserId";
			this._lblSecUserId.Size = new System.Drawing.Size(88, 16);
			this._lblSecUserId.TabIndex = 0;
			this._lblSecUserId.Text = "User ID:";
			// 
			// _txtSecUserId
			// 
			this._txtSecUserId.Location = new System.Drawing.Point(112, 21);
			this._txtSecUserId.MaxLength = 256;
			this._txtSecUserId.Name = "_txtSecUserId";
			this._txtSecUserId.Size = new System.Drawing.Size(184, 21);
			this._txtSecUserId.TabIndex = 1;
			this._txtSecUserId.TextChanged += new System.EventHandler(this.OnCredentialsChanged);
			// 
			// _lblSecPassword
			// 
			this._lblSecPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblSecPassword.Location = new System.Drawing.Point(16, 51);
			this._lblSecPassword.Name = "_lblSecPassword";
			this._lblSecPassword.Size = new System.Drawing.Size(88, 16);
			this._lblSecPassword.TabIndex = 2;
			this._lblSecPassword.Text = "Password:";
			// 
			// _txtSecPassword
			// 
			this._txtSecPassword.Location = new System.Drawing.Point(112, 48);
			this._txtSecPassword.MaxLength = 256;
			this._txtSecPassword.Name = "_txtSecPassword";
			this._txtSecPassword.PasswordChar = '*';
			this._txtSecPassword.Size = new System.Drawing.Size(184, 21);
			this._txtSecPassword.TabIndex = 3;
			// 
			// pgUserCacheCredentials
			// 
			this.Controls.Add(this._grpPrimary);
			this.Controls.Add(this._chkSecondary);
			this.Controls.Add(this._grpSecondary);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "pgUserCacheCredentials";
			this.Size = new System.Drawing.Size(474, 246);
			this._grpPrimary.ResumeLayout(false);
			this._grpPrimary.PerformLayout();
			this._grpSecondary.ResumeLayout(false);
			this._grpSecondary.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region / - - - - -  Properties  - - - - - /

		public string PriUserId
		{
			// Trimmed, so an id of only spaces counts as empty in UpdateUIControls; passwords are
			// returned untrimmed.
			get { return _txtPriUserId.Text.Trim(); }
		}

		public string PriUserPwd
		{
			get { return _txtPriPassword.Text; }
		}

		public string SecUserId
		{
			get { return _txtSecUserId.Text.Trim(); }
		}

		public string SecUserPwd
		{
			get { return _txtSecPassword.Text; }
		}

		/// <summary>
		/// True when the secondary credentials are to be written too; SecUserId and SecUserPwd are
		/// only meaningful then.
		/// </summary>
		public bool IsSecondaryEnabled
		{
			get { return _chkSecondary.Checked; }
		}

		#endregion

		/// <summary>
		/// Recomputes the button and group state from whatever the controls hold when the page is
		/// shown.
		/// </summary>
		internal override void OnActivate()
		{
			UpdateUIControls();
		}

		/// <summary>
		/// Wired to the two user id boxes and the check box; the password boxes are not wired
		/// because passwords never change the outcome.
		/// </summary>
		private void OnCredentialsChanged(object sender, EventArgs e)
		{
			UpdateUIControls();
		}

		/// <summary>
		/// Finish is enabled only while the primary user id is given and, when the secondary pair
		/// is switched on, the secondary user id as well. Passwords may be empty.
		/// </summary>
		private void UpdateUIControls()
		{
			_grpSecondary.Enabled = IsSecondaryEnabled;

			// Example: with primary id "admin", the box ticked and secondary id "  ", the
			// secondary id trims to empty, so Next is cleared; unticking the box sets it again.
			if (PriUserId.Length > 0 && (!IsSecondaryEnabled || SecUserId.Length > 0))
				WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}
	}
}
