// Stand-in for the GardaRia cache service (the Windows service every tool and the manager
// manage) and for the bridge service beside it. It publishes the management interfaces
// Alachisoft.GardaRia.Management.ICacheServer and IBridgeServer over .NET Remoting at
// tcp://HOST:PORT/CacheServer and tcp://HOST:BRIDGEPORT/BridgeServer (each running cache's items
// at tcp://HOST:PORT/Cache/<id>), answers SNMP GETs of the counters of its caches and bridges
// (SnmpAgent) and keeps its state in a data folder.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Alachisoft.GardaRia.Management;

namespace CacheServiceStub
{
    /// <summary>
    /// CacheService.exe [--bind 127.0.0.1] [--port 8250] [--bridge-port 8260] [--data DIR]
    /// [--shutdown-timeout 180] [--snmp-port 8300]
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string bind = "127.0.0.1";
            int port = CacheConfigManager.GardaRiaTcpPort;
            int bridgePort = BridgeConfigurationManager.GardaRiaTcpPort;
            string data = null;
            int shutdownTimeout = 180;
            int snmpPort = 8300;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--bind": bind = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--bridge-port": bridgePort = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--shutdown-timeout": shutdownTimeout = int.Parse(args[i + 1]); break;
                    case "--snmp-port": snmpPort = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return;
                }
            }
            if (data == null)
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gardaria", "cacheservice", bind);
            Directory.CreateDirectory(data);

            CacheServer cacheServer = new CacheServer(bind, port, shutdownTimeout, data);
            BridgeServer bridgeServer = new BridgeServer(bind, bridgePort, shutdownTimeout, data, cacheServer);
            cacheServer.Snmp = new SnmpAgent(bind, snmpPort, cacheServer, bridgeServer);
            Listen(bind, port, "CacheServer", cacheServer);
            Listen(bind, bridgePort, "BridgeServer", bridgeServer);
            Console.WriteLine("CacheService listening on tcp://{0}:{1}/CacheServer and tcp://{0}:{2}/BridgeServer, data in {3}", bind, port, bridgePort, data);
            new ManualResetEvent(false).WaitOne();
        }

        private static void Listen(string bind, int port, string uri, MarshalByRefObject server)
        {
            BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
            formatter.TypeFilterLevel = TypeFilterLevel.Full;
            IDictionary properties = new Hashtable();
            properties["name"] = uri + port;
            properties["port"] = port;
            properties["bindTo"] = bind;
            ChannelServices.RegisterChannel(new TcpServerChannel(properties, formatter), false);
            RemotingServices.Marshal(server, uri);
        }
    }
}
