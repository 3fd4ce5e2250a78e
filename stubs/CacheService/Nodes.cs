// Part of the stand-in for the GardaRia cache service: how the service knows its own node among
// the nodes a configuration names, and asks the other nodes (instances of the service on other
// loopback addresses, on the same port) about a cache, and clears it there.
using System;
using System.Net;
using System.Net.Sockets;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ServiceControl;

namespace CacheServiceStub
{
    internal static class Nodes
    {
        private static readonly TimeSpan PeerTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The IPv4 address of a node name: the name itself when it is one, else what it resolves to.
        /// Null when it resolves to none.
        /// </summary>
        public static string AddressOf(string name)
        {
            IPAddress address;
            if (IPAddress.TryParse(name, out address))
                return address.ToString();
            try
            {
                foreach (IPAddress resolved in Dns.GetHostAddresses(name))
                {
                    if (resolved.AddressFamily == AddressFamily.InterNetwork)
                        return resolved.ToString();
                }
            }
            catch (SocketException)
            {
            }
            return null;
        }

        /// <summary>Whether the node name is the service bound to <paramref name="bindAddress"/>.</summary>
        public static bool IsThisNode(string name, string bindAddress)
        {
            return !string.IsNullOrEmpty(name) && AddressOf(name) == bindAddress;
        }

        /// <summary>
        /// Whether the cache runs on the service of another node at the given port; a node that
        /// does not answer runs nothing.
        /// </summary>
        public static bool RunsCache(string node, int port, string cacheId)
        {
            try
            {
                using (ICacheServer peer = Peer(node, port))
                {
                    return peer.IsRunning(cacheId);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Clears the cache on the service of another node at the given port.</summary>
        public static void ClearCache(string node, int port, string cacheId)
        {
            using (ICacheServer peer = Peer(node, port))
            {
                peer.ClearCache(cacheId);
            }
        }

        private static ICacheServer Peer(string node, int port)
        {
            GardaRiaRPCService service = new GardaRiaRPCService(node);
            service.Port = port;
            return service.GetCacheServer(PeerTimeout);
        }
    }
}
