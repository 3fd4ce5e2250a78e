namespace Alachisoft.GardaRia.Tools.Common
{
    /// <summary>
    /// The switches every tool accepts: help, the logo banner and the credentials used when
    /// security is enabled on the cache server.
    /// </summary>
    public class CommandLineParamsBase
    {
        private bool _usage;
        private bool _logo = true;
        private string _userId = string.Empty;
        private string _password = string.Empty;
        private bool _hotApply;

        public CommandLineParamsBase()
        {
        }

        [Argument("/?", "/?", false)]
        public bool IsUsage
        {
            get { return _usage; }
            set { _usage = value; }
        }

        /// <summary>
        /// True unless /G or /nologo is given.
        /// </summary>
        [Argument("/G", "/nologo", true)]
        public bool IsLogo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        [Argument("/U", "/user-id")]
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        [Argument("/P", "/password")]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Whether a changed configuration is applied to a running cache. No switch sets it, so
        /// the tools always register a configuration for the next start.
        /// </summary>
        public bool IsHotApply
        {
            get { return _hotApply; }
            set { _hotApply = value; }
        }
    }
}
