namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// The report of the counters of the cache's clients, as each node serves them: their
    /// requests and the bytes sent to and received from them.
    /// </summary>
    public class ClientReportViewWidgetForm : ReportViewWidgetFormBase
    {
        public ClientReportViewWidgetForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ClientReportViewWidgetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.Name = "ClientReportViewWidgetForm";
            this.Text = "Client Report";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
