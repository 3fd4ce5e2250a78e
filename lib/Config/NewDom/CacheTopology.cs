using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// How a cache is laid out: "local-cache" and "client-cache" run in one server; the
    /// clustered topologies ("partitioned-server", "replicated-server", "mirror-server",
    /// "partitioned-replicas-server") span the cache's server nodes.
    /// </summary>
    [Serializable]
    public class CacheTopology
    {
        private string _topology;

        [ConfigurationAttribute("topology")]
        public string Topology
        {
            get { return _topology; }
            set { _topology = value; }
        }

        /// <summary>"local-cache", "client-cache" or "clustered-cache".</summary>
        public string CacheType
        {
            get
            {
                if (_topology == "local-cache" || _topology == "client-cache")
                    return _topology;
                return "clustered-cache";
            }
        }
    }
}
