/*
 * These xUnit tests drive the manager's main window through its menus, command ids and private
 * wizard-result methods, against cache services bound to loopback addresses. Each test opens one
 * or more CacheServiceHost instances, then a Manager, and disposes them in reverse, so the window
 * closes while its services still run. Manager pumps the window with a Windows Forms timer that
 * answers message boxes and passes other modal dialogs to a per-test callback. After each command,
 * the test checks the project model, the explorer tree and what the services or their
 * configuration files now hold.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards;
using Xunit;
using NodeType = Alachisoft.GardaRia.ManagerApp.UI.Controls.GardaRiaExplorerControl.NodeType;

namespace Tests
{
    /// <summary>
    /// The jobs of ManagerApp's menus and tree popups, run through the main window against the
    /// stand-in service. ManagerApp reaches every node on port 8250, so each node is an instance on
    /// an address of its own.
    /// </summary>
    public partial class ManagerAppCommandsTests
    {
        private const string Node1 = "127.0.13.1";
        private const string Node2 = "127.0.13.2";
        private const string ClientNode = "127.0.13.3";

        /// <summary>
        /// Only loc2 is chosen, so the project must end with one local cache node holding one
        /// cache, though the wizard listed both.
        /// </summary>
        [Fact]
        public void OpenCacheFromNodeListsTheNodesCachesAndAddsTheChosenOneToTheProject()
        {
            using (new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("loc1", "local-cache", true, Node1), CacheServiceHost.Cache("loc2", "local-cache", false, Node1))))
            using (Manager manager = new Manager())
            {
                List<string> listed = new List<string>();
                int step = 0;
                // The callback runs on every timer tick while the wizard is open, so step
                // remembers how far the wizard has gone and each tick does at most one stage.
                manager.OnDialog = wizard =>
                {
                    ListView caches = Find<ListView>(wizard).FirstOrDefault(list => list.Visible);
                    // Stage 0 types the node address and moves to the next page.
                    if (step == 0)
                    {
                        Find<TextBox>(wizard).Single(box => box.Name == "_txtSelNode").Text = Node1;
                        Find<Button>(wizard).Single(button => button.Text == "&Next >").PerformClick();
                        step++;
                    }
                    else if (step == 1 && caches != null && caches.Items.Count > 0)
                    {
                        listed.AddRange(caches.Items.Cast<ListViewItem>().Select(item => item.Text));
                        caches.Items.Cast<ListViewItem>().Single(item => item.Text == "loc2").Selected = true;
                        step++;
                    }
                    else if (step == 2)
                        Find<Button>(wizard).Single(button => button.Text == "&Finish").PerformClick();
                };
                manager.Menu("&File", "&Open", "Cache From &Node...");

                // The names are sorted before comparing, so the order the wizard lists them in
                // does not matter.
                Assert.Equal(new[] { "loc1", "loc2" }, listed.OrderBy(name => name));
                CacheServerConfig added = AppManager.FindLocalCache("loc2", Node1, RtContextValue.GARDARIA);
                Assert.True(added.IsRegistered);
                // loc2 was declared with false, and once added it is expected to be registered but
                // not running.
                Assert.False(added.IsRunning);
                Assert.Single(AppManager.Document.LocalCacheNodes.Values.Single());
            }
        }

        [Fact]
        public void RemoveClusterUnregistersItFromItsNodesAndTakesItOutOfTheProjectAndTree()
        {
            // One cache string, spanning both nodes, goes into both hosts' configurations, so each
            // node holds the same cluster.
            string clu = CacheServiceHost.Cache("clu", "replicated-server", false, Node1, Node2);
            using (CacheServiceHost host1 = new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(clu)))
            using (CacheServiceHost host2 = new CacheServiceHost(Node2, 8250, CacheServiceHost.Config(clu)))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCluster", Fetch(Node1, "clu"));
                Assert.Equal(new[] { Node1, Node2 }, manager.Tree("Clustered Caches", "clu", "Server Nodes"));

                // The removal asks for confirmation, and the message box is answered Yes.
                manager.Answer = "Yes";
                manager.Execute(CommandIDs.ID_CLUSTER_REMOVE);

                Assert.Empty(AppManager.ClusterMap);
                Assert.Empty(manager.Tree("Clustered Caches"));
                // Fresh connections to each host show that the removal reached both nodes, not
                // only the project.
                Assert.False(host1.Connect().IsCacheRegistered("clu"));
                Assert.False(host2.Connect().IsCacheRegistered("clu"));
            }
        }

        [Fact]
        public void ViewClusterConnectivityTellsHowEachRunningNodeSeesTheOthers()
        {
            // The cluster is declared with true, so both nodes are expected to run it and report
            // each other as connected.
            string clu = CacheServiceHost.Cache("clu", "replicated-server", true, Node1, Node2);
            using (new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(clu)))
            using (new CacheServiceHost(Node2, 8250, CacheServiceHost.Config(clu)))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCluster", Fetch(Node1, "clu"));
                manager.Execute(CommandIDs.ID_CLUSTER_VIEW_CONNECTIVITY);

                // The report ends with the last message box shown, in this exact text, with CR LF
                // line breaks and nodes in declaration order.
                Assert.Equal("Connectivity of the clustered cache 'clu':\r\n\r\n" +
                    Node1 + ": Fully connected (connected to " + Node2 + ")\r\n" +
                    Node2 + ": Fully connected (connected to " + Node1 + ")", manager.Messages.Last());
            }
        }

        [Fact]
        public void RemoveCacheUnregistersItWhenAskedAndTakesItOutOfTheProjectAndTree()
        {
            using (CacheServiceHost host = new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("loc1", "local-cache", false, Node1))))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCache", Node1, Fetch(Node1, "loc1"));
                // The cache node is kept to check afterwards that it was detached: a TreeNode
                // taken out of its tree has a null TreeView.
                TreeNode cache = manager.ShowCache(Node1, "loc1");

                manager.Answer = "Yes";
                // The raw command id runs with the cache node selected, and its confirmation is
                // answered Yes.
                manager.Execute(1232);

                // Lookup of the removed cache is expected to throw rather than return null.
                Assert.Throws<Alachisoft.GardaRia.ManagerApp.Exceptions.SettingsNotFoundException>(() => AppManager.FindLocalCache("loc1", Node1, RtContextValue.GARDARIA));
                Assert.Null(cache.TreeView);
                Assert.False(host.Connect().IsCacheRegistered("loc1"));
            }
        }

        [Fact]
        public void RefreshOfAServerShowsTheStatusItsCachesNowHave()
        {
            using (CacheServiceHost host = new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("loc1", "local-cache", true, Node1))))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCache", Node1, Fetch(Node1, "loc1"));
                // The same settings object is checked after the refresh, so the refresh must
                // update it in place.
                CacheServerConfig cache = AppManager.FindLocalCache("loc1", Node1, RtContextValue.GARDARIA);
                Assert.True(cache.IsRunning);
                manager.ShowCache(Node1, "loc1");
                // The cache is stopped straight on the host, behind the manager's back, so only a
                // refresh can show the change.
                host.Connect().StopCache("loc1", null, null, null, false);

                // ShowCache left the cache selected, and its parent is the server node the command
                // is meant to act on.
                manager.Explorer.SelectedNode = manager.Explorer.SelectedNode.Parent;
                manager.Execute(1047);

                Assert.False(cache.IsRunning);
                Assert.True(cache.IsRegistered);
            }
        }

        [Fact]
        public void ShowServerLicenseInfoTellsWhatTheServerHolds()
        {
            // The host has no caches, so ShowCache adds the server and a loc1 node to the tree
            // only to select the server.
            using (new CacheServiceHost(Node1, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                manager.Explorer.SelectedNode = manager.ShowCache(Node1, "loc1").Parent;
                manager.Execute(2500);

                // The message shown last holds the license answer of the node.
                Assert.Equal("No license is installed on " + Node1 + ".", manager.Messages.Last());
            }
        }

        [Fact]
        public void AddClientNodeMakesTheNodeAClientOfTheClusterThatKnowsItsServersAndRemoveClientNodeUndoesIt()
        {
            using (new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, Node1))))
            using (CacheServiceHost client = new CacheServiceHost(ClientNode, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCluster", Fetch(Node1, "clu"));
                // The client node's own host gets a client.ncconf in its data folder once the
                // cluster is made known to it.
                manager.Call("AddClientNode", "clu", ClientNode, RtContextValue.GARDARIA);

                Assert.Equal(new[] { ClientNode }, manager.Tree("Clustered Caches", "clu", "Client Nodes"));
                Assert.Equal(ClientNode, AppManager.FindCluster("clu").ClientNodes.NodesList.Single().Name);
                string clientConfig = Path.Combine(client.DataFolder, "client.ncconf");
                // The file is written some time after the call, so the test pumps messages until
                // it exists and names the server node.
                manager.WaitFor(() => File.Exists(clientConfig) && File.ReadAllText(clientConfig).Contains(Node1));
                Assert.Contains("<cache id=\"clu\"", File.ReadAllText(clientConfig));

                // A cluster with a client node but no client cache resets without an error.
                manager.WaitFor(() => AppManager.Document.ClientNodesMap.Count == 1);
                // The reset runs only after the project's client node map holds the node, so the
                // command sees the client node.
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu");
                manager.Execute(CommandIDs.ID_CLUSTER_RESET_CONFIGURATION);
                Assert.Empty(Shown(manager));

                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Client Nodes", ClientNode);
                manager.Answer = "Yes";
                // Removal from the node's popup asks for confirmation, answered Yes, and must also
                // take the cache entry out of client.ncconf.
                manager.Execute(1144);

                Assert.Empty(manager.Tree("Clustered Caches", "clu", "Client Nodes"));
                Assert.DoesNotContain("<cache id=\"clu\"", File.ReadAllText(clientConfig));

                // Remove Node on the Cluster toolbar takes a client node out the same way.
                manager.Call("AddClientNode", "clu", ClientNode, RtContextValue.GARDARIA);
                // The entry must be back in the file before the second removal, or the absence
                // check below would prove nothing.
                manager.WaitFor(() => File.ReadAllText(clientConfig).Contains("<cache id=\"clu\""));
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Client Nodes", ClientNode);
                manager.Execute(1023);
                Assert.Empty(manager.Tree("Clustered Caches", "clu", "Client Nodes"));
                Assert.DoesNotContain("<cache id=\"clu\"", File.ReadAllText(clientConfig));
            }
        }

        [Fact]
        public void NewClientCacheIsRegisteredOnTheClientNodesAndDisableOnAllTakesItOutOfTheirConfiguration()
        {
            using (new CacheServiceHost(Node1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, Node1))))
            using (CacheServiceHost client = new CacheServiceHost(ClientNode, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCluster", Fetch(Node1, "clu"));
                manager.Call("AddClientNode", "clu", ClientNode, RtContextValue.GARDARIA);
                string clientConfig = Path.Combine(client.DataFolder, "client.ncconf");
                manager.WaitFor(() => File.Exists(clientConfig) && File.ReadAllText(clientConfig).Contains(Node1));

                // The creation dialog is closed once every node has answered.
                manager.OnDialog = dialog => Find<Button>(dialog).Where(button => button.Text == "Close" && button.Enabled).ToList().ForEach(button => button.PerformClick());
                // The new client cache and its client entry share the id cc, which links the two
                // in the client configuration.
                CacheServerConfig cache = new CacheServerConfig();
                cache.Name = "cc";
                cache.CacheType = "client-cache";
                Alachisoft.GardaRia.Management.ClientConfiguration.Dom.CacheConfiguration entry = new Alachisoft.GardaRia.Management.ClientConfiguration.Dom.CacheConfiguration();
                entry.ClientCacheId = "cc";
                manager.Call("CreateClientCache", "clu", cache, entry);

                // Registration is checked on the client host itself, not on the server node.
                Assert.True(client.Connect().IsCacheRegistered("cc"));
                Assert.Equal(new[] { "cc" }, manager.Tree("Clustered Caches", "clu", "Client Caches"));
                Assert.Contains("client-cache-id=\"cc\"", File.ReadAllText(clientConfig));

                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Client Nodes");
                // The command runs on the Client Nodes group as a whole, not on a single node.
                manager.Execute(1149);

                Assert.Equal(Alachisoft.GardaRia.Common.Enum.ClientNodeStatus.Unregistered, AppManager.FindCluster("clu").ClientNodes.NodesList.Single().Status);
                // The client entry stays in the file, but its client cache id is emptied.
                Assert.Contains("client-cache-id=\"\"", File.ReadAllText(clientConfig));
            }
        }

        [Fact]
        public void NewBridgeRegistersItWithItsFirstCacheAndTheCacheNamesTheBridge()
        {
            // ManagerApp reaches bridge servers on their default port.
            string data = Programs.TempDir();
            File.WriteAllText(Path.Combine(data, "config.ncconf"), CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, Node1)));
            // The service is run through the mono runtime, bound to Node1 with cache port 8250,
            // bridge port 8260 and a fresh data folder that already holds the cluster.
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --bind {1} --port 8250 --bridge-port 8260 --data \"{2}\"",
                Path.Combine(Programs.BinDir, "CacheService.exe"), Node1, data));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process service = Process.Start(info))
            {
                try
                {
                    // ReadLine blocks until the service prints its first line, which must say it
                    // is listening before the manager may connect.
                    Assert.Contains("listening", service.StandardOutput.ReadLine());
                    using (Manager manager = new Manager())
                    {
                        BridgeConfiguration bridge = new BridgeConfiguration();
                        bridge.ID = "br";
                        // The single bridge node is also the active one.
                        bridge.BridgeNodes = bridge.BridgeActive = Node1;
                        bridge.BridgePort = 9900;
                        bridge.Topology = "active-active";
                        // The cluster's settings are fetched from the node, as a wizard would pass
                        // them.
                        manager.Call("CreateBridge", bridge, Fetch(Node1, "clu"));

                        NCBridgeRPCService bridgeService = new NCBridgeRPCService(Node1);
                        // The bridge is read back from the service with a 30 second timeout, and
                        // it must hold exactly one target cache.
                        TargetCacheCofiguration target = bridgeService.GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeConfiguration("br").TargetCacheConfig.Single();
                        Assert.Equal("clu", target.CacheID);
                        // The first cache given to the bridge becomes its master and is active.
                        Assert.True(target.IsMaster);
                        Assert.Equal("active", target.Status);
                        // The bridge id must be in both the node's stored settings and the
                        // project's cluster.
                        Assert.Equal("br", Fetch(Node1, "clu").Bridge.Id);
                        Assert.Equal("br", AppManager.FindCluster("clu").Bridge.Id);
                    }
                }
                finally
                {
                    // The process is killed even when an assertion fails, so it cannot outlive the
                    // test.
                    service.Kill();
                }
            }
        }

        /// <summary>
        /// The main window as Application.Main shows it, with a new project. Each message box it
        /// shows is answered with <see cref="Answer"/> (or OK) and its text kept; any other dialog
        /// is handed to <see cref="OnDialog"/>, again and again while it stays open.
        /// </summary>
        private sealed class Manager : IDisposable
        {
            /// <summary>
            /// Manager wraps one main window for the whole test; the tests also read the project
            /// through the static AppManager.
            /// </summary>
            public readonly MainFrame Form;
            public readonly List<string> Messages = new List<string>();
            public string Answer = "OK";
            public Action<Form> OnDialog;
            /// <summary>
            /// This is a Windows Forms timer, so it ticks on the UI thread, including inside the
            /// message loop a modal dialog runs, and that is how open dialogs get handled while the
            /// code that showed them is still blocked.
            /// </summary>
            private readonly Timer _timer = new Timer();
            /// <summary>
            /// This guard keeps the dialog callback from starting again while it runs; a click
            /// inside it can pump messages and fire another tick.
            /// </summary>
            private bool _inDialog;

            public Manager()
            {
                Alachisoft.GardaRia.ManagerApp.Application.Splash.BeginSplash();
                AppOptions.Refresh();
                Form = new MainFrame();
                _timer.Interval = 100;
                _timer.Tick += delegate
                {
                    // The open forms are copied to an array first, because answering a dialog
                    // closes it and changes the collection.
                    foreach (Form open in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // Message boxes are found by type name, and their text and button fields
                        // are private, so both are read through reflection.
                        if (open.GetType().Name == "MessageBoxForm")
                        {
                            Messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                            // Unused slots in the button array are null and are dropped, and the
                            // mnemonic & is removed before comparing with Answer, so Yes matches
                            // &Yes.
                            Button[] buttons = ((Button[])open.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open)).Where(b => b != null).ToArray();
                            (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == Answer) ?? buttons[0]).PerformClick();
                        }
                        else if (open != Form && open.Modal && OnDialog != null && !_inDialog)
                        {
                            // An exception from the callback is recorded in Messages and the
                            // dialog is closed, so a failing callback cannot leave a modal dialog
                            // blocking the test.
                            _inDialog = true;
                            try { OnDialog(open); }
                            catch (Exception e) { Messages.Add(e.ToString()); open.Close(); }
                            finally { _inDialog = false; }
                        }
                    }
                };
                _timer.Start();
                // The window is shown and its pending messages handled before the first command,
                // so it is fully set up when commands arrive.
                Form.Show();
                System.Windows.Forms.Application.DoEvents();
                // A new project starts every test from an empty project.
                Execute(CommandIDs.ID_FILE_NEW_PROJECT);
            }

            public GardaRiaExplorerControl Explorer
            {
                // The explorer is searched for anew on each access, and Single throws unless the
                // window holds exactly one.
                get { return Find<GardaRiaExplorerControl>(Form).Single(); }
            }

            /// <summary>Runs a command as its menu item, toolbar button or tree popup item does.</summary>
            public void Execute(int id)
            {
                Call("ExecuteCommand", id);
            }

            /// <summary>Calls the member of the main window that takes a wizard's result.</summary>
            public void Call(string member, params object[] args)
            {
                // Methods are matched by name and parameter count only, so an unknown name or two
                // overloads of the same count makes Single throw; exceptions from the member come
                // back wrapped in TargetInvocationException.
                typeof(MainFrame).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Single(method => method.Name == member && method.GetParameters().Length == args.Length)
                    .Invoke(Form, args);
            }

            public void Menu(params string[] path)
            {
                // Texts must match exactly, & mnemonics included, as in "&File".
                ToolStripItemCollection items = Form.Controls.OfType<MenuStrip>().Single().Items;
                ToolStripMenuItem item = null;
                foreach (string text in path)
                {
                    item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                    // Each level is opened before its items are searched, as a user would open
                    // them; an empty path leaves item null and the final click throws.
                    item.ShowDropDown();
                    items = item.DropDownItems;
                }
                item.PerformClick();
            }

            /// <summary>The explorer's node at the given path of names.</summary>
            public TreeNode Node(params string[] path)
            {
                // An empty path returns the root, and a missing name makes the next step or the
                // caller throw on a null node.
                TreeNode node = Explorer.RootNode;
                foreach (string name in path)
                    node = FindNode(node.Nodes, name);
                return node;
            }

            /// <summary>The names of the children of the explorer's node at the given path of names.</summary>
            public string[] Tree(params string[] path)
            {
                return Node(path).Nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
            }

            /// <summary>
            /// Selects a cache of a server below the explorer's Caches group; the explorer shows the
            /// caches of the project, so the server and the cache are added only when the project
            /// holds no such cache.
            /// </summary>
            public TreeNode ShowCache(string server, string cacheId)
            {
                // Nodes added here carry a tag of the explorer's own node type and name, so
                // commands run on them treat them as real server and cache nodes.
                TreeNode caches = FindNode(Explorer.RootNode.Nodes, "Caches");
                TreeNode node = FindNode(caches.Nodes, server) ?? Add(caches.Nodes, NewNode(NodeType.CACHE_NODE, server));
                TreeNode cache = FindNode(node.Nodes, cacheId) ?? Add(node.Nodes, NewNode(NodeType.LOCAL_CACHE, cacheId));
                Explorer.SelectedNode = cache;
                return cache;
            }

            /// <summary>Lets the window handle its messages until the condition holds (at most 20 s).</summary>
            public void WaitFor(Func<bool> condition)
            {
                // The wait ends after 20 seconds, and the final assert checks the condition once
                // more so a late success still passes.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (!condition() && DateTime.Now < end)
                {
                    // Handling messages between checks lets timers and UI callbacks run, which is
                    // what the awaited change may depend on.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.True(condition());
            }

            /// <summary>
            /// Closes the window, and lets the service clients it left behind release their
            /// connections while the services still run (each asks its server on finalization).
            /// </summary>
            public void Dispose()
            {
                // Any message box raised while the window closes is answered No instead of OK.
                Answer = "No";
                Form.Close();
                _timer.Stop();
                Form.Dispose();
                // Collecting and waiting for finalizers here runs the left-over clients' cleanup
                // before the service hosts, disposed after Manager, shut down.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            private static TreeNode NewNode(NodeType type, string name)
            {
                TreeNode node = new TreeNode(name);
                // The tag uses the same runtime context value that the tests pass to the lookup
                // methods.
                node.Tag = new GardaRiaExplorerControl.NodeTag(type, name, RtContextValue.GARDARIA);
                return node;
            }

            private static TreeNode Add(TreeNodeCollection nodes, TreeNode node)
            {
                nodes.Add(node);
                return node;
            }

            private static TreeNode FindNode(TreeNodeCollection nodes, string name)
            {
                // The first child with the exact text is returned, or null when none matches,
                // which ShowCache uses to decide whether to add one.
                return nodes.Cast<TreeNode>().FirstOrDefault(node => node.Text == name);
            }
        }

        /// <summary>A cache's settings as a node holds them, read as the wizards read them.</summary>
        private static CacheServerConfig Fetch(string node, string cacheId)
        {
            // A new service connection is opened for each fetch and disposed once the settings are
            // returned.
            using (GardaRiaService service = new GardaRiaService(node))
                return service.FetchCacheSettings(cacheId);
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            // The search goes depth first over all descendants, giving a match before the controls
            // inside it, and it never returns the parent itself.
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
