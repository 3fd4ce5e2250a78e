using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.Config
{
    /// <summary>
    /// Turns the configuration of a cache as a cache server keeps it (<see cref="NewDom.CacheServerConfig"/>)
    /// into the form the manager works with (<see cref="Dom.CacheServerConfig"/>) and back. The two
    /// share their feature sections; a clustered cache's nodes are the deployment's server nodes on
    /// the one side and the cluster's nodes on the other. What is not configuration (whether the
    /// cache runs, is registered or expired, the status of each node) is left to the caller: a
    /// converted cache is not running and each of its nodes has a new <see cref="StatusInfo"/>.
    /// The result shares nothing with what it was made from. A cache whose server keeps no eviction
    /// policy or cleanup gets empty ones in the manager's form, where every cache has them, and
    /// keeps none when converted back.
    /// </summary>
    public static class ConfigConverter
    {
        public static Dom.CacheServerConfig ToDom(NewDom.CacheServerConfig config)
        {
            NewDom.CacheServerConfigSetting settings = config.CacheSettings;
            NewDom.CacheTopology topology = settings.CacheTopology;
            NewDom.CacheDeployment deployment = config.CacheDeployment;

            Dom.CacheServerConfig dom = new Dom.CacheServerConfig();
            dom.Name = settings.Name;
            dom.InProc = settings.InProc;
            dom.AutoStartCacheOnServiceStartup = settings.AutoStartCacheOnServiceStartup;
            dom.ConfigID = settings.ConfigID;
            if (settings.CacheType == "clustered-cache")
            {
                Dom.Cluster cluster = new Dom.Cluster();
                cluster.Topology = topology.Topology;
                cluster.OpTimeout = topology.OpTimeout;
                cluster.StatsRepInterval = topology.StatsRepInterval;
                if (topology.Channel != null)
                    cluster.Channel = topology.Channel;
                if (deployment != null && deployment.Servers != null && deployment.Servers.NodesList != null)
                {
                    int priority = 0;
                    foreach (NewDom.ServerNode node in deployment.Servers.NodesList)
                    {
                        cluster.Nodes.Add(new Dom.NodeIdentity(node.IP, node.PartitionId, ++priority), new StatusInfo());
                        if (node.IsActiveMirrorNode)
                            cluster.ActiveMirrorNode = node.IP;
                    }
                }
                cluster.Channel.InitialHosts = HostsList(cluster.Nodes.Keys, cluster.Channel.TcpPort);
                dom.Cluster = cluster;
            }
            else if (topology != null)
            {
                dom.CacheType = topology.Topology;
            }

            if (deployment != null)
                dom.ClientNodes = deployment.ClientNodes;
            dom.ReplicationStrategy = settings.ReplicationStrategy;
            dom.Storage = settings.Storage;
            dom.EvictionPolicy = settings.EvictionPolicy ?? new Dom.EvictionPolicy();
            dom.Cleanup = settings.Cleanup ?? new Dom.Cleanup();
            if (settings.PerfCounters != null) dom.PerfCounters = settings.PerfCounters;
            if (settings.Compression != null) dom.Compression = settings.Compression;
            if (settings.Log != null) dom.Log = settings.Log;
            if (settings.Notifications != null) dom.Notifications = settings.Notifications;
            dom.SQLDependencyConfig = settings.SQLDependencyConfig;
            dom.AlertsNotifications = settings.AlertsNotifications;
            dom.AutoLoadBalancing = settings.AutoLoadBalancing;
            dom.QueryIndices = settings.QueryIndices;
            dom.BackingSource = settings.BackingSource;
            dom.CacheLoader = settings.CacheLoader;
            dom.ConflictResolver = settings.ConflictResolver;
            dom.Bridge = settings.Bridge;
            dom.DataSharing = settings.DataSharing;
            dom.CompactSerialization = settings.CompactSerialization;
            dom.Security = settings.Security;
            return (Dom.CacheServerConfig)dom.Clone();
        }

        /// <summary>
        /// A local or client cache names no server node; the server that keeps it adds its own.
        /// </summary>
        public static NewDom.CacheServerConfig ToNewDom(Dom.CacheServerConfig config)
        {
            config = (Dom.CacheServerConfig)config.Clone();

            NewDom.CacheTopology topology = new NewDom.CacheTopology();
            List<NewDom.ServerNode> nodes = new List<NewDom.ServerNode>();
            Dom.Cluster cluster = config.Cluster;
            if (cluster != null)
            {
                topology.Topology = cluster.Topology;
                topology.OpTimeout = cluster.OpTimeout;
                topology.StatsRepInterval = cluster.StatsRepInterval;
                topology.Channel = cluster.Channel;
                if (cluster.Nodes != null)
                {
                    foreach (Dom.NodeIdentity identity in cluster.Nodes.Keys)
                    {
                        NewDom.ServerNode node = new NewDom.ServerNode(identity.NodeName,
                            string.Equals(identity.NodeName, cluster.ActiveMirrorNode, StringComparison.OrdinalIgnoreCase));
                        if (!string.IsNullOrEmpty(identity.PartitionId))
                            node.PartitionId = identity.PartitionId;
                        nodes.Add(node);
                    }
                }
            }
            else
            {
                topology.Topology = config.CacheType;
            }

            NewDom.CacheServerConfigSetting settings = new NewDom.CacheServerConfigSetting();
            settings.Name = config.Name;
            settings.InProc = config.InProc;
            settings.AutoStartCacheOnServiceStartup = config.AutoStartCacheOnServiceStartup;
            settings.ConfigID = config.ConfigID;
            settings.CacheTopology = topology;
            settings.ReplicationStrategy = config.ReplicationStrategy;
            settings.Storage = config.Storage;
            // The empty ones ToDom gives a cache that keeps none stay none.
            Dom.EvictionPolicy eviction = config.EvictionPolicy;
            settings.EvictionPolicy = eviction != null && (eviction.Enabled || eviction.Policy != null
                || eviction.DefaultPriority != null || eviction.EvictionRatio != 0) ? eviction : null;
            settings.Cleanup = config.Cleanup != null && config.Cleanup.Interval != 0 ? config.Cleanup : null;
            settings.PerfCounters = config.PerfCounters;
            settings.Compression = config.Compression;
            settings.Log = config.Log;
            settings.Notifications = config.Notifications;
            settings.SQLDependencyConfig = config.SQLDependencyConfig;
            settings.AlertsNotifications = config.AlertsNotifications;
            settings.AutoLoadBalancing = config.AutoLoadBalancing;
            settings.QueryIndices = config.QueryIndices;
            settings.BackingSource = config.BackingSource;
            settings.CacheLoader = config.CacheLoader;
            settings.ConflictResolver = config.ConflictResolver;
            settings.Bridge = config.Bridge;
            settings.DataSharing = config.DataSharing;
            settings.CompactSerialization = config.CompactSerialization;
            settings.Security = config.Security;

            NewDom.CacheDeployment deployment = new NewDom.CacheDeployment();
            deployment.Servers = new NewDom.ServersNodes();
            deployment.Servers.NodesList = nodes.ToArray();
            deployment.ClientNodes = config.ClientNodes;

            NewDom.CacheServerConfig newDom = new NewDom.CacheServerConfig();
            newDom.CacheSettings = settings;
            newDom.CacheDeployment = deployment;
            return newDom;
        }

        /// <summary>The initial hosts of a cluster: "node[port],node[port]", in node order.</summary>
        private static string HostsList(IEnumerable<Dom.NodeIdentity> nodes, int port)
        {
            List<string> hosts = new List<string>();
            foreach (Dom.NodeIdentity node in nodes)
                hosts.Add(node.NodeName + "[" + port + "]");
            return string.Join(",", hosts.ToArray());
        }
    }
}
