/*
 * Checks that cache configurations survive the conversion between the manager's old DOM and the
 * service's new DOM and the trip through config.ncconf. RoundTrip converts to the new DOM, writes
 * the file and passes its text to ReadConfig, which reads it back with ConfigurationBuilder and
 * converts the first root object to the old DOM. Both helpers use the same file in the temp
 * folder, so each call replaces the last one's file.
 */
using System.IO;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Xunit;
using ServerConfig = Alachisoft.GardaRia.Config.NewDom.CacheServerConfig;

namespace Tests
{
    public class ConfigConverterTests
    {
        /// <summary>The cache as the stand-in service reads it from a config.ncconf holding the given XML.</summary>
        private static CacheServerConfig ReadConfig(string xml)
        {
            string path = Path.Combine(Programs.TempDir(), "config.ncconf");
            File.WriteAllText(path, xml);
            ConfigurationBuilder builder = new ConfigurationBuilder(path);
            // The new-DOM root type must be registered before ReadConfiguration, or the builder
            // has no type to map the file onto.
            builder.RegisterRootConfigurationObject(typeof(ServerConfig));
            builder.ReadConfiguration();
            return ConfigConverter.ToDom((ServerConfig)builder.Configuration[0]);
        }

        /// <summary>The manager's configuration, stored by the service and read back.</summary>
        private static CacheServerConfig RoundTrip(CacheServerConfig config)
        {
            string path = Path.Combine(Programs.TempDir(), "config.ncconf");
            new ConfigurationBuilder(path).WriteConfiguration(new object[] { ConfigConverter.ToNewDom(config) });
            return ReadConfig(File.ReadAllText(path));
        }

        [Fact]
        public void ClusteredCacheKeepsWhatUserConfigured()
        {
            CacheServerConfig config = new CacheServerConfig();
            config.Name = "mycache";
            config.Cluster = new Cluster();
            config.Cluster.Topology = "partitioned-replicas-server";
            config.Cluster.Channel.TcpPort = 7802;
            config.Cluster.Nodes.Add(new NodeIdentity("127.0.0.1", "part1", 1), new StatusInfo(CacheStatus.Running));
            // The second node has no subgroup, given as null, and priority 2, above the first
            // node's 1.
            config.Cluster.Nodes.Add(new NodeIdentity("127.0.0.2", null, 2), new StatusInfo(CacheStatus.Stopped));
            config.EvictionPolicy = new EvictionPolicy { Enabled = true, Policy = "lru", EvictionRatio = 5.5m };
            config.CacheLoader = new CacheLoader { Enabled = true, Retries = 3, Provider = new ProviderAssembly { ClassName = "Tests.SampleCacheLoader" },
                Parameters = new[] { new Parameter { Name = "k1", ParamValue = "v1" } } };
            config.ClientNodes = new ClientNodes();
            config.ClientNodes.NodesList.Add(new ClientNode { Name = "127.0.0.9", ClientRuntimeContext = RtContextValue.JVCACHE });

            CacheServerConfig back = RoundTrip(config);

            Assert.Equal("mycache", back.Name);
            // CacheType is never set on the input; it comes back as clustered-cache because a
            // Cluster is configured.
            Assert.Equal("clustered-cache", back.CacheType);
            Assert.Equal("partitioned-replicas-server", back.Cluster.Topology);
            // The null subgroup comes back as an empty string. The expected identities are built
            // without priorities.
            Assert.Equal(new[] { new NodeIdentity("127.0.0.1", "part1"), new NodeIdentity("127.0.0.2", "") }, back.Cluster.NodeIdentities);
            // NewNodePriority is 3, one above the two configured priorities, 1 and 2.
            Assert.Equal(3, back.Cluster.NewNodePriority);
            Assert.Equal("127.0.0.1[7802],127.0.0.2[7802]", back.Cluster.Channel.InitialHosts);
            Assert.Equal("lru", back.EvictionPolicy.Policy);
            Assert.Equal(5.5m, back.EvictionPolicy.EvictionRatio);
            Assert.Equal("Tests.SampleCacheLoader", back.CacheLoader.Provider.ClassName);
            Assert.Equal("v1", back.CacheLoader.Parameters[0].ParamValue);
            // The client node is compared as a whole, so both its name and its runtime context
            // must survive.
            Assert.Equal(new ClientNode { Name = "127.0.0.9", ClientRuntimeContext = RtContextValue.JVCACHE }, back.ClientNodes.Nodes[0]);
        }

        [Fact]
        public void SeededLocalCacheShowsAsLocalCache()
        {
            // The seeded cache's third argument true comes back as AutoStartCacheOnServiceStartup.
            CacheServerConfig local = ReadConfig(CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "local-cache", true, "127.0.0.1")));

            Assert.Equal("local-cache", local.CacheType);
            Assert.Null(local.Cluster);
            Assert.True(local.AutoStartCacheOnServiceStartup);
            // Converting back to the new DOM gives local-cache as the topology, though the old DOM
            // has no Cluster to carry it.
            Assert.Equal("local-cache", ConfigConverter.ToNewDom(local).CacheSettings.CacheTopology.Topology);
        }
    }
}
