using System;
using System.Collections;

namespace Alachisoft.GardaRia.Caching.Statistics
{
    /// <summary>
    /// What a cache server reports about a clustered cache it runs: also the cluster's members.
    /// </summary>
    [Serializable]
    public class ClusterCacheStatistics : CacheStatistics
    {
        private NodeInfo _localNode;
        private ArrayList _nodes;

        public ClusterCacheStatistics(string instanceName, string className, NodeInfo localNode, ArrayList nodes)
            : base(instanceName, className)
        {
            _localNode = localNode;
            _nodes = nodes;
        }

        /// <summary>The member on the reporting server.</summary>
        public NodeInfo LocalNode
        {
            get { return _localNode; }
        }

        /// <summary>Every member of the cluster (<see cref="NodeInfo"/>), the local one included.</summary>
        public ArrayList Nodes
        {
            get { return _nodes; }
        }
    }
}
