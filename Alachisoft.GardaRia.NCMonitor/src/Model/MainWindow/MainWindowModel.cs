using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.NCMonitor.DOM;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
using Alachisoft.GardaRia.NCMonitor.Properties;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;

namespace Alachisoft.GardaRia.NCMonitor.Model.MainWindow
{
    /// <summary>
    /// Keeps the monitor's configuration of each cache in one file under the user's application
    /// data, monitor.ncconf: a &lt;monitor-config cache-id=".."&gt; element per cache under
    /// &lt;configuration&gt;, read and written with the ConfigurationBuilder. The default
    /// configuration, which holds the default dashboards, is a resource of the monitor.
    /// </summary>
    public class MainWindowModel : IMainWindowModel
    {
        private const string CONFIG_FILE_NAME = "monitor.ncconf";

        public event LoadConfiguration loadConfiguration;

        public event LoadDefaultConfiguration loadDefaultConfiguration;

        /// <summary>
        /// The file the configurations are kept in: GardaRia/NCMonitor/monitor.ncconf under the
        /// user's application data.
        /// </summary>
        private static string ConfigurationPath
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "GardaRia"), "NCMonitor"), CONFIG_FILE_NAME);
            }
        }

        /// <summary>
        /// Answers with the configuration saved for the cache, or with an empty one when none was
        /// saved; the controller fills in its preferences and toolbox.
        /// </summary>
        public void ReadConfigurationEventHandler(string name)
        {
            MonitorConfig monitorConfig = null;

            foreach (MonitorConfig config in ReadConfigurations())
            {
                if (string.Compare(config.CacheId, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    monitorConfig = config;
                    break;
                }
            }

            if (monitorConfig == null)
            {
                monitorConfig = new MonitorConfig();
                monitorConfig.CacheId = name;
            }

            // New graphs name the nodes as the saved preferences fetch the statistics.
            CommonStatsCorrelator.Instance.IfSourceIP = monitorConfig.Preferences != null && monitorConfig.Preferences.GeneralOptions.StatSource == "ip";

            if (loadConfiguration != null)
            {
                loadConfiguration(new MainWindowEventArgs(monitorConfig));
            }
        }

        /// <summary>
        /// Answers with the default configuration: the default dashboards.
        /// </summary>
        public void ReadDefaultConfigurationEventHandler()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Resources.DefaultDashboards);

            ConfigurationBuilder cBuilder = new ConfigurationBuilder();
            cBuilder.RegisterRootConfigurationObject(typeof(MonitorConfig));
            cBuilder.ReadConfiguration(doc);

            MonitorConfig monitorConfig = cBuilder.Configuration != null ? (MonitorConfig)cBuilder.Configuration[0] : null;

            if (loadDefaultConfiguration != null)
            {
                loadDefaultConfiguration(new MainWindowEventArgs(monitorConfig));
            }
        }

        /// <summary>
        /// Stores the configuration as the one of the named cache, in place of the one saved
        /// before; the configurations of the other caches are kept.
        /// </summary>
        public void SaveConfigurationEventHandler(string name, MainWindowEventArgs e)
        {
            List<object> configurations = new List<object>();

            foreach (MonitorConfig config in ReadConfigurations())
            {
                if (string.Compare(config.CacheId, name, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    configurations.Add(config);
                }
            }

            e.MontiorConfig.CacheId = name;
            configurations.Add(e.MontiorConfig);

            Directory.CreateDirectory(Path.GetDirectoryName(ConfigurationPath));
            ConfigurationBuilder cBuilder = new ConfigurationBuilder(ConfigurationPath);
            cBuilder.WriteConfiguration(configurations.ToArray());
        }

        /// <summary>
        /// The configurations saved so far; none before the first save.
        /// </summary>
        private static object[] ReadConfigurations()
        {
            if (!File.Exists(ConfigurationPath))
            {
                return new object[0];
            }

            ConfigurationBuilder cBuilder = new ConfigurationBuilder(ConfigurationPath);
            cBuilder.RegisterRootConfigurationObject(typeof(MonitorConfig));
            cBuilder.ReadConfiguration();

            return cBuilder.Configuration != null ? cBuilder.Configuration : new object[0];
        }
    }
}
