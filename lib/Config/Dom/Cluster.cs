using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The cluster of a clustered cache: its topology, its server nodes with their status, and how
    /// they talk to each other.
    /// </summary>
    [Serializable]
    public class Cluster
    {
        private string _topology;
        private string _activeMirrorNode;
        private int _opTimeout;
        private int _statsRepInterval;
        private Channel _channel = new Channel();
        private Dictionary<NodeIdentity, StatusInfo> _nodes = new Dictionary<NodeIdentity, StatusInfo>();

        /// <summary>"partitioned-server", "replicated-server", "mirror-server" or "partitioned-replicas-server".</summary>
        public string Topology
        {
            get { return _topology; }
            set { _topology = value; }
        }

        /// <summary>For a mirror topology, the node that holds the active copy.</summary>
        public string ActiveMirrorNode
        {
            get { return _activeMirrorNode; }
            set { _activeMirrorNode = value; }
        }

        /// <summary>The time, in seconds, a cluster operation may take.</summary>
        public int OpTimeout
        {
            get { return _opTimeout; }
            set { _opTimeout = value; }
        }

        /// <summary>How often, in seconds, the nodes exchange their statistics.</summary>
        public int StatsRepInterval
        {
            get { return _statsRepInterval; }
            set { _statsRepInterval = value; }
        }

        public Channel Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>The server nodes and the cache's status on each.</summary>
        public Dictionary<NodeIdentity, StatusInfo> Nodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }

        /// <summary>The server nodes, in the order they were added; a new list each time.</summary>
        public List<NodeIdentity> NodeIdentities
        {
            get { return new List<NodeIdentity>(_nodes.Keys); }
        }

        /// <summary>The priority a node added now gets: one more than the highest.</summary>
        public int NewNodePriority
        {
            get
            {
                int priority = 0;
                foreach (NodeIdentity node in _nodes.Keys)
                    priority = Math.Max(priority, node.NodePriority);
                return priority + 1;
            }
        }

        /// <summary>
        /// Closes the gap a node leaves in the priorities: every node after it moves up by one.
        /// </summary>
        public void ReAssignPriority(NodeIdentity leavingNode)
        {
            NodeIdentity leaving = null;
            foreach (NodeIdentity node in _nodes.Keys)
            {
                if (node.Equals(leavingNode))
                    leaving = node;
            }
            if (leaving == null) return;
            foreach (NodeIdentity node in _nodes.Keys)
            {
                if (node.NodePriority > leaving.NodePriority)
                    node.NodePriority--;
            }
        }
    }
}
