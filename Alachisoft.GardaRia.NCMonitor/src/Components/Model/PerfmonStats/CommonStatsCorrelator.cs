using System;
using System.Collections.Generic;
using System.Globalization;

using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.NCMonitor.Components.Delegates;
using Alachisoft.NCMonitor.Components.Model.Management;

namespace Alachisoft.NCMonitor.Components.Model.PerfmonStats
{
    /// <summary>
    /// Keeps the last value of each counter read from each node of the cluster, so that a widget
    /// gets one counter's values on every node together, and reports the nodes that cannot be
    /// read.
    /// </summary>
    public class CommonStatsCorrelator
    {
        private static CommonStatsCorrelator _instance = new CommonStatsCorrelator();

        private object _syncLock = new object();
        private Dictionary<ClusterNode, Dictionary<string, double>> _stats = new Dictionary<ClusterNode, Dictionary<string, double>>();
        private bool _ifSourceIP;

        /// <summary>
        /// Raised, on the polling thread, for each node that could not be read.
        /// </summary>
        public event ErrorMessage OnErrorMessage;

        public static CommonStatsCorrelator Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Whether new graphs name the nodes by address rather than by machine name.
        /// </summary>
        public bool IfSourceIP
        {
            get { return _ifSourceIP; }
            set { _ifSourceIP = value; }
        }

        /// <summary>
        /// The last value of the counter on each node that has one, in the order of the nodes.
        /// </summary>
        public IDictionary<ClusterNode, double> GetValues(string oid)
        {
            Dictionary<ClusterNode, double> values = new Dictionary<ClusterNode, double>();
            ClusterManager clusterManager = ClusterManager.Instance;
            if (clusterManager == null)
            {
                return values;
            }

            lock (_syncLock)
            {
                foreach (ClusterNode node in clusterManager.Nodes)
                {
                    Dictionary<string, double> nodeStats;
                    double value;
                    if (_stats.TryGetValue(node, out nodeStats) && nodeStats.TryGetValue(oid, out value))
                    {
                        values.Add(node, value);
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Takes a reading of the node: the counters of the OIDs, in the same order. A counter
        /// the node has no number for ("N/A") has no value.
        /// </summary>
        internal void UpdateStats(ClusterNode node, IList<string> oids, IList<CountersViewModel> counters)
        {
            Dictionary<string, double> nodeStats = new Dictionary<string, double>();
            for (int i = 0; i < oids.Count && i < counters.Count; i++)
            {
                double value;
                if (double.TryParse(counters[i].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    nodeStats[oids[i]] = value;
                }
            }

            lock (_syncLock)
            {
                _stats[node] = nodeStats;
            }
        }

        internal void RemoveStats(ClusterNode node)
        {
            lock (_syncLock)
            {
                _stats.Remove(node);
            }
        }

        /// <summary>
        /// Forgets every reading.
        /// </summary>
        public void Clear()
        {
            lock (_syncLock)
            {
                _stats.Clear();
            }
        }

        /// <summary>
        /// Tells the subscribers the machine could not be read. A subscriber that fails, as the
        /// main window does once it is closed, is passed over.
        /// </summary>
        internal void ReportError(string machine, Exception exception)
        {
            ErrorMessage onErrorMessage = OnErrorMessage;
            if (onErrorMessage == null)
            {
                return;
            }

            try
            {
                onErrorMessage(machine, exception);
            }
            catch (Exception)
            {
            }
        }
    }
}
