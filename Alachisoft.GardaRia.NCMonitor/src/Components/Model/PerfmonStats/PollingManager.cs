using System;
using System.Collections.Generic;
using System.Threading;

using Alachisoft.NCMonitor.Components.Model.Management;

namespace Alachisoft.NCMonitor.Components.Model.PerfmonStats
{
    /// <summary>
    /// Reads, every PollInterval seconds on a thread of its own, the counters the widgets have
    /// registered from every node of the monitored cluster (ClusterManager.Instance), and hands
    /// the values to the CommonStatsCorrelator. It reads while the cluster is initialized.
    /// </summary>
    public class PollingManager
    {
        private static PollingManager _instance = new PollingManager();

        private object _syncLock = new object();
        private object _pollLock = new object();

        /// <summary>
        /// The OIDs registered, each with the number of widgets that registered it.
        /// </summary>
        private Dictionary<string, int> _counters = new Dictionary<string, int>();

        private int _pollInterval = 1;
        private Timer _timer;

        public static PollingManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Seconds between two readings.
        /// </summary>
        public int PollInterval
        {
            set
            {
                lock (_syncLock)
                {
                    _pollInterval = value;
                    if (_timer != null)
                    {
                        _timer.Change(_pollInterval * 1000, _pollInterval * 1000);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the counter to those read; a counter not read before is read at once.
        /// </summary>
        public void RegisterCounter(string oid)
        {
            lock (_syncLock)
            {
                int count;
                _counters.TryGetValue(oid, out count);
                _counters[oid] = count + 1;

                if (count == 0 && _timer != null)
                {
                    _timer.Change(0, _pollInterval * 1000);
                }
            }
        }

        /// <summary>
        /// Takes back one registration of the counter; it is no longer read once none is left.
        /// </summary>
        public void UnRegisterCounter(string oid)
        {
            lock (_syncLock)
            {
                int count;
                if (!_counters.TryGetValue(oid, out count))
                {
                    return;
                }

                if (count > 1)
                {
                    _counters[oid] = count - 1;
                }
                else
                {
                    _counters.Remove(oid);
                }
            }
        }

        /// <summary>
        /// Starts reading, at once and then every PollInterval seconds.
        /// </summary>
        public void Start()
        {
            lock (_syncLock)
            {
                if (_timer == null)
                {
                    _timer = new Timer(new TimerCallback(Poll), null, 0, _pollInterval * 1000);
                }
            }
        }

        public void Stop()
        {
            lock (_syncLock)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        /// <summary>
        /// One reading of every node. A node that cannot be read has no values until it can, and
        /// its failure is reported; a reading still going on when the next is due makes that one
        /// pass.
        /// </summary>
        private void Poll(object state)
        {
            if (!Monitor.TryEnter(_pollLock))
            {
                return;
            }

            try
            {
                ClusterManager clusterManager = ClusterManager.Instance;
                List<string> oids;
                lock (_syncLock)
                {
                    oids = new List<string>(_counters.Keys);
                }

                if (clusterManager == null || oids.Count == 0)
                {
                    return;
                }

                foreach (ClusterNode node in clusterManager.Nodes)
                {
                    try
                    {
                        CommonStatsCorrelator.Instance.UpdateStats(node, oids, node.GetValues(oids));
                    }
                    catch (Exception e)
                    {
                        CommonStatsCorrelator.Instance.RemoveStats(node);
                        CommonStatsCorrelator.Instance.ReportError(node.Name, e);
                    }
                }
            }
            finally
            {
                Monitor.Exit(_pollLock);
            }
        }
    }
}
