/*
 * Wizard page that shows text given by the caller through SetText in a read-only box and copies it
 * to the clipboard when the button is clicked. The user then pastes it by hand into the client
 * configuration on remote machines.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.ManagerApp.UI.Controls.WindowsControl;
using Alachisoft.GardaRia.Config.Dom;


namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgUpdClientManually : Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase
	{
		
        #region private data

		private Panel panel1;
		private Label _lblType;
        private RichTextBox txtExcept;
        Button cmdCopy;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        
        private System.ComponentModel.IContainer components = null;
	
		#endregion

	
		public PgUpdClientManually()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
            // Runs after InitializeComponent, so this text replaces the label text set by the
            // designer and is what shows at run time.
            _lblType.Text = "Please copy the text below and manually update the GardaRia client configuration file (GardaRia\\config\\client.ncconf) on all the remote machines that are going to use this cache.";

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
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdCopy = new System.Windows.Forms.Button();
			this.txtExcept = new System.Windows.Forms.RichTextBox();
			this._lblType = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmdCopy);
			this.panel1.Controls.Add(this.txtExcept);
			this.panel1.Controls.Add(this._lblType);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 240);
			this.panel1.TabIndex = 2;
			// 
			// cmdCopy
			// 
			this.cmdCopy.Location = new System.Drawing.Point(339, 210);
			this.cmdCopy.Name = "cmdCopy";
			this.cmdCopy.Size = new System.Drawing.Size(100, 23);
			this.cmdCopy.TabIndex = 11;
			this.cmdCopy.Text = "Copy to clipboard";
			this.cmdCopy.UseVisualStyleBackColor = true;
			this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
			// 
			// txtExcept
			// 
			this.txtExcept.BackColor = System.Drawing.SystemColors.Window;
			this.txtExcept.Location = new System.Drawing.Point(3, 58);
			this.txtExcept.Name = "txtExcept";
			this.txtExcept.ReadOnly = true;
			this.txtExcept.Size = new System.Drawing.Size(436, 145);
			this.txtExcept.TabIndex = 9;
			this.txtExcept.Text = "";
			// 
			// _lblType
			// 
			this._lblType.Location = new System.Drawing.Point(3, 4);
			this._lblType.Name = "_lblType";
			this._lblType.Size = new System.Drawing.Size(436, 51);
			this._lblType.TabIndex = 0;
			this._lblType.Text = "Please copy the text below and manually update the TayzGrid client configuration file (TayzGrid\\config\\client.conf) on all the remote machines that are going to use this cache.";
			// 
			// PgUpdClientManually
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "PgUpdClientManually";
			this.Size = new System.Drawing.Size(1011, 571);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		

        #region Properties

        /// <summary>
        /// Write-only. The value replaces the whole content of the read-only box as given.
        /// </summary>
        public string SetText
        {
            set { txtExcept.Text= value ;}
        }
		
		#endregion


        private void cmdCopy_Click(object sender, EventArgs e)
        {
            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(txtExcept.Text, true);
           
           
        }
	}
}
