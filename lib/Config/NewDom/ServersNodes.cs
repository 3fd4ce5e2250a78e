using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common.Net;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// The server nodes a cache is configured on.
    /// </summary>
    [Serializable]
    public class ServersNodes
    {
        private ServerNode[] _nodesList;

        [ConfigurationSection("server-node")]
        public ServerNode[] NodesList
        {
            get { return _nodesList; }
            set { _nodesList = value; }
        }

        /// <summary>
        /// The addresses of the configured nodes, in configuration order. The port is not part of
        /// a node's configuration and is left 0.
        /// </summary>
        public List<Address> GetAllConfiguredNodes()
        {
            List<Address> nodes = new List<Address>();
            if (_nodesList != null)
            {
                foreach (ServerNode node in _nodesList)
                    nodes.Add(new Address(node.IP, 0));
            }
            return nodes;
        }
    }
}
