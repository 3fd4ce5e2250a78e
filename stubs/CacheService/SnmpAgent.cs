// Stand-in for the SNMP agents of the GardaRia cache service and bridge service. Each running
// cache, each running bridge and each cache of a running bridge gets a UDP port of its own on the
// --bind address: the first free one from --snmp-port (8300 unless told otherwise). There it
// answers SNMP v2c GETs of the community "public" (Common.Snmp.SnmpPdu), as SnmpMessenger asks
// them; ICacheServer.GetSnmpPorts and IBridgeServer.GetSnmpPorts tell whose port is which. A cache
// answers its item count (1.3.6.1.4.1.12.1.1.1) and its additions (.3) and deletions (.8) per
// second over the last second, from the counts its Web.Caching.Cache keeps. A bridge and its caches
// answer the six bridge counters (1.3.6.1.4.1.12.1.3.0 to .5): the bridge replicates nothing
// (BridgeServer), so its queues are empty and it has received and sent no operation. Any other OID
// is noSuchObject. Once a second the ports follow the caches and bridges that run (and at once
// when their table is asked for); a cache or bridge that no longer runs gets no answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Common.Snmp;
using Alachisoft.GardaRia.Web.Caching;

namespace CacheServiceStub
{
    internal class SnmpAgent
    {
        private const string CacheCounter = "1.3.6.1.4.1.12.1.1.";
        private const string BridgeCounter = "1.3.6.1.4.1.12.1.3.";

        /// <summary>The agent of one cache or bridge: its port and, for a cache, its last rates.</summary>
        private class Agent
        {
            /// <summary>The cache; or the bridge, for the bridge and for each of its caches.</summary>
            public string Id;
            public bool IsBridge;
            public UdpClient Socket;
            public int Port;
            public volatile bool Closed;
            public Cache Items;
            public DateTime Sampled;
            public long Additions;
            public long Removals;
            public uint? AdditionsPerSecond;
            public uint? RemovalsPerSecond;
        }

        private readonly object _sync = new object();
        private readonly IPAddress _bindAddress;
        private readonly int _basePort;
        private readonly CacheServer _caches;
        private readonly BridgeServer _bridges;
        private readonly Dictionary<string, Agent> _cacheAgents = new Dictionary<string, Agent>();
        private readonly Dictionary<string, Agent> _bridgeAgents = new Dictionary<string, Agent>();
        private readonly Timer _timer;

        public SnmpAgent(string bindAddress, int basePort, CacheServer caches, BridgeServer bridges)
        {
            _bindAddress = IPAddress.Parse(bindAddress);
            _basePort = basePort;
            _caches = caches;
            _bridges = bridges;
            _timer = new Timer(state => Tick(), null, 0, 1000);
        }

        /// <summary>The port of each running cache, by cache id.</summary>
        internal Hashtable CachePorts()
        {
            return Ports(_cacheAgents);
        }

        /// <summary>The port of each running bridge and of each of its caches, by bridge or cache id.</summary>
        internal Hashtable BridgePorts()
        {
            return Ports(_bridgeAgents);
        }

        private Hashtable Ports(Dictionary<string, Agent> agents)
        {
            lock (_sync)
            {
                Follow();
                Hashtable ports = new Hashtable();
                foreach (KeyValuePair<string, Agent> agent in agents)
                    ports[agent.Key] = agent.Value.Port;
                return ports;
            }
        }

        private void Tick()
        {
            lock (_sync)
            {
                Follow();
                foreach (Agent agent in _cacheAgents.Values)
                    Sample(agent);
            }
        }

        /// <summary>Opens an agent for each cache and bridge that runs, and closes the others'.</summary>
        private void Follow()
        {
            Dictionary<string, string> caches = new Dictionary<string, string>();
            foreach (string cacheId in _caches.RunningCacheIds())
                caches[cacheId] = cacheId;
            Follow(_cacheAgents, caches, false);

            Dictionary<string, string> bridges = new Dictionary<string, string>();
            foreach (string bridgeId in _bridges.RunningBridgeIds())
            {
                bridges[bridgeId] = bridgeId;
                BridgeConfiguration config = _bridges.GetBridgeConfiguration(bridgeId);
                if (config == null || config.TargetCacheConfigList == null) continue;
                foreach (TargetCacheCofiguration cache in config.TargetCacheConfigList)
                {
                    if (cache.CacheID != null && !bridges.ContainsKey(cache.CacheID))
                        bridges[cache.CacheID] = bridgeId;
                }
            }
            Follow(_bridgeAgents, bridges, true);
        }

        /// <param name="wanted">The id of each agent wanted, by the key it is known by.</param>
        private void Follow(Dictionary<string, Agent> agents, Dictionary<string, string> wanted, bool isBridge)
        {
            foreach (string key in new List<string>(agents.Keys))
            {
                string id;
                if (!wanted.TryGetValue(key, out id) || id != agents[key].Id)
                {
                    agents[key].Closed = true;
                    agents[key].Socket.Close();
                    agents.Remove(key);
                }
            }
            foreach (KeyValuePair<string, string> agent in wanted)
            {
                if (!agents.ContainsKey(agent.Key))
                    agents[agent.Key] = Open(agent.Value, isBridge);
            }
        }

        /// <summary>
        /// An agent on the first port from the base that no other socket holds (Mono shares UDP
        /// ports unless told not to).
        /// </summary>
        private Agent Open(string id, bool isBridge)
        {
            for (int port = _basePort; ; port++)
            {
                UdpClient socket = new UdpClient(AddressFamily.InterNetwork);
                socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                try
                {
                    socket.Client.Bind(new IPEndPoint(_bindAddress, port));
                }
                catch (SocketException)
                {
                    socket.Close();
                    continue;
                }
                Agent agent = new Agent { Id = id, IsBridge = isBridge, Socket = socket, Port = port };
                new Thread(() => Serve(agent)) { IsBackground = true, Name = "SNMP " + id + ":" + port }.Start();
                return agent;
            }
        }

        /// <summary>
        /// The cache's additions and removals per second since the last sample; a new item store
        /// (the cache restarted or cleared) has none until its first second is over.
        /// </summary>
        private void Sample(Agent agent)
        {
            Cache items = _caches.RunningItems(agent.Id);
            if (items == null) return;
            DateTime now = DateTime.UtcNow;
            long additions = items.Additions;
            long removals = items.Removals;
            if (items == agent.Items)
            {
                double seconds = (now - agent.Sampled).TotalSeconds;
                agent.AdditionsPerSecond = (uint)Math.Round((additions - agent.Additions) / seconds);
                agent.RemovalsPerSecond = (uint)Math.Round((removals - agent.Removals) / seconds);
            }
            else
            {
                agent.Items = items;
                agent.AdditionsPerSecond = agent.RemovalsPerSecond = null;
            }
            agent.Sampled = now;
            agent.Additions = additions;
            agent.Removals = removals;
        }

        /// <summary>Answers each GET the agent's port receives until the port is closed.</summary>
        private void Serve(Agent agent)
        {
            while (!agent.Closed)
            {
                IPEndPoint manager = null;
                byte[] response;
                try
                {
                    response = Answer(agent, SnmpPdu.Decode(agent.Socket.Receive(ref manager)));
                    if (response != null)
                        agent.Socket.Send(response, response.Length, manager);
                }
                catch (FormatException)
                {
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>The response to a GET; none when the cache or bridge no longer runs.</summary>
        private byte[] Answer(Agent agent, SnmpPdu request)
        {
            if (request.Type != SnmpPdu.GetRequest) return null;
            SnmpPdu response = new SnmpPdu(SnmpPdu.GetResponse, request.RequestId);
            lock (_sync)
            {
                Cache items = agent.IsBridge ? null : _caches.RunningItems(agent.Id);
                if (agent.Closed || (agent.IsBridge ? !_bridges.RunningBridgeIds().Contains(agent.Id) : items == null))
                    return null;
                foreach (string oid in request.Oids)
                    response.Add(oid, agent.IsBridge ? BridgeValue(oid) : CacheValue(agent, items, oid));
            }
            return response.Encode();
        }

        private static object CacheValue(Agent agent, Cache items, string oid)
        {
            switch (oid)
            {
                case CacheCounter + "1": return (uint)Math.Min(items.Count, uint.MaxValue);
                case CacheCounter + "3": return (object)agent.AdditionsPerSecond ?? SnmpPdu.NoSuchObject;
                case CacheCounter + "8": return (object)agent.RemovalsPerSecond ?? SnmpPdu.NoSuchObject;
                default: return SnmpPdu.NoSuchObject;
            }
        }

        /// <summary>
        /// The bridge replicates nothing: no operation waits in its queue or its caches' replicator
        /// queues, and it has received and sent none, in all or per second.
        /// </summary>
        private static object BridgeValue(string oid)
        {
            switch (oid)
            {
                case BridgeCounter + "0":
                case BridgeCounter + "1":
                case BridgeCounter + "2":
                case BridgeCounter + "3":
                case BridgeCounter + "4":
                case BridgeCounter + "5":
                    return 0u;
                default:
                    return SnmpPdu.NoSuchObject;
            }
        }
    }
}
