/*
 * Shows a startup dialog that lets the user start creating either a clustered cache (selected by
 * default) or a local cache. On OK, the choice is posted to the owning MainFrame, which then runs
 * the matching create method after the dialog has closed. The checkbox writes a shared setting
 * that decides whether this dialog is shown again. Cancel only closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Management.ClusterProtocols;
namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    /// <summary>
    /// Summary description for DlgApplicationStartup.
    /// </summary>
    internal class DlgApplicationStartup : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Label lblMid;
        private System.Windows.Forms.LinkLabel linkAlachisoft;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.PictureBox pctTop;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckBox chkShowOption;
        private System.Windows.Forms.RadioButton rdoLocal;
        private System.Windows.Forms.RadioButton rdoCluster;
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgApplicationStartup));
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This is set only by the MainFrame constructor. With the parameterless constructor it
        /// stays null, and OK then has no effect other than the swallowed exception.
        /// </summary>
        private MainFrame _parent;

        public DlgApplicationStartup()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
           
                // The image is loaded from the class-level resources field. This must run after
                // InitializeComponent, because pctTop is created there.
                this.pctTop.Image = ((System.Drawing.Image)(resources.GetObject("about_GardaRia")));
            
            
        }


        public DlgApplicationStartup(MainFrame parent)
        {
            _parent = parent;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
          
                this.pctTop.Image = ((System.Drawing.Image)(resources.GetObject("about_GardaRia")));
            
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgApplicationStartup));
            this.lblTop = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            this.lblMid = new System.Windows.Forms.Label();
            this.linkAlachisoft = new System.Windows.Forms.LinkLabel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.pctTop = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.chkShowOption = new System.Windows.Forms.CheckBox();
            this.rdoLocal = new System.Windows.Forms.RadioButton();
            this.rdoCluster = new System.Windows.Forms.RadioButton();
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
            this.cmdClose.Location = new System.Drawing.Point(391, 316);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(79, 23);
            this.cmdClose.TabIndex = 3;
            this.cmdClose.Text = "&Cancel";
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
            this.lblDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(21, 83);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(457, 30);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Please select an option to create a named cache.";
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(306, 316);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(79, 23);
            this.cmdOk.TabIndex = 6;
            this.cmdOk.Text = "&OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // pctTop
            // 
            this.pctTop.BackColor = System.Drawing.Color.White;
            this.pctTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pctTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pctTop.Controls.Add(this.lblTitle);
            this.pctTop.Location = new System.Drawing.Point(-3, -3);
            this.pctTop.Margin = new System.Windows.Forms.Padding(0);
            this.pctTop.Name = "pctTop";
            this.pctTop.Size = new System.Drawing.Size(496, 63);
            this.pctTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctTop.TabIndex = 0;
            this.pctTop.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.Location = new System.Drawing.Point(21, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(176, 19);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Create a new cache";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkShowOption
            // 
            this.chkShowOption.AutoSize = true;
            this.chkShowOption.Location = new System.Drawing.Point(20, 317);
            this.chkShowOption.Name = "chkShowOption";
            this.chkShowOption.Size = new System.Drawing.Size(163, 17);
            this.chkShowOption.TabIndex = 7;
            this.chkShowOption.Text = "Don\'t show this dialog again.";
            this.chkShowOption.UseVisualStyleBackColor = true;
            this.chkShowOption.CheckedChanged += new System.EventHandler(this.chkShowOption_CheckedChanged);
            // 
            // rdoLocal
            // 
            this.rdoLocal.AutoSize = true;
            this.rdoLocal.Location = new System.Drawing.Point(28, 139);
            this.rdoLocal.Name = "rdoLocal";
            this.rdoLocal.Size = new System.Drawing.Size(118, 17);
            this.rdoLocal.TabIndex = 8;
            this.rdoLocal.TabStop = true;
            this.rdoLocal.Text = "Create Local Cache";
            this.rdoLocal.UseVisualStyleBackColor = true;
            // 
            // rdoCluster
            // 
            this.rdoCluster.AutoSize = true;
            this.rdoCluster.Checked = true;
            this.rdoCluster.Location = new System.Drawing.Point(28, 116);
            this.rdoCluster.Name = "rdoCluster";
            this.rdoCluster.Size = new System.Drawing.Size(140, 17);
            this.rdoCluster.TabIndex = 9;
            this.rdoCluster.TabStop = true;
            this.rdoCluster.Text = "Create Clustered Cache";
            this.rdoCluster.UseVisualStyleBackColor = true;
            this.rdoCluster.Enabled = true;
            // 
            // DlgApplicationStartup
            // 
            this.AcceptButton = this.cmdClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.rdoCluster);
            this.Controls.Add(this.rdoLocal);
            this.Controls.Add(this.chkShowOption);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.pctTop);
            this.Controls.Add(this.lblMid);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgApplicationStartup";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Cache Creation Dialog";
            ((System.ComponentModel.ISupportInitialize)(this.pctTop)).EndInit();
            this.pctTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// cmdClose is both AcceptButton and CancelButton and carries DialogResult.OK. Enter, Esc
        /// and Cancel all close the dialog without creating anything.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #region Actions

        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                OnDialogEnded d = new OnDialogEnded(DialogEnded);
                // BeginInvoke queues DialogEnded on the parent's thread, so the create call runs
                // after this handler returns and Close has run. rdoLocal.Checked is read now,
                // while the control still exists.
                _parent.BeginInvoke(d,rdoLocal.Checked);

                Close();
            }
            catch (Exception)
            {
            }
        }

        private void chkShowOption_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The value is stored inverted: a checked box means the dialog is not shown again.
                StartupDialogShowOption.ShowDialog = !chkShowOption.Checked;
            }
            catch (Exception)
            {
            }
        }

        private delegate void OnDialogEnded(bool createLocal);
        #endregion

        /// <summary>
        /// Runs on the parent's thread. True calls CreateLocalCache and false calls CreateCluster.
        /// Any exception from either is discarded.
        /// </summary>
        private void DialogEnded(bool createLocal)
        {
            try
            {
                if(createLocal)
                    _parent.CreateLocalCache();
                else
                    _parent.CreateCluster();
            }
            catch (Exception) { }
        }        
    }
}
