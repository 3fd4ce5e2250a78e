using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ManagerApp's jobs on clustered caches, caches, server nodes and the configuration tabs,
    /// through the main window against the stand-in service.
    /// </summary>
    public partial class ManagerAppCommandsTests
    {
        /// <summary>
        /// The three nodes share one port and differ only by address, so each server node name in
        /// the project maps to its own service process.
        /// </summary>
        private const string Server1 = "127.0.23.1";
        private const string Server2 = "127.0.23.2";
        private const string Server3 = "127.0.23.3";

        [Fact]
        public void NewClusteredCacheWizardRegistersTheCacheOnItsNodesAndStartsItWhenAsked()
        {
            // Both hosts start with an empty configuration, so the cache they end up holding can
            // only come from the wizard registering it.
            using (CacheServiceHost host1 = new CacheServiceHost(Server1, 8250, CacheServiceHost.Config()))
            using (CacheServiceHost host2 = new CacheServiceHost(Server2, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                // A new dictionary is built on every call, so each wizard page gets a fresh set of
                // actions. The page that shows a control fills it; a page that shows none of them
                // is only moved on.
                manager.OnDialog = wizard => Step(wizard, new Dictionary<string, Action<Control>>
                {
                    { "_clusterId", box => box.Text = "newclu" },
                    { "_rdoReplicated", radio => ((RadioButton)radio).Checked = true },
                    { "_txtNode", box => AddNodes(wizard, box, Server1, Server2) },
                    { "_chkStartCache", check => ((CheckBox)check).Checked = true },
                });
                manager.Menu("&File", "&New", "&Clustered Cache...");

                // The cluster's Server Nodes branch must list both nodes, in the order AddNodes
                // entered them.
                Assert.Equal(new[] { Server1, Server2 }, manager.Tree("Clustered Caches", "newclu", "Server Nodes"));
                foreach (CacheServiceHost host in new[] { host1, host2 })
                {
                    Assert.Equal(CacheStatus.Running, host.Connect().GetCacheStatus("newclu", "").Status);
                    // Ticking the replicated radio button must reach both data folders as the
                    // replicated topology, and each folder's file must name the second node.
                    string config = File.ReadAllText(Path.Combine(host.DataFolder, "config.ncconf"));
                    Assert.Contains("topology=\"replicated-server\"", config);
                    Assert.Contains("<server-node ip=\"" + Server2 + "\"", config);
                }
                // Besides each service reporting Running, the project's own model must also hold
                // the cluster as running, because the wizard's start box was ticked.
                Assert.True(AppManager.FindCluster("newclu").IsRunning);
            }
        }

        [Fact]
        public void ServerNodeAddedToAClusterFromItsNodeIsRegisteredThereAndRemovingItUnregistersIt()
        {
            // Only the first two hosts register clu; the third host starts empty, so the node that
            // is added later has something to register.
            string clu = CacheServiceHost.Cache("clu", "partitioned-server", false, Server1, Server2);
            using (CacheServiceHost host1 = new CacheServiceHost(Server1, 8250, CacheServiceHost.Config(clu)))
            using (CacheServiceHost host2 = new CacheServiceHost(Server2, 8250, CacheServiceHost.Config(clu)))
            using (CacheServiceHost host3 = new CacheServiceHost(Server3, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                // Add Existing Clustered Cache: the node, then the cluster it lists.
                manager.OnDialog = wizard =>
                {
                    // The wizard's cluster list becomes visible only after a node has been given.
                    // Until the list appears, clusters is null and the node step below runs.
                    ListView clusters = Find<ListView>(wizard).FirstOrDefault(list => list.Visible);
                    if (clusters != null && clusters.SelectedItems.Count == 0)
                    {
                        // While the list shows no selection, this call only selects the first
                        // listed cluster and returns without moving on. A later call finds the
                        // selection and steps past the page.
                        if (clusters.Items.Count > 0) clusters.Items[0].Selected = true;
                        return;
                    }
                    Step(wizard, new Dictionary<string, Action<Control>> { { "_txtSelNode", box => box.Text = Server1 } });
                };
                // Only the clusters Server1 lists are offered, and the tree must then hold both of
                // clu's nodes.
                manager.Execute(CommandIDs.ID_FILE_OPEN_CLUSTER);
                Assert.Equal(new[] { Server1, Server2 }, manager.Tree("Clustered Caches", "clu", "Server Nodes"));

                // The cluster's view stays open across the node changes, and its edits are applied.
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu");
                manager.Call("ShowView", manager.Node("Clustered Caches", "clu"));
                // The control is looked up once. Setting it after the node changes therefore
                // checks that this same control still feeds the apply, because the view was not
                // rebuilt.
                NumericUpDown timeout = Find<NumericUpDown>(manager.Form).Single(control => control.Name == "_nudOpTimeout");
                manager.OnDialog = wizard => Step(wizard, new Dictionary<string, Action<Control>> { { "_txtSelNode", box => box.Text = Server3 } });
                manager.Menu("&Cluster", "&Add Server Node...");
                Assert.Equal(new[] { Server1, Server2, Server3 }, manager.Tree("Clustered Caches", "clu", "Server Nodes"));
                // Adding the node must register clu on the third service and write the new node
                // into the first host's file.
                Assert.True(host3.Connect().IsCacheRegistered("clu"));
                Assert.Contains(Server3, File.ReadAllText(Path.Combine(host1.DataFolder, "config.ncconf")));
                timeout.Value = 90;
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                // The apply is read back from the new member, which shows that it now receives the
                // cluster's edits.
                Assert.Equal(90, Fetch(Server3, "clu").Cluster.OpTimeout);

                // A registered node that does not run the cache is taken out without a question.
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Server Nodes", Server3);
                // The command numbered 1023, run with the third node selected and no Answer set,
                // takes the node out of the tree and out of both services' registrations.
                manager.Execute(1023);
                Assert.Equal(new[] { Server1, Server2 }, manager.Tree("Clustered Caches", "clu", "Server Nodes"));
                Assert.False(host3.Connect().IsCacheRegistered("clu"));
                Assert.DoesNotContain(Server3, File.ReadAllText(Path.Combine(host2.DataFolder, "config.ncconf")));
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu");
                timeout.Value = 80;
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                Assert.Equal(80, Fetch(Server1, "clu").Cluster.OpTimeout);

                // One that runs it is stopped first, forcefully on Yes.
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu");
                // The cluster is started so that the next removal hits a node that runs the cache,
                // which raises the stop question checked below.
                manager.Execute(CommandIDs.ID_CLUSTER_START);
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Server Nodes", Server2);
                manager.Answer = "Yes";
                manager.Execute(1023);
                Assert.Equal(new[] { Server1 }, manager.Tree("Clustered Caches", "clu", "Server Nodes"));
                Assert.False(host2.Connect().IsCacheRegistered("clu"));
                // After the removal, the configuration fetched from the first server must list one
                // node only.
                Assert.Single(Fetch(Server1, "clu").Cluster.Nodes);
                // The forceful-or-graceful question must be the only message shown in the whole
                // test; the earlier removal of a node that was not running asked nothing.
                Assert.Equal(new[] { "'clu' is running on the node '" + Server2 + "'. Cache will be stopped before it is removed from cluster.\r\n\nTo forcefully stop cache, press 'Yes' or press 'No' to stop it gracefully. " }, Shown(manager));
            }
        }

        [Fact]
        public void NewCacheWizardCreatesTheCacheAndTheCacheMenuStartsClearsAndStopsIt()
        {
            using (CacheServiceHost host = new CacheServiceHost(Server1, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                // The node page takes the server and a later page the cache name; every other page
                // is passed with Next or Finish.
                manager.OnDialog = wizard => Step(wizard, new Dictionary<string, Action<Control>>
                {
                    { "_txtSelNode", box => box.Text = Server1 },
                    { "_cacheId", box => box.Text = "loc" },
                });
                manager.Menu("&File", "&New", "C&ache...");
                Assert.Equal(new[] { "loc" }, manager.Tree("Caches", Server1));
                // The model object is kept, so the IsRunning checks below follow the same object
                // across commands.
                CacheServerConfig cache = AppManager.FindLocalCache("loc", Server1, RtContextValue.GARDARIA);
                Assert.False(cache.IsRunning);
                Assert.Contains("<cache-settings name=\"loc\"", File.ReadAllText(Path.Combine(host.DataFolder, "config.ncconf")));

                manager.Explorer.SelectedNode = manager.Node("Caches", Server1, "loc");
                manager.Execute(CommandIDs.ID_CACHE_START);
                Assert.True(cache.IsRunning);
                Assert.Equal(CacheStatus.Running, host.Connect().GetCacheStatus("loc", "").Status);
                // The command numbered 1231 raises the confirmation checked at the end of the
                // test, and Yes agrees to it.
                manager.Answer = "Yes";
                manager.Execute(1231);
                // A graceful stop must leave the cache registered but not running, both in the
                // model and on the service.
                manager.Execute(CommandIDs.ID_CACHE_GRACEFULSTOP);
                Assert.False(cache.IsRunning);
                Assert.Equal(CacheStatus.Registered, host.Connect().GetCacheStatus("loc", "").Status);
                manager.Execute(CommandIDs.ID_CACHE_RESTART);
                Assert.Equal(CacheStatus.Running, host.Connect().GetCacheStatus("loc", "").Status);
                manager.Execute(CommandIDs.ID_CACHE_STOP);
                Assert.Equal(CacheStatus.Registered, host.Connect().GetCacheStatus("loc", "").Status);
                // Only the confirmation is expected; start, the stops and restart raise no message
                // box.
                Assert.Equal(new[] { "Do you really want to empty the cache?" }, Shown(manager));
            }
        }

        [Fact]
        public void LocalCacheMadeInProcInItsViewShowsItsInProcGroupOnceApplied()
        {
            using (new CacheServiceHost(Server1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("loc", "local-cache", false, Server1))))
            using (Manager manager = new Manager())
            {
                // The cache is added straight into the project from the configuration fetched from
                // the server, skipping the wizard.
                manager.Call("AddExistingCache", Server1, Fetch(Server1, "loc"));
                TreeNode cache = manager.Node("Caches", Server1, "loc");
                // Before the change, the cache node has no children.
                Assert.Empty(manager.Tree("Caches", Server1, "loc"));
                manager.Explorer.SelectedNode = cache;
                manager.Call("ShowView", cache);
                Find<ComboBox>(manager.Form).Single(control => control.Name == "_cmbIsolationLevel").SelectedItem = "InProc";
                manager.Execute(CommandIDs.ID_CACHE_APPLY_CONFIGURATION);
                Assert.True(Fetch(Server1, "loc").InProc);
                // Once the InProc setting has been applied and stored, the cache node shows
                // exactly one child for its in-process group.
                Assert.Equal(new[] { "InProc Instances" }, manager.Tree("Caches", Server1, "loc"));
            }
        }

        [Fact]
        public void ClusterTabEditsAreAppliedToEveryNodeResetAndHotAppliedWhileItRuns()
        {
            // A data-sharing section with one class is inserted ahead of the topology, so the
            // cluster starts with a shared type for the Data Sharing tab to show.
            string clu = CacheServiceHost.Cache("clu", "partitioned-server", false, Server1, Server2)
                .Replace("<cache-topology", "<data-sharing><type><class><attribute name=\"orderId\"/></class></type></data-sharing><cache-topology");
            using (CacheServiceHost host1 = new CacheServiceHost(Server1, 8250, CacheServiceHost.Config(clu)))
            using (CacheServiceHost host2 = new CacheServiceHost(Server2, 8250, CacheServiceHost.Config(clu)))
            using (Manager manager = new Manager())
            {
                TabControl tabs = OpenClusterView(manager);
                // Looks across the whole form; names on different tabs must not collide for Single
                // to succeed.
                Func<string, Control> c = name => Find<Control>(manager.Form).Single(control => control.Name == name);
                // The Data Sharing tab shows the cluster's shared type once the view is loaded.
                Tab(tabs, "Data Sharing");
                Assert.Single(((TreeView)c("_tvTypes")).Nodes);
                Tab(tabs, "Cluster Settings");
                ((NumericUpDown)c("_nudOpTimeout")).Value = 90;
                ((NumericUpDown)c("_nudPort")).Value = 7900;
                Tab(tabs, "Auto Load Balancing");
                ((CheckBox)c("_chkEnableBalancing")).Checked = true;
                ((NumericUpDown)c("_nudInterval")).Value = 45;
                Tab(tabs, "Options");
                ((CheckBox)c("_chkItemAdd")).Checked = true;
                ((CheckBox)c("_chkLogging")).Checked = true;
                Tab(tabs, "Alerts");
                ((CheckBox)c("_chkbxEmailNotifications")).Checked = true;
                c("_txtbxSMTPServer").Text = "smtp.example";
                c("_txtbxSenderEmail").Text = "cache@example";
                c("_txtToRecipients").Text = "admin@example";
                ((CheckBox)c("_chkbxCacheStart")).Checked = true;
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);

                foreach (CacheServiceHost host in new[] { host1, host2 })
                {
                    string config = File.ReadAllText(Path.Combine(host.DataFolder, "config.ncconf"));
                    Assert.Contains("operation-timeout=\"90sec\"", config);
                    Assert.Contains("tcp-port=\"7900\"", config);
                    // The test never sets the threshold, so 60% is what the applied tab writes for
                    // it beside the edited interval.
                    Assert.Contains("<auto-load-balancing enabled=\"True\" auto-balancing-threshold=\"60%\" auto-balancing-interval=\"45sec\" />", config);
                    Assert.Contains("<notifications item-add=\"True\"", config);
                    Assert.Contains("<logging enable-logs=\"True\" trace-errors=\"True\"", config);
                    Assert.Contains("smtp-server=\"smtp.example\"", config);
                    Assert.Contains("<recipient id=\"admin@example\" />", config);
                    Assert.Contains("<alerts-types cache-start=\"True\"", config);
                }
                // The statistics interval, left alone on the tab, stays as the nodes held it (unset).
                Assert.Equal(0, Fetch(Server1, "clu").Cluster.StatsRepInterval);

                ((NumericUpDown)c("_nudOpTimeout")).Value = 120;
                // The reset discards the unapplied 120 and returns the box to the last applied 90.
                manager.Execute(CommandIDs.ID_CLUSTER_RESET_CONFIGURATION);
                Assert.Equal(90, ((NumericUpDown)c("_nudOpTimeout")).Value);

                // The cluster is started so that the hot apply below runs against a running
                // cluster.
                manager.Execute(CommandIDs.ID_CLUSTER_START);
                Tab(tabs, "Policies");
                ((NumericUpDown)c("_nudCleanInterval")).Value = 33;
                manager.Execute(CommandIDs.ID_CLUSTER_HOT_APPLY_CONFIGURATION);
                Assert.Equal(33, Fetch(Server2, "clu").Cleanup.Interval);
                // A hot apply changes the second node's stored cleanup interval while that node
                // keeps running.
                Assert.Equal(CacheStatus.Running, host2.Connect().GetCacheStatus("clu", "").Status);

                // A cold apply on the running cluster stops it first, forcefully on Yes.
                Tab(tabs, "Cluster Settings");
                ((NumericUpDown)c("_nudOpTimeout")).Value = 80;
                // The cold apply on the running cluster asks whether to stop it first; Yes is the
                // forceful choice, and afterwards both the new timeout and the stopped status are
                // checked.
                manager.Answer = "Yes";
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                Assert.Equal(80, Fetch(Server1, "clu").Cluster.OpTimeout);
                Assert.Equal(CacheStatus.Registered, host1.Connect().GetCacheStatus("clu", "").Status);

                // A configuration a tool has registered since is not overwritten unless the user
                // says so.
                foreach (CacheServiceHost host in new[] { host1, host2 })
                {
                    // Each service's stored configuration is changed directly to 77, outside the
                    // manager, so the servers hold a newer configuration than the project.
                    Alachisoft.GardaRia.Config.NewDom.CacheServerConfig stored = host.Connect().GetNewConfiguration("clu");
                    stored.CacheSettings.CacheTopology.OpTimeout = 77;
                    host.Connect().RegisterCache("clu", stored, null, true, null, null, false);
                }
                ((NumericUpDown)c("_nudOpTimeout")).Value = 70;
                // No to the overwrite question keeps the servers' 77 and drops the 70 typed into
                // the tab.
                manager.Answer = "No";
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                Assert.Equal(77, Fetch(Server1, "clu").Cluster.OpTimeout);
                // The expected texts are the stop question from the earlier cold apply and the
                // overwrite question from the last one, in that order.
                Assert.Equal(new[] { "New configurations will take effect only after the cluster is restarted.\nDo you want to stop the cache now? Yes(Forceful Stop) No(Graceful Stop) Cancel(Don't Stop Now)",
                    "The configuration on the cache servers is newer than the one in this project.\r\nDo you want to overwrite it?" }, Shown(manager));
            }
        }

        [Fact]
        public void ClassesPickedFromAnAssemblyInTheClusterTabsAreAppliedAndTheLoaderDeployed()
        {
            string clu = CacheServiceHost.Cache("clu", "replicated-server", false, Server1, Server2);
            using (CacheServiceHost host1 = new CacheServiceHost(Server1, 8250, CacheServiceHost.Config(clu)))
            using (CacheServiceHost host2 = new CacheServiceHost(Server2, 8250, CacheServiceHost.Config(clu)))
            using (Manager manager = new Manager())
            {
                TabControl tabs = OpenClusterView(manager);
                // The search is limited to the selected tab, since several tabs have a button
                // named _btnAdd.
                Func<string, Control> c = name => Find<Control>(tabs.SelectedTab).Single(control => control.Name == name);

                // Every dialog that opens while the index and serialization classes are added
                // picks IndexedItem, and ticks Name where attributes are offered.
                manager.OnDialog = dialog => Browse(dialog, typeof(IndexedItem), "Name");
                Tab(tabs, "Query Indexes");
                ((Button)c("_btnAdd")).PerformClick();
                // A reset drops the class not yet applied from the tab too.
                Assert.Single(((TreeView)c("_tvwClassAttribs")).Nodes);
                // After the reset, the class added but not yet applied is gone, so it is added
                // again before the apply.
                manager.Execute(CommandIDs.ID_CLUSTER_RESET_CONFIGURATION);
                Assert.Empty(((TreeView)c("_tvwClassAttribs")).Nodes);
                ((Button)c("_btnAdd")).PerformClick();
                Tab(tabs, "Compact Serialization");
                ((Button)c("_btnAdd")).PerformClick();
                Tab(tabs, "Backing Source");
                ((Button)c("_btnAddReadThru")).PerformClick();
                // From here the dialogs pick ItemReader and tick no attribute.
                manager.OnDialog = dialog => Browse(dialog, typeof(ItemReader), null);
                ((Button)c("_btnBrowse")).PerformClick();
                Tab(tabs, "Cache Loader");
                ((CheckBox)c("_chkCacheLoader")).Checked = true;
                ((Button)c("_btnBrowseCacheLoader")).PerformClick();
                Tab(tabs, "Data Sharing");
                ((Button)c("_btnAddType")).PerformClick();
                TreeView types = (TreeView)c("_tvTypes");
                // The first class under the first type is selected, so the Name attribute is added
                // to that class.
                types.SelectedNode = types.Nodes[0].Nodes[0];
                c("_txtAttribute").Text = "Name";
                ((Button)c("_btnAddAttribute")).PerformClick();
                ((Button)c("_btnAddClass")).PerformClick();
                // The attribute typed after _btnAddClass goes to the class that button added, and
                // the last assertion checks for it.
                c("_txtAttribute").Text = "name";
                ((Button)c("_btnAddAttribute")).PerformClick();
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);

                CacheServerConfig applied = Fetch(Server2, "clu");
                // IndexedItem is nested, so its FullName joins the outer class with '+'; the
                // stored class names use '.' instead.
                string indexed = typeof(IndexedItem).FullName.Replace("+", ".");
                Assert.Equal(indexed, applied.QueryIndices.Classes.Single().Name);
                Assert.Equal("Name", applied.QueryIndices.Classes.Single().Attributes.Single().Name);
                Assert.Equal(indexed, applied.CompactSerialization.ClassList.Single().Name);
                // The read-thru provider is compared with the FullName exactly as reflection gives
                // it.
                Assert.Equal(typeof(ItemReader).FullName, applied.BackingSource.Readthru.Providers.Single().ClassName);
                Assert.Equal(typeof(ItemReader).Assembly.FullName, applied.BackingSource.Readthru.Providers.Single().AssemblyName);
                Assert.True(applied.CacheLoader.Enabled);
                Assert.Equal(typeof(SampleCacheLoader).FullName, applied.CacheLoader.Provider.ClassName);
                Assert.Equal("name", applied.DataSharing.TypesList.Single().PortableClassList.Single().PortableAttributes.Single().Name);

                Tab(tabs, "Cache Loader");
                ((Button)c("_btnDeployCacheLoader")).PerformClick();
                // Deploying must copy this test assembly into deploy/clu under the data folder of
                // both hosts.
                Assert.True(File.Exists(Path.Combine(host1.DataFolder, "deploy", "clu", "Tests.dll")));
                Assert.True(File.Exists(Path.Combine(host2.DataFolder, "deploy", "clu", "Tests.dll")));
                Assert.Equal(new[] { "Assemblies deployed successfully." }, Shown(manager));
            }
        }

        [Fact]
        public void ServerNodePopupStartsStopsAndBalancesANodeAndMakesAMirrorNodeActive()
        {
            string clu = CacheServiceHost.Cache("clu", "partitioned-server", false, Server1, Server2);
            string mir = CacheServiceHost.Cache("mir", "mirror-server", false, Server1, Server2);
            using (CacheServiceHost host1 = new CacheServiceHost(Server1, 8250, CacheServiceHost.Config(clu, mir)))
            using (CacheServiceHost host2 = new CacheServiceHost(Server2, 8250, CacheServiceHost.Config(clu, mir)))
            using (Manager manager = new Manager())
            {
                // The cluster is added from the first server's configuration, and its second node
                // is then selected.
                manager.Call("AddExistingCluster", Fetch(Server1, "clu"));
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Server Nodes", Server2);
                // After the command numbered 1045 only the selected second node runs clu; the
                // first stays registered.
                manager.Execute(1045);
                Assert.Equal(CacheStatus.Running, host2.Connect().GetCacheStatus("clu", "").Status);
                Assert.Equal(CacheStatus.Registered, host1.Connect().GetCacheStatus("clu", "").Status);
                // Through the commands numbered 1065 and 1400 the second node keeps running; 1064
                // leaves it registered only.
                manager.Execute(1065);
                manager.Execute(1400);
                Assert.Equal(CacheStatus.Running, host2.Connect().GetCacheStatus("clu", "").Status);
                manager.Execute(1064);
                Assert.Equal(CacheStatus.Registered, host2.Connect().GetCacheStatus("clu", "").Status);
                // Starting the node again and then running the command numbered 1046 must also
                // leave it registered only.
                manager.Execute(1045);
                manager.Execute(1046);
                Assert.Equal(CacheStatus.Registered, host2.Connect().GetCacheStatus("clu", "").Status);

                manager.Call("AddExistingCluster", Fetch(Server1, "mir"));
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "mir", "Server Nodes", Server2);
                // With the mirror cache's second node selected, the command numbered 1086 must
                // make that node the active mirror in the model and in both servers' stored
                // configurations.
                manager.Execute(1086);
                Assert.Equal(Server2, AppManager.FindCluster("mir").Cluster.ActiveMirrorNode);
                Assert.Equal(Server2, Fetch(Server1, "mir").Cluster.ActiveMirrorNode);
                Assert.Equal(Server2, Fetch(Server2, "mir").Cluster.ActiveMirrorNode);
                // None of these node commands may show a message box.
                Assert.Empty(Shown(manager));
            }
        }

        /// <summary>A class to index, store compact and share.</summary>
        public class IndexedItem : Alachisoft.GardaRia.Runtime.Serialization.ICompactSerializable
        {
            public string Name { get; set; }
        }

        /// <summary>A read-thru provider.</summary>
        public class ItemReader : Alachisoft.GardaRia.Runtime.DatasourceProviders.IReadThruProvider
        {
        }

        /// <summary>
        /// Adds the clustered cache clu of Server1 to the project and opens its view.
        /// </summary>
        private static TabControl OpenClusterView(Manager manager)
        {
            // The cluster is added from the configuration fetched from Server1, then its node is
            // selected and its view opened, in that order, before the single TabControl on the
            // form is returned.
            manager.Call("AddExistingCluster", Fetch(Server1, "clu"));
            TreeNode cluster = manager.Node("Clustered Caches", "clu");
            manager.Explorer.SelectedNode = cluster;
            manager.Call("ShowView", cluster);
            return Find<TabControl>(manager.Form).Single();
        }

        /// <summary>Brings up the tab page of that title.</summary>
        private static void Tab(TabControl tabs, string title)
        {
            // Tab titles are trimmed before the comparison, so padding around a page title does
            // not stop it from matching.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(page => page.Text.Trim() == title);
        }

        /// <summary>Types the nodes into the wizard's node box and adds each to its selection.</summary>
        private static void AddNodes(Form wizard, Control box, params string[] nodes)
        {
            foreach (string node in nodes)
            {
                // Each node is typed and then added before the next is typed, so the selection
                // grows by one node per pass in the order given.
                box.Text = node;
                Find<Button>(wizard).Single(button => button.Name == "_btnAddNode").PerformClick();
            }
        }

        /// <summary>
        /// One step of a wizard: on the page that shows a control named in actions, that action
        /// runs once; then the wizard moves on (Next, else Finish). The click is posted, so a
        /// message box it raises does not block.
        /// </summary>
        private static void Step(Form wizard, Dictionary<string, Action<Control>> actions)
        {
            // The matching controls are copied into a list first, so actions that change what is
            // visible do not disturb the walk.
            foreach (Control control in Find<Control>(wizard).Where(c => c.Visible && actions.ContainsKey(c.Name)).ToList())
            {
                actions[control.Name](control);
                actions.Remove(control.Name);
            }
            // Next is preferred over Finish. If neither button is both visible and enabled,
            // nothing is clicked and the wizard stays on its page.
            Button next = Find<Button>(wizard).FirstOrDefault(b => b.Visible && b.Enabled && b.Text == "&Next >")
                ?? Find<Button>(wizard).FirstOrDefault(b => b.Visible && b.Enabled && b.Text == "&Finish");
            // Posting the click lets this callback return before the wizard handles it and shows
            // its next page.
            if (next != null)
                wizard.BeginInvoke(new MethodInvoker(next.PerformClick));
        }

        /// <summary>
        /// Picks a class of this assembly in the topmost of the dialogs that browse assemblies: the
        /// file dialog gets this assembly's path; the assembly browser, empty, is browsed, then
        /// has the class ticked; the index browser, empty, adds classes, then has the class and
        /// the attribute ticked.
        /// </summary>
        private static void Browse(Form dialog, System.Type type, string attribute)
        {
            // Only the modal form opened last is handled. A callback for an outer dialog does
            // nothing while an inner browse dialog is still open above it.
            if (System.Windows.Forms.Application.OpenForms.Cast<Form>().Last(form => form.Modal) != dialog)
                return;
            Button open = Find<Button>(dialog).FirstOrDefault(b => b.Text == "Open");
            TreeView tree = Find<TreeView>(dialog).FirstOrDefault();
            if (open != null)
            {
                // The file dialog's editable combo box takes the assembly's path as the file name
                // before Open is clicked.
                Find<ComboBox>(dialog).First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = type.Assembly.Location;
                dialog.BeginInvoke(new MethodInvoker(open.PerformClick));
            }
            else if (tree != null && tree.Nodes.Count == 0)
            {
                // An empty browser tree is filled by posting a click on its browse or add button;
                // a later call ticks the class.
                Button browse = Find<Button>(dialog).First(b => b.Name == "_btnBrowse" || b.Name == "_btnAdd");
                dialog.BeginInvoke(new MethodInvoker(browse.PerformClick));
            }
            else if (tree != null)
            {
                // Both top-level nodes and their children are searched. The type name is accepted
                // in its reflection form with '+' or in its dotted form, whichever the dialog
                // shows.
                TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Concat(new[] { n }))
                    .First(n => n.Text == type.FullName || n.Text == type.FullName.Replace("+", "."));
                node.Checked = true;
                // The attribute is ticked only when one is asked for and the class node has
                // children to choose from.
                if (attribute != null && node.Nodes.Count > 0)
                    node.Nodes.Cast<TreeNode>().Single(n => n.Text == attribute).Checked = true;
                // OK is posted rather than clicked, so the callback returns before the dialog
                // closes.
                dialog.BeginInvoke(new MethodInvoker(Find<Button>(dialog).First(b => b.Name == "_btnOK").PerformClick));
            }
        }
    }
}
