using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.NCMonitor.Components.DOM.Preferences
{
    /// <summary>
    /// Which event log entries of the cluster's nodes the monitor shows: those of the sources
    /// listed, the newest LogLimit of them.
    /// </summary>
    [Serializable]
    public class SystemAlertOptionsConfig
    {
        private int _logLimit = 100;
        private SystemAlertSourceConfig[] _sources;

        [ConfigurationAttribute("log-limit")]
        public int LogLimit
        {
            get { return _logLimit; }
            set { _logLimit = value; }
        }

        /// <summary>
        /// The sources listed; empty, never null, when none is, so that the Event Log page still
        /// shows the log limit.
        /// </summary>
        [ConfigurationSection("source")]
        public SystemAlertSourceConfig[] Sources
        {
            get { return _sources != null ? _sources : new SystemAlertSourceConfig[0]; }
            set { _sources = value; }
        }
    }
}
