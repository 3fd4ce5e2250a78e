namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard
{
    partial class SpecifyDashboard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyDashboard));
            this._lblDashboardName = new System.Windows.Forms.Label();
            this._txtbxDashboardTitle = new System.Windows.Forms.TextBox();
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblNote = new System.Windows.Forms.Label();
            this._lblDashboardType = new System.Windows.Forms.Label();
            this._rdbReportViewLayout = new System.Windows.Forms.RadioButton();
            this._rdbGraphicalLayout = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _lblDashboardName
            // 
            this._lblDashboardName.AutoSize = true;
            this._lblDashboardName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDashboardName.Location = new System.Drawing.Point(23, 75);
            this._lblDashboardName.Name = "_lblDashboardName";
            this._lblDashboardName.Size = new System.Drawing.Size(108, 13);
            this._lblDashboardName.TabIndex = 0;
            this._lblDashboardName.Text = "Dashboard Name:";
            // 
            // _txtbxDashboardTitle
            // 
            this._txtbxDashboardTitle.Location = new System.Drawing.Point(143, 72);
            this._txtbxDashboardTitle.Name = "_txtbxDashboardTitle";
            this._txtbxDashboardTitle.Size = new System.Drawing.Size(169, 20);
            this._txtbxDashboardTitle.TabIndex = 0;
            this._txtbxDashboardTitle.Text = "Dashboard1";
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(23, 17);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(391, 52);
            this._lblDescription.TabIndex = 1;
            this._lblDescription.Text = resources.GetString("_lblDescription.Text");
            // 
            // _lblNote
            // 
            this._lblNote.AutoSize = true;
            this._lblNote.Location = new System.Drawing.Point(23, 171);
            this._lblNote.Name = "_lblNote";
            this._lblNote.Size = new System.Drawing.Size(222, 13);
            this._lblNote.TabIndex = 2;
            this._lblNote.Text = "Note: Dashboard should have a unique name";
            // 
            // _lblDashboardType
            // 
            this._lblDashboardType.AutoSize = true;
            this._lblDashboardType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDashboardType.Location = new System.Drawing.Point(23, 107);
            this._lblDashboardType.Name = "_lblDashboardType";
            this._lblDashboardType.Size = new System.Drawing.Size(114, 13);
            this._lblDashboardType.TabIndex = 3;
            this._lblDashboardType.Text = "Dashboard Layout:";
            // 
            // _rdbReportViewLayout
            // 
            this._rdbReportViewLayout.AutoSize = true;
            this._rdbReportViewLayout.Location = new System.Drawing.Point(143, 130);
            this._rdbReportViewLayout.Name = "_rdbReportViewLayout";
            this._rdbReportViewLayout.Size = new System.Drawing.Size(83, 17);
            this._rdbReportViewLayout.TabIndex = 4;
            this._rdbReportViewLayout.Text = "Report View";
            this._rdbReportViewLayout.UseVisualStyleBackColor = true;
            this._rdbReportViewLayout.CheckedChanged += new System.EventHandler(this._rdbReportViewLayout_CheckedChanged);
            // 
            // _rdbGraphicalLayout
            // 
            this._rdbGraphicalLayout.AutoSize = true;
            this._rdbGraphicalLayout.Checked = true;
            this._rdbGraphicalLayout.Location = new System.Drawing.Point(143, 107);
            this._rdbGraphicalLayout.Name = "_rdbGraphicalLayout";
            this._rdbGraphicalLayout.Size = new System.Drawing.Size(70, 17);
            this._rdbGraphicalLayout.TabIndex = 5;
            this._rdbGraphicalLayout.TabStop = true;
            this._rdbGraphicalLayout.Text = "Graphical";
            this._rdbGraphicalLayout.UseVisualStyleBackColor = true;
            this._rdbGraphicalLayout.CheckedChanged += new System.EventHandler(this._rdbGraphicalLayout_CheckedChanged);
            // 
            // SpecifyDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._rdbGraphicalLayout);
            this.Controls.Add(this._rdbReportViewLayout);
            this.Controls.Add(this._lblDashboardType);
            this.Controls.Add(this._lblNote);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._txtbxDashboardTitle);
            this.Controls.Add(this._lblDashboardName);
            this.Name = "SpecifyDashboard";
            this.Size = new System.Drawing.Size(447, 209);
            this.Load += new System.EventHandler(this.SpecifyDashboard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _lblDashboardName;
        private System.Windows.Forms.TextBox _txtbxDashboardTitle;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblNote;
        private System.Windows.Forms.Label _lblDashboardType;
        private System.Windows.Forms.RadioButton _rdbReportViewLayout;
        private System.Windows.Forms.RadioButton _rdbGraphicalLayout;
    }
}
