/*
 * Drives the monitor window through its menus, toolbar and wizards against a cache service hosted
 * on a free loopback address. It checks what the window shows and what it writes to its
 * configuration file. Each wizard action is queued with WhenOpen before the click that opens the
 * modal dialog, and ThrowIfFailed then rethrows anything the action threw. Settings with no
 * visible control, such as the refresh timer, graph interval and highlight flag, are read from
 * private fields by reflection. Message boxes are collected in _messages, and most tests end by
 * asserting that it stays empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.NCMonitor;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.GardaRia.NCMonitor.View;
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;
using Alachisoft.GardaRia.NCMonitor.View.Dialogs;
using Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard;
using Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;
using Alachisoft.NCMonitor.Components.View.Widget;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The monitor's other jobs: the options and highlight, the View menu's default dashboards and
    /// toolbox, the report view and switching cluster; the helpers are those of NCMonitorTests.cs.
    /// </summary>
    public partial class NCMonitorTests
    {
        /// <summary>
        /// The first window changes the options and turns highlight on, then exits so its state is
        /// written; the second window, on the same configuration folder, must get back the sample
        /// rate and graph interval but start with highlight off.
        /// </summary>
        [Fact]
        public void OptionsApplyToTheRunningDashboardsAndComeBackAtTheNextStartButHighlightDoesNot()
        {
            string node = FreeNode();
            string[] args = { "mycache", node, "GardaRia" };
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort,
                CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node))))
            {
                using (MonitorWindow window = new MonitorWindow(args))
                {
                    window.Show();
                    TabularDashBoard dashboard = NewDashboard(window, 1, 1);
                    Drop(window, "cache-count", dashboard.SplitterPanels[0]);

                    // The action runs on a timer tick while the modal dialog is open, so the value
                    // is kept in a captured local and checked only after the dialog has returned.
                    decimal logLimit = 0;
                    WhenOpen<Options>(options =>
                    {
                        // A sample rate of 4 shows up below as a dashboard timer interval of 4000
                        // milliseconds.
                        Find<NumericUpDown>(options).Single(n => n.Name == "_numericUpDownSampleRate").Value = 4;
                        // After the restart the static flag is reset to false, yet the line is
                        // still named by the node's address, so this choice must come back from
                        // the saved preferences.
                        Find<RadioButton>(options).Single(r => r.Text == "IP Address").Checked = true;
                        Page(options, "Graph");
                        Find<NumericUpDown>(options).Single(n => n.Name == "_numericUpDownTimeInterval").Value = 10;
                        // The Event Log page shows the log limit of the preferences though no source is listed.
                        Page(options, "Event Log");
                        logLimit = Find<NumericUpDown>(options).Single(n => n.Name == "_numericUpDownLogLimit").Value;
                        Click(options, "OK");
                    });
                    // The Options dialog is modal, so PerformClick returns only after the queued
                    // action has clicked OK.
                    MenuItem(window, "&Tools", "&Options").PerformClick();
                    ThrowIfFailed();
                    // Highlight is toggled on the running window only, so the second window can
                    // show that it is not saved.
                    Highlight(window).PerformClick();

                    Assert.Equal(100, logLimit);
                    LineGraphWidgetFormBase graph = Find<LineGraphWidgetFormBase>(dashboard.SplitterPanels[0]).Single();
                    // The values are 4000 (sample rate 4 × 1000 ms), 10 (the graph's time
                    // interval) and true (the highlight click).
                    Assert.Equal(new object[] { 4000, 10, true }, new object[] { RefreshInterval(dashboard), Field<int>(graph, "_timeInterval"), Field<bool>(graph, "_highlight") });
                    // Exit closes the window and writes the layout and preferences that the second
                    // window reads.
                    MenuItem(window, "&File", "E&xit").PerformClick();
                }

                // As in a new process, nodes are named by machine until the preferences say otherwise.
                CommonStatsCorrelator.Instance.IfSourceIP = false;
                using (MonitorWindow window = new MonitorWindow(args))
                {
                    window.Show();
                    // The dashboard comes from the saved layout, not from the wizard.
                    TabularDashBoard dashboard = Documents(window).OfType<TabularDashBoard>().Single();
                    LineGraphWidgetFormBase graph = Find<LineGraphWidgetFormBase>(dashboard.SplitterPanels[0]).Single();
                    // Lines appear only once data has arrived, so the message loop is pumped until
                    // one exists.
                    Assert.True(Pump(() => graph.Lines.Count > 0), "no line");
                    Assert.Equal(node, graph.Lines.Single().Name);
                    // Highlight is off both on the graph and on the toolbar button.
                    Assert.Equal(new object[] { 4000, 10, false, false }, new object[] { RefreshInterval(dashboard), Field<int>(graph, "_timeInterval"), Field<bool>(graph, "_highlight"), Highlight(window).Checked });
                }
                // XDG_CONFIG_HOME points at the temporary folder that the test class constructor
                // set for this test.
                Assert.Contains("log-limit=\"100\"", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "GardaRia", "NCMonitor", "monitor.ncconf")));
            }
            Assert.Empty(_messages);
        }

        /// <summary>
        /// The View items open the default dashboards and toggle the toolbox, and their check marks
        /// must follow the documents, including one closed from its own tool strip.
        /// </summary>
        [Fact]
        public void TheViewMenuOpensAndClosesTheDefaultDashboardsAndTheToolbox()
        {
            string node = FreeNode();
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort,
                CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node))))
            using (MonitorWindow window = new MonitorWindow(new[] { "mycache", node, "GardaRia" }))
            {
                window.Show();
                ToolStripMenuItem activity = MenuItem(window, "&View", "Cache Activity");
                activity.PerformClick();
                TabularDashBoard dashboard = Documents(window).OfType<TabularDashBoard>().Single();
                Assert.True(activity.Checked);
                Assert.Equal("Cache Activity", dashboard.Text);
                // The Cache Activity dashboard holds four graphs in this order of cells.
                Assert.Equal(new[] { "Count", "Requests/sec", "Additions/sec", "Deletes/sec" },
                    dashboard.SplitterPanels.Select(cell => Find<LineGraphWidgetFormBase>(cell).Single().Text));

                // A default dashboard refuses drops: the refusal arrives as a message box, which
                // the constructor's timer records and closes, and the cell keeps its graph.
                Drop(window, "cache-fetches", dashboard.SplitterPanels[0]);
                Assert.Equal(new[] { "Default Dashboard cannot be modified" }, _messages);
                Assert.Equal("Count", Find<LineGraphWidgetFormBase>(dashboard.SplitterPanels[0]).Single().Text);

                ToolStripMenuItem report = MenuItem(window, "&View", "Cluster Report");
                report.PerformClick();
                ReportDashBoard reportDashboard = Documents(window).OfType<ReportDashBoard>().Single();
                ListView servers = Find<ListView>(Find<ServerReportViewWidgetForm>(reportDashboard).Single()).Single();
                // A single server row whose second column reads 0, since the cache holds no items.
                Assert.True(Pump(() => servers.Items.Count == 1 && servers.Items[0].SubItems[1].Text == "0"), "no server row");

                // A second click closes only the Cache Activity dashboard, and the report stays
                // open and checked.
                activity.PerformClick();
                Assert.False(activity.Checked);
                Assert.Empty(Documents(window).OfType<TabularDashBoard>());
                Assert.True(report.Checked);

                // The report is closed through the "x" button on its host's tool strip rather than
                // the menu, and the menu check still clears.
                reportDashboard.HostContainer.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "x").PerformClick();
                Assert.False(report.Checked);
                Assert.Empty(Documents(window));

                ToolStripMenuItem toolbox = MenuItem(window, "&View", "Toolbox");
                toolbox.PerformClick();
                // The View drop-down is opened and closed between the click and the check, as a
                // user would see the item.
                OpenAndClose((ToolStripMenuItem)toolbox.OwnerItem);
                Assert.False(toolbox.Checked);
                // The toolbox form stays owned by the window; hiding it leaves its parent's parent
                // null, and showing it sets that again.
                Assert.Null(window.OwnedForms.OfType<ToolBox>().Single().Parent.Parent);
                toolbox.PerformClick();
                OpenAndClose((ToolStripMenuItem)toolbox.OwnerItem);
                Assert.True(toolbox.Checked);
                Assert.NotNull(window.OwnedForms.OfType<ToolBox>().Single().Parent.Parent);
            }
        }

        /// <summary>
        /// Choosing Report View in the wizard gives a report dashboard whose first cell takes
        /// server counters and second takes client counters.
        /// </summary>
        [Fact]
        public void AReportViewAddsTheServerCountersDroppedOnItsServerReport()
        {
            string node = FreeNode();
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort,
                CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node))))
            using (MonitorWindow window = new MonitorWindow(new[] { "mycache", node, "GardaRia" }))
            {
                window.Show();
                WhenOpen<CreateDashboardWizard>(wizard =>
                {
                    Find<RadioButton>(wizard).Single(r => r.Text == "Report View").Checked = true;
                    Click(wizard, "&Finish");
                });
                MenuItem(window, "&File", "&New Dashboard").PerformClick();
                ThrowIfFailed();
                ReportDashBoard dashboard = Documents(window).OfType<ReportDashBoard>().Single();
                Drop(window, "cache-count", dashboard.SplitterPanels[0]);
                Drop(window, "client-requests", dashboard.SplitterPanels[1]);

                ListView servers = Find<ListView>(dashboard.SplitterPanels[0]).Single();
                ListView clients = Find<ListView>(dashboard.SplitterPanels[1]).Single();
                // Dropping cache-count adds a Count column after the Server column.
                Assert.Equal(new[] { "Server", "Count" }, servers.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal(2, clients.Columns.Count);
                Assert.True(Pump(() => servers.Items.Count == 1 && servers.Items[0].SubItems[1].Text == "0"), "no server row");
                // A client counter is refused by the server report (None), while another server
                // counter is accepted (Copy).
                Assert.Equal(DragDropEffects.None, DragOver(window, "client-requests", dashboard.SplitterPanels[0]));
                Assert.Equal(DragDropEffects.Copy, DragOver(window, "cache-fetches", dashboard.SplitterPanels[0]));
                Assert.Empty(_messages);
            }
        }

        /// <summary>
        /// Selecting the cache already monitored changes nothing, while selecting another one
        /// closes the dashboards and saves them under the old cache's id.
        /// </summary>
        [Fact]
        public void SwitchingClusterSavesTheLayoutOfTheOldCacheUnderItsName()
        {
            string node = FreeNode();
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort,
                CacheServiceHost.Config(CacheServiceHost.Cache("firstcache", "replicated-server", true, node),
                    CacheServiceHost.Cache("secondcache", "partitioned-server", true, node))))
            using (MonitorWindow window = new MonitorWindow(new[] { "firstcache", node, "GardaRia" }))
            {
                window.Show();
                // A dashboard is created so there is a layout to save when the cluster changes.
                NewDashboard(window, 1, 2);

                // The cache monitored already is kept as it is.
                SelectCluster(window, node, "firstcache");
                Assert.Equal("GardaRia Monitor@firstcache", window.Text);
                Assert.Equal("Ready", window.Controls.OfType<StatusStrip>().Single().Items[0].Text);
                Assert.Single(Documents(window));

                // Switching to the other cache on the same node closes every document and writes
                // the configuration file.
                SelectCluster(window, node, "secondcache");
                Assert.Equal("GardaRia Monitor@secondcache", window.Text);
                Assert.Empty(Documents(window));
                string saved = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "GardaRia", "NCMonitor", "monitor.ncconf"));
                Assert.Contains("cache-id=\"firstcache\"", saved);
                Assert.Contains("title=\"Dashboard1\"", saved);
                Assert.Empty(_messages);
            }
        }

        /// <summary>The effect a drag of the toolbox item entering the cell gets.</summary>
        private static DragDropEffects DragOver(MonitorWindow window, string item, SplitterPanel cell)
        {
            // The toolbox label is found by the name in its ToolboxItemConfig tag.
            Label label = Find<Label>(window.OwnedForms.OfType<ToolBox>().Single()).Single(l => l.Tag is ToolboxItemConfig && ((ToolboxItemConfig)l.Tag).Name == item);
            // The effect starts as None, so the value returned is only what the cell's enter
            // handling sets; Copy is the only effect allowed.
            DragEventArgs drag = new DragEventArgs(new DataObject(label), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // OnDragEnter is protected, so it is invoked by reflection to raise the cell's
            // DragEnter handlers without a real mouse drag.
            typeof(Control).GetMethod("OnDragEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, new object[] { drag });
            return drag.Effect;
        }

        /// <summary>Chooses the cache on the node through File > Select Cluster.</summary>
        private void SelectCluster(MonitorWindow window, string node, string cache)
        {
            WhenOpen<SelectClusterWizard>(wizard =>
            {
                Find<TextBox>(wizard).Single().Text = node;
                Click(wizard, "&Next >");
                ListView caches = Find<ListView>(wizard).Single();
                // The selection is cleared first so that only the chosen cache is selected when
                // Finish is clicked.
                caches.SelectedItems.Clear();
                caches.Items.Cast<ListViewItem>().Single(item => item.Text == cache).Selected = true;
                Click(wizard, "&Finish");
            });
            MenuItem(window, "&File", "Select Cluster").PerformClick();
            ThrowIfFailed();
        }

        private static void OpenAndClose(ToolStripMenuItem menu)
        {
            menu.ShowDropDown();
            menu.HideDropDown();
        }

        private static void Page(Form options, string page)
        {
            // The Options pages are switched by the tool strip buttons named after each page.
            Find<ToolStrip>(options).Single().Items.Cast<ToolStripItem>().Single(i => i.Text == page).PerformClick();
        }

        private static ToolStripButton Highlight(MonitorWindow window)
        {
            // The Highlight button sits on the window's tool strip named _toolStripNMonitor.
            return window.Controls.OfType<ToolStrip>().Single(t => t.Name == "_toolStripNMonitor").Items.OfType<ToolStripButton>().Single(i => i.Text == "Highlight");
        }

        /// <summary>The milliseconds between two refreshes of the dashboard's graphs.</summary>
        private static int RefreshInterval(TabularDashBoard dashboard)
        {
            // The timer field is declared on TabularDashBoardBase, and reflection on the derived
            // runtime type does not return a base class's private fields, so the field is looked
            // up on the base type.
            return ((Timer)typeof(TabularDashBoardBase).GetField("timer_Invalidate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dashboard)).Interval;
        }

        private static T Field<T>(object target, string name)
        {
            // Only fields declared on the target's own runtime type are found; if the name is
            // missing, GetField returns null and the call throws.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
