using System.Net;

namespace Alachisoft.GardaRia.Management.HostAdmin
{
    /// <summary>
    /// What the network knows of a host.
    /// </summary>
    public static class HostInfo
    {
        /// <summary>
        /// The host's DNS entry: its name and addresses. Throws a SocketException when the host
        /// cannot be resolved.
        /// </summary>
        public static IPHostEntry GetHostInfo(string hostName)
        {
            return Dns.GetHostEntry(hostName);
        }
    }
}
