using System;

namespace Alachisoft.GardaRia.Management.RPC
{
    /// <summary>
    /// A bridge server as its clients reach it over the network. A bridge server publishes itself
    /// as one (that also implements <see cref="IBridgeServer"/>);
    /// <see cref="NBridgeService.GetBridgeServer"/> returns a proxy to it that can be cast to this
    /// class, and each request made through that proxy fails when the server has not answered
    /// within <see cref="RequestTimedout"/>.
    /// </summary>
    public abstract class RemoteBridgeServer : MarshalByRefObject
    {
        private int _requestTimedout;

        /// <summary>
        /// How long, in milliseconds, a request may take; at first the time the connection was
        /// given. The client's proxy keeps it: the server never sees it.
        /// </summary>
        public int RequestTimedout
        {
            get { return _requestTimedout; }
            set { _requestTimedout = value; }
        }

        /// <summary>
        /// Stops a running bridge; <paramref name="isGracefulDown"/> lets it finish what it is
        /// replicating first. Throws when no bridge of that id is registered.
        /// </summary>
        public abstract void StopBridge(string bridgeId, bool isGracefulDown);
    }
}
