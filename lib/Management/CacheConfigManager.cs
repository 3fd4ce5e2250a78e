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

        public static int HttpPort
        {
            get { return 8251; }
        }
    }
}
