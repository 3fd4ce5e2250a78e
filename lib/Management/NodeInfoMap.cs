using System;
using System.Collections;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// A cache server's addresses: <see cref="CacheServer.Channel"/> to address.
    /// </summary>
    [Serializable]
    public class NodeInfoMap
    {
        private Hashtable _map;

        public NodeInfoMap(Hashtable map)
        {
            _map = map;
        }

        public Hashtable Map
        {
            get { return _map; }
        }
    }
}
