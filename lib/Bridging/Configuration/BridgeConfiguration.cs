using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Bridging.Configuration
{
    /// <summary>
    /// The configuration of one bridge, as a bridge server keeps it: the nodes it runs on, the
    /// port it listens on, and the caches it replicates between (<see cref="TargetCacheConfig"/>).
    /// </summary>
    [Serializable]
    [ConfigurationRoot("bridge-config")]
    public class BridgeConfiguration
    {
        private string _id;
        private string _bridgeNodes;
        private string _bridgeActive;
        private int _bridgePort;
        private string _topology;
        private int _replicatorVirtualQueueSize;
        private string _sourceCacheId;
        private bool _autoStart;
        private RtContextValue _runtimeContext;
        private PerfCounterConfiguration _perfCounterConfig = new PerfCounterConfiguration();
        private QueueConfiguration _queueConfig = new QueueConfiguration();
        private List<TargetCacheCofiguration> _targetCaches;

        [ConfigurationAttribute("id")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>The nodes the bridge runs on, comma-separated.</summary>
        [ConfigurationAttribute("bridge-nodes")]
        public string BridgeNodes
        {
            get { return _bridgeNodes; }
            set { _bridgeNodes = value; }
        }

        /// <summary>The node the bridge is active on.</summary>
        [ConfigurationAttribute("bridge-active")]
        public string BridgeActive
        {
            get { return _bridgeActive; }
            set { _bridgeActive = value; }
        }

        [ConfigurationAttribute("bridge-port")]
        public int BridgePort
        {
            get { return _bridgePort; }
            set { _bridgePort = value; }
        }

        /// <summary>The bridge topology, such as "active-active" or "active-passive".</summary>
        [ConfigurationAttribute("topology")]
        public string Topology
        {
            get { return _topology; }
            set { _topology = value; }
        }

        /// <summary>The size of each replicator queue, in MB.</summary>
        [ConfigurationAttribute("replicator-queue-size")]
        public int ReplicatorVirtualQueueSize
        {
            get { return _replicatorVirtualQueueSize; }
            set { _replicatorVirtualQueueSize = value; }
        }

        /// <summary>The cache the bridge is connected to as its source; empty when none is.</summary>
        [ConfigurationAttribute("source-cache-id")]
        public string SourceCacheId
        {
            get { return _sourceCacheId; }
            set { _sourceCacheId = value; }
        }

        /// <summary>The product whose caches the bridge connects.</summary>
        [ConfigurationAttribute("runtime-context")]
        public RtContextValue RuntimeContext
        {
            get { return _runtimeContext; }
            set { _runtimeContext = value; }
        }

        /// <summary>Whether the bridge server starts the bridge when the server starts.</summary>
        [ConfigurationAttribute("auto-start")]
        public bool AutoStart
        {
            get { return _autoStart; }
            set { _autoStart = value; }
        }

        [ConfigurationSection("perf-counters")]
        public PerfCounterConfiguration PerfCounterConfig
        {
            get { return _perfCounterConfig; }
            set { _perfCounterConfig = value; }
        }

        [ConfigurationSection("queue")]
        public QueueConfiguration QueueConfig
        {
            get { return _queueConfig; }
            set { _queueConfig = value; }
        }

        /// <summary>
        /// The target caches, as a copy of <see cref="TargetCacheConfigList"/>; null when the list
        /// is. The entries are shared, so changing one changes it in the list.
        /// </summary>
        [ConfigurationSection("target-cache")]
        public TargetCacheCofiguration[] TargetCacheConfig
        {
            get { return _targetCaches != null ? _targetCaches.ToArray() : null; }
            set { _targetCaches = value != null ? new List<TargetCacheCofiguration>(value) : null; }
        }

        public List<TargetCacheCofiguration> TargetCacheConfigList
        {
            get { return _targetCaches; }
            set { _targetCaches = value; }
        }

        public int NumberOfBridgeNodes
        {
            get { return GetBridgeNodeList().Count; }
        }

        /// <summary>The names in <see cref="BridgeNodes"/>; empty when there are none.</summary>
        public ArrayList GetBridgeNodeList()
        {
            ArrayList nodes = new ArrayList();
            if (!string.IsNullOrEmpty(_bridgeNodes))
            {
                foreach (string node in _bridgeNodes.Split(','))
                {
                    if (node.Trim().Length > 0)
                        nodes.Add(node.Trim());
                }
            }
            return nodes;
        }

        /// <summary>A deep copy: the copy shares no target cache or section with this one.</summary>
        public object Clone()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }
}
