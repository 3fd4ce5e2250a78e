/*
 * Runs the bridge stop tool against a hosted bridge service whose configuration auto-starts one
 * bridge with one master target cache. One test stops that bridge by port and checks the message,
 * an empty error stream and the stopped status. The other names an unregistered bridge and checks
 * that the failure is reported and the configured bridge keeps running.
 */
using System.Collections.Generic;
using Alachisoft.GardaRia.Management;
using Xunit;

namespace Tests
{
    public class StopBridgeTests
    {
        /// <summary>
        /// With auto-start on, the bridge is Running as soon as the host is up, which both tests
        /// rely on.
        /// </summary>
        private const string Bridges = "<configuration><bridge-config id=\"mybridge\" bridge-nodes=\"127.0.0.1\" auto-start=\"True\">" +
            "<target-cache cache-id=\"mycache\" is-master=\"True\"/></bridge-config></configuration>";

        private static CacheServiceHost StartHost()
        {
            // Each host takes a free loopback port, so the tests do not depend on a fixed port.
            return new CacheServiceHost("127.0.0.1", CacheServiceHost.FreePort("127.0.0.1"), new Dictionary<string, string> { { "bridge.ncconf", Bridges } });
        }

        [Fact]
        public void StopsARunningBridge()
        {
            using (CacheServiceHost host = StartHost())
            {
                IBridgeServer server = host.ConnectBridge();
                Assert.Equal(BridgeStatus.Running, server.GetBridgeStatus("mybridge").Status);

                Programs.Result result = Programs.Run("stopbridge.exe", "mybridge /p " + host.BridgePort);
                Assert.Contains("Stopping Bridge 'mybridge' on 127.0.0.1:" + host.BridgePort + ".", result.Out);
                Assert.Equal("", result.Err);
                Assert.Equal(BridgeStatus.Stopped, server.GetBridgeStatus("mybridge").Status);
            }
        }

        [Fact]
        public void ReportsAnUnknownBridge()
        {
            using (CacheServiceHost host = StartHost())
            {
                // Here the connection comes from the host's BridgeSwitches after /G instead of /p.
                Programs.Result result = Programs.Run("stopbridge.exe", "nobridge /G " + host.BridgeSwitches);
                Assert.Contains("Failed to stop bridge 'nobridge'. Error: Bridge 'nobridge' is not registered on 127.0.0.1.", result.Err);
                // The failed call must leave the registered bridge untouched.
                Assert.Equal(BridgeStatus.Running, host.ConnectBridge().GetBridgeStatus("mybridge").Status);
            }
        }
    }
}
