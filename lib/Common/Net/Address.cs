using System;
using System.Net;
using System.Net.Sockets;

namespace Alachisoft.GardaRia.Common.Net
{
    /// <summary>
    /// An IP address and port of a server node.
    /// </summary>
    [Serializable]
    public class Address
    {
        private IPAddress _ipAddress;
        private int _port;

        public Address(string ipAddress, int port)
        {
            _ipAddress = IPAddress.Parse(ipAddress);
            _port = port;
        }

        public IPAddress IpAddress
        {
            get { return _ipAddress; }
        }

        public int Port
        {
            get { return _port; }
        }

        /// <summary>
        /// Whether the text is an IP multicast address (224.0.0.0 to 239.255.255.255, or an IPv6
        /// multicast address); text that is no IP address is not one.
        /// </summary>
        public static bool isMulticastAddress(string address)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip)) return false;
            if (ip.AddressFamily == AddressFamily.InterNetworkV6) return ip.IsIPv6Multicast;
            byte first = ip.GetAddressBytes()[0];
            return first >= 224 && first <= 239;
        }

        /// <summary>The same IP address and port.</summary>
        public override bool Equals(object obj)
        {
            Address other = obj as Address;
            return other != null && _ipAddress.Equals(other._ipAddress) && _port == other._port;
        }

        public override int GetHashCode()
        {
            return _ipAddress.GetHashCode() ^ _port;
        }

        public override string ToString()
        {
            return _ipAddress + ":" + _port;
        }
    }
}
