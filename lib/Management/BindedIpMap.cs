using System;
using System.Collections;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The addresses a cache server's channels are bound to: <see cref="CacheServer.Channel"/>
    /// to address; an empty address binds none.
    /// </summary>
    [Serializable]
    public class BindedIpMap
    {
        private Hashtable _map;

        public BindedIpMap(Hashtable map)
        {
            _map = map;
        }

        public Hashtable Map
        {
            get { return _map; }
        }
    }
}
