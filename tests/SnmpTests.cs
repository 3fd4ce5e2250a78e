/*
 * Starts a hosted cache, adds three items through a remoting proxy, then reads two counters over
 * SNMP from the port the server reports for that cache. It checks the item count and the fetch
 * counter. It then stops the cache and expects the port to be withdrawn, a further read to raise a
 * socket error, and the messenger's exception flag to be set.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Web.Caching;
using Xunit;

namespace Tests
{
    /// <summary>A running cache's counters, read over SNMP from the stand-in service as the manager's statistics read them.</summary>
    public class SnmpTests
    {
        private const string Count = "1.3.6.1.4.1.12.1.1.1";
        private const string Fetches = "1.3.6.1.4.1.12.1.1.7";

        [Fact]
        public void ReadsTheItemCountOfARunningCacheUntilItStops()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1");
            using (CacheServiceHost host = new CacheServiceHost("127.0.0.1", port, CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "local-cache", true))))
            using (ICacheServer server = host.Connect())
            {
                // The proxy reaches the cache through the host's port and the cache's object URI,
                // so the adds land in the same cache whose counters are read.
                Cache cache = (Cache)Activator.GetObject(typeof(Cache), "tcp://127.0.0.1:" + port + "/" + Cache.ObjectUri("mycache"));
                for (int i = 0; i < 3; i++)
                    cache.Add("key" + i, new byte[] { 1 });

                using (SnmpMessenger messenger = new SnmpMessenger("127.0.0.1", (int)server.GetSnmpPorts()["mycache"]))
                {
                    IList<CountersViewModel> counters = messenger.GetValuesAgainstOids(new List<string> { Count, Fetches });
                    Assert.Equal("Count", counters[0].Counter);
                    Assert.Equal("3", counters[0].Value);
                    // The second requested counter reads N/A, while the first reflects the three
                    // adds.
                    Assert.Equal("N/A", counters[1].Value);
                    Assert.False(messenger.ExceptionOccurred);

                    byte[] noUser = EncryptionUtil.Encrypt("");
                    // After the stop, the cache's entry must leave the port map, and the
                    // still-open messenger must fail at the socket level instead of returning
                    // values.
                    server.StopCache("mycache", "", noUser, noUser, false);
                    Assert.False(server.GetSnmpPorts().ContainsKey("mycache"));
                    Assert.ThrowsAny<SocketException>(() => messenger.GetValuesAgainstOids(new List<string> { Count }));
                    Assert.True(messenger.ExceptionOccurred);
                }
            }
        }
    }
}
