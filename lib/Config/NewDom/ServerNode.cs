using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// One server node of a cache, by IP address.
    /// </summary>
    [Serializable]
    public class ServerNode
    {
        private string _ip;
        private bool _isActiveMirrorNode;
        private string _partitionId;

        public ServerNode()
        {
        }

        public ServerNode(string ip, bool isActiveMirrorNode)
        {
            _ip = ip;
            _isActiveMirrorNode = isActiveMirrorNode;
        }

        [ConfigurationAttribute("ip")]
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>For a mirror topology, whether this node holds the active copy.</summary>
        [ConfigurationAttribute("active-mirror-node")]
        public bool IsActiveMirrorNode
        {
            get { return _isActiveMirrorNode; }
            set { _isActiveMirrorNode = value; }
        }

        /// <summary>For a partitioned-replica topology, the partition the node belongs to.</summary>
        [ConfigurationAttribute("partition-id")]
        public string PartitionId
        {
            get { return _partitionId; }
            set { _partitionId = value; }
        }
    }
}
