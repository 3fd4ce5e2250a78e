namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The ports a bridge server listens on by default.
    /// </summary>
    public class BridgeConfigurationManager
    {
        public static int GardaRiaTcpPort
        {
            get { return 8260; }
        }

        /// <summary>The port of the JvCache bridge server.</summary>
        public static int JvCacheTcpPort
        {
            get { return 8280; }
        }

        public static int GardaRiaHttpPort
        {
            get { return 8261; }
        }
    }
}
