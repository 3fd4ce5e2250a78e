/*
 * Shows a client configuration text in a fixed, read-only dialog so the user can copy it by hand
 * to client machines. The four-argument constructor stores the configuration text, cache id, node
 * list and the owning form. The Load handler then puts that text into the rich text box. Copy
 * places the text on the clipboard, and Close shuts both the owning form and this dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Runtime;
using Alachisoft.GardaRia.ManagerApp.Utility;
using System.Configuration;
using System.Security.Cryptography;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    /// <summary>
    /// Shows the client configuration for copying to client machines.
    /// </summary>
    internal class DlgClientConfig : System.Windows.Forms.Form
    {
       	private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Label lblMid;
       	private System.Windows.Forms.LinkLabel linkAlachisoft;
		private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button cmdCopy;
        private System.Windows.Forms.Button cmdUpdate;
        /// <summary>
        /// Configuration text shown in txtExcept; it is only copied into the box when the form
        /// loads.
        /// </summary>
        private string xml;
        private string cacheId;
        private string[] nodes;
        private System.Windows.Forms.PictureBox pctTop;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.RichTextBox txtExcept;
        private System.Windows.Forms.Form _parent;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Leaves the text and owning form unset, so the box loads empty.
        /// </summary>
        public DlgClientConfig()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first because it creates lblDescription and sets its
        /// default text, which the next line then replaces.
        /// </summary>
        public DlgClientConfig(string cacheId, string[] nodes, string xml, System.Windows.Forms.Form parent)
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.lblDescription.Text = "Please copy the text below manually to [Installed Dir]\\config\\client.ncconf on all client machines.\r\n";


            this.xml = xml;

            this.cacheId = cacheId;

            this.nodes = nodes;

            this._parent = parent;



        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgClientConfig));
            this.lblTop = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            this.lblMid = new System.Windows.Forms.Label();
            this.linkAlachisoft = new System.Windows.Forms.LinkLabel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.cmdCopy = new System.Windows.Forms.Button();
            this.cmdUpdate = new System.Windows.Forms.Button();
            this.pctTop = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtExcept = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctTop)).BeginInit();
            this.pctTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTop
            // 
            this.lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTop.Location = new System.Drawing.Point(16, 80);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(408, 16);
            this.lblTop.TabIndex = 0;
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdClose.Location = new System.Drawing.Point(391, 300);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(79, 23);
            this.cmdClose.TabIndex = 3;
            this.cmdClose.Text = "&Close";
            this.cmdClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMid
            // 
            this.lblMid.Location = new System.Drawing.Point(16, 96);
            this.lblMid.Name = "lblMid";
            this.lblMid.Size = new System.Drawing.Size(400, 16);
            this.lblMid.TabIndex = 1;
            // 
            // linkAlachisoft
            // 
            this.linkAlachisoft.Location = new System.Drawing.Point(264, 104);
            this.linkAlachisoft.Name = "linkAlachisoft";
            this.linkAlachisoft.Size = new System.Drawing.Size(100, 23);
            this.linkAlachisoft.TabIndex = 4;
            this.linkAlachisoft.TabStop = true;
            this.linkAlachisoft.Text = "Alachisoft";
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(17, 70);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(457, 42);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Please copy the text below manually to [Installed Dir]\\config\\client.conf on all client machines.\r\n";
            // 
            // cmdCopy
            // 
            this.cmdCopy.Location = new System.Drawing.Point(306, 300);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new System.Drawing.Size(79, 23);
            this.cmdCopy.TabIndex = 6;
            this.cmdCopy.Text = "Copy";
            this.cmdCopy.UseVisualStyleBackColor = true;
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Enabled = false;
            this.cmdUpdate.Location = new System.Drawing.Point(21, 300);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(97, 23);
            this.cmdUpdate.TabIndex = 7;
            this.cmdUpdate.Text = "Update Clients...";
            this.cmdUpdate.UseVisualStyleBackColor = true;
            this.cmdUpdate.Visible = false;
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            // 
            // pctTop
            // 
            this.pctTop.BackColor = System.Drawing.Color.White;
            this.pctTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pctTop.BackgroundImage")));
            this.pctTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pctTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pctTop.Controls.Add(this.lblTitle);
            this.pctTop.Image = ((System.Drawing.Image)(resources.GetObject("pctTop.Image")));
            this.pctTop.Location = new System.Drawing.Point(-3, -3);
            this.pctTop.Margin = new System.Windows.Forms.Padding(0);
            this.pctTop.Name = "pctTop";
            this.pctTop.Size = new System.Drawing.Size(495, 59);
            this.pctTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctTop.TabIndex = 0;
            this.pctTop.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.Location = new System.Drawing.Point(21, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(175, 19);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Update Client Configuration";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtExcept
            // 
            this.txtExcept.BackColor = System.Drawing.SystemColors.Window;
            this.txtExcept.Location = new System.Drawing.Point(20, 115);
            this.txtExcept.Name = "txtExcept";
            this.txtExcept.ReadOnly = true;
            this.txtExcept.Size = new System.Drawing.Size(449, 159);
            this.txtExcept.TabIndex = 8;
            this.txtExcept.Text = "";
            // 
            // DlgClientConfig
            // 
            this.AcceptButton = this.cmdClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(489, 330);
            this.Controls.Add(this.txtExcept);
            this.Controls.Add(this.cmdUpdate);
            this.Controls.Add(this.cmdCopy);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.pctTop);
            this.Controls.Add(this.lblMid);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgClientConfig";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Client Configuration";
            this.Load += new System.EventHandler(this.AboutDialogueBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pctTop)).EndInit();
            this.pctTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void AboutDialogueBox_Load(object sender, System.EventArgs e)
        {
            // Filling the box here rather than in the constructor means the text appears only once
            // the form is loaded for display.
            txtExcept.Text = xml;

        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Closing the owning form passed to the constructor first means one Close click
            // dismisses both windows.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this._parent.Close();
            this.Close();
        }

        private void cmdCopy_Click(object sender, System.EventArgs e)
        {
            // Passing true keeps the copied text on the clipboard after this application exits.
            Clipboard.SetDataObject(txtExcept.Text, true);
        }

        private void cmdUpdate_Click(object sender, System.EventArgs e)
        {
        }
    }
}
