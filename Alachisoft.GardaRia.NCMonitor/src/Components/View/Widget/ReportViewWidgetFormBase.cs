/*
 * Shows a grid of counter values with one row per cluster node and one column per added counter,
 * and keeps that grid current. AddCounter and the DashboardItemConfiguration setter grow _counters
 * and the columns together, and they register each counter's Oid with PollingManager so its values
 * are gathered. RefreshReport reads every counter's values from CommonStatsCorrelator and rebuilds
 * all rows. UpdateConfig saves the counter names as one comma-joined string, which the setter
 * splits again on load. A timer runs the refresh at the sample rate, and Dispose unregisters every
 * counter that was registered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Alachisoft.NCMonitor.Components.DOM.Dashboard;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.DOM.View;
using Alachisoft.NCMonitor.Components.Model.Management;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;
using Alachisoft.NCMonitor.Components.Util;

namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// A report of counters: a row per node of the cluster and a column per counter added, each
    /// cell the counter's last value on the node ("N/A" when it has none). It refreshes every
    /// sample while its dashboard is shown.
    /// </summary>
    public class ReportViewWidgetFormBase : WidgetFormBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView _lstViewReport;
        private System.Windows.Forms.ColumnHeader _columnHeaderNode;
        private System.Windows.Forms.Timer _timerRefresh;

        /// <summary>
        /// The counters shown, in the order of their columns.
        /// </summary>
        private List<ItemConfig> _counters = new List<ItemConfig>();

        public ReportViewWidgetFormBase()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lstViewReport = new System.Windows.Forms.ListView();
            this._columnHeaderNode = new System.Windows.Forms.ColumnHeader();
            this._timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _lstViewReport
            // 
            this._lstViewReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderNode});
            this._lstViewReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lstViewReport.FullRowSelect = true;
            this._lstViewReport.GridLines = true;
            this._lstViewReport.Location = new System.Drawing.Point(0, 0);
            this._lstViewReport.Name = "_lstViewReport";
            this._lstViewReport.Size = new System.Drawing.Size(256, 228);
            this._lstViewReport.TabIndex = 0;
            this._lstViewReport.UseCompatibleStateImageBehavior = false;
            this._lstViewReport.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeaderNode
            // 
            this._columnHeaderNode.Text = "Server";
            this._columnHeaderNode.Width = 120;
            // 
            // _timerRefresh
            // 
            this._timerRefresh.Enabled = true;
            this._timerRefresh.Interval = 1000;
            this._timerRefresh.Tick += new System.EventHandler(this._timerRefresh_Tick);
            // 
            // ReportViewWidgetFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.Controls.Add(this._lstViewReport);
            this.Name = "ReportViewWidgetFormBase";
            this.Text = "Report View";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Adds a column for the counter of the item; an item that is no counter, or one shown
        /// already, is passed over.
        /// </summary>
        public void AddCounter(ItemConfig itemConfig)
        {
            // An item with no Oid is not a counter, so it gets no column.
            if (itemConfig.Oid == null)
            {
                return;
            }

            // Only one column is kept per Oid, so _counters and the columns stay aligned: counter
            // i is always in column i+1, after the Server column.
            foreach (ItemConfig counter in _counters)
            {
                if (counter.Oid == itemConfig.Oid)
                {
                    return;
                }
            }

            // These three steps keep the list, the columns and the polling registration in step,
            // and Dispose later unregisters exactly the Oids held in _counters.
            _counters.Add(itemConfig);
            _lstViewReport.Columns.Add(itemConfig.Title, 110);
            PollingManager.Instance.RegisterCounter(itemConfig.Oid);
            // Refreshing at once fills the new column instead of leaving it blank until the next
            // tick.
            RefreshReport();
        }

        /// <summary>
        /// A saved report's configuration brings back its counters.
        /// </summary>
        public override DashboardItemConfig DashboardItemConfiguration
        {
            set
            {
                base.DashboardItemConfiguration = value;
                // With no saved counters, the report keeps whatever columns it already has.
                if (value.Counters == null)
                {
                    return;
                }

                // Names are split on commas and trimmed, so "A, B" yields "A" and "B". Names that
                // ViewItemProvider does not know are skipped, and AddCounter skips repeats.
                foreach (string name in value.Counters.Split(','))
                {
                    ItemConfig itemConfig = ViewItemProvider.GetItem(name.Trim());
                    if (itemConfig != null)
                    {
                        AddCounter(itemConfig);
                    }
                }
            }
        }

        public override void UpdateConfig()
        {
            base.UpdateConfig();
            if (DashboardItemConfig == null)
            {
                return;
            }

            // Names are joined with commas in column order, which is the form the
            // DashboardItemConfiguration setter splits on load.
            List<string> names = new List<string>();
            foreach (ItemConfig counter in _counters)
            {
                names.Add(counter.Name);
            }
            DashboardItemConfig.Counters = string.Join(",", names.ToArray());
        }

        public override void UpdateSettings(PreferenceConfig preferenceConfig)
        {
            base.UpdateSettings(preferenceConfig);
            // SampleRate counts seconds and Interval counts milliseconds, so a rate of 2 gives a
            // tick every 2000 ms.
            _timerRefresh.Interval = preferenceConfig.GeneralOptions.SampleRate * 1000;
        }

        private void _timerRefresh_Tick(object sender, EventArgs e)
        {
            // While the dashboard is hidden the timer keeps ticking, but the rows are not rebuilt.
            if (DashboardContext != null && DashboardContext.IsDashboardActive)
            {
                RefreshReport();
            }
        }

        /// <summary>
        /// Fills the rows again from the last values read.
        /// </summary>
        private void RefreshReport()
        {
            // With no cluster manager there are no nodes to list, so the existing rows stay as
            // they are.
            ClusterManager clusterManager = ClusterManager.Instance;
            if (clusterManager == null)
            {
                return;
            }

            // Values are fetched once per counter before any row is built, so every row in a
            // column reads the same dictionary; values[i] belongs to _counters[i].
            List<IDictionary<ClusterNode, double>> values = new List<IDictionary<ClusterNode, double>>();
            foreach (ItemConfig counter in _counters)
            {
                values.Add(CommonStatsCorrelator.Instance.GetValues(counter.Oid));
            }

            // BeginUpdate and EndUpdate hold off redrawing while every row is cleared and rebuilt.
            _lstViewReport.BeginUpdate();
            _lstViewReport.Items.Clear();
            foreach (ClusterNode node in clusterManager.Nodes)
            {
                // The first cell names the node either by its IP address or by its machine name,
                // as CommonStatsCorrelator's IfSourceIP chooses.
                ListViewItem row = new ListViewItem(CommonStatsCorrelator.Instance.IfSourceIP ? node.IPAddress : node.MachineName);
                foreach (IDictionary<ClusterNode, double> counterValues in values)
                {
                    double value;
                    // A node missing from a counter's dictionary shows N/A. Other values are
                    // formatted in the current culture with at most two decimals, so 3.14159 shows
                    // as 3.14 and 7 as 7.
                    row.SubItems.Add(counterValues.TryGetValue(node, out value) ? value.ToString("0.##", CultureInfo.CurrentCulture) : "N/A");
                }
                _lstViewReport.Items.Add(row);
            }
            _lstViewReport.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            // Every Oid that AddCounter registered is unregistered before the base disposes.
            // Clearing the list means a second Dispose call unregisters nothing.
            foreach (ItemConfig counter in _counters)
            {
                PollingManager.Instance.UnRegisterCounter(counter.Oid);
            }
            _counters.Clear();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
