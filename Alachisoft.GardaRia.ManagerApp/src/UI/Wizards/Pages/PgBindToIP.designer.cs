namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    partial class PgBindToIp
    {
        private System.Windows.Forms.Panel pnlBindToIp;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblInfo2;
        private System.Windows.Forms.ImageList nodeImageList;
        private ControlScrollableListView listView;
        private System.Windows.Forms.ColumnHeader ip;
        private System.Windows.Forms.ColumnHeader boundWith;
        private System.Windows.Forms.ColumnHeader desc;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PgBindToIp));
            this.pnlBindToIp = new System.Windows.Forms.Panel();
            this.listView = new ControlScrollableListView();
            this.ip = new System.Windows.Forms.ColumnHeader();
            this.boundWith = new System.Windows.Forms.ColumnHeader();
            this.desc = new System.Windows.Forms.ColumnHeader();
            this.nodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlBindToIp.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBindToIp
            // 
            this.pnlBindToIp.Controls.Add(this.listView);
            this.pnlBindToIp.Controls.Add(this.lblInfo2);
            this.pnlBindToIp.Controls.Add(this.lblInfo);
            this.pnlBindToIp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlBindToIp.Location = new System.Drawing.Point(15, 3);
            this.pnlBindToIp.Name = "pnlBindToIp";
            this.pnlBindToIp.Size = new System.Drawing.Size(442, 230);
            this.pnlBindToIp.TabIndex = 4;
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ip,
            this.boundWith,
            this.desc});
            this.listView.Location = new System.Drawing.Point(20, 66);
            this.listView.Name = "listView";
            this.listView.PreviousX = 0;
            this.listView.PreviousY = 0;
            this.listView.Size = new System.Drawing.Size(399, 161);
            this.listView.SmallImageList = nodeImageList;
            this.listView.TabIndex = 13;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // ip
            // 
            this.ip.Text = "IP Address";
            this.ip.Width = 110;
            // 
            // boundWith
            // 
            this.boundWith.Text = "Bound With";
            this.boundWith.Width = 120;
            // 
            // desc
            // 
            this.desc.Text = "Description";
            this.desc.Width = 160;
            // 
            // nodeImageList
            // 
            this.nodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("nodeImageList.ImageStream")));
            this.nodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.nodeImageList.Images.SetKeyName(0, "Node.ico");
            this.nodeImageList.Images.SetKeyName(1, "network_icon.bmp");
            // 
            // lblInfo2
            // 
            this.lblInfo2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lblInfo2.Location = new System.Drawing.Point(17, 33);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(402, 30);
            this.lblInfo2.TabIndex = 8;
            this.lblInfo2.Text = "- Settings on this page are server specific. Changes will take effect after TayzGr" +
                    "id service is restarted.";
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(17, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(392, 26);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Please specify Cluster and Client/Server channel binding for the selected caching" +
                " servers.";
            // 
            // PgBindToIp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBindToIp);
            this.Name = "PgBindToIp";
            this.Size = new System.Drawing.Size(1011, 488);
            this.Load += new System.EventHandler(this.PgBindToIp_Load);
            this.pnlBindToIp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion 
    }
}
