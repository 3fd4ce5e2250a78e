using System;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.Common.Monitoring
{
    /// <summary>
    /// A cache configured on a server node, as a monitor lists it: its id, its topology and whether
    /// it runs on that node.
    /// </summary>
    [Serializable]
    public class ConfiguredCacheInfo
    {
        private string _cacheId;
        private CacheTopology _topology;
        private bool _isRunning;

        public ConfiguredCacheInfo(string cacheId, CacheTopology topology, bool isRunning)
        {
            _cacheId = cacheId;
            _topology = topology;
            _isRunning = isRunning;
        }

        public string CacheId
        {
            get { return _cacheId; }
        }

        public CacheTopology Topology
        {
            get { return _topology; }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
        }
    }
}
