using System.Collections;
using System.Net;
using System.Net.Sockets;

namespace Alachisoft.GardaRia.Common.Net
{
    /// <summary>
    /// Resolves addresses to host names, asking DNS once per address.
    /// </summary>
    public static class DnsCache
    {
        private static readonly Hashtable _names = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// The host name of an address (or of a host name given instead); null when DNS does not
        /// know it.
        /// </summary>
        public static string ResolveAddress(string address)
        {
            string name = (string)_names[address];
            if (name == null)
            {
                try
                {
                    name = Dns.GetHostEntry(address).HostName;
                }
                catch (SocketException)
                {
                    return null;
                }
                _names[address] = name;
            }
            return name;
        }

        public static string ResolveAddress(IPAddress address)
        {
            return ResolveAddress(address.ToString());
        }
    }
}
