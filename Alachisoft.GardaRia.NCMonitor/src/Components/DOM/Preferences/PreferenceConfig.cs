using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.NCMonitor.Components.DOM.Preferences
{
    /// <summary>
    /// The user's preferences of the monitor: the general, the graph and the event log options. A
    /// new one holds the default options of each.
    /// </summary>
    [Serializable]
    public class PreferenceConfig
    {
        private GeneralOptionsConfig _generalOptions = new GeneralOptionsConfig();
        private GraphOptionsConfig _graphOptions = new GraphOptionsConfig();
        private SystemAlertOptionsConfig _systemAlerts = new SystemAlertOptionsConfig();

        [ConfigurationSection("general-options")]
        public GeneralOptionsConfig GeneralOptions
        {
            get { return _generalOptions; }
            set { _generalOptions = value; }
        }

        [ConfigurationSection("graph-options")]
        public GraphOptionsConfig GraphOptions
        {
            get { return _graphOptions; }
            set { _graphOptions = value; }
        }

        [ConfigurationSection("system-alerts")]
        public SystemAlertOptionsConfig SystemAlerts
        {
            get { return _systemAlerts; }
            set { _systemAlerts = value; }
        }
    }
}
