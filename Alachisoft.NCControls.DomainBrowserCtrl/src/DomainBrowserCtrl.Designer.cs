namespace Alachisoft.NCControls.DomainBrowserCtrl
{
    partial class DomainBrowserCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        private System.Windows.Forms.TreeView _treeViewDomainLoader;
        private System.Windows.Forms.ImageList _imgListDomainBrowser;
        
        #region This Constants definations are Defined in Lmshare.h

        private const int MAX_PREFERRED_LENGTH = -1;
        private const int SV_TYPE_WORKSTATION = 1;
        private const int SV_TYPE_SERVER = 2;

        #endregion
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainBrowserCtrl));
            this._treeViewDomainLoader = new System.Windows.Forms.TreeView();
            this._imgListDomainBrowser = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _treeViewDomainLoader
            // 
            this._treeViewDomainLoader.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeViewDomainLoader.ImageIndex = 0;
            this._treeViewDomainLoader.ImageList = this._imgListDomainBrowser;
            this._treeViewDomainLoader.Location = new System.Drawing.Point(0, 0);
            this._treeViewDomainLoader.Name = "_treeViewDomainLoader";
            this._treeViewDomainLoader.SelectedImageIndex = 0;
            this._treeViewDomainLoader.Size = new System.Drawing.Size(150, 150);
            this._treeViewDomainLoader.TabIndex = 0;
            this._treeViewDomainLoader.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._treeViewDomainLoader_AfterSelect);
            this._treeViewDomainLoader.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this._treeViewDomainLoader_AfterExpand);
            // 
            // _imgListDomainBrowser
            // 
            this._imgListDomainBrowser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgListDomainBrowser.ImageStream")));
            this._imgListDomainBrowser.TransparentColor = System.Drawing.Color.Transparent;
            this._imgListDomainBrowser.Images.SetKeyName(0, "Node.ico");
            this._imgListDomainBrowser.Images.SetKeyName(1, "Domain.ico");
            this._imgListDomainBrowser.Images.SetKeyName(2, "networkNeighbourHood.ico");
            // 
            // DomainBrowserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._treeViewDomainLoader);
            this.Name = "DomainBrowserCtrl";
            this.Load += new System.EventHandler(this.DomainBrowserCtrl_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
