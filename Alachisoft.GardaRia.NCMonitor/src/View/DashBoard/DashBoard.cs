namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    /// <summary>
    /// An empty dashboard: a document tab with its title and no cells.
    /// </summary>
    public class DashBoard : DashBoardBase
    {
        /// <summary>
        /// Creates new instance of DashBoard
        /// </summary>
        public DashBoard()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DashBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.DockType = DockDotNET.DockContainerType.Document;
            this.IsVisible = true;
            this.Name = "DashBoard";
            this.Text = "DashBoard";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
