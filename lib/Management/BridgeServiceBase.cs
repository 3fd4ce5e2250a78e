using System;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The base of a manager's bridge service connection: a <see cref="BridgeService"/>, and the
    /// states the manager shows a bridge's nodes in.
    /// </summary>
    public class BridgeServiceBase : BridgeService
    {
        public BridgeServiceBase(string serverName, int port, Action<CredentialsEventArgs> getCredentials)
            : base(serverName, port, getCredentials)
        {
        }

        /// <summary>The state of a bridge on one of its nodes.</summary>
        public enum CacheStatus
        {
            Stopped,
            Registered,
            Running,
            Stopping,
            Disposed
        }

        /// <summary>
        /// The state of a bridge on one of its nodes, and whether that node is the bridge's active
        /// node; a node that could not be asked shows as stopped.
        /// </summary>
        [Serializable]
        public class StatusInfo
        {
            private CacheStatus _status;
            private bool _isCoordinator;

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

            /// <summary>Whether the node is the bridge's active node.</summary>
            public bool IsCoordinator
            {
                get { return _isCoordinator; }
                set { _isCoordinator = value; }
            }

            /// <summary>
            /// The status in words, e.g. "Running on 127.0.0.1"; without a node name, the status alone.
            /// </summary>
            public string Info(string nodeName)
            {
                string text = _status.ToString();
                if (!string.IsNullOrEmpty(nodeName))
                    text += " on " + nodeName;
                return text;
            }
        }
    }
}
