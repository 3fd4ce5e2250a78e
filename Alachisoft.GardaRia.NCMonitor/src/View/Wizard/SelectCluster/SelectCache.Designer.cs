namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster
{
    partial class SelectCache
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCache));
            this._lblSelectCluster = new System.Windows.Forms.Label();
            this._lstViewClusters = new System.Windows.Forms.ListView();
            this.columnHeaderCacheName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTopology = new System.Windows.Forms.ColumnHeader();
            this._imgListCaches = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _lblSelectCluster
            // 
            this._lblSelectCluster.AutoSize = true;
            this._lblSelectCluster.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSelectCluster.Location = new System.Drawing.Point(6, 10);
            this._lblSelectCluster.Name = "_lblSelectCluster";
            this._lblSelectCluster.Size = new System.Drawing.Size(170, 13);
            this._lblSelectCluster.TabIndex = 0;
            this._lblSelectCluster.Text = "Select cluster for monitoring:";
            // 
            // _lstViewClusters
            // 
            this._lstViewClusters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lstViewClusters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCacheName,
            this.columnHeaderTopology});
            this._lstViewClusters.FullRowSelect = true;
            this._lstViewClusters.GridLines = true;
            this._lstViewClusters.Location = new System.Drawing.Point(9, 29);
            this._lstViewClusters.Name = "_lstViewClusters";
            this._lstViewClusters.Size = new System.Drawing.Size(428, 171);
            this._lstViewClusters.SmallImageList = this._imgListCaches;
            this._lstViewClusters.TabIndex = 1;
            this._lstViewClusters.UseCompatibleStateImageBehavior = false;
            this._lstViewClusters.View = System.Windows.Forms.View.Details;
            this._lstViewClusters.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._lstViewClusters_MouseDoubleClick);
            this._lstViewClusters.SelectedIndexChanged += new System.EventHandler(this._lstViewClusters_SelectedIndexChanged);
            // 
            // columnHeaderCacheName
            // 
            this.columnHeaderCacheName.Text = "Name";
            this.columnHeaderCacheName.Width = 207;
            // 
            // columnHeaderTopology
            // 
            this.columnHeaderTopology.Text = "Topology";
            this.columnHeaderTopology.Width = 207;
            // 
            // _imgListCaches
            // 
            this._imgListCaches.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgListCaches.ImageStream")));
            this._imgListCaches.TransparentColor = System.Drawing.Color.Transparent;
            this._imgListCaches.Images.SetKeyName(0, "mirror.ico");
            this._imgListCaches.Images.SetKeyName(1, "partition.ico");
            this._imgListCaches.Images.SetKeyName(2, "por.ico");
            this._imgListCaches.Images.SetKeyName(3, "replicated.ico");
            // 
            // SelectCache
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._lstViewClusters);
            this.Controls.Add(this._lblSelectCluster);
            this.Name = "SelectCache";
            this.Size = new System.Drawing.Size(447, 209);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _lblSelectCluster;
        private System.Windows.Forms.ListView _lstViewClusters;
        private System.Windows.Forms.ColumnHeader columnHeaderCacheName;
        private System.Windows.Forms.ColumnHeader columnHeaderTopology;
        private System.Windows.Forms.ImageList _imgListCaches;
    }
}
