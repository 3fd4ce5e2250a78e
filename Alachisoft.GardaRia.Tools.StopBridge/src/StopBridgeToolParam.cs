using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.StopBridge
{
    /// <summary>
    /// Command-line options for stopping a bridge; string options default to empty so
    /// IsNullOrEmpty checks catch the ones that are missing.
    /// </summary>
    public class StopBridgeToolParam : CommandLineParamsBase
    {
        private string _bridgeId = string.Empty;
        private string _server = string.Empty;
        /// <summary>
        /// -1 marks a port that was not given, which is why the tool falls back to the default
        /// bridge port.
        /// </summary>
        private int _port = -1;

        public StopBridgeToolParam()
            : base()
        {
        }

        #region hidden params to be populated from the internal usage of the tool...

        /// <summary>
        /// Empty switch names make this the positional argument, so the bridge id is given without
        /// a switch.
        /// </summary>
        [Argument("", "")]
        public string BridgeId
        {
            get { return _bridgeId; }
            set { _bridgeId = value; }
        }

        #endregion

        #region /server /s

        [Argument("/s", "/server")]
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        #region /port /p

        [Argument("/p", "/port")]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        #endregion
    }
}
