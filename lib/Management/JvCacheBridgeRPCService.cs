namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The JvCache bridge service of a server node, on its default port unless told otherwise.
    /// </summary>
    public class JvCacheBridgeRPCService : RPCBridgeService
    {
        public JvCacheBridgeRPCService(string serverName)
            : base(serverName, BridgeConfigurationManager.JvCacheTcpPort)
        {
        }

        protected override string ServiceName
        {
            get { return "JvCacheBridgeSvc"; }
        }
    }
}
