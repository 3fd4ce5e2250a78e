using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace Tests
{
    /// <summary>
    /// The stand-in cache service (bin/CacheService.exe) as a process on a loopback address, with a
    /// data folder of its own.
    /// </summary>
    internal sealed class CacheServiceHost : IDisposable
    {
        public readonly string Bind;
        public readonly int Port;
        public readonly int BridgePort;
        public readonly string DataFolder;
        private readonly Process _process;

        public CacheServiceHost(string bind, int port, string configXml)
            : this(bind, port, new Dictionary<string, string> { { "config.ncconf", configXml } })
        {
        }

        /// <summary>
        /// Starts the service with the given files (by name; a null content writes none) in its data
        /// folder, and its bridge server on a free port of its own.
        /// </summary>
        public CacheServiceHost(string bind, int port, IDictionary<string, string> dataFiles)
        {
            Bind = bind;
            Port = port;
            DataFolder = Programs.TempDir();
            foreach (KeyValuePair<string, string> file in dataFiles)
            {
                if (file.Value != null)
                    File.WriteAllText(Path.Combine(DataFolder, file.Key), file.Value);
            }
            do BridgePort = FreePort(bind); while (BridgePort == port);

            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --bind {1} --port {2} --bridge-port {3} --data \"{4}\"",
                Path.Combine(Programs.BinDir, "CacheService.exe"), bind, port, BridgePort, DataFolder));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            _process = Process.Start(info);
            string line = _process.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening"))
                throw new InvalidOperationException("CacheService did not start: " + line);
        }

        /// <summary>A port that is free on every given loopback address.</summary>
        public static int FreePort(params string[] binds)
        {
            for (;;)
            {
                TcpListener probe = new TcpListener(IPAddress.Parse(binds[0]), 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                bool free = true;
                foreach (string bind in binds)
                {
                    try
                    {
                        TcpListener other = new TcpListener(IPAddress.Parse(bind), port);
                        other.Start();
                        other.Stop();
                    }
                    catch (SocketException)
                    {
                        free = false;
                    }
                }
                if (free) return port;
            }
        }

        /// <summary>A config.ncconf registering the given caches.</summary>
        public static string Config(params string[] caches)
        {
            return "<configuration>" + string.Concat(caches) + "</configuration>";
        }

        /// <summary>One cache of a config.ncconf, configured on the given server nodes.</summary>
        public static string Cache(string name, string topology, bool autoStart, params string[] nodes)
        {
            StringBuilder servers = new StringBuilder();
            foreach (string node in nodes)
                servers.AppendFormat("<server-node ip=\"{0}\"/>", node);
            return string.Format("<cache-config><cache-settings name=\"{0}\" auto-start=\"{1}\"><cache-topology topology=\"{2}\"/></cache-settings>" +
                "<cache-deployment><servers>{3}</servers></cache-deployment></cache-config>", name, autoStart, topology, servers);
        }

        /// <summary>The service's management interface, through the product's own client.</summary>
        public ICacheServer Connect()
        {
            GardaRiaRPCService service = new GardaRiaRPCService(Bind);
            service.Port = Port;
            return service.GetCacheServer(TimeSpan.FromSeconds(30));
        }

        /// <summary>The tools' server switches for this instance.</summary>
        public string Switches
        {
            get { return "/s " + Bind + " /p " + Port; }
        }

        /// <summary>The bridge server's management interface, through the product's own client.</summary>
        public IBridgeServer ConnectBridge()
        {
            NCBridgeRPCService service = new NCBridgeRPCService(Bind);
            service.Port = BridgePort;
            return service.GetBridgeServer(TimeSpan.FromSeconds(30));
        }

        /// <summary>The bridge tools' server switches for this instance.</summary>
        public string BridgeSwitches
        {
            get { return "/s " + Bind + " /p " + BridgePort; }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
        }
    }
}
