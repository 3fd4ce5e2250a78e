using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Bridging.Configuration;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// Writes a project file: the XML that <see cref="SettingsXmlReader"/> reads back.
    /// </summary>
    class SettingsXmlWriter
    {
        /// <summary>
        /// The XML of a document's project: its clustered caches, the local caches of each node,
        /// the client configuration of each client node and its bridges, as deployed (edits not yet
        /// applied are not part of it). What the manager learns from the servers, such as whether
        /// a cache runs, is not kept.
        /// </summary>
        public static string CreateXML(Document document)
        {
            ProjectSettings project = new ProjectSettings();
            project.Version = ProjectSettings.FILE_VERSION;

            List<ProjectCache> clusters = new List<ProjectCache>();
            foreach (CacheServerConfig config in document.ClusterMap.Values)
            {
                ProjectCache cache = new ProjectCache();
                cache.RuntimeContext = config.RuntimeContext;
                cache.Configuration = ConfigConverter.ToNewDom(config);
                clusters.Add(cache);
            }
            project.Clusters = clusters.ToArray();

            List<ProjectCache> localCaches = new List<ProjectCache>();
            foreach (KeyValuePair<LocalNodeConfig, Dictionary<string, CacheServerConfig>> node in document.LocalCacheNodes)
            {
                foreach (CacheServerConfig config in node.Value.Values)
                {
                    ProjectCache cache = new ProjectCache();
                    cache.Node = node.Key.IpAddress;
                    cache.RuntimeContext = node.Key.RuntimeContext;
                    cache.Configuration = ConfigConverter.ToNewDom(config);
                    // The converter names no server node for a local cache: it is the node's own.
                    cache.Configuration.CacheDeployment.Servers.NodesList = new[] { new Config.NewDom.ServerNode(node.Key.IpAddress, false) };
                    localCaches.Add(cache);
                }
            }
            project.LocalCaches = localCaches.ToArray();

            List<ProjectClientNode> clientNodes = new List<ProjectClientNode>();
            foreach (ClientNodeConfig key in document.ClientNodesMap.Keys)
            {
                ProjectClientNode clientNode = new ProjectClientNode();
                clientNode.Node = key.IpAddress;
                clientNode.RuntimeContext = key.ClientRuntimeContext;
                clientNode.Configuration = document.ClientNodesMap[key];
                clientNodes.Add(clientNode);
            }
            project.ClientNodes = clientNodes.ToArray();

            List<ProjectBridge> bridges = new List<ProjectBridge>();
            foreach (DictionaryEntry entry in document.BridgesMap)
            {
                ProjectBridge bridge = new ProjectBridge();
                bridge.ID = (string)entry.Key;
                bridge.Configuration = (BridgeConfiguration)entry.Value;
                bridges.Add(bridge);
            }
            project.Bridges = bridges.ToArray();

            // The configuration builder writes only to a file, so the XML passes through a
            // temporary one.
            string path = Path.GetTempFileName();
            try
            {
                new ConfigurationBuilder(path).WriteConfiguration(new object[] { project });
                return File.ReadAllText(path);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
