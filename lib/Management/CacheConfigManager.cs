namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The ports a cache server listens on by default.
    /// </summary>
    public class CacheConfigManager
    {
        public static int GardaRiaTcpPort
        {
            get { return 8250; }
        }

        /// <summary>The port of the JvCache cache server.</summary>
        public static int JvCacheTcpPort
        {
            get { return 8270; }
        }

        public static int HttpPort
        {
            get { return 8251; }
        }
    }
}
