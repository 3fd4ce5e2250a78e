using System;
using System.Xml;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// Reads a project file written by <see cref="SettingsXmlWriter"/> into a document.
    /// </summary>
    class SettingsXmlReader
    {
        /// <summary>
        /// Fills a document from a project file. The caches, client nodes and bridges read become
        /// both the deployed and the editable settings of the document; the state of each cache
        /// is left for the next refresh from the servers. A file written by another version of
        /// the manager raises <see cref="Exceptions.FileVersionException"/>; a file that is not a
        /// project file raises an exception that says so.
        /// </summary>
        public static void LoadProject(string fileName, Document document)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);

            XmlElement root = xml.DocumentElement.Name == ProjectSettings.ROOT_ELEMENT ? xml.DocumentElement
                : xml.DocumentElement[ProjectSettings.ROOT_ELEMENT];
            if (root == null)
                throw new Exception("'" + fileName + "' is not a project file.");

            string version = root.GetAttribute("version");
            if (version != ProjectSettings.FILE_VERSION)
                throw new Exceptions.FileVersionException("'" + fileName + "' is a project file of version " + (version == "" ? "unknown" : version)
                    + "; this version of the manager opens project files of version " + ProjectSettings.FILE_VERSION + " only.");

            ConfigurationBuilder builder = new ConfigurationBuilder();
            builder.RegisterRootConfigurationObject(typeof(ProjectSettings));
            builder.ReadConfiguration(xml);
            ProjectSettings project = (ProjectSettings)builder.Configuration[0];

            if (project.Clusters != null)
            {
                foreach (ProjectCache cache in project.Clusters)
                {
                    CacheServerConfig config = ConfigConverter.ToDom(cache.Configuration);
                    config.RuntimeContext = cache.RuntimeContext;
                    document.AddCluster(config);
                    document.SynEditableToAppliedClusterMap(config.Name);
                }
            }

            if (project.LocalCaches != null)
            {
                foreach (ProjectCache cache in project.LocalCaches)
                {
                    CacheServerConfig config = ConfigConverter.ToDom(cache.Configuration);
                    config.RuntimeContext = cache.RuntimeContext;
                    document.AddLocalCache(cache.Node, config, false, cache.RuntimeContext);
                }
            }

            if (project.ClientNodes != null)
            {
                foreach (ProjectClientNode clientNode in project.ClientNodes)
                {
                    ClientNodeConfig key = new ClientNodeConfig(clientNode.Node, clientNode.RuntimeContext);
                    document.ClientNodesMap[key] = clientNode.Configuration;
                    document.EditableClientNodesMap[key] = clientNode.Configuration.Clone() as Management.ClientConfiguration.Dom.ClientConfiguration;
                }
            }

            if (project.Bridges != null)
            {
                foreach (ProjectBridge bridge in project.Bridges)
                    document.AddBridge(bridge.ID, bridge.Configuration, false);
            }
        }
    }
}
