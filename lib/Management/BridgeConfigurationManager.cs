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

        public static int GardaRiaHttpPort
        {
            get { return 8261; }
        }
    }
}
