using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Management.ServiceControl
{
    /// <summary>
    /// The GardaRia cache service of a server node, on its default port unless told otherwise.
    /// </summary>
    public class GardaRiaRPCService : CacheService
    {
        public GardaRiaRPCService(string serverName)
            : base(serverName, CacheConfigManager.GardaRiaTcpPort)
        {
        }

        protected override string ServiceName
        {
            get { return "TayzGridSvc"; }
        }
    }
}
