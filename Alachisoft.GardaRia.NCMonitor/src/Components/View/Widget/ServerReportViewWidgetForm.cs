/*
 * Gives the counter report the title Server Report; the counters, columns and refresh all come
 * from ReportViewWidgetFormBase.
 */
namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// The report of the cache server counters of every node.
    /// </summary>
    public class ServerReportViewWidgetForm : ReportViewWidgetFormBase
    {
        public ServerReportViewWidgetForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ServerReportViewWidgetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.Name = "ServerReportViewWidgetForm";
            this.Text = "Server Report";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
