namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The management interface of a bridge server, reached over the network through
    /// <see cref="NBridgeService.GetBridgeServer"/>.
    /// </summary>
    public interface IBridgeServer
    {
        /// <summary>The port the bridge server answers on.</summary>
        int GetBridgeServerPort();

        BridgeStatus GetBridgeStatus(string bridgeId);

        /// <summary>
        /// Stops a running bridge; <paramref name="isGracefulDown"/> lets it finish what it is
        /// replicating first. Throws when no bridge of that id is registered.
        /// </summary>
        void StopBridge(string bridgeId, bool isGracefulDown);
    }
}
