namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The GardaRia bridge service of a server node, on its default port unless told otherwise.
    /// </summary>
    public class NCBridgeRPCService : RPCBridgeService
    {
        public NCBridgeRPCService(string serverName)
            : base(serverName, BridgeConfigurationManager.GardaRiaTcpPort)
        {
        }

        protected override string ServiceName
        {
            get { return "TGBridgeSvc"; }
        }
    }
}
