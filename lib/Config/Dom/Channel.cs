using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// How the nodes of a cluster reach each other: the port the cluster listens on, how many ports
    /// from it a node may try, and the hosts a starting node contacts.
    /// </summary>
    [Serializable]
    public class Channel
    {
        private int _tcpPort = 7800;
        private int _portRange = 1;
        private string _initialHosts;

        /// <summary>The first port of the cluster; 7800 unless set.</summary>
        [ConfigurationAttribute("tcp-port")]
        public int TcpPort
        {
            get { return _tcpPort; }
            set { _tcpPort = value; }
        }

        [ConfigurationAttribute("port-range")]
        public int PortRange
        {
            get { return _portRange; }
            set { _portRange = value; }
        }

        /// <summary>
        /// The cluster's nodes with the cluster port, as "node[port],node[port]". It follows the
        /// nodes, so it is not kept in a configuration file.
        /// </summary>
        public string InitialHosts
        {
            get { return _initialHosts; }
            set { _initialHosts = value; }
        }
    }
}
