/*
 * Provides the shared setup and helpers for the monitor tests. xUnit builds a new instance for
 * each test: the constructor points XDG_CONFIG_HOME at a new temporary folder and starts a timer
 * that reads and closes message boxes, and Dispose undoes both and uninitializes the
 * ClusterManager singleton. Modal dialogs run their own message loop, where only timer ticks reach
 * the test. So dialogs are driven by WhenOpen actions queued before the click that shows them, and
 * Pump runs the message loop until an asynchronous result appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.NCMonitor;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.GardaRia.NCMonitor.View;
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;
using Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard;
using Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster;
using Alachisoft.GardaRia.Web.Caching;
using Alachisoft.NCMonitor.Components.Model.Management;
using Alachisoft.NCMonitor.Components.View.Widget;
using DockDotNET;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The monitor (NCMonitor) against the stand-in cache service. The monitor reaches a node's
    /// service on the default port, so each test runs the service on a loopback address of its own
    /// at that port; the monitor's configuration goes to a folder of the test's own.
    /// </summary>
    public partial class NCMonitorTests : IDisposable
    {
        /// <summary>
        /// The variable is read before the constructor overrides it, so Dispose can restore it.
        /// </summary>
        private readonly string _previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, including inside the modal loop of a
        /// message box, so a box never blocks a test.
        /// </summary>
        private readonly Timer _messageBoxes = new Timer();
        /// <summary>
        /// Set by a failing WhenOpen action and rethrown by ThrowIfFailed; nothing clears it within
        /// a test.
        /// </summary>
        private Exception _failure;

        public NCMonitorTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Programs.TempDir());
            // Message boxes are read and acknowledged as a user would.
            _messageBoxes.Interval = 100;
            _messageBoxes.Tick += delegate
            {
                // Message box forms are matched by type name and their text is read from a private
                // field; ToArray copies the list first because closing a form changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    _messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            _messageBoxes.Start();
        }

        /// <summary>
        /// Four caches are registered, but only the running clustered ones may be listed: the
        /// stopped one and the local one are left out.
        /// </summary>
        [Fact]
        public void SelectClusterListsTheNodesRunningClusteredCachesAndConnectsToTheOneChosen()
        {
            string node = FreeNode();
            string config = CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node),
                CacheServiceHost.Cache("partcache", "partitioned-server", true, node),
                CacheServiceHost.Cache("stoppedcache", "replicated-server", false, node),
                CacheServiceHost.Cache("localcache", "local-cache", true, node));
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort, config))
            using (MonitorWindow window = new MonitorWindow(new string[0]))
            {
                string[] listed = null;
                // With no arguments, showing the window opens the Select Cluster wizard, so the
                // action is queued before Show.
                WhenOpen<SelectClusterWizard>(wizard =>
                {
                    Find<TextBox>(wizard).Single().Text = node;
                    Click(wizard, "&Next >");
                    ListView caches = Find<ListView>(wizard).Single();
                    // Each entry is the cache name plus its second column, e.g. "partcache
                    // Partitioned".
                    listed = caches.Items.Cast<ListViewItem>().Select(item => item.Text + " " + item.SubItems[1].Text).ToArray();
                    caches.SelectedItems.Clear();
                    caches.Items[1].Selected = true;
                    Click(wizard, "&Finish");
                });
                window.Show();
                ThrowIfFailed();

                Assert.Equal(new[] { "mycache Replicated", "partcache Partitioned" }, listed);
                Assert.Equal("GardaRia Monitor@partcache", window.Text);
                Assert.Empty(_messages);
            }
        }

        [Fact]
        public void SelectClusterCannotFinishOnANodeRunningNoClusteredCacheButCanOnAnotherOne()
        {
            // Two distinct fixed nodes are needed; they lie outside FreeNode's 127.0.30.x range.
            string empty = "127.0.32.1";
            string node = "127.0.32.2";
            using (new CacheServiceHost(empty, CacheConfigManager.GardaRiaTcpPort, CacheServiceHost.Config(CacheServiceHost.Cache("localcache", "local-cache", true, empty))))
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort, CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node))))
            using (MonitorWindow window = new MonitorWindow(new string[0]))
            {
                bool finishOnEmpty = true;
                WhenOpen<SelectClusterWizard>(wizard =>
                {
                    Find<TextBox>(wizard).Single().Text = empty;
                    Click(wizard, "&Next >");
                    Assert.Empty(Find<ListView>(wizard).Single().Items);
                    // The Finish button must be disabled while the list is empty.
                    finishOnEmpty = Find<Button>(wizard).Single(button => button.Text == "&Finish").Enabled;
                    Click(wizard, "< &Back");
                    Find<TextBox>(wizard).Single().Text = node;
                    Click(wizard, "&Next >");
                    Click(wizard, "&Finish");
                });
                window.Show();
                ThrowIfFailed();

                Assert.False(finishOnEmpty);
                Assert.Equal("GardaRia Monitor@mycache", window.Text);
                Assert.Empty(_messages);
            }
        }

        [Fact]
        public void ANewDashboardPlotsTheCountersOfTheGraphDroppedOnACell()
        {
            string node = FreeNode();
            using (CacheServiceHost host = new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort,
                CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node))))
            using (MonitorWindow window = new MonitorWindow(new[] { "mycache", node, "GardaRia" }))
            {
                window.Show();
                // A remoting proxy to the host's cache object is used to add three items, which
                // the count graph must reach.
                Cache cache = (Cache)Activator.GetObject(typeof(Cache), "tcp://" + node + ":" + host.Port + "/" + Cache.ObjectUri("mycache"));
                for (int i = 0; i < 3; i++)
                    cache.Add("key" + i, new byte[] { 1 });

                TabularDashBoard dashboard = NewDashboard(window, 3, 3);
                // Cell 4 is the middle one of a 3 × 3 grid.
                Drop(window, "cache-count", dashboard.SplitterPanels[4]);

                LineGraphWidgetFormBase graph = Find<LineGraphWidgetFormBase>(dashboard.SplitterPanels[4]).Single();
                // Counter data arrives over time, so the loop is pumped until a point of value 3
                // is plotted.
                Assert.True(Pump(() => graph.Lines.Any(line => line.Points.Any(point => point.Y == 3))), "no point of 3 items");
                // Lines are named by machine name unless the preferences choose IP addresses.
                Assert.Equal(Dns.GetHostName(), graph.Lines.Single().Name);
                Assert.Equal("Count", graph.Text);
                Assert.Empty(_messages);
            }
        }

        [Fact]
        public void TheLayoutSavedOnExitComesBackAtTheNextStart()
        {
            string node = FreeNode();
            string[] args = { "mycache", node, "GardaRia" };
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort,
                CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", true, node))))
            {
                using (MonitorWindow window = new MonitorWindow(args))
                {
                    window.Show();
                    TabularDashBoard dashboard = NewDashboard(window, 2, 2);
                    // Cell 3 is the last cell of a 2 × 2 grid, and the cells left empty must stay
                    // empty after the restart.
                    Drop(window, "cache-additions", dashboard.SplitterPanels[3]);
                    MenuItem(window, "&File", "E&xit").PerformClick();
                    Assert.True(window.IsDisposed);
                }

                using (MonitorWindow window = new MonitorWindow(args))
                {
                    window.Show();
                    TabularDashBoard dashboard = Documents(window).OfType<TabularDashBoard>().Single();
                    Assert.Equal("Dashboard1", dashboard.Text);
                    Assert.Equal(4, dashboard.SplitterPanels.Count);
                    Assert.Equal("Additions/sec", Find<LineGraphWidgetFormBase>(dashboard.SplitterPanels[3]).Single().Text);
                    Assert.Empty(Find<WidgetFormBase>(dashboard.SplitterPanels[0]));
                }
            }
            Assert.Empty(_messages);
        }

        [Fact]
        public void ACacheTheNodeDoesNotHaveLeavesTheMonitorUnconnected()
        {
            string node = FreeNode();
            // Config() with no caches gives a node that has no cache registered.
            using (new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort, CacheServiceHost.Config()))
            using (MonitorWindow window = new MonitorWindow(new[] { "nocache", node, "GardaRia" }))
            {
                window.Show();
                // The refusal arrives as a message box some time after Show.
                Assert.True(Pump(() => _messages.Count > 0));

                Assert.Equal("Cache 'nocache' is not registered on " + node + ".", _messages.Single());
                // With no cache connected, New Dashboard stays disabled and the title carries no
                // cache name.
                Assert.False(MenuItem(window, "&File", "&New Dashboard").Enabled);
                Assert.Equal("GardaRia Monitor", window.Text);
            }
        }

        /// <summary>
        /// Creates a graphical dashboard of the given rows and columns through File > New Dashboard.
        /// </summary>
        private TabularDashBoard NewDashboard(MonitorWindow window, int rows, int columns)
        {
            WhenOpen<CreateDashboardWizard>(wizard =>
            {
                // The first page is skipped with Next, leaving the default dashboard kind that
                // returns a TabularDashBoard.
                Click(wizard, "&Next >");
                Find<NumericUpDown>(wizard).Single(n => n.Name == "numericUpDownRow").Value = rows;
                Find<NumericUpDown>(wizard).Single(n => n.Name == "numericUpDownColumn").Value = columns;
                Click(wizard, "&Finish");
            });
            MenuItem(window, "&File", "&New Dashboard").PerformClick();
            ThrowIfFailed();
            // Last returns the newest dashboard when several are open.
            return Documents(window).OfType<TabularDashBoard>().Last();
        }

        /// <summary>
        /// Drags the toolbox item of the name onto the cell, as the mouse would drop it.
        /// </summary>
        private static void Drop(MonitorWindow window, string item, SplitterPanel cell)
        {
            ToolBox toolBox = window.OwnedForms.OfType<ToolBox>().Single();
            Label label = Find<Label>(toolBox).Single(l => l.Tag is ToolboxItemConfig && ((ToolboxItemConfig)l.Tag).Name == item);
            // Drop events carry screen coordinates, so a point 10 pixels inside the cell is
            // converted to screen space.
            Point point = cell.PointToScreen(new Point(10, 10));
            // The data carried is the toolbox label itself.
            DragEventArgs drop = new DragEventArgs(new DataObject(label), 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            // Enter runs before drop, as in a real drag, so whatever the enter handling prepares
            // is in place for the drop.
            typeof(Control).GetMethod("OnDragEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, new object[] { drop });
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, new object[] { drop });
        }

        private static IEnumerable<DockWindow> Documents(MonitorWindow window)
        {
            // The dock manager's document list is static and shared by every window, so it is
            // filtered to documents whose top-level control is this window.
            return DockManager.ListDocument.Select(panel => panel.Form).Where(form => form.TopLevelControl == window);
        }

        private static ToolStripMenuItem MenuItem(Form form, string menu, string item)
        {
            // The top menu and its item are both matched by their exact text, including the &
            // mnemonic marker.
            ToolStripMenuItem top = form.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(m => m.Text == menu);
            return top.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == item);
        }

        private static void Click(Control parent, string text)
        {
            Find<Button>(parent).Single(button => button.Text == text).PerformClick();
        }

        /// <summary>
        /// Runs the action on the form of the type once it is open (a modal wizard the code under
        /// test shows); what the action throws is rethrown by the test.
        /// </summary>
        private void WhenOpen<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // A form can be in OpenForms before it is shown, so the action waits until the
                // form is visible.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null || !form.Visible)
                    return;
                // The timer is disposed before the action runs, so the action runs once even if it
                // opens further dialogs that pump messages.
                timer.Dispose();
                try
                {
                    action(form);
                }
                catch (Exception e)
                {
                    _failure = e;
                    // Cancelling closes the modal form, so the call that opened it returns and the
                    // test can rethrow the failure.
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        /// <summary>Rethrows what the action on a wizard threw.</summary>
        private void ThrowIfFailed()
        {
            if (_failure != null)
                throw new Exception("The wizard failed", _failure);
        }

        /// <summary>Lets the window work until the condition holds; false if it did not within 20 seconds.</summary>
        private static bool Pump(Func<bool> condition)
        {
            // The condition gets up to 20 seconds, with messages processed and a 50 ms pause
            // between checks.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// Searches depth first, yielding each control before its descendants; the parent itself is
        /// never yielded.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in Find<T>(child))
                    yield return found;
            }
        }

        /// <summary>A loopback address the service's default port is free on.</summary>
        private static string FreeNode()
        {
            Random random = new Random();
            for (;;)
            {
                string node = "127.0.30." + random.Next(1, 255);
                try
                {
                    // Binding succeeds only if the port is free at that address; otherwise another
                    // random address is tried, with no limit on tries.
                    TcpListener probe = new TcpListener(IPAddress.Parse(node), CacheConfigManager.GardaRiaTcpPort);
                    probe.Start();
                    probe.Stop();
                    return node;
                }
                catch (SocketException)
                {
                }
            }
        }

        public void Dispose()
        {
            _messageBoxes.Dispose();
            // A cluster manager left initialized would carry its connection into the next test.
            if (ClusterManager.Instance != null)
            {
                ClusterManager.Instance.UnInitialize();
                ClusterManager.Instance = null;
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previousConfigHome);
        }
    }
}
