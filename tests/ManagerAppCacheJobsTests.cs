using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ManagerApp's cache jobs against the stand-in service: a project names the caches, the user
    /// picks one in the Cache Explorer and uses the menus.
    /// </summary>
    public class ManagerAppCacheJobsTests
    {
        // The manager reaches every node on the service's default port, so each node is an
        // instance on a loopback address of its own; no two tests share one, as the manager keeps
        // its connection to an address.
        private static readonly string[] Nodes = { "127.0.14.1", "127.0.14.2", "127.0.14.3" };

        [Fact]
        public void ClusterMenuStartsAndStopsTheClusterOnBothNodes()
        {
            string[] nodes = { Nodes[0], Nodes[1] };
            string cache = CacheServiceHost.Cache("democluster", "partitioned-server", false, nodes);
            using (CacheServiceHost first = new CacheServiceHost(nodes[0], CacheConfigManager.GardaRiaTcpPort, CacheServiceHost.Config(cache)))
            using (CacheServiceHost second = new CacheServiceHost(nodes[1], CacheConfigManager.GardaRiaTcpPort, CacheServiceHost.Config(cache)))
            using (MainFrame form = OpenProject("<cluster>" + cache + "</cluster>"))
            {
                Click(form, "democluster");
                Menu(form, "&Cluster", "&Start Cluster");
                Assert.All(AppManager.FindCluster("democluster").Cluster.Nodes.Values, status => Assert.Equal(CacheStatus.Running, status.Status));
                Assert.Equal(CacheStatus.Running, first.Connect().GetCacheStatus("democluster", "").Status);
                Assert.Equal(CacheStatus.Running, second.Connect().GetCacheStatus("democluster", "").Status);

                Menu(form, "&Cluster", "St&op Cluster");
                Assert.All(AppManager.FindCluster("democluster").Cluster.Nodes.Values, status => Assert.Equal(CacheStatus.Registered, status.Status));
                Assert.Equal(CacheStatus.Registered, first.Connect().GetCacheStatus("democluster", "").Status);
                Assert.Equal(CacheStatus.Registered, second.Connect().GetCacheStatus("democluster", "").Status);
                form.Close();
            }
        }

        [Fact]
        public void PoliciesTabEditAppliedReachesTheToolsSide()
        {
            string node = Nodes[2];
            string cache = CacheServiceHost.Cache("mycache", "local-cache", false, node);
            using (CacheServiceHost host = new CacheServiceHost(node, CacheConfigManager.GardaRiaTcpPort, CacheServiceHost.Config(cache)))
            using (MainFrame form = OpenProject("<local-cache node=\"" + node + "\">" + cache + "</local-cache>"))
            {
                Click(form, "mycache");
                Find<NumericUpDown>(form).Single(control => control.Name == "_nudCleanInterval").Value = 45;
                Menu(form, "C&ache", "A&pply Configuration");

                Alachisoft.GardaRia.Config.NewDom.CacheServerConfig stored = host.Connect().GetNewConfiguration("mycache");
                Assert.Equal(45, stored.CacheSettings.Cleanup.Interval);
                form.Close();
            }
        }

        /// <summary>
        /// The main window with a project of the given caches open, as File ▸ Open Project leaves
        /// it: the caches and their state read from the servers, the explorer showing them. Message
        /// boxes are acknowledged as a user would.
        /// </summary>
        private static MainFrame OpenProject(string caches)
        {
            string project = Path.Combine(Programs.TempDir(), "jobs.ncproj");
            File.WriteAllText(project, "<configuration><gardaria-project version=\"1\">" + caches + "</gardaria-project></configuration>");
            Alachisoft.GardaRia.ManagerApp.Application.Splash.BeginSplash();
            AppOptions.Refresh();
            MainFrame form = new MainFrame();
            Timer okButton = new Timer { Interval = 100 };
            okButton.Tick += delegate
            {
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    box.Close();
            };
            form.Disposed += delegate { okButton.Dispose(); };
            okButton.Start();
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            typeof(MainFrame).GetMethod("LoadDocument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { project });
            return form;
        }

        /// <summary>Scrolls to the explorer's node of the given name and clicks it, which opens its view.</summary>
        private static void Click(MainFrame form, string name)
        {
            GardaRiaExplorerControl explorer = Find<GardaRiaExplorerControl>(form).Single();
            explorer.ExpandAll();
            TreeNode node = All(explorer.Nodes).First(n => n.Text == name);
            node.EnsureVisible();
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(explorer, new object[] { click });
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Opens a menu of the menu bar and clicks one of its entries.</summary>
        private static void Menu(MainFrame form, string menu, string entry)
        {
            ToolStripMenuItem popup = form.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == menu);
            popup.ShowDropDown();
            ToolStripMenuItem item = popup.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == entry);
            Assert.True(item.Enabled, entry + " is disabled");
            item.PerformClick();
            popup.HideDropDown();
            System.Windows.Forms.Application.DoEvents();
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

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
    }
}
