using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Asks for the user name and password to use on a node. The caller may put its own reason
	/// into <see cref="Label"/> and reads the outcome from <see cref="result"/> (or from
	/// ShowDialog) after the dialog has closed.
	/// </summary>
	internal class DlgUserNamePassword : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _lblDescription;
		private System.Windows.Forms.Label _lblUserName;
		private System.Windows.Forms.TextBox _txtUserName;
		private System.Windows.Forms.Label _lblPassword;
		private System.Windows.Forms.TextBox _txtPassword;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// How the dialog was closed: OK, or Cancel for any other way.
		/// </summary>
		public DialogResult result = DialogResult.Cancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The node is named in the caption and in the default description.
		/// </summary>
		public DlgUserNamePassword(string nodeName)
		{
			InitializeComponent();
			this.Text = "Credentials for " + nodeName;
			_lblDescription.Text = "Enter a user name and password for '" + nodeName + "'.";
		}

		/// <summary>
		/// The description above the fields.
		/// </summary>
		public Label Label
		{
			get { return _lblDescription; }
		}

		public string UserName
		{
			get { return _txtUserName.Text; }
		}

		public string Password
		{
			get { return _txtPassword.Text; }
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
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lblDescription
			// 
			this._lblDescription.Location = new System.Drawing.Point(12, 9);
			this._lblDescription.Name = "_lblDescription";
			this._lblDescription.Size = new System.Drawing.Size(320, 32);
			this._lblDescription.TabIndex = 0;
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
			// _btnOK
			// 
			this._btnOK.Location = new System.Drawing.Point(164, 112);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(80, 24);
			this._btnOK.TabIndex = 5;
			this._btnOK.Text = "&OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Location = new System.Drawing.Point(252, 112);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(80, 24);
			this._btnCancel.TabIndex = 6;
			this._btnCancel.Text = "&Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// DlgUserNamePassword
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 148);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._txtPassword);
			this.Controls.Add(this._lblPassword);
			this.Controls.Add(this._txtUserName);
			this.Controls.Add(this._lblUserName);
			this.Controls.Add(this._lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgUserNamePassword";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			result = DialogResult.OK;
			this.DialogResult = DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			result = DialogResult.Cancel;
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
