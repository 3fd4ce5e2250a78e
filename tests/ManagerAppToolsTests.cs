/*
 * Drives the manager's main window against hosted cache nodes to check project files, options,
 * statistics, security and the About box end to end. Each test seeds CacheServiceHost instances
 * with config and security XML and wraps the main frame in a Manager. Every modal dialog is
 * answered through the OnDialog callback; wizards are walked with a step counter that rises before
 * each Next press. Tests that change global state, such as registry options or static AppOptions,
 * record it first and put it back in finally. Controls are located by name or text, so a renamed
 * control fails through Single.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ManagerApp's project file, options, statistics, security and help jobs, run through the main
    /// window against the stand-in service.
    /// </summary>
    public partial class ManagerAppCommandsTests
    {
        private const string ToolsNode1 = "127.0.22.1";
        private const string ToolsNode2 = "127.0.22.2";

        [Fact]
        public void SavedProjectReopensFromRecentProjectsWithTheStatusItsServersReportNow()
        {
            // Both caches live on one host, so a single Config serves them; they differ in
            // topology and in the boolean passed to Cache.
            string clu = CacheServiceHost.Cache("clu", "replicated-server", true, ToolsNode1);
            string loc = CacheServiceHost.Cache("loc", "local-cache", false, ToolsNode1);
            using (CacheServiceHost host = new CacheServiceHost(ToolsNode1, 8250, CacheServiceHost.Config(clu, loc)))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCluster", Fetch(ToolsNode1, "clu"));
                manager.Call("AddExistingCache", ToolsNode1, Fetch(ToolsNode1, "loc"));
                string file = Path.Combine(Programs.TempDir(), "tools.ncproj");
                // A new project asks where to save it.
                manager.OnDialog = dialog =>
                {
                    // The new project has no path yet, so the save dialog's file name box is its
                    // only empty combo box.
                    Find<ComboBox>(dialog).Single(box => box.Text == "").Text = file;
                    Find<Button>(dialog).Single(button => button.Text == "Save").PerformClick();
                };
                manager.Menu("&File", "&Save");
                Assert.True(File.Exists(file));

                // Closing empties ClusterMap, so everything shown after reopening must come from
                // the file and the servers.
                manager.Menu("&File", "&Close Project");
                Assert.Empty(AppManager.ClusterMap);
                // The cluster is stopped while no project is open, so the reopened project can
                // show it stopped only by asking the server again.
                host.Connect().StopCache("clu", null, null, null, false);

                ToolStripMenuItem fileMenu = manager.Form.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(item => item.Text == "&File");
                // Each dropdown is opened, as a user would open it, before its items are read.
                fileMenu.ShowDropDown();
                ToolStripMenuItem recent = fileMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Recent Projects");
                recent.ShowDropDown();
                ToolStripMenuItem first = recent.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text.StartsWith("&1 "));
                // The entry ends with the file's folder name and file name joined by a slash; for
                // a temp folder named x, it ends with x/tools.ncproj.
                Assert.EndsWith(Path.GetFileName(Path.GetDirectoryName(file)) + "/tools.ncproj", first.Text);
                first.PerformClick();

                Assert.Equal(new[] { "clu" }, manager.Tree("Clustered Caches"));
                // The local cache is listed under its server's node, while the cluster sits
                // directly under its group.
                Assert.Equal(new[] { "loc" }, manager.Tree("Caches", ToolsNode1));
                // The cluster was running when the project was saved, so false here comes from the
                // server's current status, not from the file.
                Assert.False(AppManager.FindCluster("clu").IsRunning);
            }
        }

        [Fact]
        public void OptionsKeepTheChosenCountersAndStatisticsShowThemForTheRunningNodesOnly()
        {
            // Options are kept per user in the registry; every Statistics value and MonitorRows
            // are captured before the dialog overwrites them.
            string statisticsKey = RegHelper.MANAGER_OPTIONS + @"\Statistics";
            Hashtable saved = new Hashtable();
            RegHelper.GetRegValues(statisticsKey, saved);
            // Null when MonitorRows was never set; the finally block then deletes the value
            // instead of writing one.
            object savedRows = RegHelper.GetRegValue(RegHelper.MANAGER_OPTIONS, "MonitorRows", 0);
            try
            {
                // Only the first node is given true, and the expected rows below belong to that
                // node alone.
                using (new CacheServiceHost(ToolsNode1, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", true, ToolsNode1, ToolsNode2))))
                using (new CacheServiceHost(ToolsNode2, 8250, CacheServiceHost.Config(CacheServiceHost.Cache("clu", "replicated-server", false, ToolsNode1, ToolsNode2))))
                using (Manager manager = new Manager())
                {
                    manager.OnDialog = dialog =>
                    {
                        // Every counter check box, named with the _chk prefix, is cleared except
                        // Count and Fetches, so exactly those two rows are expected.
                        foreach (CheckBox box in Find<CheckBox>(dialog).Where(box => box.Name.StartsWith("_chk")))
                            box.Checked = box.Name == "_chkCount" || box.Name == "_chkFetches";
                        // The dialog's only numeric box; its value is read back from MonitorRows
                        // below.
                        Find<NumericUpDown>(dialog).Single().Value = 3;
                        Find<Button>(dialog).Single(button => button.Name == "_btnOK").PerformClick();
                    };
                    manager.Menu("&Tools", "&Options...");

                    // What the next start reads.
                    Assert.Equal("True", RegHelper.GetRegValue(statisticsKey, "ShowCount", 0));
                    Assert.Equal("True", RegHelper.GetRegValue(statisticsKey, "ShowFetches", 0));
                    // An unchecked counter is stored as False rather than removed.
                    Assert.Equal("False", RegHelper.GetRegValue(statisticsKey, "ShowAdditions", 0));
                    Assert.Equal("3", RegHelper.GetRegValue(RegHelper.MANAGER_OPTIONS, "MonitorRows", 0));

                    manager.Call("AddExistingCluster", Fetch(ToolsNode1, "clu"));
                    manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu");
                    manager.Execute(CommandIDs.ID_VIEW_PERFORMANCE);

                    Form statistics = manager.Form.MdiChildren.Single(child => child is MonitorWindowGardaRia);
                    // Two counters on one node give two rows, Count first and then Fetches/sec;
                    // the second node adds none.
                    Assert.Equal(new[] { @"\\" + ToolsNode1 + @"\GardaRia(clu)\Count", @"\\" + ToolsNode1 + @"\GardaRia(clu)\Fetches/sec" },
                        Find<ListView>(statistics).Single().Items.Cast<ListViewItem>().Select(item => item.Text));
                }
            }
            finally
            {
                // Values the dialog created are deleted here, because writing back the saved table
                // alone would leave them in place.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(statisticsKey))
                {
                    foreach (string name in key.GetValueNames().Where(name => !saved.ContainsKey(name)))
                        key.DeleteValue(name);
                }
                RegHelper.SetRegValues(statisticsKey, saved);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegHelper.MANAGER_OPTIONS))
                {
                    if (savedRows == null) key.DeleteValue("MonitorRows", false);
                    else key.SetValue("MonitorRows", savedRows);
                }
                // Reloads the static options from the restored registry, so later tests see the
                // original counters.
                AppOptions.Statistics.Refresh();
            }
        }

        [Fact]
        public void SecurityWizardGivesEachServerOfTheCacheTheUsersEditedFromThoseItHolds()
        {
            string clu = CacheServiceHost.Cache("clu", "replicated-server", false, ToolsNode1, ToolsNode2);
            // Only the first node holds security data, with one user for clu and one for another
            // cache, so the wizard's user list must come from that node.
            string security = "<configuration><node-security enabled=\"False\"><cache id=\"clu\"><user id=\"alice\"/></cache><cache id=\"other\"><user id=\"carol\"/></cache></node-security></configuration>";
            using (CacheServiceHost host1 = new CacheServiceHost(ToolsNode1, 8250, new Dictionary<string, string> { { "config.ncconf", CacheServiceHost.Config(clu) }, { "security.ncconf", security } }))
            using (CacheServiceHost host2 = new CacheServiceHost(ToolsNode2, 8250, CacheServiceHost.Config(clu)))
            using (Manager manager = new Manager())
            {
                string[] shownUsers = null;
                int step = 0;
                // Called once per wizard page: page 0 picks the API option, page 1 checks the
                // first node, and the last page edits users and finishes.
                manager.OnDialog = wizard =>
                {
                    if (step == 0)
                        Find<RadioButton>(wizard).Single(button => button.Name == "_rdoApi").Checked = true;
                    else if (step == 1)
                        CheckServerInWizard(wizard, ToolsNode1);
                    else
                    {
                        ListBox users = Find<ListBox>(wizard).Single(list => list.Name == "_lstBoxCacheUsers");
                        // Recorded before any edit, so the assertion sees what the server held.
                        shownUsers = users.Items.Cast<string>().ToArray();
                        // Removing the held user and adding one new user leaves clu with exactly
                        // one user.
                        users.SelectedItem = "alice";
                        Find<Button>(wizard).Single(button => button.Name == "_btnRemoveUser").PerformClick();
                        Find<TextBox>(wizard).Single(box => box.Name == "_txtUserName").Text = "bob";
                        Find<Button>(wizard).Single(button => button.Name == "_btnAddUser").PerformClick();
                        Find<Button>(wizard).Single(button => button.Text == "&Finish").PerformClick();
                        return;
                    }
                    step++;
                    Find<Button>(wizard).Single(button => button.Text == "&Next >").PerformClick();
                };
                manager.Menu("&Security", "&Configure Security");

                Assert.Equal(new[] { "alice" }, shownUsers);
                // Both nodes end with the one new user, including the second node, which started
                // with no security data.
                foreach (CacheServiceHost host in new[] { host1, host2 })
                    Assert.Equal(new object[] { "bob" }, ((ArrayList)((Hashtable)host.Connect().GetSecurityMap()["users"])["clu"]).ToArray());
                // The other cache's user on the first node is unchanged, so the wizard wrote only
                // clu's entry.
                Assert.Equal(new object[] { "carol" }, ((ArrayList)((Hashtable)host1.Connect().GetSecurityMap()["users"])["other"]).ToArray());
            }
        }

        [Fact]
        public void SecurityWizardEnablesANodesSecurityWithTheAdministratorsItHoldsAndDisablesIt()
        {
            // Security starts disabled, with one administrator already defined.
            string security = "<configuration><node-security enabled=\"False\"><administrator name=\"admin\" password=\"secret\"/></node-security></configuration>";
            using (CacheServiceHost host = new CacheServiceHost(ToolsNode1, 8250, new Dictionary<string, string> { { "security.ncconf", security } }))
            using (Manager manager = new Manager())
            {
                // The first pass enables security and the second disables it through the same
                // wizard, reusing the host and the manager; the administrator list must survive
                // both passes.
                foreach (bool enable in new[] { true, false })
                {
                    string[] shownAdministrators = null;
                    // Reset on each pass because the callback is reassigned, so step counts pages
                    // from 0 again.
                    int step = 0;
                    manager.OnDialog = wizard =>
                    {
                        if (step == 1)
                        {
                            // Unchecking the node again marks it as one to disable.
                            TreeNode server = CheckServerInWizard(wizard, ToolsNode1);
                            server.Checked = enable;
                        }
                        else if (step == 2)
                        {
                            if (enable)
                                shownAdministrators = Find<ListBox>(wizard).Single(list => list.Name == "_lstBoxSelectedAdmins").Items.Cast<string>().ToArray();
                            Find<Button>(wizard).Single(button => button.Text == "&Finish").PerformClick();
                            return;
                        }
                        step++;
                        Find<Button>(wizard).Single(button => button.Text == "&Next >").PerformClick();
                    };
                    manager.Menu("&Security", "&Configure Security");

                    Assert.Equal(enable, host.Connect().IsSecurityEnabled());
                    // Checked after each pass: neither enabling nor disabling alters the stored
                    // administrators.
                    Assert.Equal(new object[] { "admin" }, ((ArrayList)host.Connect().GetSecurityMap()["administrators"]).ToArray());
                    if (enable)
                        Assert.Equal(new[] { "admin" }, shownAdministrators);
                }
            }
        }

        [Fact]
        public void ASecuredNodeAsksOnceForCredentialsAndLaterCallsUseThem()
        {
            // Security is on, so calls to this node need the administrator's name and password.
            string security = "<configuration><node-security enabled=\"True\"><administrator name=\"admin\" password=\"secret\"/></node-security></configuration>";
            using (CacheServiceHost host = new CacheServiceHost(ToolsNode1, 8250, new Dictionary<string, string> { { "config.ncconf", CacheServiceHost.Config(CacheServiceHost.Cache("loc", "local-cache", false, ToolsNode1)) }, { "security.ncconf", security } }))
            using (Manager manager = new Manager())
            {
                manager.Call("AddExistingCache", ToolsNode1, Fetch(ToolsNode1, "loc"));
                manager.Explorer.SelectedNode = manager.Node("Caches", ToolsNode1, "loc");
                int prompts = 0;
                // Every dialog that appears is taken to be the credentials prompt and counted.
                manager.OnDialog = dialog =>
                {
                    prompts++;
                    Find<TextBox>(dialog).Single(box => box.Name == "_txtUserName").Text = "admin";
                    Find<TextBox>(dialog).Single(box => box.Name == "_txtPassword").Text = "secret";
                    Find<Button>(dialog).Single(button => button.Name == "_btnOK").PerformClick();
                };

                // Start raises the prompt; Stop then reuses the credentials already entered, so
                // one prompt covers both calls.
                manager.Execute(CommandIDs.ID_CACHE_START);
                Assert.True(host.Connect().IsRunning("loc"));
                manager.Execute(CommandIDs.ID_CACHE_STOP);

                Assert.False(host.Connect().IsRunning("loc"));
                Assert.Equal(1, prompts);
            }
        }

        [Fact]
        public void AboutSaysThatNoLicenceIsInstalled()
        {
            using (Manager manager = new Manager())
            {
                string licence = null;
                manager.OnDialog = dialog =>
                {
                    licence = Find<Label>(dialog).Single(label => label.Name == "_lblLicense").Text;
                    // Closing the box lets the Menu call return.
                    dialog.Close();
                };
                manager.Menu("&Help", "&About");

                Assert.Equal("No license is installed on this machine.", licence);
            }
        }

        /// <summary>
        /// Lists a server on the security wizard's page of servers, as the page's scan of the network
        /// does when it finds one (the stand-in for the network browser knows only this machine's
        /// name), and checks it. Returns the server's tree node.
        /// </summary>
        private static TreeNode CheckServerInWizard(Form wizard, string server)
        {
            // Only the visible page's tree is taken, because the wizard holds other pages whose
            // trees are hidden.
            TreeView tree = Find<TreeView>(wizard).Single(view => view.Visible);
            Control page = tree.Parent;
            // Climbs parents from the tree to the enclosing WizardPageBase, whose non-public
            // OnDetectNode is then invoked by reflection.
            while (!(page is WizardPageBase))
                page = page.Parent;
            page.GetType().GetMethod("OnDetectNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { "domain", server });
            // The server is listed under the domain's node, which sits under the tree's first root
            // node.
            TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(domain => domain.Text == "domain").Nodes.Cast<TreeNode>().Single(found => found.Text == server);
            node.Checked = true;
            return node;
        }
    }
}
