using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Alachisoft.GardaRia.Common.Snmp
{
    /// <summary>
    /// Reads the counters of a cache or bridge from its SNMP agent on a node: an SNMP v2c GET of
    /// the given OIDs (community "public") over UDP to the agent's port, which the node's
    /// <see cref="Management.ICacheServer.GetSnmpPorts"/> or
    /// <see cref="Management.IBridgeServer.GetSnmpPorts"/> tells. A GET that gets no answer within
    /// three seconds, or a wrong one, throws and sets <see cref="ExceptionOccurred"/>.
    /// </summary>
    public class SnmpMessenger : IDisposable
    {
        private const int ReceiveTimeout = 3000;

        private readonly string _node;
        private UdpClient _client;
        private IPAddress _address;
        private bool _exceptionOccurred;
        private int _requestId;

        /// <summary>The agent's UDP port; <see cref="InitializeMessenger"/> after changing it.</summary>
        public int port;

        /// <param name="node">The node's name or address.</param>
        /// <param name="port">The agent's UDP port.</param>
        public SnmpMessenger(string node, int port)
        {
            _node = node;
            this.port = port;
            InitializeMessenger();
        }

        /// <summary>Whether the last GET failed.</summary>
        public bool ExceptionOccurred
        {
            get { return _exceptionOccurred; }
        }

        /// <summary>Opens a new socket for the agent at <see cref="port"/>; the node's address is looked up again.</summary>
        public void InitializeMessenger()
        {
            Close();
            _address = null;
            _client = new UdpClient(AddressFamily.InterNetwork);
            _client.Client.ReceiveTimeout = ReceiveTimeout;
        }

        /// <summary>The values of the cache counters with these OIDs, in the same order.</summary>
        public IList<CountersViewModel> GetValuesAgainstOids(IList<string> oids)
        {
            SnmpPdu response = Get(oids);
            List<CountersViewModel> counters = new List<CountersViewModel>();
            for (int i = 0; i < oids.Count; i++)
                counters.Add(new CountersViewModel(oids[i], Text(response.Values[i])));
            return counters;
        }

        /// <summary>The values of the bridge counters with these OIDs, in the same order.</summary>
        public IList<CounterBridgeViewModel> GetBridgeValuesAgainstOids(IList<string> oids)
        {
            SnmpPdu response = Get(oids);
            List<CounterBridgeViewModel> counters = new List<CounterBridgeViewModel>();
            for (int i = 0; i < oids.Count; i++)
                counters.Add(new CounterBridgeViewModel(oids[i], Text(response.Values[i])));
            return counters;
        }

        /// <summary>Sends the GET and waits for its response; an answer to an earlier GET is passed over.</summary>
        private SnmpPdu Get(IList<string> oids)
        {
            try
            {
                UdpClient client = _client;
                if (client == null)
                    throw new ObjectDisposedException(GetType().Name);
                if (_address == null)
                    _address = Address(_node);

                SnmpPdu request = new SnmpPdu(SnmpPdu.GetRequest, ++_requestId);
                foreach (string oid in oids)
                    request.Add(oid, null);
                byte[] message = request.Encode();
                client.Send(message, message.Length, new IPEndPoint(_address, port));

                SnmpPdu response;
                do
                {
                    IPEndPoint agent = null;
                    response = SnmpPdu.Decode(client.Receive(ref agent));
                }
                while (response.Type != SnmpPdu.GetResponse || response.RequestId != request.RequestId);
                if (response.ErrorStatus != 0 || response.Values.Count != oids.Count)
                    throw new FormatException("The SNMP agent at " + _node + ":" + port + " did not answer every OID (error " + response.ErrorStatus + ").");
                _exceptionOccurred = false;
                return response;
            }
            catch (Exception)
            {
                _exceptionOccurred = true;
                throw;
            }
        }

        /// <summary>The node's IPv4 address.</summary>
        private static IPAddress Address(string node)
        {
            IPAddress address;
            if (IPAddress.TryParse(node, out address))
                return address;
            foreach (IPAddress resolved in Dns.GetHostAddresses(node))
            {
                if (resolved.AddressFamily == AddressFamily.InterNetwork)
                    return resolved;
            }
            throw new SocketException((int)SocketError.HostNotFound);
        }

        /// <summary>A value as the grid shows it; "N/A" for an OID the agent has no counter for.</summary>
        private static string Text(object value)
        {
            if (value == SnmpPdu.NoSuchObject) return "N/A";
            if (value == null) return string.Empty;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private void Close()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
