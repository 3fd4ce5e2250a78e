// Stand-in for the GardaRia bridge service: the server side of IBridgeServer, answering from the
// bridges it holds. Registered bridges live in bridge.ncconf in the data folder (a user registers
// one by writing that file); running bridges are kept in memory, and a bridge whose configuration
// says auto-start runs from the moment the service starts.
using System;
using System.Collections.Generic;
using System.IO;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Runtime.Exceptions;

namespace CacheServiceStub
{
    internal class BridgeServer : MarshalByRefObject, IBridgeServer
    {
        private readonly object _sync = new object();
        private readonly string _bindAddress;
        private readonly int _port;
        private readonly Dictionary<string, BridgeConfiguration> _bridges = new Dictionary<string, BridgeConfiguration>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _running = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public BridgeServer(string bindAddress, int port, string dataFolder)
        {
            _bindAddress = bindAddress;
            _port = port;
            string path = Path.Combine(dataFolder, "bridge.ncconf");
            if (File.Exists(path))
            {
                ConfigurationBuilder builder = new ConfigurationBuilder(path);
                builder.RegisterRootConfigurationObject(typeof(BridgeConfiguration));
                builder.ReadConfiguration();
                if (builder.Configuration != null)
                {
                    foreach (BridgeConfiguration config in builder.Configuration)
                    {
                        _bridges[config.ID] = config;
                        if (config.AutoStart)
                            _running.Add(config.ID);
                    }
                }
            }
        }

        /// <summary>The service lives as long as its process.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public int GetBridgeServerPort()
        {
            return _port;
        }

        public BridgeStatus GetBridgeStatus(string bridgeId)
        {
            lock (_sync)
            {
                if (!_bridges.ContainsKey(bridgeId))
                    return new BridgeStatus(BridgeStatus.NotRegistered);
                return new BridgeStatus(_running.Contains(bridgeId) ? BridgeStatus.Running : BridgeStatus.Stopped);
            }
        }

        /// <summary>A stopped bridge stays stopped; there is nothing queued to finish gracefully.</summary>
        public void StopBridge(string bridgeId, bool isGracefulDown)
        {
            lock (_sync)
            {
                if (!_bridges.ContainsKey(bridgeId))
                    throw new ManagementException("Bridge '" + bridgeId + "' is not registered on " + _bindAddress + ".");
                _running.Remove(bridgeId);
            }
        }
    }
}
