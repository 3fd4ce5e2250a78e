using System;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.Common
{
    /// <summary>
    /// The state of a cache on one server node, as the cache server reports it.
    /// </summary>
    [Serializable]
    public class StatusInfo
    {
        private CacheStatus _status;
        private bool _isCoordinator;
        private double _configID;

        public StatusInfo()
        {
        }

        public StatusInfo(CacheStatus status)
        {
            _status = status;
        }

        public CacheStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public bool IsRunning
        {
            get { return _status == CacheStatus.Running; }
        }

        /// <summary>Whether the node's evaluation period is over.</summary>
        public bool IsExpired
        {
            get { return _status == CacheStatus.Expired; }
        }

        /// <summary>Whether this node coordinates the cluster (for a mirror, the active node).</summary>
        public bool IsCoordinator
        {
            get { return _isCoordinator; }
            set { _isCoordinator = value; }
        }

        /// <summary>The version of the cache's configuration the node holds.</summary>
        public double ConfigID
        {
            get { return _configID; }
            set { _configID = value; }
        }

        /// <summary>
        /// The status in words, e.g. "Running on 127.0.0.1"; without a node name, the status alone.
        /// </summary>
        public string Info(string nodeName)
        {
            string text = IsExpired ? "The evaluation period has expired" : _status.ToString();
            if (!string.IsNullOrEmpty(nodeName))
                text += " on " + nodeName;
            return text;
        }
    }
}
