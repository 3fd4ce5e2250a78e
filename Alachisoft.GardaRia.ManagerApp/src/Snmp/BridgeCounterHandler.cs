/*
 * Shows live bridge counters polled over SNMP in a report grid and a rolling graph, optionally
 * with per-cache values beside them. The constructor builds a BridgeSnmpCounterService from a
 * fixed OID list, wires its two events and starts it. Each CountersChanged event then runs
 * UpdateCounters, which fills the grid, and then UpdateGraphCounters, which appends points to the
 * curves. UpdateOids hands the service a fresh OID list, and Dispose tears the service down. The
 * grid, graph pane, scroll position, random colors and legend state come from the CountersHandler
 * base and are shared by both update methods.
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
using System.Collections;
using Alachisoft.GardaRia.ManagerApp.UI.Forms;

namespace Alachisoft.GardaRia.ManagerApp.Snmp
{
    /// <summary>
    /// Binds one bridge instance to the shared grid and graph; whether per-cache columns and curves
    /// appear depends on cachesEnabled and on the event carrying a cache table.
    /// </summary>
    public class BridgeCounterHandler : CountersHandler
    {
        /// <summary>
        /// Null when construction failed or after Dispose; UpdateOids and Dispose test for null
        /// before touching it.
        /// </summary>
        private BridgeSnmpCounterService snmpCounterService;
        private NodeIdentity Node;

        public string bridgeName;
        public ArrayList cachesName;
        public bool cachesEnabled;
        private bool disposed = false;

        /// <summary>
        /// If the service constructor throws ManagementException, the handler disposes itself and
        /// returns with no events wired, so it never receives counters. Otherwise the events are
        /// attached before Start, so no result arrives before its handler is wired.
        /// </summary>
        public BridgeCounterHandler(NodeIdentity NodeValue, string instance, ReportViewControl dataGridViewControl,
                                      GraphControl graphControl, bool CachesEnable, ArrayList cachesName)
            :base(dataGridViewControl, graphControl)
        {
            cachesEnabled = CachesEnable;
            Node = NodeValue;
            this.bridgeName = instance;
            this.cachesName = cachesName;
            try
            {
                snmpCounterService = new BridgeSnmpCounterService(Node, bridgeName, GetCountersOids(), false, true,cachesName,CachesEnable);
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
        /// Replaces the service's OID list with a newly built copy of the same six OIDs; the lock
        /// is held on the list object being replaced, and the null check turns this into a no-op
        /// once Dispose has cleared the field.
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
        /// Grid first, then graph, from the same bridge list and cache table; each method copies
        /// the list, but the items are shared, so values UpdateCounters writes into them are
        /// visible to the graph pass.
        /// </summary>
        void snmpCounterService_CountersChanged(object sender, SnmpCounterEventArgs e)
        {
           
            UpdateCounters(e.cacheName, e.result.bridgeNodeResult, e.result.bridgeCachesResult);
            UpdateGraphCounters(e.cacheName, e.result.bridgeNodeResult, e.result.bridgeCachesResult);
        }

        /// <summary>
        /// Builds the grid rows from the bridge counters. With caches enabled and a cache table
        /// present, each cache's counter values are matched to bridge rows by Counter name;
        /// otherwise each row copies its own Value into ValueOfBridgeCaches and columns 2 and 3 are
        /// hidden. The scroll position is read before and restored after rebinding DataSource, so a
        /// refresh keeps the view in place.
        /// </summary>
        private void UpdateCounters(string cacheName, IList<CounterBridgeViewModel> activeNode, Hashtable cachesNode)
        {
            // check is true only while the first entry of cachesName is handled, so its values
            // fill ValueOfBridgeCaches and every later entry fills ValueOfBridgeCache; caches are
            // taken in cachesName order, matching the headers.
            bool check = true;

            if (cachesEnabled && cachesNode != null)
            {
                scrollPosition = dataGridViewControl.GetScroll();
                List<CounterBridgeViewModel> activeList = new List<CounterBridgeViewModel>(activeNode);

                if (activeList != null)
                {
                    foreach (object name in cachesName)
                    {
                        // A name missing from the table, or mapped to something other than a List,
                        // yields null and is skipped, but check is still cleared after it, so the
                        // next name lands in ValueOfBridgeCache.
                        List<CounterBridgeViewModel> caches = cachesNode[name] as List<CounterBridgeViewModel>;
                        if (caches != null)
                        {
                            foreach(CounterBridgeViewModel item in caches)
                            {
                                // Find returns the first row with a matching Counter, so with
                                // duplicate names only that row is updated; cache counters with no
                                // bridge row are dropped.
                                var temp = activeList.Find(c => c.Counter == item.Counter);
                                if (temp != null)
                                {
                                    if(check)
                                    {
                                        temp.ValueOfBridgeCaches = item.Value;
                                    }
                                    else
                                    {
                                        temp.ValueOfBridgeCache = item.Value;
                                    }
                                }

                            }

                        }
                    check = false;
                    }
                 dataGridViewControl.DataSource = activeList;
                 dataGridViewControl.setHeader(bridgeName.ToString());
                 dataGridViewControl.setBridgeCachesHeader(cachesName);
                    
                dataGridViewControl.SetScroll(scrollPosition);
                }
            }
            else
            {
                scrollPosition = dataGridViewControl.GetScroll();
                List<CounterBridgeViewModel> activeList = new List<CounterBridgeViewModel>(activeNode);

                // Each row finds itself (the first row with its Counter name), so
                // ValueOfBridgeCaches simply mirrors Value here.
                foreach (CounterBridgeViewModel item in activeList)
                {
                    var temp = activeList.Find(c => c.Counter == item.Counter);
                    if (temp != null)
                    {
                        temp.ValueOfBridgeCaches = item.Value;       
                    }
                }
                
                dataGridViewControl.DataSource = activeList;
                // Hides columns 2 and 3, which the cache path leaves visible, and titles the grid
                // with the event's cacheName rather than bridgeName.
                dataGridViewControl.HideColumn(2);
                dataGridViewControl.HideColumn(3);
                dataGridViewControl.setHeader(cacheName);

                dataGridViewControl.SetScroll(scrollPosition);
            }
        }
        
        /// <summary>
        /// Appends one point per counter at the current elapsed time and slides the x-axis. Curves
        /// are rebuilt only when the pane's curve count differs from what the data needs, so steady
        /// polling keeps colors and history. Any exception, such as a FormatException from
        /// double.Parse on non-numeric Data(), silently abandons the rest of this tick's update.
        /// </summary>
        private void UpdateGraphCounters(string cacheName, IList<CounterBridgeViewModel> activeNode, Hashtable cacheNodes)
        {
            double seconds = 0;
            List<IPointListEdit> lst = new List<IPointListEdit>();
            try
            {
                List<CounterBridgeViewModel> activeList = new List<CounterBridgeViewModel>(activeNode);

                if (cachesEnabled && cacheNodes != null)
                {
                    int block = 0;
                    // Hashtable enumeration order is unspecified, so the cache blocks need not
                    // follow cachesName order; block counts the caches plotted so far this tick.
                    foreach (List<CounterBridgeViewModel> caches in cacheNodes.Values)
                    {
                        
                        // curveCount assumes each cache reports as many counters as the bridge; it
                        // bounds both the point lists gathered and the cache loop below.
                        int curveCount = activeList.Count + activeList.Count;
                        // With 6 bridge counters and 6 per cache the check expects 18, matching
                        // the two cache blocks the rebuild below adds.
                        if (graphPane.CurveList.Count != activeList.Count + caches.Count + caches.Count)
                        {
                            // Clearing drops all history. Each new curve keeps at most 1200 points
                            // in a RollingPointPairList, overwriting the oldest beyond that, and
                            // gets a random color with components from 0 to 254.
                            graphPane.CurveList.Clear();
                            for (int i = 0; i < activeList.Count; i++)
                            {
                                graphPane.AddCurve(activeList[i].Counter, 
                                    new ZedGraph.RollingPointPairList(1200), Color.FromArgb(random.Next(0, 255), 
                                    random.Next(0, 255), random.Next(0, 255)), ZedGraph.SymbolType.None);
                            }
                            for (int i = 0; i < caches.Count; i++)
                            {
                                // Cache curve names are prefixed with one character of the event's
                                // cacheName string: index 0 for the first block and 1 for the
                                // second. A cacheName shorter than two characters throws, and the
                                // catch below absorbs it.
                                graphPane.AddCurve(cacheName[0]+ caches[i].Counter,
                                    new ZedGraph.RollingPointPairList(1200), Color.FromArgb(random.Next(0, 255),
                                    random.Next(0, 255), random.Next(0, 255)), ZedGraph.SymbolType.None);
                            }
                            for (int i = 0; i < caches.Count; i++)
                            {
                                graphPane.AddCurve(cacheName[1] + caches[i].Counter,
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
                        // Cache points go to curve i + block * caches.Count, with count walking
                        // caches from 0: with 6 bridge and 6 cache counters, block 0 fills curves
                        // 6 to 11 and block 1 fills 12 to 17.
                        for (int i = activeList.Count; i < curveCount; i++)
                        {
                            string stringValue = activeList[count].Value;
                            (graphPane.CurveList[i + block * caches.Count].Points as IPointListEdit).Add(seconds, double.Parse(caches[count].Data()));
                            count += 1;
                        }
                        block += 1;
                        Scale xScale = zedGraphControl.GraphPane.XAxis.Scale;
                        // Once time comes within one major step of the right edge, the window
                        // jumps to end one step past now and span 30 seconds; e.g. Max 30,
                        // MajorStep 5, seconds 26 gives Max 31, Min 1.
                        if (seconds > xScale.Max - xScale.MajorStep)
                        {
                            xScale.Max = seconds + xScale.MajorStep;
                            xScale.Min = xScale.Max - 30.0;
                        }
                        zedGraphControl.AxisChange();
                        zedGraphControl.Invalidate();
                    }
                }

                else
                {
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
                // The legend is refilled while legendInstance is 0 and whenever the bridge counter
                // count changes.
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
        /// Returns a new list of the same six fixed OIDs on every call, so UpdateOids never changes
        /// which counters the bridge polls.
        /// </summary>
        private IList<string> GetCountersOids()
        {


            return new List<String>()
            {
                "1.3.6.1.4.1.12.1.3.0",
                "1.3.6.1.4.1.12.1.3.1",
                "1.3.6.1.4.1.12.1.3.2",
                "1.3.6.1.4.1.12.1.3.3",
                "1.3.6.1.4.1.12.1.3.4",
                "1.3.6.1.4.1.12.1.3.5"
            };
        }

        /// <summary>
        /// Disposes the service at most once and clears the field so later UpdateOids events do
        /// nothing; the base Dispose still runs on every call, including repeats.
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
