/*
 * Collects a user name, password and SSH port for a node that runs Unix. The constructor seeds the
 * three fields from a CredentialsEventArgs. Username, Password and SSHPort read the controls as
 * they stand, so they return whatever the user left there when OK closed the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Asks for the account and SSH port with which to reach a node that runs Unix. It starts
	/// from what the request already holds; the caller copies the answers back into the request
	/// when the dialog returns OK.
	/// </summary>
	internal class DlgUnixCredentials : System.Windows.Forms.Form
	{
		/// <summary>
		/// The port SSH listens on unless told otherwise.
		/// </summary>
		private const int DEFAULT_SSH_PORT = 22;

		private System.Windows.Forms.Label _lblDescription;
		private System.Windows.Forms.Label _lblUserName;
		private System.Windows.Forms.TextBox _txtUserName;
		private System.Windows.Forms.Label _lblPassword;
		private System.Windows.Forms.TextBox _txtPassword;
		private System.Windows.Forms.Label _lblSSHPort;
		private System.Windows.Forms.NumericUpDown _nudSSHPort;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The fields start with the request's user name, password and SSH port; a port of 0 (not
		/// given) shows as 22.
		/// </summary>
		public DlgUnixCredentials(CredentialsEventArgs credentials)
		{
			InitializeComponent();
			_txtUserName.Text = credentials.UserName;
			_txtPassword.Text = credentials.Password;
			// Any port not above zero, whether 0 or negative, falls back to 22; a positive port is
			// shown as given.
			_nudSSHPort.Value = credentials.SSHPort > 0 ? credentials.SSHPort : DEFAULT_SSH_PORT;
		}

		public string Username
		{
			// Read straight from the box, so this is the text as typed, untrimmed.
			get { return _txtUserName.Text; }
		}

		public string Password
		{
			// The box masks the text with '*' only on screen; this returns the characters as
			// typed.
			get { return _txtPassword.Text; }
		}

		public int SSHPort
		{
			// The up-down control is bounded to 1 through 65535, so the decimal value always fits
			// an int.
			get { return (int)_nudSSHPort.Value; }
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
			this._lblDescription = new System.Windows.Forms.Label();
			this._lblUserName = new System.Windows.Forms.Label();
			this._txtUserName = new System.Windows.Forms.TextBox();
			this._lblPassword = new System.Windows.Forms.Label();
			this._txtPassword = new System.Windows.Forms.TextBox();
			this._lblSSHPort = new System.Windows.Forms.Label();
			this._nudSSHPort = new System.Windows.Forms.NumericUpDown();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._nudSSHPort)).BeginInit();
			this.SuspendLayout();
			// 
			// _lblDescription
			// 
			this._lblDescription.Location = new System.Drawing.Point(12, 9);
			this._lblDescription.Name = "_lblDescription";
			this._lblDescription.Size = new System.Drawing.Size(320, 32);
			this._lblDescription.TabIndex = 0;
			this._lblDescription.Text = "The node runs Unix. Enter the account and the SSH port to reach it with.";
			// 
			// _lblUserName
			// 
			this._lblUserName.Location = new System.Drawing.Point(12, 52);
			this._lblUserName.Name = "_lblUserName";
			this._lblUserName.Size = new System.Drawing.Size(80, 16);
			this._lblUserName.TabIndex = 1;
			this._lblUserName.Text = "&User name:";
			// 
			// _txtUserName
			// 
			this._txtUserName.Location = new System.Drawing.Point(100, 49);
			this._txtUserName.Name = "_txtUserName";
			this._txtUserName.Size = new System.Drawing.Size(232, 20);
			this._txtUserName.TabIndex = 2;
			// 
			// _lblPassword
			// 
			this._lblPassword.Location = new System.Drawing.Point(12, 80);
			this._lblPassword.Name = "_lblPassword";
			this._lblPassword.Size = new System.Drawing.Size(80, 16);
			this._lblPassword.TabIndex = 3;
			this._lblPassword.Text = "&Password:";
			// 
			// _txtPassword
			// 
			this._txtPassword.Location = new System.Drawing.Point(100, 77);
			this._txtPassword.Name = "_txtPassword";
			this._txtPassword.PasswordChar = '*';
			this._txtPassword.Size = new System.Drawing.Size(232, 20);
			this._txtPassword.TabIndex = 4;
			// 
			// _lblSSHPort
			// 
			this._lblSSHPort.Location = new System.Drawing.Point(12, 108);
			this._lblSSHPort.Name = "_lblSSHPort";
			this._lblSSHPort.Size = new System.Drawing.Size(80, 16);
			this._lblSSHPort.TabIndex = 5;
			this._lblSSHPort.Text = "SSH p&ort:";
			// 
			// _nudSSHPort
			// 
			this._nudSSHPort.Location = new System.Drawing.Point(100, 105);
			this._nudSSHPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this._nudSSHPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._nudSSHPort.Name = "_nudSSHPort";
			this._nudSSHPort.Size = new System.Drawing.Size(72, 20);
			this._nudSSHPort.TabIndex = 6;
			this._nudSSHPort.Value = new decimal(new int[] {
            22,
            0,
            0,
            0});
			// 
			// _btnOK
			// 
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(164, 140);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(80, 24);
			this._btnOK.TabIndex = 7;
			this._btnOK.Text = "&OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(252, 140);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(80, 24);
			this._btnCancel.TabIndex = 8;
			this._btnCancel.Text = "&Cancel";
			// 
			// DlgUnixCredentials
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 176);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._nudSSHPort);
			this.Controls.Add(this._lblSSHPort);
			this.Controls.Add(this._txtPassword);
			this.Controls.Add(this._lblPassword);
			this.Controls.Add(this._txtUserName);
			this.Controls.Add(this._lblUserName);
			this.Controls.Add(this._lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgUnixCredentials";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Unix Credentials";
			((System.ComponentModel.ISupportInitialize)(this._nudSSHPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
