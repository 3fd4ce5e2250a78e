using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The cache's log: whether it is written, what it traces, and the folder it goes to.
    /// </summary>
    [Serializable]
    public class Log
    {
        private bool _enabled;
        private bool _traceErrors;
        private bool _traceDebug;
        private string _logPath;

        [ConfigurationAttribute("enable-logs")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [ConfigurationAttribute("trace-errors")]
        public bool TraceErrors
        {
            get { return _traceErrors; }
            set { _traceErrors = value; }
        }

        /// <summary>Whether details are logged besides errors.</summary>
        [ConfigurationAttribute("trace-debug")]
        public bool TraceDebug
        {
            get { return _traceDebug; }
            set { _traceDebug = value; }
        }

        /// <summary>The folder of the log files; null for the default one.</summary>
        [ConfigurationAttribute("log-path")]
        public string LogPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
