using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Xunit;
using NodeType = Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl.NodeType;

namespace Tests
{
    /// <summary>
    /// The Cache Explorer of the main window shows what an opened project holds, against the stand-in
    /// service on a loopback address of its own (the manager reaches a node on the default port).
    /// </summary>
    public class ManagerAppExplorerTests
    {
        private const string Node = "127.0.0.61";
        private const string LocalCache = "<cache-config><cache-settings name=\"loc\" auto-start=\"False\"><cache-topology topology=\"local-cache\"/></cache-settings>" +
            "<cache-deployment><servers><server-node ip=\"" + Node + "\"/></servers></cache-deployment></cache-config>";
        private const string Bridge = "<bridge-config id=\"br\" bridge-nodes=\"" + Node + "\" bridge-active=\"" + Node + "\" topology=\"active-passive\">" +
            "<target-cache cache-id=\"clus\" is-master=\"True\" is-connected=\"True\" status=\"active\"/></bridge-config>";

        [Fact]
        public void AnOpenedProjectShowsItsCachesAndBridges()
        {
            using (CacheServiceHost host = new CacheServiceHost(Node, 8250, CacheServiceHost.Config(LocalCache)))
            using (MainFrame form = OpenProject())
            {
                TreeNode root = Explorer(form).RootNode;
                Child(Child(Child(root, NodeType.CACHES, "Caches"), NodeType.CACHE_NODE, Node), NodeType.LOCAL_CACHE, "loc");
                TreeNode bridge = Child(Child(root, NodeType.BRIDGES, "Bridges"), NodeType.BRIDGE, "br");
                Child(Child(bridge, NodeType.BRIDGE_CACHES, "Bridge Caches"), NodeType.BRIDGE_CACHE_NODE, "clus");
                Child(Child(bridge, NodeType.BRIDGE_SERVER_NODES, "Bridge Nodes"), NodeType.BRIDGE_NODE, Node);
                form.Close();
            }
        }

        [Fact]
        public void StartingACacheFromTheCacheMenuChangesItsIcon()
        {
            using (CacheServiceHost host = new CacheServiceHost(Node, 8250, CacheServiceHost.Config(LocalCache)))
            using (MainFrame form = OpenProject())
            {
                GardaRiaExplorerControl explorer = Explorer(form);
                TreeNode cache = Child(Child(Child(explorer.RootNode, NodeType.CACHES, "Caches"), NodeType.CACHE_NODE, Node), NodeType.LOCAL_CACHE, "loc");
                // A local cache's icons: 13 stopped, 14 running.
                Assert.Equal(13, cache.ImageIndex);

                explorer.SelectedNode = cache;
                MenuStrip menuBar = form.Controls.OfType<MenuStrip>().Single();
                // Opening a menu brings the menus in line with the selection: the Cache menu shows.
                menuBar.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "&File").ShowDropDown();
                ToolStripMenuItem cacheMenu = menuBar.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "C&ache");
                cacheMenu.ShowDropDown();
                cacheMenu.DropDownItems.OfType<ToolStripMenuItem>().First(item => item.Text == "&Start Cache").PerformClick();

                Assert.Equal(14, cache.ImageIndex);
                form.Close();
            }
        }

        /// <summary>
        /// The main window with a project of a local cache and a bridge opened, as File ▸ Open Project
        /// opens the file chosen in its dialog.
        /// </summary>
        private static MainFrame OpenProject()
        {
            string file = Path.Combine(Programs.TempDir(), "explorer.ncproj");
            File.WriteAllText(file, "<configuration><gardaria-project version=\"1\"><local-cache node=\"" + Node + "\">" + LocalCache + "</local-cache>" +
                "<bridge id=\"br\">" + Bridge + "</bridge></gardaria-project></configuration>");

            Alachisoft.GardaRia.ManagerApp.Application.Splash.BeginSplash();
            AppOptions.Refresh();
            MainFrame form = new MainFrame();
            // The runner's arguments reach the window as a project to open; the message that it is
            // none is acknowledged as a user would.
            Timer okButton = new Timer();
            okButton.Interval = 100;
            okButton.Tick += delegate
            {
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    box.Close();
            };
            form.Disposed += delegate { okButton.Dispose(); };
            okButton.Start();
            form.Show();
            System.Windows.Forms.Application.DoEvents();

            typeof(MainFrame).GetMethod("OpenProject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { file });
            return form;
        }

        private static GardaRiaExplorerControl Explorer(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                GardaRiaExplorerControl found = child as GardaRiaExplorerControl ?? Explorer(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The child of the node with the given text; its tag must be of the given type.</summary>
        private static TreeNode Child(TreeNode parent, NodeType type, string text)
        {
            TreeNode child = parent.Nodes.Cast<TreeNode>().Single(node => node.Text == text);
            Assert.Equal(type, ((GardaRiaExplorerControl.NodeTag)child.Tag).Type);
            return child;
        }
    }
}
