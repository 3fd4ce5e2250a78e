/*
 * Starts the main frame in the same order the program's entry does and checks its top-level menus.
 * It then puts a replicated cluster into the shared document and the explorer, and shows that File
 * > New > Project empties both. Showing the window raises a message box about the runner's
 * arguments, so a timer closes any such box every 100 ms to keep the test from blocking. Find
 * walks the control tree to locate controls by type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Xunit;

namespace Tests
{
    public class ManagerAppTests
    {
        [Fact]
        public void MainWindowShowsItsMenusAndFileNewProjectEmptiesTheExplorer()
        {
            // As Application.Main starts it: the splash, the options, then the main window (its
            // background usage report is left out).
            Alachisoft.GardaRia.ManagerApp.Application.Splash.BeginSplash();
            // Options are loaded before the frame is built, because AppOptions is static and the
            // frame reads it as it starts.
            AppOptions.Refresh();
            using (MainFrame form = new MainFrame())
            using (Timer okButton = new Timer())
            {
                // The runner's arguments reach the window as a project to open; the message that it
                // is none is acknowledged as a user would.
                okButton.Interval = 100;
                okButton.Tick += delegate
                {
                    // Boxes are matched by type name, and the list is copied with ToArray before
                    // closing, because each Close changes OpenForms while it is being enumerated.
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                        box.Close();
                };
                okButton.Start();
                form.Show();
                // Pumps the queue so Show and its layout finish before the menus are read.
                System.Windows.Forms.Application.DoEvents();

                MenuStrip menuBar = form.Controls.OfType<MenuStrip>().Single();
                Assert.Equal(new[] { "&File", "&View", "&Cluster", "C&ache", "&Tools", "&Security", "&Help" },
                    menuBar.Items.OfType<ToolStripMenuItem>().Select(item => item.Text));

                // A project that holds a clustered cache.
                CacheServerConfig cache = new CacheServerConfig();
                cache.Name = "demo";
                cache.Cluster = new Cluster();
                cache.Cluster.Topology = "replicated-server";
                // The cluster goes into both the document and, through RefreshCluster, the tree,
                // so the reset below has to clear both to pass.
                AppManager.Document.AddCluster(cache);
                GardaRiaExplorerControl explorer = Find<GardaRiaExplorerControl>(form).Single();
                explorer.RefreshCluster("demo", cache, null, true);
                Assert.NotEmpty(explorer.Nodes);

                ToolStripMenuItem file = menuBar.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "&File");
                ToolStripMenuItem fileNew = file.DropDownItems.OfType<ToolStripMenuItem>().First(item => item.Text == "&New");
                fileNew.DropDownItems.OfType<ToolStripMenuItem>().First(item => item.Text == "&Project").PerformClick();

                // As an opened empty project: the root and its groups, with nothing in them.
                Assert.Equal("Cache Explorer", explorer.Nodes.Cast<TreeNode>().Single().Text);
                Assert.Equal(new[] { "Clustered Caches", "Caches", "Bridges" }, explorer.RootNode.Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.All(explorer.RootNode.Nodes.Cast<TreeNode>(), group => Assert.Empty(group.Nodes));
                // This proves the new project also dropped the cluster from AppManager's map, not
                // only from the tree.
                Assert.Empty(AppManager.ClusterMap);
                Assert.True(explorer.Visible);
                Assert.True(menuBar.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "&View").Available);
                form.Close();
            }
        }

        /// <summary>
        /// Yields matches in depth-first pre-order: each parent comes before its descendants, and
        /// siblings follow Controls order. A match is still searched for nested matches. Evaluation
        /// is lazy, so a caller using Single walks the whole tree.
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
    }
}
