using System;
using System.Collections.Generic;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The servers a client reaches a cache on, by priority (0 first).
    /// </summary>
    [Serializable]
    public class CacheServerList
    {
        private Dictionary<int, ClientConfiguration.Dom.CacheServer> _serversList;

        public CacheServerList(Dictionary<int, ClientConfiguration.Dom.CacheServer> serversList)
        {
            _serversList = serversList;
        }

        public Dictionary<int, ClientConfiguration.Dom.CacheServer> ServersList
        {
            get { return _serversList; }
        }
    }
}
