namespace UnixServiceController
{
    /// <summary>
    /// What is known of one node's operating system, kept with the node in the explorer tree.
    /// </summary>
    public class NodeOSInfo
    {
        private OSInfo _hostOS;

        public NodeOSInfo(OSInfo hostOS)
        {
            _hostOS = hostOS;
        }

        public OSInfo HostOS
        {
            get { return _hostOS; }
        }
    }
}
