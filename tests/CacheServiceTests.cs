using System;
using System.Runtime.Remoting;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Web.Caching;
using Xunit;
using ManagerConfig = Alachisoft.GardaRia.Config.Dom.CacheServerConfig;

namespace Tests
{
    /// <summary>The stand-in service as the manager drives it, through lib's client.</summary>
    public class CacheServiceTests
    {
        private static readonly byte[] NoUser = EncryptionUtil.Encrypt("");

        [Fact]
        public void RunsACacheRegisteredByTheManagerUntilStopped()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1");
            using (CacheServiceHost host = new CacheServiceHost("127.0.0.1", port, CacheServiceHost.Config()))
            using (ICacheServer server = host.Connect())
            {
                ManagerConfig config = new ManagerConfig { Name = "mycache" };
                // With the fourth argument false, registering a name that already exists returns
                // false. The second test passes true to replace an existing registration.
                Assert.True(server.RegisterCache("mycache", config, "", false, NoUser, NoUser, false));
                Assert.False(server.RegisterCache("mycache", config, "", false, NoUser, NoUser, false));
                // Registration makes the connected host the cache's first node.
                Assert.Equal("127.0.0.1", server.GetNewConfiguration("mycache").CacheDeployment.Servers.NodesList[0].IP);

                server.StartCache("mycache", "", NoUser, NoUser, false);
                StatusInfo status = server.GetCacheStatus("mycache", "");
                Assert.Equal(CacheStatus.Running, status.Status);
                Assert.Equal(0, status.ConfigID);
                // The proxy is a .NET Remoting object at the cache's URI on the service port.
                // Calls on it go to the running cache.
                Cache cache = (Cache)Activator.GetObject(typeof(Cache), "tcp://127.0.0.1:" + port + "/" + Cache.ObjectUri("mycache"));
                cache.Add("key", new byte[] { 1 });
                Assert.Equal(1, cache.Count);
                Assert.Equal("local-cache", server.GetStatistics("mycache").ClassName);

                RemoteCacheServer remote = (RemoteCacheServer)server;
                remote.RequestTimedout = 5000;
                remote.StopCache("mycache", "", NoUser, NoUser, true);
                // StopCache must leave the request timeout the caller set unchanged.
                Assert.Equal(5000, remote.RequestTimedout);
                Assert.Equal(CacheStatus.Registered, server.GetCacheStatus("mycache", "").Status);
                // Once stopped, the remote cache object is gone, so the proxy's next call throws.
                Assert.Throws<RemotingException>(() => cache.Count);
            }
        }

        [Fact]
        public void ManagersChangeShowsOnTheToolsSide()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1");
            using (CacheServiceHost host = new CacheServiceHost("127.0.0.1", port, CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "partitioned-server", false, "127.0.0.1", "127.0.0.2"))))
            using (ICacheServer server = host.Connect())
            {
                ManagerConfig config = server.GetCacheConfiguration("mycache");
                Assert.True(config.IsRegistered);
                config.EvictionPolicy = new EvictionPolicy { Enabled = true, Policy = "lfu" };
                config.Cluster.Channel.TcpPort = 7900;
                // The fourth argument true lets an existing registration be replaced.
                Assert.True(server.RegisterCache("mycache", config, "", true, NoUser, NoUser, false));

                Alachisoft.GardaRia.Config.NewDom.CacheServerConfig stored = server.GetNewConfiguration("mycache");
                Assert.Equal("lfu", stored.CacheSettings.EvictionPolicy.Policy);
                Assert.Equal(2, stored.CacheDeployment.Servers.NodesList.Length);
                // ConfigID stays 0 after the change.
                Assert.Equal(0, stored.CacheSettings.ConfigID);
                // GetMaxPort returns the 7900 set on the cluster channel above.
                Assert.Equal(7900, server.GetMaxPort());
            }
        }
    }
}
