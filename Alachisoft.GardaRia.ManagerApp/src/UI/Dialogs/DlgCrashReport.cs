using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Tells the user that the manager failed and must close, and shows the error in full, so that
	/// it can be copied into a report.
	/// </summary>
	internal class DlgCrashReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _lblMessage;
		private System.Windows.Forms.TextBox _txtDetails;
		private System.Windows.Forms.Button _btnCopy;
		private System.Windows.Forms.Button _btnClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The error's type, message and stack trace, and those of its inner errors, fill the
		/// details box.
		/// </summary>
		public DlgCrashReport(Exception exception)
		{
			InitializeComponent();
			_txtDetails.Text = exception.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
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
			this._lblMessage = new System.Windows.Forms.Label();
			this._txtDetails = new System.Windows.Forms.TextBox();
			this._btnCopy = new System.Windows.Forms.Button();
			this._btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lblMessage
			// 
			this._lblMessage.Location = new System.Drawing.Point(12, 9);
			this._lblMessage.Name = "_lblMessage";
			this._lblMessage.Size = new System.Drawing.Size(468, 32);
			this._lblMessage.TabIndex = 0;
			this._lblMessage.Text = "GardaRia Manager has encountered an error and will close. The details below can be copied into a report of the problem.";
			// 
			// _txtDetails
			// 
			this._txtDetails.Location = new System.Drawing.Point(12, 44);
			this._txtDetails.Multiline = true;
			this._txtDetails.Name = "_txtDetails";
			this._txtDetails.ReadOnly = true;
			this._txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._txtDetails.Size = new System.Drawing.Size(468, 240);
			this._txtDetails.TabIndex = 1;
			this._txtDetails.WordWrap = false;
			// 
			// _btnCopy
			// 
			this._btnCopy.Location = new System.Drawing.Point(12, 296);
			this._btnCopy.Name = "_btnCopy";
			this._btnCopy.Size = new System.Drawing.Size(80, 24);
			this._btnCopy.TabIndex = 2;
			this._btnCopy.Text = "C&opy";
			this._btnCopy.Click += new System.EventHandler(this._btnCopy_Click);
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnClose.Location = new System.Drawing.Point(400, 296);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(80, 24);
			this._btnClose.TabIndex = 3;
			this._btnClose.Text = "&Close";
			// 
			// DlgCrashReport
			// 
			this.AcceptButton = this._btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(492, 332);
			this.Controls.Add(this._btnClose);
			this.Controls.Add(this._btnCopy);
			this.Controls.Add(this._txtDetails);
			this.Controls.Add(this._lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgCrashReport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "GardaRia Manager";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Puts the details on the clipboard.
		/// </summary>
		private void _btnCopy_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetText(_txtDetails.Text);
		}
	}
}
