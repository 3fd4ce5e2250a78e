using System;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A server node of a cluster: its name and, in a partitioned-replica topology, the partition it
    /// belongs to. Two identities are equal when name and partition are (ignoring case; no partition
    /// and an empty one are the same); the priority is not part of the identity.
    /// </summary>
    [Serializable]
    public class NodeIdentity
    {
        private string _nodeName;
        private string _partitionId;
        private int _nodePriority;

        public NodeIdentity(string nodeName, string partitionId)
        {
            _nodeName = nodeName;
            _partitionId = partitionId;
        }

        public NodeIdentity(string nodeName, string partitionId, int nodePriority)
            : this(nodeName, partitionId)
        {
            _nodePriority = nodePriority;
        }

        public string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        public string PartitionId
        {
            get { return _partitionId; }
        }

        /// <summary>The node's place in the cluster, from 1; 0 when not given.</summary>
        public int NodePriority
        {
            get { return _nodePriority; }
            internal set { _nodePriority = value; }
        }

        public override bool Equals(object obj)
        {
            NodeIdentity other = obj as NodeIdentity;
            return other != null
                && string.Equals(_nodeName, other._nodeName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(_partitionId ?? string.Empty, other._partitionId ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_nodeName ?? string.Empty)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(_partitionId ?? string.Empty);
        }
    }
}
