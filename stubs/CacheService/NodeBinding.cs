// Stand-in for the network binding a cache service keeps: the addresses its cluster channel and
// its client/server channel are bound to, as the manager chose them among the node's network
// cards. Kept in binding.ncconf in the data folder; an address not set there is the service's
// --bind address, and an empty one binds none.
using Alachisoft.GardaRia.Common.Configuration;

namespace CacheServiceStub
{
    [ConfigurationRoot("node-binding")]
    public class NodeBinding
    {
        [ConfigurationAttribute("cluster")]
        public string Cluster { get; set; }

        [ConfigurationAttribute("client-server")]
        public string ClientServer { get; set; }
    }
}
