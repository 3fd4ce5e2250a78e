using System;
using System.Collections;
using System.Net;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading.Tasks;
using Alachisoft.GardaRia.Management.RPC;
using Alachisoft.GardaRia.Runtime.Exceptions;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// Connects to the objects a cache or bridge server publishes over .NET Remoting.
    /// </summary>
    internal static class RemotingClient
    {
        private static readonly object _sync = new object();
        private static bool _registered;

        /// <summary>
        /// Returns the object published at tcp://server:port/objectUri once <paramref name="probe"/>
        /// has answered on it within <paramref name="timeout"/>. An empty server name, or this
        /// machine's own name (which Mono resolves to its network cards' addresses, not the loopback
        /// one), is this machine, reached through its loopback address.
        /// </summary>
        public static T Connect<T>(string serverName, long port, string objectUri, TimeSpan timeout, Action<T> probe)
        {
            return Connect<T>(serverName, port, objectUri, null, timeout, probe);
        }

        /// <summary>
        /// As <see cref="Connect{T}(string, long, string, TimeSpan, Action{T})"/>, for a server that
        /// publishes itself as <paramref name="serverType"/>: the result is a
        /// <see cref="RPC.RequestProxy"/> to it, whose requests fail after <paramref name="timeout"/>
        /// until told otherwise.
        /// </summary>
        public static T Connect<T>(string serverName, long port, string objectUri, Type serverType, TimeSpan timeout, Action<T> probe)
        {
            lock (_sync)
            {
                if (!_registered)
                {
                    IDictionary properties = new Hashtable();
                    properties["name"] = "GardaRiaManagementClient";
                    ChannelServices.RegisterChannel(new TcpClientChannel(properties, new BinaryClientFormatterSinkProvider()), false);
                    _registered = true;
                }
            }

            string host = string.IsNullOrEmpty(serverName) || string.Equals(serverName, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)
                ? IPAddress.Loopback.ToString() : serverName;
            string url = "tcp://" + host + ":" + port + "/" + objectUri;
            T server = serverType == null ? (T)Activator.GetObject(typeof(T), url)
                : (T)new RequestProxy(serverType, typeof(T), Activator.GetObject(serverType, url), host + ":" + port, timeout).GetTransparentProxy();
            Task answer = Task.Run(() => probe(server));
            try
            {
                if (!answer.Wait(timeout))
                    throw new ManagementException("No answer from " + host + ":" + port + " within " + timeout.TotalSeconds + " seconds.");
            }
            catch (AggregateException e)
            {
                throw new ManagementException("Unable to connect to " + host + ":" + port + ". " + e.InnerException.Message, e.InnerException);
            }
            return server;
        }
    }
}
