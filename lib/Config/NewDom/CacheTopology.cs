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
        private int _opTimeout;
        private int _statsRepInterval;
        private Dom.Channel _channel;

        [ConfigurationAttribute("topology")]
        public string Topology
        {
            get { return _topology; }
            set { _topology = value; }
        }

        /// <summary>For a clustered topology, the time, in seconds, a cluster operation may take.</summary>
        [ConfigurationAttribute("operation-timeout", "sec")]
        public int OpTimeout
        {
            get { return _opTimeout; }
            set { _opTimeout = value; }
        }

        /// <summary>For a clustered topology, how often, in seconds, the nodes exchange their statistics.</summary>
        [ConfigurationAttribute("stats-repl-interval", "sec")]
        public int StatsRepInterval
        {
            get { return _statsRepInterval; }
            set { _statsRepInterval = value; }
        }

        /// <summary>For a clustered topology, the port its nodes talk on.</summary>
        [ConfigurationSection("channel")]
        public Dom.Channel Channel
        {
            get { return _channel; }
            set { _channel = value; }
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
