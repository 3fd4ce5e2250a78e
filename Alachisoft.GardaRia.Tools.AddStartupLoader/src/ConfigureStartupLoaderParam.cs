/*
 * Holds the parsed command-line values for the startup loader tool.
 * CommandLineArgumentParser.CommandLineParser fills these properties, and each property is matched
 * to its switches through its Argument attribute. ConfigureStartupLoaderTool.Run then reads them
 * to validate input, reach the server and build the loader configuration.
 */
using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.AddStartupLoader
{
    /// <summary>
    /// Options such as IsUsage, IsLogo, UserId, Password and IsHotApply, which Run reads, come from
    /// CommandLineParamsBase rather than from this class.
    /// </summary>
    public class ConfigureStartupLoaderParam : CommandLineParamsBase
    {
        /// <summary>
        /// The string fields start as empty strings rather than null, so the IsNullOrEmpty checks
        /// in ValidateParameters reject a switch that was never given.
        /// </summary>
        private string _asmPath = string.Empty;
        private string _class = string.Empty;
        private string _parameters = string.Empty;
        /// <summary>
        /// If /R or /i is not given, these stay 0, and Run copies 0 into the loader's Retries and
        /// RetryInterval settings.
        /// </summary>
        private int _retries;
        private int _retryInterval;
        private string _cacheId = string.Empty;
        private string _server = string.Empty;
        /// <summary>
        /// -1 means no port was given. Run then uses the default TCP or HTTP port. Any other value
        /// replaces that default.
        /// </summary>
        private int _port = -1;
        private bool _addTags;
        private bool _nodeploy;
        private string _depAsmPath = string.Empty;

        public ConfigureStartupLoaderParam()
            : base()
        {
        }

        #region /assembly-path /a
        [Argument("/a", "/assembly-path")]
        public string AsmPath
        {
            get { return _asmPath; }
            set { _asmPath = value; }
        }
        #endregion

        #region hidden params to be populated from the internal usage of the tool...

        /// <summary>
        /// The attribute declares empty switch names, so this value has no /x form. If it stays
        /// empty, Run stops before contacting any server.
        /// </summary>
        [Argument("", "")]
        public string CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }


        #endregion

        #region /class /c
        [Argument("/c", "/class")]
        public string Class
        {
            get { return _class; }
            set { _class = value; }
        }

        #endregion

        #region /parameter-list /l
        [Argument("/l", "/parameter-list")]
        public string Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
        #endregion

        #region /add-tag /g

        /// <summary>
        /// Parsed and stored, but Run never reads AddTag when it builds the loader configuration.
        /// </summary>
        [Argument("/g", "/add-tag", false)]
        public bool AddTag
        {
            get { return _addTags; }
            set { _addTags = value; }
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

        #region /retries /R
        [Argument("/R", "/retries")]
        public int Retries
        {
            get { return _retries; }
            set { _retries = value; }
        }
        #endregion

        #region /retry-interval /i
        [Argument("/i", "/retry-interval")]
        public int RetryInterval
        {
            get { return _retryInterval; }
            set { _retryInterval = value; }
        }
        #endregion


        #region /no-deploy /d
        
        /// <summary>
        /// When true, Run skips the final ToolOperations.DeployAssembly call. The cache
        /// configuration is still registered.
        /// </summary>
        [Argument("/d", "/no-deploy",false)]
        public bool NoDeploy
        {
            get { return _nodeploy; }
            set { _nodeploy = value; }
        }

        #endregion

        #region /dep-asm-path /D


        /// <summary>
        /// Passed unchanged to ToolOperations.DeployAssembly together with AsmPath. Nothing else
        /// reads it.
        /// </summary>
        [Argument("/D", "/dep-asm-path")]
        public string DepAsmPath
        {
            get { return _depAsmPath; }
            set { _depAsmPath = value; }
        }

        #endregion

    }
}
