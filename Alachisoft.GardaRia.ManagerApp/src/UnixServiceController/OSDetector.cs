using System;
using System.Net;
using System.Net.Sockets;

namespace UnixServiceController
{
    /// <summary>
    /// Tells the operating system of a node from this machine.
    /// </summary>
    public static class OSDetector
    {
        /// <summary>
        /// A node that is this machine (its name, or a name that resolves to a loopback address)
        /// runs the operating system this process runs on. No other node reports its system, so
        /// any other node, or a name that does not resolve, is taken to be Windows.
        /// </summary>
        public static OSInfo DetectOS(string node)
        {
            if (IsThisMachine(node))
                return Environment.OSVersion.Platform == PlatformID.Unix ? OSInfo.Linux : OSInfo.Windows;

            return OSInfo.Windows;
        }

        private static bool IsThisMachine(string node)
        {
            if (string.Compare(node, Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0)
                return true;

            try
            {
                foreach (IPAddress address in Dns.GetHostAddresses(node))
                {
                    if (IPAddress.IsLoopback(address))
                        return true;
                }
            }
            catch (SocketException)
            {
            }
            return false;
        }
    }
}
