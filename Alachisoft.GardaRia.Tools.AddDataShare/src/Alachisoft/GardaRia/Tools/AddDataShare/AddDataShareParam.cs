using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ServiceControl;

namespace Alachisoft.GardaRia.Tools.AddDataShare
{
    /// <summary>
    /// The encapsulation of the arguments.
    /// </summary>
    public class AddDataShareParam : CommandLineParamsBase
    {
        /// <summary>
        /// Variable to store Cache ID.
        /// </summary>
        string _cacheId = string.Empty;

        /// <summary>
        /// Variable to store configuration path.
        /// </summary>
        string _path = string.Empty;

        /// <summary>
        /// Variable to store file name.
        /// </summary>
        string _file = string.Empty;

        bool _nodeploy;

        /// <summary>
        /// Variable to store cache Server name/ip.
        /// </summary>
        string _server = string.Empty;

        /// <summary>
        /// Variable to store cache Server port.
        /// </summary>
        int _port = -1;

        /// <summary>
        /// Variable to store dependent assembly path
        /// </summary>
        string _depAsmPath = string.Empty; 
        
        /// <summary>
        /// Gets or sets the cache ID of this configuration.
        /// </summary>
        [ArgumentAttribute("", "")]
        public string CacheId
        {
            // Must be non-empty or ValidateParameters stops the run. The same name is looked up
            // and re-registered on every server touched.
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        /// <summary>
        /// Gets or sets the path of cache configuration file.
        /// </summary>
        [ArgumentAttribute("/T", "/path")]
        public string Path
        {
            // Run accepts this only if it ends in exactly ".ncconf" or ".xml"; any other
            // extension, or none, aborts before connecting.
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Gets or sets the file that contains configuration.
        /// </summary>
        public string FileName
        {
            get { return _file; }
            set { _file = value; }
        }

        /// <summary>
        /// Gets or sets the cache Server name/ip.
        /// </summary>
        [ArgumentAttribute("/s", "/server")]
        public string Server
        {
            // Left empty, Run keeps the server name the RPC service was created with.
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Gets or sets the port on which GardaRia server is listening.
        /// </summary>
        [ArgumentAttribute("/p", "/port")]
        public int Port
        {
            // -1 means no port was given; Run then uses the TCP or HTTP default, depending on the
            // service's UseTcp setting.
            get { return _port; }
            set { _port = value; }
        }

    }
}
