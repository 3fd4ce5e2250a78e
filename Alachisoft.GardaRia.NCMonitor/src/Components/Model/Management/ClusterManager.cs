using System;
using System.Collections.Generic;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;

namespace Alachisoft.NCMonitor.Components.Model.Management
{
    /// <summary>
    /// The cache the monitor watches and the server nodes of its cluster, as the cache service of
    /// the node it was reached through configures them. One instance serves the whole
    /// application; while it is initialized the PollingManager reads the counters of its nodes.
    /// </summary>
    public class ClusterManager : IDisposable
    {
        private static ClusterManager _instance;

        private string _cacheName;
        private List<ClusterNode> _nodes = new List<ClusterNode>();
        private object _syncLock = new object();

        /// <summary>
        /// The cluster the application monitors; null before one is chosen.
        /// </summary>
        public static ClusterManager Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        public ClusterManager(string cacheName)
        {
            _cacheName = cacheName;
        }

        /// <summary>
        /// The server nodes of the cache, in the order of its configuration; none before
        /// Initialize.
        /// </summary>
        public IList<ClusterNode> Nodes
        {
            get
            {
                lock (_syncLock)
                {
                    return _nodes.ToArray();
                }
            }
        }

        /// <summary>
        /// Reads the cache's configuration from the node's cache service and starts reading the
        /// counters of the cache's server nodes. Throws ManagementException when the node does not
        /// answer or the cache is not registered on it.
        /// </summary>
        public void Initialize(string node)
        {
            ICacheServer cacheServer = ClusterNode.Connect(node);
            List<ClusterNode> nodes;

            try
            {
                nodes = GetNodes(cacheServer, node);
            }
            catch (ManagementException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ManagementException(e.Message, e);
            }

            lock (_syncLock)
            {
                _nodes = nodes;
            }

            PollingManager.Instance.Start();
        }

        /// <summary>
        /// The server nodes the cache's configuration on the node names; the node alone for a
        /// cache that is no cluster.
        /// </summary>
        private List<ClusterNode> GetNodes(ICacheServer cacheServer, string node)
        {
            CacheServerConfig config = cacheServer.GetCacheConfiguration(_cacheName);
            if (config == null)
            {
                throw new ManagementException("Cache '" + _cacheName + "' is not registered on " + node + ".");
            }

            _cacheName = config.Name;

            List<ClusterNode> nodes = new List<ClusterNode>();
            if (config.Cluster != null && config.Cluster.Nodes.Count > 0)
            {
                foreach (NodeIdentity nodeIdentity in config.Cluster.NodeIdentities)
                {
                    bool isNode = string.Compare(nodeIdentity.NodeName, node, StringComparison.OrdinalIgnoreCase) == 0;
                    nodes.Add(new ClusterNode(nodeIdentity.NodeName, _cacheName, isNode ? cacheServer : null));
                }
            }
            else
            {
                nodes.Add(new ClusterNode(node, _cacheName, cacheServer));
            }

            return nodes;
        }

        /// <summary>
        /// Stops reading the counters and forgets the nodes and what was read from them.
        /// </summary>
        public void UnInitialize()
        {
            PollingManager.Instance.Stop();

            lock (_syncLock)
            {
                foreach (ClusterNode node in _nodes)
                {
                    node.Dispose();
                }

                _nodes = new List<ClusterNode>();
            }

            CommonStatsCorrelator.Instance.Clear();
        }

        public void Dispose()
        {
            lock (_syncLock)
            {
                foreach (ClusterNode node in _nodes)
                {
                    node.Dispose();
                }
            }
        }
    }
}
