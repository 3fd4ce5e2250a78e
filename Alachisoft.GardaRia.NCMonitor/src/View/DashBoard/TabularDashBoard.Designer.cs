namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    public partial class TabularDashBoard : TabularDashBoardBase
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.MinimumSize = new System.Drawing.Size(100, 100);
            // 
            // TabularDashBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.DockType = DockDotNET.DockContainerType.Document;
            this.DoubleBuffered = false;
            this.IsVisible = true;
            this.Name = "TabularDashBoard";
            this.Text = "Tabular DashBoard";
            this.ResumeLayout(false);

        }
        public TabularDashBoard():base()
        {
            InitializeComponent();
            
        }

        #endregion
    }
}
