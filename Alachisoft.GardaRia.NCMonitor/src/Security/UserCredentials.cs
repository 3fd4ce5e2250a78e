/*
 * A modal dialog that asks for a user name and password for a named machine. The caller sets
 * MachineName, which only fills the description label, then shows the dialog and, on OK, reads
 * UserName and Password straight from the text boxes. Enter and Escape map to OK and Cancel
 * through AcceptButton and CancelButton.
 */
using System.Windows.Forms;

namespace Alachisoft.GardaRia.NCMonitor.Security
{
    /// <summary>
    /// Asks for the credentials of an account on a machine that denied the monitor access.
    /// </summary>
    internal class UserCredentials : Form
    {
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblUserName;
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.TextBox _txtbxUserName;
        private System.Windows.Forms.TextBox _txtbxPassword;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;

        public UserCredentials()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblUserName = new System.Windows.Forms.Label();
            this._lblPassword = new System.Windows.Forms.Label();
            this._txtbxUserName = new System.Windows.Forms.TextBox();
            this._txtbxPassword = new System.Windows.Forms.TextBox();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(12, 9);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(300, 30);
            this._lblDescription.TabIndex = 0;
            // 
            // _lblUserName
            // 
            this._lblUserName.AutoSize = true;
            this._lblUserName.Location = new System.Drawing.Point(12, 51);
            this._lblUserName.Name = "_lblUserName";
            this._lblUserName.Size = new System.Drawing.Size(63, 13);
            this._lblUserName.TabIndex = 1;
            this._lblUserName.Text = "User Name:";
            // 
            // _txtbxUserName
            // 
            this._txtbxUserName.Location = new System.Drawing.Point(90, 48);
            this._txtbxUserName.Name = "_txtbxUserName";
            this._txtbxUserName.Size = new System.Drawing.Size(222, 20);
            this._txtbxUserName.TabIndex = 2;
            // 
            // _lblPassword
            // 
            this._lblPassword.AutoSize = true;
            this._lblPassword.Location = new System.Drawing.Point(12, 77);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(56, 13);
            this._lblPassword.TabIndex = 3;
            this._lblPassword.Text = "Password:";
            // 
            // _txtbxPassword
            // 
            this._txtbxPassword.Location = new System.Drawing.Point(90, 74);
            this._txtbxPassword.Name = "_txtbxPassword";
            this._txtbxPassword.Size = new System.Drawing.Size(222, 20);
            this._txtbxPassword.TabIndex = 4;
            this._txtbxPassword.UseSystemPasswordChar = true;
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(156, 108);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(237, 108);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // UserCredentials
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 143);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._txtbxPassword);
            this.Controls.Add(this._lblPassword);
            this.Controls.Add(this._txtbxUserName);
            this.Controls.Add(this._lblUserName);
            this.Controls.Add(this._lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserCredentials";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Credentials";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The machine the credentials are for; the dialog names it.
        /// </summary>
        public string MachineName
        {
            // The value is written into the message twice and is not stored, so MachineName cannot
            // be read back.
            set { _lblDescription.Text = "Access to " + value + " is denied. Specify the credentials of an account on " + value + "."; }
        }

        /// <summary>
        /// The user name, as domain\user or user.
        /// </summary>
        public string UserName
        {
            get { return _txtbxUserName.Text; }
        }

        public string Password
        {
            get { return _txtbxPassword.Text; }
        }
    }
}
