/*
 * Lists event log entries from every node of the cluster in one grid, newest first. A timer, set
 * to the sample rate by UpdateSettings, calls RefreshEvents while the dashboard is active.
 * RefreshEvents asks SystemEventCollector for each node's entries under the SystemAlerts
 * preferences, merges and sorts them, trims them to the log limit and rebuilds the rows. Nothing
 * is kept from one refresh to the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.Model.Management;
using Alachisoft.NCMonitor.Components.Model.SystemEvents;

namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// The event log entries of the cluster's nodes written by the sources the preferences list,
    /// newest first. It reads them again every sample while its dashboard is shown.
    /// </summary>
    public class SystemEventsWidgetForm : WidgetFormBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView _lstViewEvents;
        private System.Windows.Forms.ColumnHeader _columnHeaderTime;
        private System.Windows.Forms.ColumnHeader _columnHeaderMachine;
        private System.Windows.Forms.ColumnHeader _columnHeaderSource;
        private System.Windows.Forms.ColumnHeader _columnHeaderType;
        private System.Windows.Forms.ColumnHeader _columnHeaderMessage;
        private System.Windows.Forms.Timer _timerRefresh;

        public SystemEventsWidgetForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lstViewEvents = new System.Windows.Forms.ListView();
            this._columnHeaderTime = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderMachine = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderSource = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderMessage = new System.Windows.Forms.ColumnHeader();
            this._timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _lstViewEvents
            // 
            this._lstViewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderTime,
            this._columnHeaderMachine,
            this._columnHeaderSource,
            this._columnHeaderType,
            this._columnHeaderMessage});
            this._lstViewEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lstViewEvents.FullRowSelect = true;
            this._lstViewEvents.Location = new System.Drawing.Point(0, 0);
            this._lstViewEvents.Name = "_lstViewEvents";
            this._lstViewEvents.Size = new System.Drawing.Size(256, 228);
            this._lstViewEvents.TabIndex = 0;
            this._lstViewEvents.UseCompatibleStateImageBehavior = false;
            this._lstViewEvents.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeaderTime
            // 
            this._columnHeaderTime.Text = "Time";
            this._columnHeaderTime.Width = 120;
            // 
            // _columnHeaderMachine
            // 
            this._columnHeaderMachine.Text = "Machine";
            this._columnHeaderMachine.Width = 90;
            // 
            // _columnHeaderSource
            // 
            this._columnHeaderSource.Text = "Source";
            this._columnHeaderSource.Width = 90;
            // 
            // _columnHeaderType
            // 
            this._columnHeaderType.Text = "Type";
            this._columnHeaderType.Width = 70;
            // 
            // _columnHeaderMessage
            // 
            this._columnHeaderMessage.Text = "Message";
            this._columnHeaderMessage.Width = 300;
            // 
            // _timerRefresh
            // 
            this._timerRefresh.Enabled = true;
            this._timerRefresh.Interval = 1000;
            this._timerRefresh.Tick += new System.EventHandler(this._timerRefresh_Tick);
            // 
            // SystemEventsWidgetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.Controls.Add(this._lstViewEvents);
            this.Name = "SystemEventsWidgetForm";
            this.Text = "Event Log";
            this.ResumeLayout(false);
        }

        #endregion

        public override void UpdateSettings(PreferenceConfig preferenceConfig)
        {
            base.UpdateSettings(preferenceConfig);
            // SampleRate counts seconds and Interval counts milliseconds, so a rate of 5 reads the
            // logs every 5000 ms.
            _timerRefresh.Interval = preferenceConfig.GeneralOptions.SampleRate * 1000;
        }

        private void _timerRefresh_Tick(object sender, EventArgs e)
        {
            // While the dashboard is hidden, the reads against every node are skipped.
            if (DashboardContext != null && DashboardContext.IsDashboardActive)
            {
                RefreshEvents();
            }
        }

        /// <summary>
        /// Reads the entries of every node again, newest first, at most the log limit of them.
        /// </summary>
        private void RefreshEvents()
        {
            ClusterManager clusterManager = ClusterManager.Instance;
            // Without a cluster manager or preferences, the rows from the last refresh stay.
            if (clusterManager == null || PreferenceConfiguration == null)
            {
                return;
            }

            SystemAlertOptionsConfig options = PreferenceConfiguration.SystemAlerts;
            List<EventLogEntry> entries = new List<EventLogEntry>();
            foreach (ClusterNode node in clusterManager.Nodes)
            {
                entries.AddRange(SystemEventCollector.GetEvents(node.Name, options));
            }

            // Comparing y to x sorts by TimeGenerated in descending order, so the newest entry
            // from any node comes first.
            entries.Sort(delegate(EventLogEntry x, EventLogEntry y) { return y.TimeGenerated.CompareTo(x.TimeGenerated); });
            // Trimming after the sort keeps the newest LogLimit entries across all nodes; with a
            // limit of 50 and 80 entries, the 30 oldest are removed. With no options, every entry
            // stays.
            if (options != null && entries.Count > options.LogLimit)
            {
                entries.RemoveRange(options.LogLimit, entries.Count - options.LogLimit);
            }

            _lstViewEvents.BeginUpdate();
            _lstViewEvents.Items.Clear();
            foreach (EventLogEntry entry in entries)
            {
                // The cells follow the header order: time, machine, source, entry type and
                // message.
                ListViewItem item = new ListViewItem(entry.TimeGenerated.ToString());
                item.SubItems.Add(entry.MachineName);
                item.SubItems.Add(entry.Source);
                item.SubItems.Add(entry.EntryType.ToString());
                item.SubItems.Add(entry.Message);
                _lstViewEvents.Items.Add(item);
            }
            _lstViewEvents.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
