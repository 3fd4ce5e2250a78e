using System;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The state of a bridge on one bridge server, as <see cref="IBridgeServer.GetBridgeStatus"/>
    /// reports it.
    /// </summary>
    [Serializable]
    public class BridgeStatus
    {
        /// <summary>No bridge of that id is registered on the server.</summary>
        public const byte NotRegistered = 0;

        /// <summary>The bridge is registered and stopped on the server.</summary>
        public const byte Stopped = 3;

        /// <summary>The bridge is running on the server.</summary>
        public const byte Running = 5;

        private byte _status;

        public BridgeStatus(byte status)
        {
            _status = status;
        }

        public byte Status
        {
            get { return _status; }
        }
    }
}
