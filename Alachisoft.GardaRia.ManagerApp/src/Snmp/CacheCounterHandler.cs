/*
 * Shows live SNMP counters for one cache in a report grid and a rolling graph, with a second set
 * of values from the replica when replicaEnabled is set. The constructor builds a
 * CacheSnmpCounterService from an OID list chosen by the AppOptions.Statistics flags, subscribes
 * to its events and starts it. Each CountersChanged event passes the active and replica results to
 * UpdateCounters for the grid and then to UpdateGraphCounters for the graph. UpdateOids rebuilds
 * the OID list from the current flags, and Dispose releases the service; grid, graph and legend
 * state live in the CountersHandler base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using ZedGraph;
using ZedGraphExtendedControl;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.ManagerApp.UI.Forms;

namespace Alachisoft.GardaRia.ManagerApp.Snmp
{
    public class CacheCounterHandler : CountersHandler, IDisposable
    {
        private CacheSnmpCounterService snmpCounterService;
        private NodeIdentity Node;

        public string cacheName;
        /// <summary>
        /// Set once in the constructor; it decides both which OIDs are requested, since some are
        /// left out when it is true, and which grid and graph layout is used.
        /// </summary>
        public bool replicaEnabled;
        private bool disposed = false;

        /// <summary>
        /// On ManagementException from the service constructor the handler disposes itself and
        /// returns with no events wired, so it stays empty. Events are attached before Start so no
        /// result arrives unhandled.
        /// </summary>
        public CacheCounterHandler(NodeIdentity NodeValue, string instance, ReportViewControl dataGridViewControl,
                                       GraphControl graphControl, bool replicaEnabled)
            :base(dataGridViewControl, graphControl)
        {
            this.replicaEnabled = replicaEnabled;
            Node = NodeValue;
            this.cacheName = instance;

            try
            {
                // The OID list reflects the flags at this moment; later flag changes reach the
                // service only through UpdateOids.
                snmpCounterService = new CacheSnmpCounterService(Node, cacheName, GetCountersOids(), replicaEnabled, false);
            }
            catch (ManagementException)
            {
                Dispose();
                return;
            }
            
            snmpCounterService.CountersChanged += snmpCounterService_CountersChanged;
            snmpCounterService.UpdateOids += snmpCounterService_UpdateOids;
            snmpCounterService.Start();
        }

        /// <summary>
        /// Swaps in an OID list rebuilt from the current AppOptions.Statistics flags, so toggled
        /// counters are picked up. The lock is held on the list being replaced, and nothing happens
        /// after Dispose has nulled the service.
        /// </summary>
        void snmpCounterService_UpdateOids(object sender, EventArgs e)
        {
            if (snmpCounterService != null)
            {
                lock (snmpCounterService.Oids)
                {
                    snmpCounterService.Oids = GetCountersOids();
                }
            }
        }

        /// <summary>
        /// Grid first, then graph, from the same active and replica lists; the grid pass writes
        /// replica values into the shared active items before the graph reads them.
        /// </summary>
        void snmpCounterService_CountersChanged(object sender, SnmpCounterEventArgs e)
        {
            UpdateCounters(e.cacheName, e.result.activeNodeResult, e.result.replicaNodeResult);
            UpdateGraphCounters(e.cacheName, e.result.activeNodeResult, e.result.replicaNodeResult);
        }

        /// <summary>
        /// Binds the active node's counters to the grid. With a replica result, each replica
        /// counter is matched by Counter name to an active row, which gets ValueOfReplica and
        /// ServerCounters filled in. Otherwise each row copies its own Value and Data into those
        /// fields, and columns 2 and 3 are hidden. The scroll position is saved and restored around
        /// the rebind.
        /// </summary>
        private void UpdateCounters(string cacheName, IList<CountersViewModel> activeNode, IList<CountersViewModel> replicaNode)
        {
            if (replicaEnabled && replicaNode != null)
            {
                scrollPosition = dataGridViewControl.GetScroll();
                List<CountersViewModel> activeList = new List<CountersViewModel>(activeNode);
                List<CountersViewModel> replicaList = new List<CountersViewModel>(replicaNode);

                    if (activeList != null && replicaList != null)
                    {
                        foreach (var item in replicaList)
                        {
                            // Find takes the first active row with that Counter name, so duplicate
                            // names update only that row, and replica counters without an active
                            // row are ignored.
                            var temp = activeList.Find(c => c.Counter == item.Counter);
                            if (temp != null)
                            {
                                temp.ValueOfReplica = item.Value;
                                // The flag is taken from the active row and the value from the
                                // replica item's Data(); rows that are not server counters show
                                // "---".
                                if (temp.isServerCounter)
                                {
                                    temp.ServerCounters = item.Data();
                                }
                                else
                                {
                                    temp.ServerCounters = "---";
                                }
                            }
                        }
                        dataGridViewControl.DataSource = activeList;
                        dataGridViewControl.setHeader(cacheName);
                        // Only column 3 is hidden here, against 2 and 3 in the single-node layout;
                        // the second header is the cache name plus "-rep".
                        dataGridViewControl.HideColumn(3);
                        

                        dataGridViewControl.setRepHeader(cacheName + "-rep");

                        dataGridViewControl.SetScroll(scrollPosition);
                    }
                
            }
            else
            {
                scrollPosition = dataGridViewControl.GetScroll();
                List<CountersViewModel> activeList = new List<CountersViewModel>(activeNode);

                // Each row finds itself, so ValueOfReplica mirrors Value, and ServerCounters
                // mirrors Data() for server counters or shows "---".
                foreach (var item in activeList)
                {
                    var temp = activeList.Find(c => c.Counter == item.Counter);
                    if (temp != null)
                    {
                        temp.ValueOfReplica = item.Value;
                        if (temp.isServerCounter)
                        {
                            temp.ServerCounters = item.Data();
                        }
                        else
                        {
                            temp.ServerCounters = "---";
                        }
                    }
                }
                
                dataGridViewControl.DataSource = activeList;
                dataGridViewControl.HideColumn(2);
                dataGridViewControl.HideColumn(3);
                dataGridViewControl.setHeader(cacheName);

                dataGridViewControl.SetScroll(scrollPosition);
                
            }
        }

        /// <summary>
        /// Adds one point per curve at the current elapsed time. In replica mode the pane holds the
        /// active curves followed by "Rep-" curves; in single mode it holds only active curves. The
        /// pane is cleared and rebuilt only when its curve count no longer matches, which discards
        /// all plotted history and picks new random colors. Any exception, for example a
        /// FormatException from double.Parse, ends this tick's update without reporting it.
        /// </summary>
        private void UpdateGraphCounters(string cacheName, IList<CountersViewModel> activeNode, IList<CountersViewModel> replicaNode)
        {
            double seconds = 0;
            List<IPointListEdit> lst = new List<IPointListEdit>();
            try
            {
                List<CountersViewModel> activeList = new List<CountersViewModel>(activeNode);



                if (replicaEnabled && replicaNode != null)
                {

                    List<CountersViewModel> replicaList = new List<CountersViewModel>(replicaNode);

                    // curveCount is twice the active count, so the replica loop needs replicaList
                    // to hold at least as many entries as activeList. If it holds fewer,
                    // replicaList[count] throws and the catch-all skips the rest of the tick,
                    // including the x-axis update.
                    int curveCount = activeList.Count + activeList.Count;
                    // With 10 active and 10 replica counters the pane needs 20 curves; any other
                    // count triggers a rebuild.
                    if (graphPane.CurveList.Count != activeList.Count + replicaList.Count)
                    {

                        graphPane.CurveList.Clear();



                        for (int i = 0; i < activeList.Count; i++)
                        {
                            // Each curve buffers at most 1200 points in a RollingPointPairList,
                            // overwriting the oldest beyond that.
                            graphPane.AddCurve(activeList[i].Counter,
                                new ZedGraph.RollingPointPairList(1200), Color.FromArgb(random.Next(0, 255),
                                random.Next(0, 255), random.Next(0, 255)), ZedGraph.SymbolType.None);
                        }
                        for (int i = 0; i < replicaList.Count; i++)
                        {
                            graphPane.AddCurve("Rep-" + replicaList[i].Counter,
                                new ZedGraph.RollingPointPairList(1200), Color.FromArgb(random.Next(0, 255),
                                random.Next(0, 255), random.Next(0, 255)), ZedGraph.SymbolType.None);
                        }
                    }

                    for (int index = 0; index < curveCount; index++)
                    {
                        lst.Add(graphPane.CurveList[index].Points as IPointListEdit);
                    }


                    seconds = (Environment.TickCount - tickStart) / 1000.0;
                    for (int i = 0; i < activeList.Count; i++)
                    {
                        string stringValue = activeList[i].Value;
                        lst[i].Add(seconds, double.Parse(activeList[i].Data()));
                    }
                    int count = 0;
                    // Replica points go to the curves from activeList.Count onward, with count
                    // indexing replicaList from 0; with 10 active counters, replica 0 goes to
                    // curve 10.
                    for (int i = activeList.Count; i < curveCount; i++)
                    {
                        string stringValue = activeList[count].Value;
                        lst[i].Add(seconds, double.Parse(replicaList[count].Data()));
                        count += 1;
                    }
                    Scale xScale = zedGraphControl.GraphPane.XAxis.Scale;
                    // The x-axis keeps a 30-second window that jumps forward once time gets within
                    // one major step of the right edge; e.g. Max 30, MajorStep 5, seconds 27 gives
                    // Max 32, Min 2.
                    if (seconds > xScale.Max - xScale.MajorStep)
                    {
                        xScale.Max = seconds + xScale.MajorStep;
                        xScale.Min = xScale.Max - 30.0;
                    }
                    zedGraphControl.AxisChange();
                    zedGraphControl.Invalidate();
                }

                else
                {
                    // Single-node layout: one curve per active counter, rebuilt only when that
                    // count changes.
                    if (graphPane.CurveList.Count != activeList.Count)
                    {
                        graphPane.CurveList.Clear();
                        for (int i = 0; i < activeList.Count; i++)
                        {
                            graphPane.AddCurve(activeList[i].Counter,
                                new ZedGraph.RollingPointPairList(1200), Color.FromArgb(random.Next(0, 255),
                                random.Next(0, 255), random.Next(0, 255)), ZedGraph.SymbolType.None);
                        }
                    }
                    for (int index = 0; index < activeList.Count; index++)
                    {
                        lst.Add(graphPane.CurveList[index].Points as IPointListEdit);
                    }
                    seconds = (Environment.TickCount - tickStart) / 1000.0;
                    for (int i = 0; i < activeList.Count; i++)
                    {
                        string stringValue = activeList[i].Value;
                        lst[i].Add(seconds, double.Parse(activeList[i].Data()));
                    }

                    Scale xScale = zedGraphControl.GraphPane.XAxis.Scale;
                    if (seconds > xScale.Max - xScale.MajorStep)
                    {
                        xScale.Max = seconds + xScale.MajorStep;
                        xScale.Min = xScale.Max - 30.0;
                    }
                    zedGraphControl.AxisChange();
                    zedGraphControl.Invalidate();
                }
                // The legend is refilled while legendInstance is 0 and whenever the active counter
                // count changes, so flag changes that alter the counter set also refresh it.
                if (statCount != activeList.Count || legendInstance == 0)
                {
                    graphControl.FillLegend();
                    statCount = activeList.Count;
                    legendInstance = 1;
                }
            }
            catch (NullReferenceException)
            {
            }

            catch (InvalidOperationException)
            {
            }

            catch (TimeoutException)
            {
            }

            catch (FormatException)
            {
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the OID list from the AppOptions.Statistics flags in a fixed order and hands it
        /// to the service; with no flags set the list is empty. Client bytes sent, client bytes
        /// received and available memory are requested only when replicaEnabled is false.
        /// </summary>
        private IList<string> GetCountersOids()
        {
            List<string> oids = new List<string>();

            if (AppOptions.Statistics.ShowAdditions)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.3");
            }

            if (AppOptions.Statistics.ShowAvgAdd)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.9");
            }

            if (AppOptions.Statistics.ShowAvgFetch)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.11");
            }

            if (AppOptions.Statistics.ShowAvgUpdate)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.10");
            }

            if (AppOptions.Statistics.ShowAvgDelete)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.12");
            }

            if (AppOptions.Statistics.ShowBytesSent)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.52");
            }

            if (AppOptions.Statistics.ShowBytesReceived)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.53");
            }

            // This adds the same OID string as ShowBytesSent, so turning on both flags puts it in
            // the list twice; the same holds for the received-bytes pair below.
            if (AppOptions.Statistics.ShowClientBytesSent && !replicaEnabled)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.52");
            }

            if (AppOptions.Statistics.ShowClientBytesReceived && !replicaEnabled)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.53");
            }

            if (AppOptions.Statistics.ShowClusterOps)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.27");
            }

            if (AppOptions.Statistics.ShowCount)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.1");
            }

            if (AppOptions.Statistics.ShowDataBalance)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.17");
            }

            if (AppOptions.Statistics.ShowDeletes)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.8");
            }

            if (AppOptions.Statistics.ShowEvictions)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.15");
            }

            if (AppOptions.Statistics.ShowExpirations)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.14");
            }

            if (AppOptions.Statistics.ShowFetches)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.7");
            }

            if (AppOptions.Statistics.ShowHitsRatio)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.13");
            }

            if (AppOptions.Statistics.ShowHits)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.4");
            }

            if (AppOptions.Statistics.ShowMirrorQueueSize)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.23");
            }

            if (AppOptions.Statistics.ShowMisses)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.6");
            }

            if (AppOptions.Statistics.ShowReadthru)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.24");
            }

            if (AppOptions.Statistics.ShowRequests)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.50");
            }

            if (AppOptions.Statistics.ShowStateTransfer)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.16");
            }

            if (AppOptions.Statistics.ShowUpdates)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.5");
            }

            if (AppOptions.Statistics.ShowWritethru)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.25");
            }

            if (AppOptions.Statistics.ShowWritebehind)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.28");
            }

            if (AppOptions.Statistics.ShowWritebehindQueueCount)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.29");
            }

            if (AppOptions.Statistics.ShowAvailableMemory && !replicaEnabled)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.57");
            }

            if (AppOptions.Statistics.ShowTotalCpuConsumption)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.56");
            }

            if (AppOptions.Statistics.ShowGardaRiaCpuConsumption)
            {
                oids.Add("1.3.6.1.4.1.12.1.1.59");
            }

            return oids;
        }
        

       
        /// <summary>
        /// Disposes the service once and nulls the field so UpdateOids becomes a no-op; repeated
        /// calls skip that step but still call the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (snmpCounterService != null)
                    snmpCounterService.Dispose();

                snmpCounterService = null;
                disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
