using System;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The ports a cache server listens on: those the manager's options wrote to the product's key,
    /// else the defaults.
    /// </summary>
    public class CacheConfigManager
    {
        public static int GardaRiaTcpPort
        {
            get { return Port("GardaRiaTcp.Port", 8250); }
        }

        /// <summary>The port of the JvCache cache server.</summary>
        public static int JvCacheTcpPort
        {
            get { return 8270; }
        }

        public static int HttpPort
        {
            get { return Port("Http.Port", 8251); }
        }

        private static int Port(string name, int defaultPort)
        {
            object value = RegHelper.GetRegValue(RegHelper.ROOT_KEY, name, 0);
            return value == null ? defaultPort : Convert.ToInt32(value);
        }
    }
}
