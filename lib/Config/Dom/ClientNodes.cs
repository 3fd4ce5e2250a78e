using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The client nodes of a clustered cache, and the client cache they keep, if any.
    /// </summary>
    [Serializable]
    public class ClientNodes
    {
        private string _clientCacheId;
        private List<ClientNode> _nodesList = new List<ClientNode>();

        /// <summary>The name of the client cache on the client nodes; empty for none.</summary>
        [ConfigurationAttribute("client-cache-id")]
        public string ClientCacheId
        {
            get { return _clientCacheId; }
            set { _clientCacheId = value; }
        }

        /// <summary>The client nodes; never null.</summary>
        [ConfigurationSection("client-node")]
        public List<ClientNode> NodesList
        {
            get { return _nodesList; }
        }

        /// <summary>The client nodes as an array, made afresh from <see cref="NodesList"/>.</summary>
        public ClientNode[] Nodes
        {
            get { return _nodesList.ToArray(); }
        }
    }
}
