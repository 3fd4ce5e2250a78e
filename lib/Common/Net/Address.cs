using System;
using System.Net;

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

        public override string ToString()
        {
            return _ipAddress + ":" + _port;
        }
    }
}
