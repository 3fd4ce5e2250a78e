using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Management.ServiceControl
{
    /// <summary>
    /// The JvCache cache service of a server node, on its default port unless told otherwise.
    /// </summary>
    public class JvCacheRPCService : CacheService
    {
        public JvCacheRPCService(string serverName)
            : base(serverName, CacheConfigManager.JvCacheTcpPort)
        {
        }

        protected override string ServiceName
        {
            get { return "JvCacheSvc"; }
        }
    }
}
