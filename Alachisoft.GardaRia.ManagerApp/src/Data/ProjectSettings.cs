using System;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Bridging.Configuration;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// What a project file holds, in the form the configuration builder reads and writes: the
    /// clustered caches, the local caches of each node, the client configuration of each client
    /// node and the bridges of the project. Each cache is kept the way a cache server keeps it,
    /// with what that form leaves out (its node and its runtime context) beside it.
    /// </summary>
    [ConfigurationRoot(ProjectSettings.ROOT_ELEMENT)]
    class ProjectSettings
    {
        /// <summary>
        /// The element that holds a project.
        /// </summary>
        public const string ROOT_ELEMENT = "gardaria-project";

        /// <summary>
        /// The version of the file format this manager writes and reads.
        /// </summary>
        public const string FILE_VERSION = "1";

        private string _version;
        private ProjectCache[] _clusters;
        private ProjectCache[] _localCaches;
        private ProjectClientNode[] _clientNodes;
        private ProjectBridge[] _bridges;

        [ConfigurationAttribute("version")]
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [ConfigurationSection("cluster")]
        public ProjectCache[] Clusters
        {
            get { return _clusters; }
            set { _clusters = value; }
        }

        [ConfigurationSection("local-cache")]
        public ProjectCache[] LocalCaches
        {
            get { return _localCaches; }
            set { _localCaches = value; }
        }

        [ConfigurationSection("client-node")]
        public ProjectClientNode[] ClientNodes
        {
            get { return _clientNodes; }
            set { _clientNodes = value; }
        }

        [ConfigurationSection("bridge")]
        public ProjectBridge[] Bridges
        {
            get { return _bridges; }
            set { _bridges = value; }
        }
    }

    /// <summary>
    /// A cache of the project: a clustered cache, or a local cache and the node that holds it.
    /// </summary>
    class ProjectCache
    {
        private string _node;
        private RtContextValue _runtimeContext;
        private Config.NewDom.CacheServerConfig _configuration;

        /// <summary>
        /// The node of a local cache; not set for a clustered cache.
        /// </summary>
        [ConfigurationAttribute("node")]
        public string Node
        {
            get { return _node; }
            set { _node = value; }
        }

        [ConfigurationAttribute("runtime-context")]
        public RtContextValue RuntimeContext
        {
            get { return _runtimeContext; }
            set { _runtimeContext = value; }
        }

        [ConfigurationSection("cache-config")]
        public Config.NewDom.CacheServerConfig Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }
    }

    /// <summary>
    /// A client node of the project and its client configuration.
    /// </summary>
    class ProjectClientNode
    {
        private string _node;
        private RtContextValue _runtimeContext;
        private Management.ClientConfiguration.Dom.ClientConfiguration _configuration;

        [ConfigurationAttribute("node")]
        public string Node
        {
            get { return _node; }
            set { _node = value; }
        }

        [ConfigurationAttribute("runtime-context")]
        public RtContextValue RuntimeContext
        {
            get { return _runtimeContext; }
            set { _runtimeContext = value; }
        }

        [ConfigurationSection("client-configuration")]
        public Management.ClientConfiguration.Dom.ClientConfiguration Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }
    }

    /// <summary>
    /// A bridge of the project, under the id the project knows it by.
    /// </summary>
    class ProjectBridge
    {
        private string _id;
        private BridgeConfiguration _configuration;

        [ConfigurationAttribute("id")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [ConfigurationSection("bridge-config")]
        public BridgeConfiguration Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }
    }
}
