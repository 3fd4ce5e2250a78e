using System;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.NCMonitor.DOM.Dashboard;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.NCMonitor.Components.DOM.Preferences;

namespace Alachisoft.GardaRia.NCMonitor.DOM
{
    /// <summary>
    /// The monitor's configuration of one cache: the preferences, the toolbox and the dashboards
    /// open when it was saved. The file of the monitor keeps one per cache, under the cache's id.
    /// </summary>
    [Serializable]
    [ConfigurationRoot("monitor-config")]
    public class MonitorConfig
    {
        #region Members

        private string _cacheId;
        private PreferenceConfig _preferences;
        private MonitorToolboxConfig _toolbox;
        private DashboardConfig[] _dashboards;

        #endregion

        #region [Xml Attribtues]

        /// <summary>
        /// The cache this configuration is for; none in the default configuration.
        /// </summary>
        [ConfigurationAttribute("cache-id")]
        public string CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        [ConfigurationSection("preferences")]
        public PreferenceConfig Preferences
        {
            get { return _preferences; }
            set { _preferences = value; }
        }

        [ConfigurationSection("toolbox")]
        public MonitorToolboxConfig Toolbox
        {
            get { return _toolbox; }
            set { _toolbox = value; }
        }

        /// <summary>
        /// The dashboards, in the order of their tabs.
        /// </summary>
        [ConfigurationSection("dashboard")]
        public DashboardConfig[] DashboardConfiguration
        {
            get { return _dashboards; }
            set { _dashboards = value; }
        }

        #endregion
    }
}
