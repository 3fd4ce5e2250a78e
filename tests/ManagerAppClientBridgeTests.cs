/*
 * Exercises the manager's main window end to end against cache service processes bound to separate
 * loopback addresses. Each fact starts its hosts and a Manager in nested using blocks, so they are
 * disposed in reverse order when the fact ends. A fact selects a tree node, runs a command by
 * constant or raw ID, and then checks the result in three places: the window's tree and controls,
 * the nodes' services over RPC, and the client configuration files on disk. Wizards are driven
 * through OnDialog callbacks that fill fields and click buttons, and confirmations take their
 * reply from manager.Answer. Shown then checks the prompts that were raised, in the order they
 * appeared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ManagerApp's jobs on client nodes, client caches and bridges, through the main window
    /// against the stand-in service.
    /// </summary>
    public partial class ManagerAppCommandsTests
    {
        /// <summary>
        /// Each address binds its own service, so every host can reuse port 8250 without a clash.
        /// </summary>
        private const string ClusterNode = "127.0.21.1";
        private const string OtherNode = "127.0.21.2";
        private const string Client = "127.0.21.3";
        private const string OtherClient = "127.0.21.4";
        /// <summary>
        /// ThirdNode is only used to give the bridge a third node in the node add and remove fact.
        /// </summary>
        private const string ThirdNode = "127.0.21.21";

        [Fact]
        public void ClientCacheEditIsAppliedResetEnabledAndDisabledOnOneClientNodeClearedAndRemoved()
        {
            // Only the cluster node holds the replicated cache clu. The client host starts with an
            // empty configuration, so the client cache cc exists only once WithClientCache has
            // created it.
            using (new CacheServiceHost(ClusterNode, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode))))
            using (CacheServiceHost client = new CacheServiceHost(Client, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                string clientConfig = WithClientCache(manager, client);
                TreeNode cache = manager.Node("Clustered Caches", "clu", "Client Caches", "cc");
                manager.Explorer.SelectedNode = cache;
                // ShowView is invoked by name so that the cache's view and its controls are in the
                // form before Find searches it.
                manager.Call("ShowView", cache);
                // Single fails the test if the view has no control with this name, or more than
                // one.
                NumericUpDown interval = Find<NumericUpDown>(manager.Form).Single(control => control.Name == "_nudCleanInterval");
                interval.Value = 45;
                manager.Execute(CommandIDs.ID_CACHE_APPLY_CONFIGURATION);
                // Fetch reads the cache configuration back from the client node's service, so this
                // proves the apply reached the node and did not just change the window.
                Assert.Equal(45, Fetch(Client, "cc").Cleanup.Interval);
                interval.Value = 50;
                // The unapplied value 50 is replaced on reset by the applied 45, which shows that
                // reset reloads the stored configuration rather than keeping the edit.
                manager.Execute(CommandIDs.ID_CACHE_RESET_CONFIGURATION);
                Assert.Equal(45, interval.Value);

                // A new client cache is registered but not started: Enable starts it on the node.
                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Client Nodes", Client);
                manager.Execute(1145);
                // The status is polled through WaitFor rather than read once. Single also fails
                // the test if the cluster does not have exactly one client node.
                manager.WaitFor(() => AppManager.FindCluster("clu").ClientNodes.NodesList.Single().Status == ClientNodeStatus.Enabled);
                Assert.Contains("client-cache-id=\"cc\"", File.ReadAllText(clientConfig));
                // The client node's own service reports the cache as running, not just the window.
                Assert.Equal(CacheStatus.Running, client.Connect().GetCacheStatus("cc", "").Status);
                manager.Execute(1152);

                // Disable stops it and the node's client configuration no longer names it.
                manager.Execute(1146);
                // After the disable, the attribute is still present in the file but holds an empty
                // id.
                Assert.Contains("client-cache-id=\"\"", File.ReadAllText(clientConfig));
                Assert.Equal(CacheStatus.Registered, client.Connect().GetCacheStatus("cc", "").Status);

                manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Client Caches", "cc");
                // Answer makes the manager reply Yes to the confirmation prompts raised by the
                // commands that follow.
                manager.Answer = "Yes";
                manager.Execute(1150);
                // Polls the client node until cc is no longer registered there.
                manager.WaitFor(() => !client.Connect().IsCacheRegistered("cc"));
                Assert.Empty(manager.Tree("Clustered Caches", "clu", "Client Caches"));
                // Shown keeps the prompts in the order they were raised, so this also fixes their
                // sequence.
                Assert.Equal(new[] { "Do you really want to empty the cache?", "Are you sure you want to remove the client cache 'cc' from the client nodes of 'clu'?" }, Shown(manager));
            }
        }

        [Fact]
        public void ClientCacheEditAfterAResetIsAppliedOnEveryClientNode()
        {
            using (new CacheServiceHost(ClusterNode, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode))))
            using (CacheServiceHost client = new CacheServiceHost(Client, 8250, CacheServiceHost.Config()))
            using (new CacheServiceHost(OtherClient, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                // Registers a second client node, so that an apply has two nodes to reach.
                WithClientCache(manager, client, OtherClient);
                TreeNode cache = manager.Node("Clustered Caches", "clu", "Client Caches", "cc");
                manager.Explorer.SelectedNode = cache;
                manager.Call("ShowView", cache);
                NumericUpDown interval = Find<NumericUpDown>(manager.Form).Single(control => control.Name == "_nudCleanInterval");
                interval.Value = 45;
                manager.Execute(CommandIDs.ID_CACHE_APPLY_CONFIGURATION);
                // The reset comes right after an apply. The edit to 55 that follows must still
                // reach both client nodes.
                manager.Execute(CommandIDs.ID_CACHE_RESET_CONFIGURATION);
                interval.Value = 55;
                manager.Execute(CommandIDs.ID_CACHE_APPLY_CONFIGURATION);
                Assert.Equal(55, Fetch(Client, "cc").Cleanup.Interval);
                Assert.Equal(55, Fetch(OtherClient, "cc").Cleanup.Interval);
            }
        }

        [Fact]
        public void ClientNodeViewEditIsAppliedToTheNodeResetFromItAndItsStatusRefreshed()
        {
            // The string ends with the closing tag that it replaces. Because of that, the
            // backing-source element lands just inside cache-settings and the XML stays well
            // formed.
            string providers = "<backing-source><read-thru><provider provider-name=\"rt\"/></read-thru><write-thru><provider provider-name=\"wt\"/></write-thru></backing-source></cache-settings>";
            using (new CacheServiceHost(ClusterNode, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode).Replace("</cache-settings>", providers))))
            using (CacheServiceHost client = new CacheServiceHost(Client, 8250, CacheServiceHost.Config()))
            using (Manager manager = new Manager())
            {
                string clientConfig = WithClientCache(manager, client);
                TreeNode node = manager.Node("Clustered Caches", "clu", "Client Nodes", Client);
                manager.Explorer.SelectedNode = node;
                manager.Call("ShowView", node);
                NumericUpDown retries = Find<NumericUpDown>(manager.Form).Single(control => control.Name == "_nudRetries");
                retries.Value = 7;
                CheckBox loadBalance = Find<CheckBox>(manager.Form).Single(control => control.Name == "_chkClientLoadBalance");
                // Flipping whatever the box shows, instead of setting a fixed value, keeps the
                // fact independent of the default.
                bool balanced = !loadBalance.Checked;
                loadBalance.Checked = balanced;
                // The client entry names no default provider: the blank entry stands for none.
                ComboBox readThru = Find<ComboBox>(manager.Form).Single(control => control.Name == "_cmbReadThru");
                // Only the read-thru provider rt is offered; the write-thru provider wt does not
                // appear in this list.
                Assert.Equal(new object[] { "", "rt" }, readThru.Items.Cast<object>());
                Assert.Equal("", readThru.Text);
                readThru.SelectedItem = "rt";

                // The client node view is applied with the cluster apply command, not the cache
                // one.
                manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                Assert.Contains("retries=\"7\"", File.ReadAllText(clientConfig));
                Assert.Contains("default-readthru-provider=\"rt\"", File.ReadAllText(clientConfig));
                // bool.ToString yields "True" or "False", so the expected attribute value is
                // capitalized to match.
                Assert.Contains("load-balance=\"" + balanced + "\"", File.ReadAllText(clientConfig));

                retries.Value = 9;
                // Reset brings the control back to the applied 7. The file still holding 7 shows
                // that reset does not write to the node.
                manager.Execute(CommandIDs.ID_CLUSTER_RESET_CONFIGURATION);
                Assert.Equal(7, retries.Value);
                Assert.Contains("retries=\"7\"", File.ReadAllText(clientConfig));

                // Stops cc directly on the client's service, bypassing the manager, so the status
                // change that follows comes from the node itself.
                client.Connect().StopCache("cc", null, null, null, false);
                manager.Execute(1160);
                manager.WaitFor(() => AppManager.FindCluster("clu").ClientNodes.NodesList.Single().Status == ClientNodeStatus.Disabled);
                // Neither the apply, the reset nor the status refresh raised any message.
                Assert.Empty(Shown(manager));
            }
        }

        [Fact]
        public void BridgeCacheIsAddedAndChangesItsRoleOnTheBridgeNode()
        {
            // BridgeHost runs the cache service together with its bridge service, so ClusterNode
            // can hold the bridge. OtherNode only serves clu2.
            using (new BridgeHost(ClusterNode, CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode)))
            using (new CacheServiceHost(OtherNode, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu2", "replicated-server", false, OtherNode))))
            using (Manager manager = new Manager())
            {
                manager.Call("CreateBridge", NewBridge(), Fetch(ClusterNode, "clu"));
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br");
                // The callback runs for each page of the wizard and works out the page from which
                // control is visible: the node box, then the cluster list, then the passive radio
                // button. On any other page it returns without clicking.
                manager.OnDialog = wizard =>
                {
                    TextBox node = Find<TextBox>(wizard).SingleOrDefault(box => box.Name == "_txtSelNode" && box.Visible);
                    // The list is only acted on once it has items; a call that sees it empty does
                    // nothing, and a later call picks the first cluster.
                    ListView clusters = Find<ListView>(wizard).SingleOrDefault(list => list.Visible);
                    RadioButton passive = Find<RadioButton>(wizard).SingleOrDefault(button => button.Name == "_rdoPassive" && button.Visible);
                    if (node != null)
                        node.Text = OtherNode;
                    else if (clusters != null && clusters.Items.Count > 0)
                        clusters.Items[0].Selected = true;
                    else if (passive != null)
                        passive.Checked = true;
                    else
                        return;
                    // Exactly one visible Next or Finish button must exist, otherwise Single fails
                    // the test.
                    Find<Button>(wizard).Single(button => button.Visible && (button.Text == "&Next >" || button.Text == "&Finish")).PerformClick();
                };
                manager.Execute(CommandIDs.ID_BRIDGE_ADD_CLUSTEREDCACHE);
                Assert.Equal(new[] { "clu", "clu2" }, manager.Tree("Bridges", "br", "Bridge Caches"));
                // The cache joins as passive because the callback checked the passive button.
                Assert.Equal("passive", Target("clu2").Status);
                // The cache on OtherNode now names the bridge br, so the wizard wrote to that node
                // as well as to the bridge.
                Assert.Equal("br", Fetch(OtherNode, "clu2").Bridge.Id);

                manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Caches", "clu2");
                // The commands without a constant are run by raw ID. The assertion after each one
                // records the state the bridge service reports afterwards.
                manager.Execute(1133);
                Assert.Equal("active", Target("clu2").Status);
                Assert.Equal("active", Fetch(OtherNode, "clu2").Bridge.Status);
                manager.Execute(1138);
                Assert.False(Target("clu2").IsConnected);
                manager.Execute(1137);
                Assert.True(Target("clu2").IsConnected);
                manager.Answer = "Yes";
                // This command raises the confirmation shown in the final assertion, answered Yes;
                // afterwards the master role has moved from clu to clu2.
                manager.Execute(1136);
                Assert.True(Target("clu2").IsMaster);
                Assert.False(Target("clu").IsMaster);
                manager.Execute(1139);
                Assert.Equal("passive", Target("clu2").Status);
                // Only the master change asked for confirmation in this sequence.
                Assert.Equal(new[] { "Bridge : br already has a master cache.\nAre you sure you want to make this cache master instead?" }, Shown(manager));
            }
        }

        [Fact]
        public void BridgeStartsStopsGainsAndLosesANodeAndIsRemoved()
        {
            // The cache is built once, because only ClusterNode holds clu; the other two bridge
            // hosts start with no caches.
            string clu = CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode);
            using (new BridgeHost(ClusterNode, clu))
            using (new BridgeHost(OtherNode))
            using (new BridgeHost(ThirdNode))
            using (Manager manager = new Manager())
            {
                manager.Call("CreateBridge", NewBridge(), Fetch(ClusterNode, "clu"));
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br");
                manager.Execute(CommandIDs.ID_BRIDGE_START);
                Assert.Equal(BridgeStatus.Running, Status(ClusterNode));
                // The manager's own view of the bridge is checked as well as the node's status.
                Assert.Equal(CacheStatus.Running, AppManager.Document.GetBridgeStatus("br"));
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Caches", "clu");
                // The Yes answer applies to the state transfer prompt, which is the first entry of
                // the final message list.
                manager.Answer = "Yes";
                manager.Execute(1135);
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br");
                manager.Execute(CommandIDs.ID_BRIDGE_STOP);
                Assert.Equal(BridgeStatus.Stopped, Status(ClusterNode));

                // Started and stopped outside the manager: Refresh on the Bridges group shows it.
                IBridgeServer server = new NCBridgeRPCService(ClusterNode).GetBridgeServer(TimeSpan.FromSeconds(30));
                server.StartBridge("br", null, null);
                manager.Explorer.SelectedNode = manager.Node("Bridges");
                // Refresh is run with the Bridges group selected; the status change appears only
                // after it.
                manager.Execute(CommandIDs.ID_BRIDGE_REFRESH);
                Assert.Equal(CacheStatus.Running, AppManager.Document.GetBridgeStatus("br"));
                server.StopBridge("br", false);
                manager.Execute(CommandIDs.ID_BRIDGE_REFRESH);
                Assert.Equal(CacheStatus.Stopped, AppManager.Document.GetBridgeStatus("br"));
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br");

                // Adding a node takes a single page: set the node's address, then click Finish.
                manager.OnDialog = wizard =>
                {
                    Find<TextBox>(wizard).Single(box => box.Name == "_txtSelNode").Text = OtherNode;
                    Find<Button>(wizard).Single(button => button.Text == "&Finish").PerformClick();
                };
                manager.Execute(CommandIDs.ID_BRIDGE_ADD_NODE);
                Assert.Equal(new[] { ClusterNode, OtherNode }, manager.Tree("Bridges", "br", "Bridge Nodes"));
                Assert.Equal(BridgeStatus.Stopped, Status(OtherNode));
                // Servers in the cache's bridge settings is the comma-joined list of bridge nodes,
                // in the order they were added.
                Assert.Equal(ClusterNode + "," + OtherNode, Fetch(ClusterNode, "clu").Bridge.Servers);

                manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Nodes", OtherNode);
                manager.Execute(CommandIDs.ID_BRIDGE_REMOVE_NODE);
                Assert.Equal(new[] { ClusterNode }, manager.Tree("Bridges", "br", "Bridge Nodes"));
                // The removed node's bridge service no longer has br registered, not just stopped.
                Assert.Equal(BridgeStatus.NotRegistered, Status(OtherNode));
                Assert.Equal(ClusterNode, Fetch(ClusterNode, "clu").Bridge.Servers);

                // With three nodes, removing those that are not active leaves the active node as it was.
                foreach (string node in new[] { OtherNode, ThirdNode })
                {
                    manager.Explorer.SelectedNode = manager.Node("Bridges", "br");
                    manager.OnDialog = wizard =>
                    {
                        Find<TextBox>(wizard).Single(box => box.Name == "_txtSelNode").Text = node;
                        Find<Button>(wizard).Single(button => button.Text == "&Finish").PerformClick();
                    };
                    manager.Execute(CommandIDs.ID_BRIDGE_ADD_NODE);
                }
                Assert.Equal(new[] { ClusterNode, OtherNode, ThirdNode }, manager.Tree("Bridges", "br", "Bridge Nodes"));
                // Nodes are removed in reverse order of adding. After each removal, the active
                // node must still be ClusterNode.
                foreach (string node in new[] { ThirdNode, OtherNode })
                {
                    manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Nodes", node);
                    manager.Execute(CommandIDs.ID_BRIDGE_REMOVE_NODE);
                    Assert.Equal(ClusterNode, AppManager.GetBridgeConfiguration("br").BridgeActive);
                }

                // Remove Bridge is offered only while the bridge is not running; it then leaves
                // the project but stays registered on its nodes.
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br");
                manager.Execute(1102);
                Assert.Empty(manager.Tree("Bridges"));
                Assert.False(AppManager.FindExistingBridge("br"));
                // ClusterNode still reports the bridge as Stopped rather than NotRegistered, which
                // shows that it stays registered there.
                Assert.Equal(BridgeStatus.Stopped, Status(ClusterNode));
                // OtherNode's removal prompt appears twice, because that node is removed once
                // before the loop and once inside it.
                Assert.Equal(new[] { "Are you sure you want to start bridge cache 'clu' state Transfer.", "Are you sure you want to remove the node '" + OtherNode + "' from bridge 'br'",
                    "Are you sure you want to remove the node '" + ThirdNode + "' from bridge 'br'", "Are you sure you want to remove the node '" + OtherNode + "' from bridge 'br'" }, Shown(manager));
            }
        }

        [Fact]
        public void BridgeAddedFromItsNodeIsEditedInItsViewAppliedAndReset()
        {
            using (new BridgeHost(ClusterNode, CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode)))
            {
                // The first manager creates the bridge and is then disposed. The second one starts
                // without it, so the bridge can only come from the node.
                using (Manager manager = new Manager())
                    manager.Call("CreateBridge", NewBridge(), Fetch(ClusterNode, "clu"));
                using (Manager manager = new Manager())
                {
                    // step and listed are captured by the callback and persist across its calls.
                    // That lets it act once per page, in order.
                    List<string> listed = new List<string>();
                    int step = 0;
                    manager.OnDialog = wizard =>
                    {
                        ListView bridges = Find<ListView>(wizard).FirstOrDefault(list => list.Visible);
                        if (step == 0)
                        {
                            Find<TextBox>(wizard).Single(box => box.Name == "_txtSelNode").Text = ClusterNode;
                            Find<Button>(wizard).Single(button => button.Text == "&Next >").PerformClick();
                            step++;
                        }
                        else if (step == 1 && bridges != null && bridges.Items.Count > 0)
                        {
                            listed.AddRange(bridges.Items.Cast<ListViewItem>().Select(item => item.Text));
                            bridges.Items[0].Selected = true;
                            step++;
                        }
                        else if (step == 2)
                            Find<Button>(wizard).Single(button => button.Text == "&Finish").PerformClick();
                    };
                    // listed proves that the node offered exactly the bridge br.
                    manager.Execute(CommandIDs.ID_FILE_OPEN_BRIDGE_FROM_NODE);
                    Assert.Equal(new[] { "br" }, listed);
                    Assert.Equal(new[] { "clu" }, manager.Tree("Bridges", "br", "Bridge Caches"));
                    Assert.Equal(new[] { ClusterNode }, manager.Tree("Bridges", "br", "Bridge Nodes"));

                    TreeNode bridge = manager.Node("Bridges", "br");
                    manager.Explorer.SelectedNode = bridge;
                    manager.Call("ShowView", bridge);
                    NumericUpDown queueSize = Find<NumericUpDown>(manager.Form).Single(control => control.Name == "_nudQueueSize");
                    NumericUpDown bulkSize = Find<NumericUpDown>(manager.Form).Single(control => control.Name == "_nudBulkSize");
                    CheckBox counters = Find<CheckBox>(manager.Form).Single(control => control.Name == "_chkEnablePerfCounters");
                    // Raising the current value by 10 keeps the fact independent of the default
                    // queue size.
                    decimal queue = queueSize.Value + 10;
                    queueSize.Value = queue;
                    bulkSize.Value = 700;
                    counters.Checked = !counters.Checked;

                    manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                    // Reads the configuration back from the node's bridge server, to check that
                    // all three edits were applied there.
                    BridgeConfiguration applied = new NCBridgeRPCService(ClusterNode).GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeConfiguration("br");
                    Assert.Equal((long)queue, applied.QueueConfig.Size);
                    // Bulk size is checked on the target cache clu, not on the bridge itself.
                    Assert.Equal(700, Target("clu").BulkSize);
                    Assert.Equal(counters.Checked, applied.PerfCounterConfig.PerfEnabled);

                    queueSize.Value = queue + 10;
                    manager.Execute(CommandIDs.ID_CLUSTER_RESET_CONFIGURATION);
                    // Reset returns the control to the applied value, not the unapplied one 10
                    // higher.
                    Assert.Equal(queue, queueSize.Value);

                    // A cache that joins the bridge while the view is open, once applied, keeps its
                    // values on a reset, and so does the one applied before.
                    using (new CacheServiceHost(OtherNode, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu2", "replicated-server", false, OtherNode))))
                        manager.Call("AddCacheToBridge", "br", Fetch(OtherNode, "clu2"), false);
                    manager.Explorer.SelectedNode = bridge;
                    manager.Execute(CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION);
                    manager.Execute(CommandIDs.ID_CLUSTER_RESET_CONFIGURATION);
                    // Bulk sizes are listed in target order, clu then clu2. Both keep their values
                    // through the apply and the reset.
                    Assert.Equal(new[] { 700, 500 }, AppManager.GetBridgeConfiguration("br").TargetCacheConfig.Select(target => target.BulkSize));
                    // No prompt was raised anywhere in this fact.
                    Assert.Empty(Shown(manager));
                }
            }
        }

        [Fact]
        public void BridgeNodeStartsStopsGracefullyBecomesActiveAndACacheLeavesTheBridge()
        {
            using (new BridgeHost(ClusterNode, CacheServiceHost.Cache("clu", "replicated-server", false, ClusterNode)))
            using (new BridgeHost(OtherNode, CacheServiceHost.Cache("clu2", "replicated-server", false, OtherNode)))
            using (Manager manager = new Manager())
            {
                // The bridge, its second node and clu2 are set up through direct calls rather than
                // wizards.
                manager.Call("CreateBridge", NewBridge(), Fetch(ClusterNode, "clu"));
                manager.Call("AddBridgeNode", "br", OtherNode);
                manager.Call("AddCacheToBridge", "br", Fetch(OtherNode, "clu2"), false);
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Nodes", OtherNode);
                // After this command, only the selected node's bridge runs; ClusterNode stays
                // stopped.
                manager.Execute(1105);
                Assert.Equal(BridgeStatus.Running, Status(OtherNode));
                Assert.Equal(BridgeStatus.Stopped, Status(ClusterNode));
                manager.Execute(1111);
                Assert.Equal(BridgeStatus.Stopped, Status(OtherNode));
                // Both nodes' configurations name OtherNode as active, so the change reached every
                // bridge node.
                manager.Execute(1110);
                Assert.Equal(OtherNode, new NCBridgeRPCService(ClusterNode).GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeConfiguration("br").BridgeActive);
                Assert.Equal(OtherNode, new NCBridgeRPCService(OtherNode).GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeConfiguration("br").BridgeActive);

                // A bridge started on its node outside the manager shows as running once
                // refreshed; while it runs, no cache leaves it.
                new BridgeService(ClusterNode, 8260, null).StartBridge("br", null, null);
                manager.Execute(CommandIDs.ID_BRIDGE_REFRESH);
                Assert.Equal(CacheStatus.Running, AppManager.Document.GetBridgeStatus("br"));
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Caches", "clu2");
                // The removal is refused with the stop prompt from the final assertion; the cache
                // list is left unchanged.
                manager.Execute(CommandIDs.ID_BRIDGE_REMOVE_CLUSTEREDCACHE);
                Assert.Equal(new[] { "clu", "clu2" }, manager.Tree("Bridges", "br", "Bridge Caches"));

                manager.Explorer.SelectedNode = manager.Node("Bridges", "br");
                manager.Execute(CommandIDs.ID_BRIDGE_STOP);
                manager.Explorer.SelectedNode = manager.Node("Bridges", "br", "Bridge Caches", "clu2");
                manager.Answer = "Yes";
                // With the bridge stopped, the same command asks for confirmation and, answered
                // Yes, goes ahead.
                manager.Execute(CommandIDs.ID_BRIDGE_REMOVE_CLUSTEREDCACHE);
                Assert.Equal(new[] { "clu" }, manager.Tree("Bridges", "br", "Bridge Caches"));
                // The cache on OtherNode no longer refers to any bridge.
                Assert.Null(Fetch(OtherNode, "clu2").Bridge);
                // OtherNode's copy of the bridge configuration drops clu2 as well, not just the
                // manager's tree.
                Assert.Equal(new[] { "clu" }, new NCBridgeRPCService(OtherNode).GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeConfiguration("br").TargetCacheConfig.Select(target => target.CacheID));
                Assert.Equal(new[] { "Stop the bridge 'br' and then try to remove the cache from it.", "Are you sure you want to remove the cache 'clu2' from bridge 'br'" }, Shown(manager));
            }
        }

        /// <summary>The messages the manager showed, but the one about the test runner's arguments.</summary>
        private static string[] Shown(Manager manager)
        {
            // The filter matches by prefix, so every message starting with these words is dropped,
            // not just one.
            return manager.Messages.Where(message => !message.StartsWith("Unable to open")).ToArray();
        }

        /// <summary>The bridge br, registered on ClusterNode and active there.</summary>
        private static BridgeConfiguration NewBridge()
        {
            // Chained assignment makes ClusterNode both the only bridge node and the active one.
            BridgeConfiguration bridge = new BridgeConfiguration();
            bridge.ID = "br";
            bridge.BridgeNodes = bridge.BridgeActive = ClusterNode;
            bridge.BridgePort = 9900;
            bridge.Topology = "active-active";
            return bridge;
        }

        /// <summary>A cache of the bridge br as ClusterNode's bridge service holds it.</summary>
        private static TargetCacheCofiguration Target(string cacheId)
        {
            // Single fails the test if the bridge on ClusterNode does not hold exactly one target
            // with this cache id.
            return new NCBridgeRPCService(ClusterNode).GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeConfiguration("br").TargetCacheConfig.Single(target => target.CacheID == cacheId);
        }

        /// <summary>The status of the bridge br on a node's bridge service.</summary>
        private static byte Status(string node, string bridgeId = "br")
        {
            // The status comes back as a byte, which the facts compare with BridgeStatus
            // constants.
            return new NCBridgeRPCService(node).GetBridgeServer(TimeSpan.FromSeconds(30)).GetBridgeStatus(bridgeId).Status;
        }

        /// <summary>
        /// The stand-in service on a loopback address with its bridge service on the port the
        /// manager reaches bridges on.
        /// </summary>
        private sealed class BridgeHost : IDisposable
        {
            /// <summary>
            /// The service process; it is started in the constructor and killed in Dispose.
            /// </summary>
            private readonly Process _process;

            /// <summary>
            /// With no caches given, the service starts from a configuration that holds none.
            /// </summary>
            public BridgeHost(string bind, params string[] caches)
            {
                // Each host gets its own temporary data folder, so hosts do not share
                // configuration files.
                string data = Programs.TempDir();
                File.WriteAllText(Path.Combine(data, "config.ncconf"), CacheServiceHost.Config(caches));
                // Runs the service under mono on the given address, with the cache port 8250 and
                // the bridge port 8260.
                ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --bind {1} --port 8250 --bridge-port 8260 --data \"{2}\"",
                    Path.Combine(Programs.BinDir, "CacheService.exe"), bind, data));
                info.UseShellExecute = false;
                // Standard output is redirected so that the constructor can read the service's
                // first line.
                info.RedirectStandardOutput = true;
                _process = Process.Start(info);
                // ReadLine blocks until the service prints its first line. Requiring "listening"
                // there means no test connects before the service is ready.
                Assert.Contains("listening", _process.StandardOutput.ReadLine());
            }

            public void Dispose()
            {
                // Kill is followed by WaitForExit, so the process has ended before Dispose returns
                // and the next host starts on that address.
                _process.Kill();
                _process.WaitForExit();
            }
        }

        /// <summary>
        /// Adds the cluster clu of ClusterNode to the project with the client node (and the other
        /// client nodes given), and creates the client cache cc there with the New Client Cache wizard; returns the path of the client
        /// node's client configuration.
        /// </summary>
        private static string WithClientCache(Manager manager, CacheServiceHost client, params string[] otherClients)
        {
            // The cluster is added from the configuration Fetch reads off ClusterNode's service.
            manager.Call("AddExistingCluster", Fetch(ClusterNode, "clu"));
            // Client always comes first, followed by any other clients in the order given.
            foreach (string node in new[] { Client }.Concat(otherClients))
                manager.Call("AddClientNode", "clu", node, RtContextValue.GARDARIA);
            // Only the first client's configuration file is returned and checked.
            string clientConfig = Path.Combine(client.DataFolder, "client.ncconf");
            // Waits until the client node's file mentions the cluster node, which means adding the
            // client node reached it.
            manager.WaitFor(() => File.Exists(clientConfig) && File.ReadAllText(clientConfig).Contains(ClusterNode));

            // The New Client Cache wizard names it cc and keeps the rest; the creation dialog is
            // closed once every node has answered.
            manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu", "Client Caches");
            // On each call, the name box is set if it is visible. Then at most one visible,
            // enabled Next, Finish or Close button is clicked. When none is enabled, the call does
            // nothing and the wizard waits for a later one.
            manager.OnDialog = dialog =>
            {
                TextBox name = Find<TextBox>(dialog).SingleOrDefault(box => box.Name == "_txtCacheName" && box.Visible);
                if (name != null)
                    name.Text = "cc";
                Find<Button>(dialog).Where(button => button.Visible && button.Enabled && (button.Text == "&Next >" || button.Text == "&Finish" || button.Text == "Close")).Take(1).ToList().ForEach(button => button.PerformClick());
            };
            // Runs the command with ID 1143 while the Client Caches group is selected.
            manager.Execute(1143);
            // Clearing the callback stops it from driving dialogs raised later in the fact.
            manager.OnDialog = null;
            // The client configuration must now name cc before the path is returned.
            Assert.Contains("client-cache-id=\"cc\"", File.ReadAllText(clientConfig));
            return clientConfig;
        }
    }
}
