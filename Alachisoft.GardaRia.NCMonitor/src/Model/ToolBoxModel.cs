/*
 * Builds the toolbox options by parsing an XML resource into a ToolboxConfig through
 * ConfigurationBuilder, then hands it to loadOptions subscribers inside a ToolBoxEventArgs. Each
 * call re-reads and re-parses the resource, so every raise delivers a newly built config object.
 */
using System.Xml;

using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.NCMonitor.Properties;

namespace Alachisoft.GardaRia.NCMonitor.Model
{
    class ToolBoxModel : IToolBoxModel
    {
        public event LoadOptions loadOptions;

        public void ReadOptionEventHandler()
        {
            ToolboxConfig cfg;
            XmlDocument doc = new XmlDocument();
            ConfigurationBuilder cBuilder = new ConfigurationBuilder();

            doc.LoadXml(Resources.ToolBoxOptionsGardaRia);
            cBuilder.RegisterRootConfigurationObject(typeof(ToolboxConfig));
            cBuilder.ReadConfiguration(doc);
            // The builder's Configuration is treated as an object array, and its first element is
            // taken as the root ToolboxConfig.
            cfg = (ToolboxConfig)((object[])cBuilder.Configuration)[0];

            ToolBoxEventArgs tbxEventArg = new ToolBoxEventArgs(cfg);

            // With no subscriber attached, the parsed config is dropped and nothing is raised.
            if (loadOptions != null)
                loadOptions(tbxEventArg);
        }
    }
}
