namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The bridge service of a server node of one product, reached through the node's management
    /// port.
    /// </summary>
    public abstract class RPCBridgeService : NBridgeService
    {
        protected RPCBridgeService(string serverName, long port)
            : base(serverName, port)
        {
        }
    }
}
