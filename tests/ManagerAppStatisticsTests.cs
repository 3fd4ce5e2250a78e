/*
 * Checks that the statistics window follows a replicated cache's item count per node. The cluster
 * is fetched from the first node and added to the explorer, and ID_VIEW_PERFORMANCE opens the
 * monitor as an MDI child. Items are then added and removed through a remoting proxy to the first
 * node. The static ShowCount option is switched on for the run and restored in finally, so later
 * tests see the user's choice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.Web.Caching;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ManagerApp's statistics window showing the counters of a cache as the stand-in service's
    /// SNMP agents give them.
    /// </summary>
    public partial class ManagerAppCommandsTests
    {
        private const string StatisticsNode1 = "127.0.31.1";
        private const string StatisticsNode2 = "127.0.31.2";

        [Fact]
        public void StatisticsShowEachNodesItemCountAsItsCacheChanges()
        {
            string clu = CacheServiceHost.Cache("clu", "replicated-server", true, StatisticsNode1, StatisticsNode2);
            bool showCount = AppOptions.Statistics.ShowCount;
            using (new CacheServiceHost(StatisticsNode1, 8250, CacheServiceHost.Config(clu)))
            using (new CacheServiceHost(StatisticsNode2, 8250, CacheServiceHost.Config(clu)))
            using (Manager manager = new Manager())
            {
                try
                {
                    AppOptions.Statistics.ShowCount = true;
                    manager.Call("AddExistingCluster", Fetch(StatisticsNode1, "clu"));
                    manager.Explorer.SelectedNode = manager.Node("Clustered Caches", "clu");
                    manager.Execute(CommandIDs.ID_VIEW_PERFORMANCE);

                    Form statistics = manager.Form.MdiChildren.Single(child => child is MonitorWindowGardaRia);
                    // Searches every list view in the window for the one row named after the
                    // node's Count counter and returns its value column; Single throws until
                    // exactly one such row exists.
                    Func<string, string> count = node => Find<ListView>(statistics).SelectMany(list => list.Items.Cast<ListViewItem>())
                        .Single(row => row.Text == @"\\" + node + @"\GardaRia(clu)\Count").SubItems[1].Text;
                    Cache cache = (Cache)Activator.GetObject(typeof(Cache), "tcp://" + StatisticsNode1 + ":8250/" + Cache.ObjectUri("clu"));
                    for (int i = 0; i < 3; i++)
                        cache.Add("key" + i, new byte[] { 1 });
                    // WaitFor keeps polling because counters update on their own schedule; three
                    // adds give 3, and one remove then gives 2.
                    manager.WaitFor(() => count(StatisticsNode1) == "3");
                    cache.Remove("key0");
                    manager.WaitFor(() => count(StatisticsNode1) == "2");
                    // Read once, without waiting: adds and removes made through the first node's
                    // proxy leave the second node's row at 0.
                    Assert.Equal("0", count(StatisticsNode2));
                }
                finally
                {
                    AppOptions.Statistics.ShowCount = showCount;
                }
            }
        }
    }
}
