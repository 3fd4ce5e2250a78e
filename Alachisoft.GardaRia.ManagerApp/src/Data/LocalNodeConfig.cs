using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// A node that holds local caches, as the key of the local cache maps: the node's address
    /// and the product whose service keeps the caches there, compared as a client node is.
    /// </summary>
    public class LocalNodeConfig : ClientNodeConfig
    {
        public LocalNodeConfig(string ipaddress, RtContextValue runtimeContext)
            : base(ipaddress, runtimeContext)
        {
        }

        public RtContextValue RuntimeContext
        {
            get { return ClientRuntimeContext; }
        }
    }
}
