using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.Communications;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Management.ClientConfiguration;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.ManagerApp
{
    ///<summary>
    /// Class containing the applications data.
    /// </summary>
    class Document
	{
		#region	/                --- private data ---           /

		// maintains two copies of every thing whether it is an amended settings or
		// it is a deployment to the server node

        // default file name of the application document
		private const string DOCFILENAME = "application.xml";

		// contains the settings already applied including clustered caches,
		// local caches and connections
		private Dictionary<string, CacheServerConfig> _appliedClusterMap;
		
		// contains the editable settings including.
		private Dictionary<string, CacheServerConfig> _editableClusterMap;

		// contains the settings of local caches.
		private Dictionary<LocalNodeConfig,Dictionary<string, CacheServerConfig>> _appliedLocalCachesMap;

		// contains the editable settings including.
		private Dictionary<LocalNodeConfig,Dictionary<string, CacheServerConfig>> _editableLocalCachesMap;

		//To store details of bridges
		private Hashtable _appliedBridgesMap;

		//To store the temporary updates
		private Hashtable _editableBridgesMap;

		//To store the status
		private Hashtable _bridgesStatus;

        //stores client applications settings
        Dictionary<ClientNodeConfig, ClientConfiguration> _clientNodesMap;

        //stores client applications settings
        Dictionary<ClientNodeConfig, ClientConfiguration> _editableClientNodesMap;

		// name of the last open file.
		private string _lastOpenedFile = "";

        private bool _isBridgeContainsSameCluster = false;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public Document()
		{
			Initialize();
		}

		/// <summary>
		/// Resets the document.
		/// </summary>
		public void Initialize()
		{
			_appliedClusterMap = new Dictionary<string, CacheServerConfig>();
			_editableClusterMap = new Dictionary<string, CacheServerConfig>();
			
            _appliedLocalCachesMap = new Dictionary<LocalNodeConfig, Dictionary<string, CacheServerConfig>>();
            _editableLocalCachesMap = new Dictionary<LocalNodeConfig, Dictionary<string, CacheServerConfig>>();
			
			_appliedBridgesMap = new Hashtable();
			_editableBridgesMap = new Hashtable();
			_bridgesStatus = new Hashtable();

            _clientNodesMap = new Dictionary<ClientNodeConfig, Alachisoft.GardaRia.Management.ClientConfiguration.Dom.ClientConfiguration>(); 
            _editableClientNodesMap = new Dictionary<ClientNodeConfig, Alachisoft.GardaRia.Management.ClientConfiguration.Dom.ClientConfiguration>();
		}

        /// <summary>
        /// Gets the client nodes settings
        /// </summary>
        public Dictionary<ClientNodeConfig, ClientConfiguration> ClientNodesMap
        {
            get { return _clientNodesMap; }
        }

        /// <summary>
        /// Gets the editable client nodes settings
        /// </summary>
        public Dictionary<ClientNodeConfig, ClientConfiguration> EditableClientNodesMap
        {
            get { return _editableClientNodesMap; }
        }

		/// <summary>
		/// Gets the map of clusters in the document.
		/// </summary>
		public Dictionary<string, CacheServerConfig> ClusterMap
		{
			get { return _appliedClusterMap; }
		}

		/// <summary>
		/// Gets the map of clusters including the ones which are currently being edited.
		/// </summary>
		public Dictionary<string, CacheServerConfig> EditableClusterMap
		{
			get { return _editableClusterMap; }
		}

		/// <summary>
		/// Get the local cache.
		/// </summary>
		public Dictionary<LocalNodeConfig,Dictionary<string, CacheServerConfig>>  LocalCacheNodes
		{
			get { return _appliedLocalCachesMap; }
		}

		/// <summary>
		/// Get the local cache.
		/// </summary>
		public Dictionary<LocalNodeConfig,Dictionary<string, CacheServerConfig>> EditableLocalCacheNodes
		{
			get { return _editableLocalCachesMap; }
		}

		/// <summary>
		/// Get the hashtable containing the bridge configuration.
		/// </summary>
		public Hashtable BridgesMap
		{
			get { return _appliedBridgesMap; }
		}

		/// <summary>
		/// Get /set the file name of the document.
		/// </summary>
		public string LastOpenedFileName
		{
			get { return _lastOpenedFile; }
			set { _lastOpenedFile = value; }
		}

        /// <summary>
        /// Find client node configuration based on client node name.
        /// </summary>
        /// <param name="clientNode">name of the client node</param>
        /// <param name="clientRuntimeContext">Client Node Runtime Context</param>
        /// <returns>settings of the specified client node</returns>
        public ClientConfiguration FindClientNodeConfiguration(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            // Client names are keyed in lower case together with their runtime context, so the
            // same machine can have separate entries per context. clusterId is not used in the
            // lookup.
            clientNode = clientNode.ToLower();
            ClientConfiguration configuration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);
            _clientNodesMap.TryGetValue(key,out configuration);
            if (configuration == null)
                throw new Exceptions.SettingsNotFoundException("settings not found in client nodes map");
            return configuration;
        }

        /// <summary>
        /// Find editable client node configuration based on client node name.
        /// </summary>
        /// <param name="clientNode">name of the client node</param>
        /// <param name="clientRuntimeContext">Client Node Runtime Context</param>
        /// <returns>settings of the specified client node</returns>
        public ClientConfiguration FindEditableClientNodeConfiguration(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            clientNode = clientNode.ToLower();
            ClientConfiguration configuration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);
            _editableClientNodesMap.TryGetValue(key, out configuration);
            if (configuration == null)
                throw new Exceptions.SettingsNotFoundException("settings not found in client nodes map");
            return configuration;
        }

		/// <summary>
		/// Find cluster based on cluster name.
		/// </summary>
		/// <param name="clusterID">name of the cluster.</param>
		/// <returns>configuration settings of the specified cluster.</returns>
		public CacheServerConfig FindCluster(string clusterID)
		{
			CacheServerConfig configuration = null;
            // Cluster IDs are stored lower-cased, so the lookup is case-insensitive. A missing
            // cluster throws rather than returning null, so the null checks that follow in callers
            // never see null from here.
            _appliedClusterMap.TryGetValue(clusterID.ToLower(),out configuration);
			if (configuration == null)
			{
				throw new Exceptions.SettingsNotFoundException("settings not found in cluster map");
			}
			return configuration;
		}

		/// <summary>
		/// find editable cluster based on cluster name.
		/// </summary>
		/// <param name="clusterID">name of the cluster.</param>
		/// <returns>configuration settings of the specified cluster.</returns>
		public CacheServerConfig FindEditableCluster(string clusterID)
		{
			CacheServerConfig configuration = null;
			_editableClusterMap.TryGetValue(clusterID.ToLower(),out configuration);
			if (configuration == null)
			{
				throw new Exceptions.SettingsNotFoundException("settings not found in cluster map");
			}
			return configuration;
		}

		/// <summary>
		/// Removes specified node from the map.
		/// </summary>
		/// <param name="clusterID"></param>
		/// <param name="nodeToRemove"></param>
		/// <param name="removePermanant"></param>
		public void RemoveServerNode(string clusterID, NodeIdentity nodeToRemove, bool removePermanant)
		{
			RemoveNode(clusterID.ToLower(), nodeToRemove, true, removePermanant);
		}

		/// <summary>
		/// Remove specified nodes from the map.
		/// </summary>
		/// <param name="clusterID"></param>
		/// <param name="failedNodes"></param>
		/// <param name="rServerNodes"></param>
        public void RemoveClusterNodes(string clusterID, System.Collections.ArrayList failedNodes, bool rServerNodes)
        {
            CacheServerConfig configuration = null;
            if (!_appliedClusterMap.ContainsKey(clusterID.ToLower()))
                return;
                
            configuration = _appliedClusterMap[clusterID.ToLower()];

            if (configuration != null && configuration.Cluster != null)
            {
                // An empty failed-node list means that every node is cleared, not that nothing is
                // removed.
                if (failedNodes.Count == 0)
                {
                    configuration.Cluster.Nodes.Clear();
                }
                else
                {
                    foreach (NodeIdentity id in failedNodes)
                    {
                        if (configuration.Cluster.Nodes.ContainsKey(id)) configuration.Cluster.Nodes.Remove(id);
                    }
                }

            }
        }

        public void ReplaceNode(Dictionary<NodeIdentity,StatusInfo> nodes,NodeIdentity oldNodeId,NodeIdentity newNodeId)
        {
            if (nodes != null && nodes.ContainsKey(oldNodeId))
            {
                StatusInfo statusInfo = nodes[oldNodeId];
                nodes.Remove(oldNodeId);
                // The key object is changed only after it has been taken out of the dictionary and
                // is added back afterwards, so it is never stored under a stale hash. This also
                // changes the NodeName of the caller's oldNodeId instance.
                oldNodeId.NodeName = newNodeId.NodeName;
                nodes.Add(oldNodeId, statusInfo);
                
            }
        }

        public bool IsBridgeContainsSameCluster
        {
            get { return _isBridgeContainsSameCluster; }
            set { _isBridgeContainsSameCluster = value; }
        }

		/// <summary>
		/// Remove specified cluster completely from the document except local cache configuration
		/// </summary>
		/// <param name="clusterID"></param>
		public void RemoveClusterCompletely(string clusterID)
		{
            if (_appliedClusterMap.ContainsKey(clusterID.ToLower()))
            {
                CacheServerConfig settings = _appliedClusterMap[clusterID.ToLower()];
                if (settings.ClientNodes != null && settings.ClientNodes.NodesList != null)
                {
                    foreach (Config.Dom.ClientNode clientNode in settings.ClientNodes.NodesList)
                    {
                        // Each client configuration drops only this cluster's entry, and the
                        // client is removed from the map only when no cluster entries remain. The
                        // editable map is then brought into line.
                        RemoveClientConfiguration(clusterID, clientNode.Name, clientNode.ClientRuntimeContext);
                        SyncEditableToAppliedClientsMap(clusterID, clientNode.Name, clientNode.ClientRuntimeContext);
                    }
                }
                // While the cluster is flagged as shared with a bridge, its applied settings are
                // kept, and so its editable copy survives SynClusterRemoval.
                if(!IsBridgeContainsSameCluster)
	                _appliedClusterMap.Remove(clusterID.ToLower());
            }
			
			SynClusterRemoval(clusterID);
		}

		/// <summary>
		/// Adds new configuration settings of a cluster to the document, if no settings
		/// with the same name exist already.
		/// </summary>
		/// <param name="settings"></param>
		public void AddCluster(CacheServerConfig settings)
		{
			if (settings == null)
				return;
			
				// If a cluster with the same name already exists, the new settings are ignored and
				// no exception is raised.
				if (!_appliedClusterMap.ContainsKey(settings.Name.ToLower()))
					_appliedClusterMap.Add(settings.Name.ToLower(), settings);
		}

        /// <summary>
        /// This method updates the client node status
        /// </summary>
        /// <param name="clientNode"></param>
        /// <param name="status"></param>
        public void UpdateClientNodeStatus(string clusterId, Config.Dom.ClientNode clientNode, ClientNodeStatus status)
        {
            clusterId = clusterId.ToLower();

            CacheServerConfig settings = FindCluster(clusterId);
            if (settings.ClientNodes != null && settings.ClientNodes.NodesList != null)
            {
                foreach (Config.Dom.ClientNode node in settings.ClientNodes.NodesList)
                {
                    // Client nodes are matched by name, ignoring case, and by runtime context.
                    // Only the first match is updated in each copy.
                    if (node.Name.ToLower() == clientNode.Name.ToLower() && node.ClientRuntimeContext == clientNode.ClientRuntimeContext)
                    {
                        node.Status = status;
                        break;
                    }
                }
            }

            CacheServerConfig editableSettings = FindEditableCluster(clusterId);
            if (editableSettings.ClientNodes != null && editableSettings.ClientNodes.NodesList != null)
            {
                foreach (Config.Dom.ClientNode node in editableSettings.ClientNodes.NodesList)
                {
                    if (node.Name.ToLower() == clientNode.Name.ToLower() && node.ClientRuntimeContext == clientNode.ClientRuntimeContext)
                    {
                        node.Status = status;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This method adds a client configuration to editable and applied client maps.
        /// </summary>
        /// <param name="clientNode"></param>
        /// <param name="configuration"></param>
        public void AddClientConfiguration(string clusterId, string clientNode, ClientConfiguration configuration, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();
            ClientNodeConfig key = new ClientNodeConfig(clientNode,clientRuntimeContext);
            // An existing entry for this client is updated in place, so the entries it holds for
            // other clusters are kept.
            if (_clientNodesMap.ContainsKey(key))
            {
                ClientConfiguration applied_config = _clientNodesMap[key];

                applied_config.NodeConfiguration = configuration.NodeConfiguration.Clone()as NodeConfiguration;
                if (applied_config.CacheConfigurationsMap == null)
                         applied_config.CacheConfigurationsMap = new Dictionary<string,CacheConfiguration>();

                 // As in the else branch, the cluster entry is copied only if the incoming
                 // configuration has one.
                 if (configuration.CacheConfigurationsMap.ContainsKey(clusterId))
                     applied_config.CacheConfigurationsMap[clusterId] = configuration.CacheConfigurationsMap[clusterId].Clone() as CacheConfiguration;
            }
            else
            {
                ClientConfiguration conf = new ClientConfiguration();
                // An empty bind IP is stored as null.
                conf.BindIp = string.IsNullOrEmpty( configuration.BindIp)? null: configuration.BindIp.Clone()as string;
                conf.NodeConfiguration = configuration.NodeConfiguration.Clone()as NodeConfiguration;
                conf.CacheConfigurationsMap = new Dictionary<string,CacheConfiguration>();

                if (configuration.CacheConfigurationsMap.ContainsKey(clusterId))
                    conf.CacheConfigurationsMap.Add(clusterId, configuration.CacheConfigurationsMap[clusterId].Clone() as CacheConfiguration);

                // A fresh object is stored only when no entry exists for this key.
                _clientNodesMap[key] = conf;
            }

            SyncEditableToAppliedClientsMap(clusterId,clientNode, clientRuntimeContext);

        }

        internal void SyncEditableToAppliedClientsMap(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            ClientConfiguration configuration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);
            _clientNodesMap.TryGetValue(key,out configuration);
            // The editable map follows the applied map: an existing applied entry is copied over,
            // and a missing one removes this cluster from the editable entry.
            if (configuration != null)
                UpdateClientConfigurationInEditableMap(clusterId, clientNode, configuration, clientRuntimeContext);
            else
                RemoveClientConfigurationFromEditableMap(clusterId, clientNode, clientRuntimeContext);
        }

        public void UpdateClientConfigurationInEditableMap(string clusterId, string clientNode, ClientConfiguration configuration, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();

            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);

            if (_editableClientNodesMap.ContainsKey(key))
            {
                ClientConfiguration editableConfig = _editableClientNodesMap[key];

                editableConfig.NodeConfiguration = configuration.NodeConfiguration.Clone() as NodeConfiguration;

                if (editableConfig.CacheConfigurationsMap == null)
                    editableConfig.CacheConfigurationsMap = new Dictionary<string,CacheConfiguration>();

                if (configuration.CacheConfigurationsMap.ContainsKey(clusterId))
                {
                    editableConfig.CacheConfigurationsMap[clusterId] = configuration.CacheConfigurationsMap[clusterId].Clone() as CacheConfiguration;

                }
                else
                {
                    // If the applied side has no entry for this cluster, it is dropped from the
                    // editable side, so the two copies agree per cluster.
                    editableConfig.CacheConfigurationsMap.Remove(clusterId);
                }

            }
            else
            {
                // A new editable entry is a clone of the whole configuration, covering every
                // cluster and not only clusterId.
                _editableClientNodesMap[key] = configuration.Clone() as ClientConfiguration;
            }
        }
        
        
        public void RemoveClientConfiguration(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();
            ClientConfiguration configuration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode,clientRuntimeContext);
            _clientNodesMap.TryGetValue(key,out configuration);
             
            if (configuration != null && configuration.CacheConfigurationsMap != null)
            {
                configuration.CacheConfigurationsMap.Remove(clusterId);

                // The client key is removed when it no longer serves any cluster, so an empty
                // configuration never stays in the map.
                if (configuration.CacheConfigurationsMap.Count == 0)
                    _clientNodesMap.Remove(key);
            }
        }

        public void RemoveClientConfigurationFromEditableMap(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();
            ClientConfiguration configuration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);
            _editableClientNodesMap.TryGetValue(key, out configuration);

            if (configuration != null && configuration.CacheConfigurationsMap != null)
            {
                configuration.CacheConfigurationsMap.Remove(clusterId);

                if (configuration.CacheConfigurationsMap.Count == 0)
                    _editableClientNodesMap.Remove(key);
            }
        }
		/// <summary>
		/// Stores the settings of a cluster in either the editable settings or the deployed settings.
		/// </summary>
		/// <param name="clusterID"></param>
		/// <param name="settings"></param>
		/// <param name="editable"></param>
		private void AddNode(string clusterID, CacheServerConfig settings, bool editable)
		{
			if (settings == null) return;
			
			if (editable)
			{
					_editableClusterMap[clusterID.ToLower()] = settings;
			}
			else
			{
					_appliedClusterMap[clusterID.ToLower()] = settings;
			}
		}

        /// <summary>
        /// Remove a client node from the specified cluster.
        /// </summary>
        /// <param name="clusterID"></param>
        /// <param name="nodeToRemove"></param>
        public void RemoveClientNode(string clusterID, Config.Dom.ClientNode nodeToRemove)
        {
            CacheServerConfig configuration = FindCluster(clusterID);

            if (configuration != null && configuration.ClientNodes != null)
            {
                // Removal uses the list's equality for ClientNode. An empty list is set to null so
                // that the ClientNodes null checks elsewhere treat the cluster as having no
                // clients.
                configuration.ClientNodes.NodesList.Remove(nodeToRemove);

                if (configuration.ClientNodes.NodesList.Count == 0)
                    configuration.ClientNodes = null;
            }

            SynClientNodesOnly(clusterID);
        }

		/// <summary>
		/// Remove a server node from the specified cluster.
		/// </summary>
		/// <param name="clusterID"></param>
		/// <param name="nodeToRemove"></param>
		/// <param name="isServerNode"></param>
		/// <param name="removePermanant"></param>
		private void RemoveNode(string clusterID, NodeIdentity nodeToRemove, bool isServerNode, bool removePermanant)
		{
			CacheServerConfig configuration = FindCluster(clusterID);

			if (configuration != null && configuration.Cluster != null)
			{
				// Only the applied copy is changed here; the editable copy picks up the change
				// through SynClusterMapNodesOnly, which shares the node dictionary.
				configuration.Cluster.Nodes.Remove(nodeToRemove);

                if (removePermanant)
                {
                    CacheServerConfig editableSettings = FindEditableCluster(clusterID);
                    if (editableSettings != null && editableSettings.Cluster != null)
                    {
                    }
                }
            }

		    SynClusterMapNodesOnly(clusterID, isServerNode);
            
        }


        public void AddNode(string clusterID, NodeIdentity nodeToAdd, bool isServerNode,StatusInfo status)
		{
			CacheServerConfig configuration = FindCluster(clusterID);

			if (configuration != null && configuration.Cluster != null)
			{
                // Uses the indexer, so re-adding an existing node updates its status instead of
                // throwing.
                configuration.Cluster.Nodes[nodeToAdd] = status;
			}
            SynClusterMapNodesOnly(clusterID, isServerNode);
		}


        /// <summary>
        /// Add a client node to specified cluster
        /// </summary>
        /// <param name="clusterID"></param>
        /// <param name="nodeToAdd"></param>
        public void AddClientNode(string clusterID, Config.Dom.ClientNode nodeToAdd, ClientNodeStatus status)
        {
            CacheServerConfig configuration = FindCluster(clusterID);

            // ClientNodes is created on demand because it is set to null when the last client is
            // removed.
            if (configuration.ClientNodes == null)
                configuration.ClientNodes = new ClientNodes();

            nodeToAdd.Status = status;
            configuration.ClientNodes.NodesList.Add(nodeToAdd);

            SynClientNodesOnly(clusterID);
        }

		
		#region	/               --- local caches ---           /

		/// <summary>
		/// Find the active settings of local cache.
		/// </summary>
		/// <param name="localCache">name of the cache</param>
		/// <param name="atNode">node</param>
		/// <returns></returns>
		public CacheServerConfig FindLocalCache(string localCache, string atNode, RtContextValue localCacheRtContext)
		{
			CacheServerConfig configuration = null;
            Dictionary<string, CacheServerConfig> list = null;
            LocalNodeConfig key = new LocalNodeConfig(atNode.ToLower(), localCacheRtContext);
            if (_appliedLocalCachesMap.ContainsKey(key))
            {
                list = _appliedLocalCachesMap[key];
            }
            if (list != null)
            {
                list.TryGetValue(localCache.ToLower(), out configuration);
            }
            if (configuration == null)
            {
                throw new Exceptions.SettingsNotFoundException("settings not found in local cache map");
            }
			return configuration;
		}

		/// <summary>
		/// Find the editable settings of local cache.
		/// </summary>
		/// <param name="localCache">name of the cache</param>
		/// <param name="atNode">node</param>
		/// <returns></returns>
		public CacheServerConfig FindEditableLocalCache(string localCache, string atNode, RtContextValue localCacheRtContext)
		{
			CacheServerConfig configuration = null;
            LocalNodeConfig key = new LocalNodeConfig(atNode.ToLower(), localCacheRtContext);
			Dictionary<string, CacheServerConfig> list = null;
			_editableLocalCachesMap.TryGetValue(key, out list);
			if (list != null)
			{
				list.TryGetValue(localCache.ToLower(),out configuration);
			}
			if (configuration == null)
			{
				throw new Exceptions.SettingsNotFoundException("settings not found in local cache map");
			}
			return configuration;
		}

		/// <summary>
		/// Adds a local cache to the document. Can also overwrite the current setting if required.
		/// </summary>
		/// <param name="nodeName">name of the node.</param>
		/// <param name="localSettings">settings associated with the local cache.</param>
		/// <param name="overwrite">whether to overwrite or not.</param>
		public void AddLocalCache(string nodeName, CacheServerConfig localSettings, bool overwrite, RtContextValue nodeRtContext)
		{
			// if the map already exists then add this setting inside it
			Dictionary<string, CacheServerConfig> cacheMap = null;
            LocalNodeConfig key = new LocalNodeConfig(nodeName.ToLower(), nodeRtContext);
            if (_appliedLocalCachesMap.ContainsKey(key))
            {
                cacheMap = _appliedLocalCachesMap[key];
            }
            else
            {
                cacheMap = new Dictionary<string, CacheServerConfig>();
                _appliedLocalCachesMap.Add(key, cacheMap);
            }
		    // Cache names are stored lower-cased, so names that differ only by case collide.
		    if (cacheMap.ContainsKey(localSettings.Name.ToLower()))
		    {
		        if (overwrite)
		        {
		            cacheMap[localSettings.Name.ToLower()] = localSettings;
		            // After a cache is overwritten, the editable copy is replaced by a fresh clone
		            // of the new applied settings, and any pending edits are lost.
		            SynEditableToAppliedCacheMap(localSettings.Name.ToLower(), nodeName, nodeRtContext);
		        }
		        else
		        {
		            throw new Exception("Cache '" + localSettings.Name + "' already exists on node '" + nodeName + "'");
		        }
		    }
		    else
		    {
		        cacheMap.Add(localSettings.Name.ToLower(), localSettings);
		        SynEditableToAppliedCacheMap(localSettings.Name.ToLower(), nodeName, nodeRtContext);
		    }
			
		}
		/// <summary>
		/// Remove local cache. If it doesnt exists then returns false.
		/// </summary>
		/// <param name="localCache">name of the cache.</param>
		/// <param name="atNode">node to which this cache belongs.</param>
		public bool RemoveLocalCache(string localCache, string atNode, RtContextValue rtContext)
		{
            LocalNodeConfig key = new LocalNodeConfig(atNode.ToLower(), rtContext);
            Dictionary<string, CacheServerConfig> cacheMap = null;
            _appliedLocalCachesMap.TryGetValue(key, out cacheMap);
            if (cacheMap != null && cacheMap.ContainsKey(localCache.ToLower()))
            {
                cacheMap.Remove(localCache.ToLower());
                SynCacheRemoval(localCache, atNode, rtContext);
                // The applied node key is dropped after the editable sync, because SynCacheRemoval
                // looks the node up in the applied map and would do nothing if the key were
                // already gone.
                if (cacheMap.Count == 0)
                    _appliedLocalCachesMap.Remove(key);
                return true;
            }
            else return false;
		}

		#endregion /\
 
		#region	/               --- copy settings between edit maps and deployed maps ---           /

		// if the user amends and changes some configuration settings then these settings are stored
		// in the edit based data structures, when the user clicks apply button or deploy button then
		// these settings are copied in the deployed maps.

		/// <summary>
		/// Copy the deployed settings of a cluster to the editable settings.
		/// </summary>
		/// <param name="clusterID">name of the cluster.</param>
		public void SynEditableToAppliedClusterMap(string clusterID)
		{
			if (_appliedClusterMap.ContainsKey(clusterID.ToLower()))
			{
				// Replaces any pending edits with a fresh clone of the applied settings.
				_editableClusterMap[clusterID.ToLower()] = (CacheServerConfig)_appliedClusterMap[clusterID.ToLower()].Clone();
			}
		}

		/// <summary>
		/// Copy the editable settings of a cluster to the deployed settings.
		/// </summary>
		/// <param name="clusterID"></param>
		public void SynAppliedToEditableClusterMap(string clusterID)
		{
			CacheServerConfig deployedSettings = null;
			if (_appliedClusterMap.ContainsKey(clusterID.ToLower()))
			{
				deployedSettings = _appliedClusterMap[clusterID.ToLower()];
			}
			if (_editableClusterMap.ContainsKey(clusterID.ToLower()))
			{
				// A clone is stored, so later edits to the editable copy do not reach the applied
				// copy until the next sync.
				CacheServerConfig editableSettings = (CacheServerConfig) _editableClusterMap[clusterID.ToLower()].Clone();
				if (deployedSettings != null)
				{
					// The registration and expiry state comes from the applied side, so applying
					// edits never resets them.
					editableSettings.IsExpired		= deployedSettings.IsExpired;
					editableSettings.IsRegistered	= deployedSettings.IsRegistered;
					// Only the node statuses known in the applied copy are carried over. Nodes
					// that exist only in the editable copy stay as they are, and nodes that exist
					// only in the applied copy are added. This assumes both copies have a non-null
					// Cluster.
					foreach (KeyValuePair<NodeIdentity, StatusInfo> node in deployedSettings.Cluster.Nodes)
					{
                        editableSettings.Cluster.Nodes[node.Key] = deployedSettings.Cluster.Nodes[node.Key];
					}
				}
				_appliedClusterMap[clusterID.ToLower()] = editableSettings;
			}
		}

        public void SynEditableToAppliedClientNodesMap(string clusterID, string clientNode, RtContextValue clientRuntimeContext)
        {
            clusterID = clusterID.ToLower();
            clientNode = clientNode.ToLower();

            ClientConfiguration configuration = null;
            ClientConfiguration editableConfiguration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);
            if (_clientNodesMap.TryGetValue(key, out configuration))
            {
                if (_editableClientNodesMap.TryGetValue(key, out editableConfiguration))
                {
                    editableConfiguration.NodeConfiguration = configuration.NodeConfiguration.Clone() as NodeConfiguration;

                    CacheConfiguration cacheConfig = null;
                    // Only clusterID's entry is copied. Entries for other clusters in the editable
                    // configuration are left unchanged.
                    if (configuration.CacheConfigurationsMap != null && configuration.CacheConfigurationsMap.TryGetValue(clusterID, out cacheConfig))
                    {
                        if (editableConfiguration.CacheConfigurationsMap == null)
                            editableConfiguration.CacheConfigurationsMap = new Dictionary<string, CacheConfiguration>();

                        editableConfiguration.CacheConfigurationsMap[clusterID] = cacheConfig.Clone() as CacheConfiguration;
                    }

                }
                else
                {
                    _editableClientNodesMap[key] = configuration.Clone() as ClientConfiguration;
                }
            }
        }

        public void SynAppliedToEditableClientNodesMap(string clusterID, string clientNode, RtContextValue clientRuntimeContext)
        {
            clusterID = clusterID.ToLower();
            clientNode = clientNode.ToLower();

            ClientConfiguration configuration = null;
            ClientConfiguration editableConfiguration = null;
            ClientNodeConfig key = new ClientNodeConfig(clientNode, clientRuntimeContext);
            if (_editableClientNodesMap.TryGetValue(key, out editableConfiguration))
            {
                if (_clientNodesMap.TryGetValue(key, out configuration))
                {
                    configuration.NodeConfiguration = editableConfiguration.NodeConfiguration.Clone() as NodeConfiguration;

                    CacheConfiguration cacheConfig = null;
                    // Only clusterID's entry is copied. Applied entries for other clusters are
                    // left unchanged.
                    if (editableConfiguration.CacheConfigurationsMap != null && editableConfiguration.CacheConfigurationsMap.TryGetValue(clusterID, out cacheConfig))
                    {
                        if (configuration.CacheConfigurationsMap == null)
                            configuration.CacheConfigurationsMap = new Dictionary<string, CacheConfiguration>();

                        configuration.CacheConfigurationsMap[clusterID] = cacheConfig.Clone() as CacheConfiguration;
                    }

                }
                else
                {
                    _clientNodesMap[key] = editableConfiguration.Clone() as ClientConfiguration;
                }
            }
        }

		
		/// <summary>
		/// remove cluster from the editable list if it is no longer deployed.
		/// </summary>
		/// <param name="clusterID">name of the cluster.</param>
		private void SynClusterRemoval(string clusterID)
		{
			// The editable copy is dropped only when no applied copy remains.
			if (!_appliedClusterMap.ContainsKey(clusterID.ToLower()) && _editableClusterMap.ContainsKey(clusterID.ToLower())) _editableClusterMap.Remove(clusterID.ToLower());
		}

		/// <summary>
		/// Sync only nodes of a particular cluster
		/// </summary>
		/// <param name="clusterID">name of the cluster.</param>
		/// <param name="serverNode"></param>
		private void SynClusterMapNodesOnly(string clusterID, bool serverNode)
		{
			CacheServerConfig appliedConfigurtion	= null;
			CacheServerConfig editableConfiguration = null;
			
			if (_appliedClusterMap.ContainsKey(clusterID.ToLower()))
			{
				appliedConfigurtion	= _appliedClusterMap[clusterID.ToLower()];

			    if (_editableClusterMap.ContainsKey(clusterID.ToLower()))
				{
					editableConfiguration	= _editableClusterMap[clusterID.ToLower()];
				    // The editable copy gets the same node dictionary instance as the applied
				    // copy, not a clone, so later node changes on either side show in both until
				    // one of them is replaced.
				    editableConfiguration.Cluster.Nodes = appliedConfigurtion.Cluster.Nodes;
				}
			}
		}

        /// <summary>
        /// Sync only client nodes of a particular cluster
        /// </summary>
        /// <param name="clusterID">name of the cluster.</param>
        private void SynClientNodesOnly(string clusterID)
        {
            CacheServerConfig appliedConfigurtion = null;
            CacheServerConfig editableConfiguration = null;

            if (_appliedClusterMap.ContainsKey(clusterID.ToLower()))
            {
                appliedConfigurtion = _appliedClusterMap[clusterID.ToLower()];

                if (_editableClusterMap.ContainsKey(clusterID.ToLower()))
                {
                    editableConfiguration = _editableClusterMap[clusterID.ToLower()];
                    // The client node list is shared by reference as well, so adding or removing a
                    // client node in the applied copy also changes the editable copy.
                    editableConfiguration.ClientNodes = appliedConfigurtion.ClientNodes;
                }
            }
        }
		/// <summary>
		/// Copy the deployed settings of a cache to the editable settings.
		/// </summary>
		public void SynEditableToAppliedCacheMap(string cacheID, string atNode, RtContextValue rtContext)
		{
            LocalNodeConfig key = new LocalNodeConfig(atNode.ToLower(), rtContext);
			if (_appliedLocalCachesMap.ContainsKey(key))
			{
				Dictionary<string, CacheServerConfig> configuration = _appliedLocalCachesMap[key];
				if (configuration.ContainsKey(cacheID.ToLower()))
				{
					// This is cloned so that edits made in the editable map do not change the
					// applied settings.
					CacheServerConfig appliedSettings = (CacheServerConfig) configuration[cacheID.ToLower()].Clone();

					Dictionary<string, CacheServerConfig> editableConfiguration = null;
					
					if (_editableLocalCachesMap.ContainsKey(key))
					{
						editableConfiguration = _editableLocalCachesMap[key];
					}
					else
					{
						editableConfiguration = new Dictionary<string, CacheServerConfig>();
						_editableLocalCachesMap[key] = editableConfiguration;
					}

					editableConfiguration[cacheID.ToLower()] = appliedSettings;
				}
			}
		}

		/// <summary>
		/// Copy the editable settings of a cache to the deployed settings.
		/// </summary>
		/// <param name="cacheID"></param>
		/// <param name="atNode"></param>
		public void SynAppliedToEditableCacheMap(string cacheID, string atNode, RtContextValue rtContext)
		{
            LocalNodeConfig key = new LocalNodeConfig(atNode.ToLower(), rtContext);
            if (_editableLocalCachesMap.ContainsKey(key))
			{
				Dictionary<string, CacheServerConfig> editableConfiguration = _editableLocalCachesMap[key];
				if (editableConfiguration.ContainsKey(cacheID.ToLower()))
				{
					CacheServerConfig editableSettings = editableConfiguration[cacheID.ToLower()];

					// This indexer throws KeyNotFoundException when the node has editable caches
					// but no applied entry.
					Dictionary<string, CacheServerConfig> appliedConfigurtion = _appliedLocalCachesMap[key];

					if (appliedConfigurtion.ContainsKey(cacheID.ToLower()))
					{
						CacheServerConfig appliedSettings = appliedConfigurtion[cacheID.ToLower()];
						// The runtime flags are kept from the applied copy before cloning, because
						// the edited copy may hold stale values for them.
						editableSettings.IsExpired		= appliedSettings.IsExpired;
						editableSettings.IsRegistered	= appliedSettings.IsRegistered;
						editableSettings.IsRunning		= appliedSettings.IsRunning;
						appliedSettings = (CacheServerConfig) editableSettings.Clone();
						appliedConfigurtion[cacheID.ToLower()] = appliedSettings;
					}
				}
			}
		}

		/// <summary>
		/// remove cache from the editable list if it is no longer deployed.
		/// </summary>
		/// <param name="cacheID"></param>
		/// <param name="atNode"></param>
		private void SynCacheRemoval(string cacheID, string atNode, RtContextValue rtContext)
		{
            LocalNodeConfig key = new LocalNodeConfig(atNode.ToLower(), rtContext);
            if (_appliedLocalCachesMap.ContainsKey(key))
			{
				Dictionary<string, CacheServerConfig> appliedConfigurtion	= _appliedLocalCachesMap[key];
				// This assumes every node that has applied caches also has an editable map; if it
				// does not, the indexer throws.
				Dictionary<string, CacheServerConfig> editableConfiguration = _editableLocalCachesMap[key];

				// The cache is removed from the editable side only when it is already gone from
				// the applied side, so callers must remove the applied cache first.
				if (!appliedConfigurtion.ContainsKey(cacheID.ToLower()) && editableConfiguration.ContainsKey(cacheID.ToLower())) editableConfiguration.Remove(cacheID.ToLower());
		
				// Node keys with an empty map are dropped so that both local cache maps hold only
				// nodes that have caches.
				if (editableConfiguration.Count == 0) _editableLocalCachesMap.Remove(key);
			
			}
		}

		#endregion /\

		#region	/               --- read / write operations ---           /

		/// <summary>
		/// Saves all settings to the last opened file.
		/// </summary>
		public void SaveAllSettings()
		{
			if (_lastOpenedFile != "")
                SaveAllSettings(_lastOpenedFile);
		}
		public void SaveAllSettings(string fileName)
		{
			StreamWriter writer = null;
			
			try
			{
				// The XML is built before the file is opened, so a failure while building it
				// leaves the existing file untouched.
				string xml = Data.SettingsXmlWriter.CreateXML(this);
                
				writer = new StreamWriter(fileName);
				// Errors are only logged, and the caller is not told about them. _lastOpenedFile
				// is updated only after a successful write.
				writer.WriteLine(xml);
				
				_lastOpenedFile = fileName;
			}
			catch (Exception ec)
			{
				Common.AppUtil.LogEvent(ec.ToString(), System.Diagnostics.EventLogEntryType.Error );
			}
			finally
			{
				if (writer != null) writer.Close();
			}

		}

		/// <summary>
		/// Loads the file default name.
		/// </summary>
		public void LoadDocument()
		{
			LoadDocument(_lastOpenedFile);
		}

		/// <summary>
		/// Loads the document and populates the edit data structures.
		/// </summary>
		/// <param name="fileName">Name of the file to be loaded.</param>
		public void LoadDocument(string fileName)
		{
			//reinitialise the data structures before loading.
			Initialize();
			
			// An empty file name leaves the document reset and empty.
			if (fileName != "")
			{				
				_lastOpenedFile = fileName;
				try
				{
                    Data.SettingsXmlReader.LoadProject(fileName, this);
				}
                catch (Exceptions.FileVersionException)
                {
                    // Version errors are passed through unchanged so that callers can tell them
                    // apart. Every other load error becomes a generic "Invalid project file.", and
                    // the document may then be left partly filled.
                    throw;
                }
                catch (Exception )
				{
					throw new Exception("Invalid project file.");
				}								
			}
		}
		#endregion
		#region /               --- Bridge handling primitives ---           /

		/// <summary>
		/// Adds a new bridge to the document, replaces any
		/// existing configuration settings if the parameter overwrite is set to true.
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <param name="config"></param>
		/// <param name="overwrite"></param>
		public void AddBridge( string bridgeID, Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration config,bool overwrite)
		{
			if(overwrite)
			{
				_appliedBridgesMap[bridgeID] = config;
				// The editable copy is a clone, so edits do not reach the applied bridge until
				// ResetBridgeConfiguration copies them back.
				_editableBridgesMap[bridgeID] = config.Clone();
			}
			else
			{
				if(!_appliedBridgesMap.Contains(bridgeID))
				{
					_appliedBridgesMap.Add(bridgeID,config);
					_editableBridgesMap.Add(bridgeID,config.Clone());
				}
				else
					throw new Exception("Specified BridgeID is already added");
			}
		}

        /// <summary>
        /// Method to Check whether the BridgeID is already present in the map or not
        /// </summary>
        /// <param name="bridgeID"></param>
        /// <returns></returns>
		public bool FindBridge(string bridgeID)
		{
			if(_appliedBridgesMap.Contains(bridgeID))
				return true;
			else
				return false;
		}
		/// <summary>
		/// Get Bridge Configuration based on BridgeID
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <returns></returns>
		public Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration GetBridgeConfiguration(string bridgeID)
		{
			if(_appliedBridgesMap.Contains(bridgeID))
				return (Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration)_appliedBridgesMap[bridgeID];
			else 
				return null;
		}
		/// <summary>
		/// Remove Bridge configuration from the maps
		/// </summary>
		/// <param name="bridgeID"></param>
		public void RemoveBridge(string bridgeID)
		{
			if(_appliedBridgesMap.Contains(bridgeID))
				_appliedBridgesMap.Remove(bridgeID);

			if(_editableBridgesMap.Contains(bridgeID))
				_editableBridgesMap.Remove(bridgeID);
		}

		/// <summary>
		/// Update Bridge Configuration after Deployment
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <param name="config"></param>
		public void UpdateBridgeConfiguration(string bridgeID,Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration config)
		{
			// Only the applied copy changes here. Call SynchronizeBridgeConfiguration to refresh
			// the editable copy.
			_appliedBridgesMap[bridgeID] = config;
		}
		/// <summary>
		/// Synchronize bridge config from applied map to editable
		/// </summary>
		/// <param name="bridgeID"></param>
		public void SynchronizeBridgeConfiguration(string bridgeID)
		{
			// Throws NullReferenceException if the bridge is not in the applied map.
			_editableBridgesMap[bridgeID] = ((Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration)_appliedBridgesMap[bridgeID]).Clone();
		}

		/// <summary>
		/// Synchronize bridge config from editable map to applied
		/// </summary>
		/// <param name="bridgeID"></param>
		public void ResetBridgeConfiguration(string bridgeID)
		{
			if(_editableBridgesMap.Contains(bridgeID))
				_appliedBridgesMap[bridgeID] = ((Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration)_editableBridgesMap[bridgeID]).Clone();
		}
		/// <summary>
		/// Update Bridge Node status in status hashtable
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <param name="bridgeNode"></param>
		/// <param name="status"></param>
		public void UpdateBridgeNodeStatus(string bridgeID,string bridgeNode,CacheStatus status)
		{
			// Bridge and node keys are used exactly as given, with no lower-casing, unlike the
			// cluster and local cache maps.
			if(!_bridgesStatus.Contains(bridgeID))
			{
				Hashtable nodeStatus = new Hashtable();
				nodeStatus.Add(bridgeNode,status);
				_bridgesStatus.Add(bridgeID,nodeStatus);
			}
			else
			{
				Hashtable nodeStatus = (Hashtable)_bridgesStatus[bridgeID];
				nodeStatus[bridgeNode] = status;
			}
		}

		/// <summary>
		/// Remove Bridge node status from status hashtable
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <param name="bridgeNode"></param>
		public void RemoveBridgeNodeStatus(string bridgeID,string bridgeNode)
		{
			// Throws if the bridge has no status table yet, because the indexer returns null for
			// an unknown bridge ID.
			Hashtable nodeStatus = (Hashtable)_bridgesStatus[bridgeID];
			nodeStatus.Remove(bridgeNode);
		}

		/// <summary>
		/// Get Bridge running status 
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <returns></returns>
		public CacheStatus GetBridgeStatus(string bridgeID)
		{
			// default stopped
			bool anyRunning = false;

			try
			{
				if(_bridgesStatus.Contains(bridgeID))
				{
					// Running wins at once; otherwise a Starting node makes the bridge Starting,
					// and any other mix, an empty table or an unknown bridge gives Stopped.
					// Example: nodes {Stopped, Starting} give Starting, while {Starting, Running}
					// give Running.
					IDictionaryEnumerator ide = ((Hashtable)_bridgesStatus[bridgeID]).GetEnumerator();
					while( ide.MoveNext())
					{
						// out of the three status if any of the nodes is running then consider that as running
						if((CacheStatus)ide.Value == CacheStatus.Running)
							return CacheStatus.Running;
						if((CacheStatus)ide.Value == CacheStatus.Starting)
							anyRunning = true;
					}
				}
			}
			catch{}

			if(anyRunning)
				return CacheStatus.Starting;
			else
			return CacheStatus.Stopped;
		}
		
		/// <summary>
		/// Get bridge node status based on bridge ID and node name
		/// </summary>
		/// <param name="bridgeID"></param>
		/// <param name="bridgeNode"></param>
		/// <returns></returns>
		public CacheStatus GetBridgeNodeStatus(string bridgeID,string bridgeNode)
		{
			try
			{
				// A missing bridge, a missing node or a non-status value throws here (null
				// unboxing or cast failure) and is swallowed, so any of them reads as Stopped.
				return (CacheStatus)((Hashtable)_bridgesStatus[bridgeID])[bridgeNode];
			}
			catch{}
			
			// default stopped
			return CacheStatus.Stopped;
		}
		#endregion\
	}
}
