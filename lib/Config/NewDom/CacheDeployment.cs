using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// Where a cache runs: its server nodes and its client nodes.
    /// </summary>
    [Serializable]
    public class CacheDeployment
    {
        private ServersNodes _servers;
        private Dom.ClientNodes _clientNodes;

        [ConfigurationSection("servers")]
        public ServersNodes Servers
        {
            get { return _servers; }
            set { _servers = value; }
        }

        /// <summary>The client nodes of a clustered cache.</summary>
        [ConfigurationSection("client-nodes")]
        public Dom.ClientNodes ClientNodes
        {
            get { return _clientNodes; }
            set { _clientNodes = value; }
        }
    }
}
