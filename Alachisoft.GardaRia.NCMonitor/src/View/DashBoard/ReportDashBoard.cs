/*
 * Lays out a two-panel report dashboard. After the tabular layout is drawn, the first panel holds
 * a server report widget and the second holds a client report widget. Each is created new or taken
 * from a widget already loaded from the configuration. Dropping a toolbox item adds its counter to
 * the report widget for that row instead of replacing the panel's widget. An extra DragEnter
 * handler rejects items not allowed in report view, and items whose server or client category does
 * not match the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Alachisoft.NCMonitor.Components.View.Widget;


using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.NCMonitor.Components.Util;
using Alachisoft.NCMonitor.Components.DOM.Dashboard;

namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    public class ReportDashBoard : TabularDashBoardBase
    {
        /// <summary>
        /// Designer components container.
        /// </summary>
        private IContainer components;
        private string[] panelTags = new string[] { "server-report-view", "client-report-view" };

        /// <summary>
        /// Assigned in DrawLayout; drops depend on these being set.
        /// </summary>
        ServerReportViewWidgetForm _serverReportForm;
        ClientReportViewWidgetForm _clientReportForm;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pnlMain.MinimumSize = new Size(100, 100);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.DockType = DockDotNET.DockContainerType.Document;
            this.DoubleBuffered = false;
            this.IsVisible = true;
            this.Name = "ReportDashBoard";
            this.Text = "Report-View DashBoard";
            this.ResumeLayout(false);

        }
        #endregion

        private bool _allowDrop = true;
        /// <summary>
        /// Creates new instance of ReportDashBoard
        /// </summary>
        public ReportDashBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this method displays the control tha is dropped from toolbox into specified panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void pnl_DragDrop(object sender, DragEventArgs e)
        {
            // Default dashboards are read-only, so the drop is refused with a message.
            if (Default)
            {
                AppUtil.Show(AppUtil.MessageType.INFO, "Default Dashboard cannot be modified");
                return;
            }
            Label lblTemp = (Label)e.Data.GetData(typeof(Label));

            SplitterPanel pnlMonitor = (SplitterPanel)sender;
            // Each panel's Tag is the TabularPanelData given when its column was drawn; its Row
            // picks the target report widget.
            TabularPanelData panelData = (TabularPanelData)pnlMonitor.Tag;
            ToolboxItemConfig thisItemsInfo = (ToolboxItemConfig)lblTemp.Tag;
            if (thisItemsInfo == null) return;

            Alachisoft.NCMonitor.Components.DOM.View.ItemConfig item = ViewItemProvider.GetItem(thisItemsInfo.Name);

            // Unknown toolbox names are ignored. Row 0 feeds the server report and any other row
            // the client report, which adds a counter instead of swapping widgets.
            if (item == null)
                return;

            // for report view
            if (panelData.Row == 0)
                _serverReportForm.AddCounter(item);
            else
                _clientReportForm.AddCounter(item);


            lblTemp.BorderStyle = BorderStyle.None;
        }

        protected void pnl_DragEnter(object sender, DragEventArgs e)
        {
            Label lblTemp = (Label)e.Data.GetData(typeof(Label));

            SplitterPanel pnlMonitor = (SplitterPanel)sender;

            // Enables drops on the panel before the item is filtered.
            pnlMonitor.AllowDrop = true;
            TabularPanelData panelData = (TabularPanelData)pnlMonitor.Tag;

            ToolboxItemConfig thisItemsInfo = (ToolboxItemConfig)lblTemp.Tag;
            if (thisItemsInfo == null) return;

            // Rejects items not flagged for report view, client categories over row 0 and server
            // categories over row 1; for example, a "Cache Server" item dragged over row 1 gets
            // effect None.
            if (!thisItemsInfo.AllowReportView
                || (panelData.Row == 0 && thisItemsInfo.Category.Equals("Cache Client"))
                || (panelData.Row == 0 && thisItemsInfo.Category.Equals("TayzGrid Client"))
                || (panelData.Row == 1 && thisItemsInfo.Category.Equals("Cache Server"))
                || (panelData.Row == 1 && thisItemsInfo.Category.Equals("TayzGrid Server")))
            {
                // This handler is attached after the base one that already set Copy, so setting
                // None here overrides it.
                e.Effect = DragDropEffects.None;
                lblTemp.BorderStyle = BorderStyle.None;
            }
        }

        /// <summary>
        /// Draws basic layout for reports view
        /// </summary>
        public override void DrawLayout()
        {
            // The base draw builds the panels and loads any widgets saved in the configuration,
            // which decides the branch below.
            base.DrawLayout();
            List<SplitterPanel> lstPanels = SplitterPanels;

            // The report layout is applied only when exactly two panels exist.
            if (lstPanels.Count == 2)
            {
                if (lstPanels[0].Controls.Count == 0 && lstPanels[1].Controls.Count == 0)
                {
                    _serverReportForm = (ServerReportViewWidgetForm)DisplayForm("server-report-view", null, lstPanels[0]);
                    _clientReportForm = (ClientReportViewWidgetForm)DisplayForm("client-report-view", null, lstPanels[1]);
                    
                }
                else
                {
                    // The panels already hold widgets loaded from the configuration; the first
                    // control in each is taken as its report form.
                    _serverReportForm = (ServerReportViewWidgetForm)lstPanels[0].Controls[0];
                    _clientReportForm = (ClientReportViewWidgetForm)lstPanels[1].Controls[0];


                }

                // The report widgets share the dashboard's read-only state.
                _serverReportForm.Default = Default;
                _clientReportForm.Default = Default;
                // Adds the report-specific DragEnter filter to both panels on each draw.
                SetSplitterPanelEvent(lstPanels[0]);
                SetSplitterPanelEvent(lstPanels[1]);
            }
        }

        private void SetSplitterPanelEvent(SplitterPanel splitterPanel)
        {
            // Runs alongside the handlers attached when the columns were drawn, and after them.
            splitterPanel.DragEnter += new DragEventHandler(pnl_DragEnter);
        }
    }
}
