/*
 * Gives the manager UI one static entry point for managing clustered caches, local caches, client
 * nodes and bridges. Each operation looks up configuration in the shared Document, builds a
 * GardaRiaService or BridgeService proxy for the target node with OnGetCredentials as its
 * credential callback, calls the node, and writes the resulting status back into the document's
 * maps. Document keeps two copies of every cluster and local cache, an applied one (FindCluster,
 * FindLocalCache) and an editable one (FindEditableCluster, FindEditableLocalCache), and the
 * Syn... calls align the two after an apply or reset. Many calls assign
 * RuntimeContext.CurrentContext before creating a proxy. A SecurityException is usually retried
 * once with credentials typed into a dialog, and batch operations collect per-node failures in
 * Hashtables instead of throwing.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Diagnostics;
using System.Net;

using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Management.Management.Util;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common;
using AppUtil = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using CredentialsMethod = System.Action<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>;
using CacheStatus = Alachisoft.GardaRia.Common.Enum.CacheStatus;
using ClientNodeStatus = Alachisoft.GardaRia.Common.Enum.ClientNodeStatus;
using ClientConfiguration = Alachisoft.GardaRia.Management.ClientConfiguration.Dom.ClientConfiguration;
using NodeConfiguration = Alachisoft.GardaRia.Management.ClientConfiguration.Dom.NodeConfiguration;
using BridgeStatus = Alachisoft.GardaRia.Management.BridgeStatus;
using Security = Alachisoft.GardaRia.Management.Security;
using MainFrame = Alachisoft.GardaRia.ManagerApp.UI.MainFrame;

namespace Alachisoft.GardaRia.ManagerApp
{
    /// <summary>
    /// AppManager class is the Helper class for the project. It handles 
    /// all the communication during the execution of the project. It acts 
    /// as the coordinator with all other classes and methods in this project.
    /// </summary>
    internal class AppManager
    {
        /// <summary> Performance Counter category for GardaRia. </summary>
        public const string PC_CATEGORY = "GardaRia";

        /// <summary>
        /// The one Document shared by every static member. It is created in the static constructor,
        /// so all callers read and change the same cluster, local cache, client node and bridge
        /// maps, and changes made by one operation are seen by the next.
        /// </summary>
        static private Document _document;

        /// <summary>
        /// Maps a node address, with any " (Active)" suffix removed, to its lower-case host name.
        /// SetHostName adds an entry only when the address is not yet a key and GetHostName reads
        /// it; no member here replaces or removes an entry, so the first name stored for an address
        /// stays.
        /// </summary>
        static Hashtable _ipToHostMap = new Hashtable();

        /// <summary>
        /// Taken by the public UpdateClientConfigurationOnServer and by RemoveCache around setting
        /// RuntimeContext.CurrentContext and calling the node, so those two blocks cannot
        /// interleave with each other. Other members set the context without taking this lock.
        /// </summary>
        static object lockObject = new object();

        /// <summary>
        /// Runs before any static member is first used, so _document is never null when read. It
        /// only constructs the document; filling it is left to InitializeDocument or LoadDocument.
        /// </summary>
        static AppManager()
        {
            _document = new Document();
        }

        /// <summary>
        /// Holds no state of its own; every member is static and works on the shared document.
        /// </summary>
        public AppManager()
        {
        }

        /// <summary>
        /// Exposes the shared document to code that needs maps or operations not wrapped here.
        /// </summary>
        public static Document Document
        {
            get { return _document; }
        }

        /// <summary>
        /// The applied cluster map, keyed by cluster id, as held by the document at the time of the
        /// call.
        /// </summary>
        public static Dictionary<string, CacheServerConfig> ClusterMap
        {
            get { return _document.ClusterMap; }
        }

        /// <summary>
        /// Local caches grouped per node, keyed by LocalNodeConfig (node name plus runtime context)
        /// and then by cache name.
        /// </summary>
        public static Dictionary<LocalNodeConfig, Dictionary<string, CacheServerConfig>> LocalCacheNodes
        {
            get { return _document.LocalCacheNodes; }
        }

        /// <summary>
        /// Reloads a local cache's configuration from its node only when CompareConfig returns 0,
        /// meaning the node's ConfigID is above the document's. A result of 1 (document at least as
        /// new) or -1 (node not reachable) leaves the document as it is. The reload runs under a
        /// busy cursor with a status bar message.
        /// </summary>
        public static void ChecknLoadCacheConfig(string cacheName, string atNode, RtContextValue rtContext)
        {
            double configId;
            // The bumped id written to configId is not used here; only the comparison result
            // decides whether to reload.
            if (CompareConfig(cacheName, atNode, out configId, rtContext) == 0)
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    MainFrame.SetStatusBarText("Loading cache settings from the cache server.");
                    ResetCacheConfiguration(cacheName, atNode, rtContext);
                }
            }
        }
        /// <summary>
        /// Same check for a clustered cache, sharing a list of unavailable nodes with the caller.
        /// Nodes already in the list are skipped, and a node whose proxy cannot be created is added
        /// to it, so later refreshes in the same pass do not try it again.
        /// </summary>
        public static void ChecknLoadClusterConfig(string clusterId, List<string> unavailabledNodes)
        {
            double configId;
            if (CompareConfig(clusterId, out configId, unavailabledNodes) == 0)
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    MainFrame.SetStatusBarText("Loading cache settings from the cache server.");
                    // Pulls the configuration held by the cluster's nodes through ClusterManager
                    // and then synchronises the editable and applied cluster maps.
                    ResetClusterConfiguration(clusterId, true);
                }
            }
        }
        /// <summary>
        /// Variant for callers without an unavailable-node list; every node of the cluster may be
        /// contacted.
        /// </summary>
        public static void ChecknLoadClusterConfig(string clusterId)
        {
            double configId;
            if (CompareConfig(clusterId, out configId) == 0)
            {
                using (BusyCursor cursor = new BusyCursor())
                {
                    MainFrame.SetStatusBarText("Loading cache settings from the cache server.");
                    ResetClusterConfiguration(clusterId, true);
                }
            }
        }
        /// <summary>
        /// Collects the node names of the cluster's NodeIdentities in their list order and hands
        /// them to the private comparison, starting from the document's ConfigID. A cluster with
        /// this id must exist in the document, since its ConfigID and Cluster are read without a
        /// check.
        /// </summary>
        public static int CompareConfig(string id, out double configId, List<string> unavailabledNodes)
        {
            CacheServerConfig settings = FindCluster(id);
            configId = settings.ConfigID;
            ArrayList arrNodeNames = new ArrayList();
            for (int i = 0; i < settings.Cluster.NodeIdentities.Count; i++)
            {
                arrNodeNames.Add(settings.Cluster.NodeIdentities[i].NodeName);
            }
            // configId goes in by ref, so the caller receives the bumped value decided by the
            // private overload.
            return CompareConfig(id, arrNodeNames, ref configId, unavailabledNodes);
        }
        /// <summary>
        /// Same as the overload above, without skipping any nodes.
        /// </summary>
        public static int CompareConfig(string id, out double configId)
        {
            CacheServerConfig settings = FindCluster(id);
            configId = settings.ConfigID;
            ArrayList arrNodeNames = new ArrayList();
            for (int i = 0; i < settings.Cluster.NodeIdentities.Count; i++)
            {
                arrNodeNames.Add(settings.Cluster.NodeIdentities[i].NodeName);
            }
            return CompareConfig(id, arrNodeNames, ref configId);
        }
        /// <summary>
        /// Local-cache version: compares the document's copy of the cache on one node against that
        /// single node.
        /// </summary>
        public static int CompareConfig(string id, string nodeName, out double configId, RtContextValue rtContext)
        {
            CacheServerConfig settings = FindLocalCache(id, nodeName, rtContext);
            configId = settings.ConfigID;
            ArrayList arr = new ArrayList();
            arr.Add(nodeName);
            return CompareConfig(id, arr, ref configId);
        }

        /// <summary>
        /// Walks the nodes in order and decides on the first one that answers. If that node's
        /// ConfigID is above newConfigID, the node is newer: newConfigID becomes its id plus one
        /// and 0 is returned. Otherwise newConfigID is incremented and 1 is returned. Example:
        /// document 4, node 7 gives 0 and 8; document 7, node 7 gives 1 and 8. Listed, unreachable
        /// or failing nodes are skipped; if none answers, -1 is returned and newConfigID is
        /// unchanged.
        /// </summary>
        private static int CompareConfig(string clusterID, ArrayList nodeNames, ref double newConfigID, List<string> unavailableNodes)
        {           
            foreach (string nodeName in nodeNames)
            {
                int excCount = 0;
                try
                {
                    // Throwing here sends a listed node through the same catch as a network
                    // failure, so the loop simply moves to the next node.
                    if (unavailableNodes.Contains(nodeName))
                        throw new Exception("Exists in unavailable list");

                    GardaRiaService gardariaServer = null;
                    try
                    {
                        CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                        gardariaServer = new GardaRiaService(nodeName, authenticationMethod);
                    }
                    catch (ManagementException)
                    {
                        // Adds the node to the shared list so later calls with the same list skip
                        // it without another connection attempt; the rethrow then reaches the
                        // outer catch and the loop moves on.
                        unavailableNodes.Add(nodeName);
                        throw;
                    }
                       
                    // Asks the node for the status of this cache and reads the ConfigID stored
                    // there.
                    double latestConfigId = gardariaServer.GetCacheStatus(clusterID).ConfigID;
                    if (newConfigID < latestConfigId)
                    {
                        // Either branch leaves newConfigID strictly above both the node's id and
                        // the value passed in, so an id computed here is always higher than what
                        // the answering node holds.
                        newConfigID = latestConfigId + 1;
                        return 0;
                    }
                    else
                    {
                        newConfigID = newConfigID + 1;
                        return 1;
                    }
                }
                catch (Exception)
                {
                    excCount++;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same comparison without an unavailable-node list: every listed node may be contacted
        /// until one answers, and -1 means none did.
        /// </summary>
        private static int CompareConfig(string clusterID, ArrayList nodeNames, ref double newConfigID)
        {
            foreach (string nodeName in nodeNames)
            {
                int excCount = 0;
                try
                {
                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(nodeName, authenticationMethod);
                    
                    double latestConfigId = gardariaServer.GetCacheStatus(clusterID).ConfigID;
                    if (newConfigID < latestConfigId)
                    {
                        newConfigID = latestConfigId + 1;
                        return 0;
                    }
                    else
                    {
                        newConfigID = newConfigID + 1;
                        return 1;
                    }
                }
                catch (Exception)
                {
                    excCount++;
                }
            }

            return -1;
        }

        /// <summary>
        /// function to refresh all the trees in various panes
        /// </summary>
        /// <returns>errors of clusters, caches and bridges</returns>
        public static Hashtable RefreshAll()
        {

            // Runs the three refreshes one after another and returns their results under the keys
            // "clusters", "caches" and "bridges". The bridges entry holds the document's bridge
            // map as returned by RefreshAllBridges, not an error table.
            StringBuilder error = new StringBuilder("");
            Hashtable allHash = new Hashtable(2);

            //cluster
            Hashtable clusterErrors = RefreshAllClusters();
            allHash.Add("clusters", clusterErrors);

            //local caches
            Hashtable localCacheErrors = RefreshAllCaches();
            allHash.Add("caches", localCacheErrors);

            Hashtable bridgesErros = RefreshAllBridges();
            allHash.Add("bridges", bridgesErros);

            return allHash;
        }

        /// <summary>
        /// function to initilize document class and populate Document 
        /// fields from XML files 
        /// </summary>
        public static void InitializeDocument()
        {
            // Lets the document fill its maps from its stored settings; call it before other
            // members that read clusters, caches or bridges.
            _document.Initialize();
        }

        //cluster part
        /// <summary>  adds a cluster in the application
        /// </summary>
        public static string AddCluster(CacheServerConfig settings)
        {
            // Rejects a null configuration before anything is added to the document.
            if (settings == null)
                throw new Exception("Null value for settings.");

            return CreateCluster(settings);
        }

        /// <summary>
        /// Adds the cluster and both synchronises its maps and refreshes it, then visits every
        /// client node in ClientNodes: fetches and stores its client configuration, works out its
        /// status, and, when a client cache id is set, fetches that cache's settings from the
        /// client and records it as a local cache of the node. A failure for one node marks it
        /// NotAvailable and the loop goes on. At the end the server nodes are refreshed and the
        /// maps synchronised once more. Returns the cluster's Name as its id.
        /// </summary>
        public static string CreateCluster(CacheServerConfig dataSettings)
        {
            string clusterId = dataSettings.Name;
            _document.AddCluster(dataSettings);

            // for the first time applied = editable
            _document.SynEditableToAppliedClusterMap(clusterId);

            // Keeps the configured client cache id, because the loop below may blank
            // ClientNodes.ClientCacheId for a node that is unreachable or whose cache fetch
            // failed; the finally block puts it back before the next node.
            string clientNodeCacheId = string.Empty;
            if (dataSettings.ClientNodes != null && dataSettings.ClientNodes.ClientCacheId != null)
            {
                clientNodeCacheId = dataSettings.ClientNodes.ClientCacheId;
            }

            if (dataSettings.ClientNodes != null && dataSettings.ClientNodes.Nodes != null)
            {
                // Iterates over a clone of the node array. Array.Clone copies references, so
                // setting Status on a node here still changes the ClientNode objects held by the
                // cluster.
                ClientNode[] clientNodes = dataSettings.ClientNodes.Nodes.Clone() as ClientNode[];
                CacheServerConfig cacheRunningOnClient = null;

                Management.ClientConfiguration.Dom.ClientConfiguration clientConfiguration = new Management.ClientConfiguration.Dom.ClientConfiguration();

                foreach (ClientNode node in clientNodes)
                {
                    try
                    {
                        // Throws when the client node cannot be reached; the outer catch then
                        // marks the node NotAvailable and the cache lookup is skipped.
                        clientConfiguration = GetClientConfiguration(clusterId, node.Name, node.ClientRuntimeContext);
                        _document.AddClientConfiguration(clusterId, node.Name, clientConfiguration, node.ClientRuntimeContext);

                        ClientNodeStatus clientNodeStatus = GetClientNodeStatus(node.Name, clusterId);

                        // A node that reports NotRegistered is shown as RegisteredWithWrongInput
                        // when the cluster names a client cache.
                        if (clientNodeStatus == ClientNodeStatus.NotRegistered && !string.IsNullOrEmpty(dataSettings.ClientNodes.ClientCacheId))
                            clientNodeStatus = ClientNodeStatus.RegisteredWithWrongInput;
                        // For an unavailable node the id is blanked so the fetch below is skipped;
                        // the finally block restores it.
                        if (clientNodeStatus == ClientNodeStatus.NotAvailable)
                            dataSettings.ClientNodes.ClientCacheId = string.Empty;

                        //Running Cache information of node
                        if (!string.IsNullOrEmpty(dataSettings.ClientNodes.ClientCacheId))
                        {
                            try
                            {
                                // The global runtime context is switched to the client's before
                                // the proxy for that client is built.
                                RuntimeContext.CurrentContext = node.ClientRuntimeContext;
                                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                                GardaRiaService gardariaServer = new GardaRiaService(node.Name, authenticationMethod);
                                cacheRunningOnClient = gardariaServer.FetchCacheSettings(dataSettings.ClientNodes.ClientCacheId);
                                // The fetched cache is tagged with the cluster's runtime context,
                                // not with the client node's.
                                cacheRunningOnClient.RuntimeContext = dataSettings.RuntimeContext;
                            }
                            catch (Exception)
                            {
                                // A failed fetch blanks the id so the cache is not added below;
                                // the node keeps the status already computed.
                                dataSettings.ClientNodes.ClientCacheId = string.Empty;
                            }
                        }
                        // Status is stored on the shared ClientNode object, which is also
                        // referenced by the cluster's configuration.
                        node.Status = clientNodeStatus;
                        // Registers the client's cache in the document as a local cache of that
                        // node, overwriting any existing entry with the same key.
                        if (cacheRunningOnClient != null && !string.IsNullOrEmpty(dataSettings.ClientNodes.ClientCacheId))
                            _document.AddLocalCache(node.Name, cacheRunningOnClient, true, node.ClientRuntimeContext);
                    }
                    catch (Exception)
                    {
                        node.Status = ClientNodeStatus.NotAvailable;
                    }
                    finally
                    {
                        // Runs for every node, whatever happened, so the next node starts from the
                        // configured client cache id.
                        dataSettings.ClientNodes.ClientCacheId = clientNodeCacheId;
                    }
                }
            }

            // Refreshes server node statuses with a fresh unavailable-node list; the error table
            // it returns is not used here.
            RefreshCluster(clusterId, true);
            _document.SynEditableToAppliedClusterMap(clusterId);
            return clusterId;
        }
        #region client nodes
        /// <summary>
        /// Switches the global runtime context to the client's, then asks the client node for its
        /// configuration of this cluster. Any error, including an unreachable node, propagates to
        /// the caller.
        /// </summary>
        private static ClientConfiguration GetClientConfiguration(string clusterID, string clientNode, RtContextValue clientRuntimeContext)
        {
            try
            {
                RuntimeContext.CurrentContext = clientRuntimeContext;

                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(clientNode, authenticationMethod);

                ClientConfiguration clientConfiguration = gardariaServer.GetClientConfiguration(clusterID);
                return clientConfiguration;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends a full client configuration to one node. It uses whatever runtime context is
        /// current, so callers set it first; the public overload does so while holding lockObject.
        /// </summary>
        private static void UpdateClientConfigurationOnServer(string cacheId, string clientNode, ClientConfiguration configuration)
        {
            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(clientNode, authenticationMethod);
                gardariaServer.UpdateClientConfiguration(cacheId, configuration);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Asks a client node for the id of its client configuration; failures propagate.
        /// </summary>
        internal static int GetClientConfigId(string clientNode)
        {
            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(clientNode, authenticationMethod);
                return gardariaServer.GetClientConfigurationId();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Asks a client node which address it is bound to; failures propagate.
        /// </summary>
        internal static string GetClientBindIP(string clientNode)
        {
            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(clientNode, authenticationMethod);
                return gardariaServer.GetClientBindIP();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Asks a client node how it stands with the given cache id. An unreachable node surfaces
        /// as an exception, which CreateCluster and RefreshClientNodes turn into NotAvailable.
        /// </summary>
        internal static ClientNodeStatus GetClientNodeStatus(string clientNode, string cacheId)
        {
            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(clientNode, authenticationMethod);

                ClientNodeStatus status = gardariaServer.GetClientNodeStatus(cacheId);

                return status;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region--------------------------Bridge-----------------

        /// <summary>  add a bridge configuration in the document.
        /// </summary>
        public static void CreateBridge(BridgeConfiguration config)
        {
            // Registers the bridge on its nodes first, without overwriting, and adds it to the
            // document only if that succeeds, so a failed registration leaves the document without
            // the bridge.
            try
            {
                BridgeManager manager = new BridgeManager();
                manager.RegisterBridge(config, false);
                AddBridge(config.ID, config, false);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// register a node for bridge service
        /// </summary>
        /// <param name="bridgeID">id of the bridge</param>
        /// <param name="nodeName">node of the bridge</param>
        public static void RegisterBridgeNode(string bridgeID, string nodeName)
        {
            // Appends the node to the comma-separated BridgeNodes string unless already listed;
            // the first node of an empty bridge also becomes BridgeActive. Example: "a" plus "b"
            // gives "a,b"; an empty list plus "a" gives "a" with "a" active. The configuration is
            // then re-registered with overwrite on the nodes, and the document entry is replaced
            // only when the node was new.
            BridgeConfiguration bcfg = _document.GetBridgeConfiguration(bridgeID);
            bool isNewNode = false;
            if (!bcfg.GetBridgeNodeList().Contains(nodeName))
            {
                if (bcfg.GetBridgeNodeList().Count != 0)
                    bcfg.BridgeNodes = (bcfg.BridgeNodes + "," + nodeName);
                else
                {
                    bcfg.BridgeNodes = nodeName;
                    bcfg.BridgeActive = nodeName;
                }
                isNewNode = true;
            }
            try
            {
                BridgeManager manager = new BridgeManager();
                // If registration throws, the exception propagates and AddBridge below is not
                // reached.
                manager.RegisterBridge(bcfg, true);
            }
            catch (Exception)
            {
                throw;
            }


            if (isNewNode)
                AddBridge(bridgeID, bcfg, true);

        }

        /// <summary>
        /// Adds a target cache to the bridge configuration unless a target with the same CacheID is
        /// already present; a duplicate is ignored without error. A new target takes the bridge's
        /// ReplicatorVirtualQueueSize. The configuration is returned either way, and nothing is
        /// registered on the nodes here.
        /// </summary>
        public static BridgeConfiguration AddBridgeCache(string bridgeID, TargetCacheCofiguration newBridgeCacheConfig)
        {
            string cacheID = newBridgeCacheConfig.CacheID;
            BridgeConfiguration bcfg = _document.GetBridgeConfiguration(bridgeID);
            bool isIdentical = false;
            if (bcfg.TargetCacheConfigList == null)
            {
                // Ensures the list exists before the new target is added to it.
                bcfg.TargetCacheConfigList = new List<TargetCacheCofiguration>();
            }

            IEnumerator ie = bcfg.TargetCacheConfig.GetEnumerator();
            while (ie.MoveNext())
            {

                TargetCacheCofiguration target_cfg = (TargetCacheCofiguration)ie.Current;
                // CacheID comparison is exact and case-sensitive, since it uses string equality.
                if (target_cfg.CacheID == cacheID)
                {
                    isIdentical = true;
                    break;
                }
            }

            if (!isIdentical)
            {
                newBridgeCacheConfig.ReplicatorVirtualQueueSize = bcfg.ReplicatorVirtualQueueSize;
                bcfg.TargetCacheConfigList.Add(newBridgeCacheConfig);
            }
            return bcfg;
        }


        /// <summary>  registers a bridge on all its existing nodes
        /// </summary>
        /// <param name="config"> config to be registered </param>
        public static void RegisterBridge(BridgeConfiguration config, bool overwrite)
        {
            // Pushes the given bridge configuration to its nodes; with overwrite false an existing
            // registration is not replaced. Failures propagate.
            try
            {
                BridgeManager manager = new BridgeManager();
                manager.RegisterBridge(config, overwrite);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>  starts a bridge on all its existing nodes
        /// </summary>
        public static Hashtable StartBridge(string bridgeID, IWin32Window owner)
        {
            // Starts the bridge on its nodes through BridgeManager and returns the manager's
            // per-node table. Any exception, whether from the lookup or from starting, is replaced
            // by a new exception with the message "Bridge Configuration Not Found" and no inner
            // exception.
            try
            {
                BridgeConfiguration config = _document.GetBridgeConfiguration(bridgeID);
                BridgeManager manager = new BridgeManager();
                return manager.StartBridgeSynchronus(config, owner);

            }
            catch (Exception)
            {
                throw new Exception("Bridge Configuration Not Found");
            }
        }
        /// <summary>
        /// Starts the bridge on one node only; the document is not read or changed.
        /// </summary>
        public static bool StartBridgeNode(string bridgeID, string nodeName, IWin32Window owner)
        {
            try
            {
                BridgeManager manager = new BridgeManager();
                return manager.StartBridgeNode(bridgeID, nodeName, owner);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>  Stops a bridge on all its existing nodes
        /// </summary>
        public static Hashtable StopBridge(string bridgeID)
        {
            // Stops the bridge on its nodes and returns the manager's per-node table; any
            // exception becomes "Bridge Configuration Not Found".
            try
            {
                BridgeConfiguration config = _document.GetBridgeConfiguration(bridgeID);
                BridgeManager manager = new BridgeManager();
                return manager.StopBridge(config);
            }
            catch (Exception)
            {
                throw new Exception("Bridge Configuration Not Found");
            }
        }
        /// <summary>
        /// Stops the bridge on one node; a failure is rethrown with "Node Cannot be stopped"
        /// followed by the original message.
        /// </summary>
        public static bool StopBridgeNode(string bridgeID, string nodeName, bool isGracefulDown)
        {
            try
            {
                BridgeManager manager = new BridgeManager();
                return manager.StopBridgeNode(bridgeID, nodeName, isGracefulDown);
            }
            catch (Exception e)
            {
                throw new Exception("Node Cannot be stopped \n" + e.Message);
            }
        }

        /// <summary>  unregisters a bridge from all its existing nodes
        /// </summary>
        public static void UnRegisterBridge(string bridgeID)
        {
            // Unregisters the bridge from every node in its BridgeNodes list; the document entry
            // is not removed here, RemoveBridge does that.
            try
            {
                BridgeConfiguration config = _document.GetBridgeConfiguration(bridgeID);
                BridgeManager manager = new BridgeManager();
                manager.UnRegisterBridge(config.ID, config.GetBridgeNodeList());
            }
            catch (Exception)
            {
                throw new Exception("Bridge Configuration Not Found");
            }
        }
        /// <summary>
        /// Stops and unregisters the bridge on the node, ignoring any error there, then removes the
        /// node from BridgeNodes, repairs BridgeActive and re-registers the configuration on the
        /// nodes that remain.
        /// </summary>
        public static void UnRegisterBridgeNode(string bridgeID, string nodeName)
        {
            try
            {
                BridgeManager manager = new BridgeManager();
                try
                {
                    manager.StopBridgeNode(bridgeID, nodeName, false);
                    manager.UnRegisterBridgeNode(bridgeID, nodeName);
                }
                catch
                {
                }
                BridgeConfiguration bcfg = _document.GetBridgeConfiguration(bridgeID);
                // Removal edits the comma-separated string: the only node clears it; "b," removes
                // a first or middle entry; otherwise ",b" removes the last. Example: "a,b,c" minus
                // "b" gives "a,c"; minus "c" gives "a,b".
                if (bcfg.GetBridgeNodeList().Count == 1)
                    bcfg.BridgeNodes = "";
                else if (bcfg.BridgeNodes.Contains(nodeName + ","))
                    bcfg.BridgeNodes = bcfg.BridgeNodes.Replace(nodeName + ",", "");
                else
                    bcfg.BridgeNodes = bcfg.BridgeNodes.Replace("," + nodeName, "");
                // With nodes left, BridgeActive stays, or becomes the first remaining node when the
                // active one was removed. With none left, it is cleared.
                if (bcfg.GetBridgeNodeList().Count == 0)
                    bcfg.BridgeActive = string.Empty;
                else if (!bcfg.GetBridgeNodeList().Contains(bcfg.BridgeActive))
                    bcfg.BridgeActive = (string)bcfg.GetBridgeNodeList()[0];
                // Re-registers only while nodes remain, with overwrite so the remaining nodes get
                // the shortened list.
                if (bcfg.GetBridgeNodeList().Count > 0 && !string.IsNullOrEmpty(bcfg.BridgeNodes))
                    RegisterBridge(bcfg, true);
            }
            catch (Exception)
            {
                // Any failure after the node steps, including the re-registration, is reported as
                // "Bridge Configuration Not Found".
                throw new Exception("Bridge Configuration Not Found");
            }
        }

        /// <summary>
        /// returns the status of the bridge. determines it by searching one running instance.
        /// </summary>
        /// <param name="bridgeID"></param>
        /// <returns></returns>
        public static bool IsBridgeRunning(string bridgeID)
        {
            // Delegates to BridgeManager with the document's configuration for the bridge.
            BridgeManager manager = new BridgeManager();
            return manager.IsBridgeRunning(_document.GetBridgeConfiguration(bridgeID));
        }

        /// <summary>
        /// Asks about one node only; the document is not consulted.
        /// </summary>
        public static bool IsBridgeNodeRunning(string bridgeId, string nodeName)
        {
            BridgeManager manager = new BridgeManager();
            return manager.IsBridgeNodeRunning(bridgeId, nodeName);
        }
        /// <summary>
        /// Checks on the node whether the bridge is registered there.
        /// </summary>
        public static bool IsBridgeRegistered(string bridgeId, string nodeName)
        {
            BridgeManager manager = new BridgeManager();
            return manager.IsBridgeRegistered(bridgeId, nodeName);
        }

        /// <summary>
        /// returns whether the given node is the active node of the given bridge
        /// </summary>
        /// <param name="bridgeID"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static bool GetBridgeCoordinatorNode(string bridgeID, string nodeName)
        {
            // Returns the node's own answer on whether it is the active node for the bridge.
            BridgeService bridgeService = new BridgeService(nodeName);
            return bridgeService.IsActiveNode(bridgeID);
        }

        /// <summary>
        /// returns the running nodes of the given bridge.
        /// </summary>
        /// <param name="bridgeID"></param>
        /// <returns></returns>
        public static ArrayList GetBridgeRunningNodes(string bridgeID)
        {
            // Queries each configured node in list order; nodes answering false are left out, and
            // an exception from any node propagates.
            ArrayList runningNodeArrayList = new ArrayList();
            foreach (String cfg in _document.GetBridgeConfiguration(bridgeID).GetBridgeNodeList())
            {
                if (IsBridgeNodeRunning(bridgeID, cfg))
                    runningNodeArrayList.Add(cfg);
            }
            return runningNodeArrayList;
        }

        /// <summary>
        /// Does not contact any node; returns the document's bridge map as it stands.
        /// </summary>
        public static Hashtable RefreshAllBridges()
        {
            return _document.BridgesMap;
        }

        /// <summary>  Refreshes the status of the bridge nodes 
        /// and the target caches of the bridge
        /// </summary>
        /// <returns>
        /// return Hashtable conatining the status of each node
        /// </returns>
        public static Hashtable RefreshBridge(string bridgeID)
        {
            // Polls every node of the bridge, stores a StatusInfo per node name in the returned
            // table and the matching CacheStatus in the document, and copies target cache flags
            // from the first remote configuration it can fetch. Returns null when the bridge is
            // not in the document. A node that throws gets an empty StatusInfo, and the document
            // is written back only when a target flag changed.
            Hashtable errorList = new Hashtable();
            StringBuilder error = new StringBuilder("");
            BridgeConfiguration config = null;
            BridgeConfiguration remoteConfig = null;
            // Ensures the remote configuration is fetched from at most one node: the first in list
            // order that reports status 5 or 1 and answers the fetch. A failed fetch leaves it
            // false so a later node can try.
            bool isFetched = false;

            try
            {
                config = _document.GetBridgeConfiguration(bridgeID);
            }
            catch (Exception)
            {
                return null;
            }

            foreach (String nodeName in config.GetBridgeNodeList())
            {

                // Empty entries, as produced by a trailing comma in BridgeNodes, are skipped.
                if (string.IsNullOrEmpty(nodeName))
                    continue;
                try
                {
                    BridgeService bridgeService = new BridgeService(nodeName);
                    BridgeStatus bridgeStatus = bridgeService.GetBridgeStatus(bridgeID);

                    // Starts as Stopped, so a status value outside the listed cases is stored in
                    // the document as Stopped while no entry for the node is added to errorList.
                    CacheStatus cacheStatus = CacheStatus.Stopped;
                    switch (bridgeStatus.Status)
                    {
                        // Status 5 is shown and stored as Running and triggers the configuration
                        // fetch.
                        case 5:
                            errorList[nodeName] = new Alachisoft.GardaRia.Management.BridgeServiceBase.StatusInfo(Alachisoft.GardaRia.Management.BridgeServiceBase.CacheStatus.Running);
                            cacheStatus = CacheStatus.Running;
                            if (!isFetched)
                            {
                                try
                                {
                                    remoteConfig = bridgeService.GetBridgeConfiguration(bridgeID);
                                    isFetched = true;
                                }
                                catch (Exception)
                                {
                                    isFetched = false;
                                }
                            }
                            break;
                        // Status 1 is shown and stored as Registered and also triggers the fetch.
                        case 1:
                            errorList[nodeName] = new Alachisoft.GardaRia.Management.BridgeServiceBase.StatusInfo(Alachisoft.GardaRia.Management.BridgeServiceBase.CacheStatus.Registered);
                            cacheStatus = CacheStatus.Registered;
                            if (!isFetched)
                            {
                                try
                                {
                                    remoteConfig = bridgeService.GetBridgeConfiguration(bridgeID);
                                    isFetched = true;
                                }
                                catch (Exception)
                                {
                                    isFetched = false;
                                }
                            }
                            break;
                        case 3:
                            //in this case the node is running, just bridge on that node is stopped.
                            errorList[nodeName] = new Alachisoft.GardaRia.Management.BridgeServiceBase.StatusInfo(Alachisoft.GardaRia.Management.BridgeServiceBase.CacheStatus.Registered);
                            cacheStatus = CacheStatus.Registered;
                            break;
                        // Statuses 0 and 7 are both shown and stored as Stopped.
                        case 0:
                        case 7:
                            errorList[nodeName] = new Alachisoft.GardaRia.Management.BridgeServiceBase.StatusInfo(Alachisoft.GardaRia.Management.BridgeServiceBase.CacheStatus.Stopped);
                            cacheStatus = CacheStatus.Stopped;
                            break;
                    }
                    // update the node status in configuration.
                    _document.UpdateBridgeNodeStatus(bridgeID, nodeName, cacheStatus);
                }
                catch (Exception)
                {
                    // An empty StatusInfo marks the node as unreachable in the result; the
                    // document's status for that node is not updated in this case.
                    errorList[nodeName] = new Alachisoft.GardaRia.Management.BridgeServiceBase.StatusInfo();
                }
            }

            //update target caches in configuration.
            bool isDirty = false;

            // Remote targets are matched to local ones by CacheID; a remote target without a local
            // match is ignored, and only IsConnected, IsMaster and Status are copied. isDirty
            // records whether any of the three changed.
            if (remoteConfig != null)
            {
                TargetCacheCofiguration[] targetcfgs = config.TargetCacheConfig;
                foreach (TargetCacheCofiguration remoteCfg in remoteConfig.TargetCacheConfig)
                {
                    for (int i = 0; i < targetcfgs.Length; i++)
                    {
                        if (remoteCfg.CacheID.Equals(targetcfgs[i].CacheID))
                        {
                            if (remoteCfg.IsConnected != targetcfgs[i].IsConnected)
                            {
                                targetcfgs[i].IsConnected = remoteCfg.IsConnected;
                                isDirty = true;
                            }
                            if (remoteCfg.IsMaster != targetcfgs[i].IsMaster)
                            {
                                targetcfgs[i].IsMaster = remoteCfg.IsMaster;
                                isDirty = true;
                            }
                            if (remoteCfg.Status != targetcfgs[i].Status)
                            {
                                targetcfgs[i].Status = remoteCfg.Status;
                                isDirty = true;
                            }
                        }
                    }
                }
                // The edited array is assigned back to the configuration's TargetCacheConfig
                // property.
                config.TargetCacheConfig = targetcfgs;
            }
            
            // Writes to the document and synchronises its bridge copies only when a flag really
            // changed, so an unchanged refresh costs no document update.
            if (isDirty)
            {
                _document.UpdateBridgeConfiguration(bridgeID, config);
                _document.SynchronizeBridgeConfiguration(bridgeID);
            }
            return errorList;
        }

        public static void ChangeBridgeActiveNode(string bridgeId, string node)
        {
            // Reads the configuration before the try, so a missing bridge fails outside it.
            BridgeConfiguration bcfg = _document.GetBridgeConfiguration(bridgeId);

            try
            {
                // Sets the active node on the configuration the document returned and then
                // refreshes the bridge's node statuses.
                bcfg.BridgeActive = node;
                ApplyBridgeConfiguration(bridgeId);
                RefreshBridge(bridgeId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void ApplyBridgeConfiguration(string bridgeID)
        {
        }

        /// <summary>  Change the replicator type
        /// </summary>
        public static void BridgeCacheRoleChange(string bridgeId, string cacheId, BridgeConfiguration bConfg, int bridgeReplicatorRoleValue)
        {
            // Asks BridgeManager to change the replicator role of the cache in the bridge;
            // failures propagate.
            try
            {
                BridgeManager manager = new BridgeManager();
                manager.ReplicatorRoleChange(bridgeId, cacheId, bConfg, bridgeReplicatorRoleValue);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>  Start Manual Statetransfer For Bridge
        /// </summary>
        public static void StartBridgeStateTransfer(string BridgeId, string cacheID, string node)
        {
            // Asks BridgeManager to start a state transfer for the cache through the given node;
            // failures propagate.
            try
            {
                BridgeManager manager = new BridgeManager();
                manager.StartStateTransfer(BridgeId, cacheID, node);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>  registers a cluster on all its existing nodes
        /// </summary>
        /// <returns>list of errors which occured during cluster registration</returns>
        public static Hashtable RegisterCluster(string clusterID, bool isServerNodes, IWin32Window owner)
        {
            // Registers the cluster on all configured nodes through ClusterManager without
            // overwrite. When the manager returns an error table, every node is first marked
            // Registered and the failed ones (the table's keys) then set back to Stopped, so the
            // order of the two SetNodesStatus calls matters. A null table leaves the statuses as
            // they were.
            CacheServerConfig config = FindCluster(clusterID);
            Hashtable errorTips = null;
            try
            {
                ClusterIdentification clusterIdentification = new ClusterIdentification(config);
                Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager manager =
                    new Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager();

                errorTips = manager.RegisterCluster(clusterIdentification, config, config.Cluster.NodeIdentities,
                    false, owner);

                if (errorTips != null)
                {
                    Dictionary<NodeIdentity, StatusInfo> nodes = config.Cluster.Nodes;
                    SetNodesStatus(nodes, config.Cluster.NodeIdentities, new StatusInfo(CacheStatus.Registered));
                    SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Stopped));
                }
            }
            catch (Exception)
            {
                throw;
            }
            return errorTips;
        }

        /// <summary>
        /// Renames a server node in the editable cluster: its priority is kept, InitialHosts and
        /// ActiveMirrorNode are rewritten, and the configuration is registered with overwrite on
        /// every node that is stopped, registered or running. Only when every registration succeeds
        /// are the maps synchronised and settings saved; otherwise the per-node exceptions are
        /// returned and nothing is saved.
        /// </summary>
        public static Hashtable UpdateIPInConfig(string clusterID, DlgAvailableNICs IPs, string oldName)
        {
            //Get old ID of IP to replace                
            int priority = 0;

            CacheServerConfig settings = _document.FindEditableCluster(clusterID);
            // Finds the old node's priority; if several identities carry the old name the last one
            // seen wins, and 0 is used when none matches.
            foreach (KeyValuePair<NodeIdentity, StatusInfo> node in settings.Cluster.Nodes)
            {
                NodeIdentity nodeIdentity = node.Key;

                if (nodeIdentity.NodeName == oldName)
                {
                    priority = nodeIdentity.NodePriority;
                }
            }

            // An empty selection keeps the old name, so the node keeps its name while the
            // configuration is still re-registered.
            if (IPs.NewBindedIP == string.Empty)
                IPs.NewBindedIP = oldName;

            // Swaps the old identity for one with the new name, passing the priority found above
            // with the old one.
            Document.ReplaceNode(settings.Cluster.Nodes, new NodeIdentity(oldName, null, priority), new NodeIdentity(IPs.NewBindedIP, null));
            // Replaces every occurrence of the old name in the InitialHosts string with the new
            // address.
            settings.Cluster.Channel.InitialHosts = settings.Cluster.Channel.InitialHosts.Replace(oldName, IPs.NewBindedIP);

            if (settings.Cluster.ActiveMirrorNode != null && settings.Cluster.ActiveMirrorNode == oldName)
                settings.Cluster.ActiveMirrorNode = IPs.NewBindedIP;

            ClusterIdentification clusterIdentification = new ClusterIdentification(settings);

            ClusterManager manager = new ClusterManager();
            Hashtable errorTips = null;

            // GetNodeNames ignores useCompatible for Stopped, so the first list holds Stopped
            // nodes only; the second holds Registered and Running nodes, because Registered also
            // takes Running ones. Both lists are read from the applied cluster.
            ArrayList configuredNodes = GetNodeNames(clusterID, CacheStatus.Stopped, true, true);
            ArrayList runningNodes = GetNodeNames(clusterID, CacheStatus.Registered, true, true);
            errorTips = new Hashtable();

            // Registration failures are collected per NodeIdentity instead of stopping the loop.
            foreach (NodeIdentity nodeIdentity in configuredNodes)
            {
                try
                {
                    RegisterClusterNode(clusterID, nodeIdentity.NodeName, oldName, true);
                }
                catch (Exception e)
                {
                    errorTips.Add(nodeIdentity, e);
                }
            }
            foreach (NodeIdentity nodeIdentity in runningNodes)
            {
                try
                {
                    RegisterClusterNode(clusterID, nodeIdentity.NodeName, oldName, true);
                }
                catch (Exception e)
                {
                    errorTips.Add(nodeIdentity, e);
                }
            }
            // Aligns the maps and saves only after a fully successful pass.
            if (errorTips.Count == 0)
            {
                _document.SynAppliedToEditableClusterMap(clusterID);
                _document.SaveAllSettings();
            }

            return errorTips;
        }

        /// <summary>
        /// Registers the editable configuration on one node; a false result from RegisterCache
        /// becomes an "Already registered." exception. On success the node's host name is asked for
        /// and cached through SetHostName.
        /// </summary>
        private static void RegisterClusterNode(string clusterID, string nodeID, string oldNodeID, bool overwrite)
        {
            CacheServerConfig editableNodeSettings = _document.FindEditableCluster(clusterID);
            ClusterIdentification nodeClusterID = new ClusterIdentification(editableNodeSettings);

            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(nodeID, authenticationMethod);

                if (!gardariaServer.RegisterCache(nodeClusterID, editableNodeSettings, overwrite, false, null, null))
                {
                    throw new Exception("Already registered.");
                }
                string hostName = gardariaServer.GetLocalHostName();
                SetHostName(nodeID, hostName);
            }
            catch (Exception)
            {
                throw;
            }

        }


        /// <summary>  Applies the local config on all the instances of a cluster.
        /// </summary>
        /// <param name="owner"> owner viewControl </param>
        /// <param name="hotApply"> should cache be restarted or not </param>
        public static Hashtable ApplyCacheConfiguration(string clusterID, bool isServerNode, bool hotApply, IWin32Window owner)
        {
            // Pushes the editable cluster configuration to its nodes in two passes: Stopped nodes
            // are registered without overwrite and marked Registered on success, then Registered
            // and Running nodes are registered with overwrite, passing hotApply on. Failures are
            // collected per NodeIdentity and those nodes marked Stopped. The maps are not
            // synchronised or saved here.
            CacheServerConfig runtimesettings = _document.FindCluster(clusterID);
            CacheServerConfig configuredSettings = _document.FindEditableCluster(clusterID);

            ClusterIdentification clusterIdentification = new ClusterIdentification(runtimesettings);

            ClusterManager manager = new ClusterManager();
            Hashtable errorTips = null;
            Dictionary<NodeIdentity, StatusInfo> nodes = runtimesettings.Cluster.Nodes;
            // The editable copy takes the applied copy's InitialHosts first, so host lists rebuilt
            // on the applied copy by AddNode and RemoveNode reach the nodes.
            configuredSettings.Cluster.Channel.InitialHosts
                = runtimesettings.Cluster.Channel.InitialHosts;

            // Names as they stand: nodeNames holds Stopped nodes, and stoppedNodes holds
            // Registered and Running ones.
            ArrayList nodeNames = GetNodeNames(clusterID, CacheStatus.Stopped, isServerNode, false);
            ArrayList stoppedNodes = GetNodeNames(clusterID, CacheStatus.Registered, isServerNode, true);
            Exception ex = null;
            ArrayList regNodes = null;
           
            try
            {
                errorTips = new Hashtable();
                regNodes = new ArrayList();

                foreach (NodeIdentity nodeIdentity in nodeNames)
                {
                    // A node name that appears with several partition ids is registered only once
                    // per pass.
                    if (!regNodes.Contains(nodeIdentity.NodeName))
                    {
                        regNodes.Add(nodeIdentity.NodeName);
                        // RegisterServerNode returns its failure rather than throwing, so one bad
                        // node does not stop the pass.
                        ex = RegisterServerNode(clusterID, nodeIdentity.NodeName, false, hotApply, owner);

                        if (ex != null)
                        {
                            errorTips.Add(nodeIdentity, ex);
                        }
                        else
                        {
                            // The indexer sets the status in the applied node map for this
                            // identity.
                            nodes[nodeIdentity] = new StatusInfo(CacheStatus.Registered);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (errorTips == null)
                errorTips = new Hashtable();
            
            // Reset for the second pass, so deduplication is per pass only.
            regNodes = new ArrayList();
            foreach (NodeIdentity nodeIdentity in stoppedNodes)
            {
                if (!regNodes.Contains(nodeIdentity.NodeName))
                {
                    regNodes.Add(nodeIdentity.NodeName);
                    ex = RegisterServerNode(clusterID, nodeIdentity.NodeName, true, hotApply, owner);
                    if (ex != null)
                    {
                        errorTips.Add(nodeIdentity, ex);
                    }
                }
            }
            // Every node in the error table is shown as Stopped, including one that was running
            // before.
            if (errorTips != null && errorTips.Count > 0)
            {
                SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Stopped));
            }
            return errorTips;
        }
        /// <summary>
        /// Asks ClusterManager for the configuration stored on the cluster's nodes and, when one is
        /// returned, synchronises the document's editable and applied cluster maps for the cluster.
        /// A null settings lookup makes the method do nothing.
        /// </summary>
        public static void ResetClusterConfiguration(string clusterID, bool isServerNodes)
        {                     
            CacheServerConfig settings = _document.FindCluster(clusterID);

            ClusterManager manager = new ClusterManager();
            Hashtable errorTips = null;
            
            bool registrationComplete = false;
            try
            {
                if (settings != null)
                {
                    ClusterIdentification clusterIdentification = new ClusterIdentification(settings);
                    CacheServerConfig serverNodeSettings = manager.GetConfiguration(clusterIdentification, settings.Cluster.NodeIdentities);

                    if (serverNodeSettings != null)
                    {
                        settings = serverNodeSettings;
                        _document.SynEditableToAppliedClusterMap(clusterID);
                    }
                   
                }
            }
            catch (Exception)
            {
                throw;
            }            
        }

        /// <summary>
        /// Reloads a client node's configuration from the node into the document: its
        /// NodeConfiguration and this cluster's cache entry are cloned from the remote copy, other
        /// cache entries are kept, and the editable and applied client maps are synchronised.
        /// Cluster id and node name are lower-cased before they are used as keys.
        /// </summary>
        public static void ResetClientNodeConfiguration(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();

            ClientNodeConfig configuration = new ClientNodeConfig(clientNode, clientRuntimeContext);
            // The key combines node name and runtime context, so the same node in another context
            // is a different entry.
            ClientConfiguration clientConfiguration = _document.ClientNodesMap[configuration];

            ClientConfiguration remoteClientConfiguration = null;

            try
            {
                remoteClientConfiguration = GetClientConfiguration(clusterId, clientNode, clientRuntimeContext);

                // Cloned so the document does not share the object returned by the node.
                clientConfiguration.NodeConfiguration = remoteClientConfiguration.NodeConfiguration.Clone() as NodeConfiguration;
                Management.ClientConfiguration.Dom.CacheConfiguration cacheConfig = null;

                // If the remote side has no entry for this cluster, the local entry is left as it
                // was.
                if(remoteClientConfiguration.CacheConfigurationsMap != null)
                    remoteClientConfiguration.CacheConfigurationsMap.TryGetValue(clusterId, out cacheConfig);
                if (cacheConfig != null)
                    clientConfiguration.CacheConfigurationsMap[clusterId] = cacheConfig.Clone() as Management.ClientConfiguration.Dom.CacheConfiguration;

                _document.ClientNodesMap[configuration] = clientConfiguration;
                _document.SynEditableToAppliedClientNodesMap(clusterId.ToLower(), clientNode, clientRuntimeContext);

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a priority-to-server map from the cluster's nodes in NodeIdentities order,
        /// priority 0 first. Each server is named by the TCP address the node reports as bound
        /// (BindedIp), or by its node name when no address is found or the query throws. When
        /// asked, the entry for the given client node is then moved to priority 0.
        /// </summary>
        private static Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> GetPrioritizedServerListForClient(string clientNode, string clusterId, CacheServerConfig clusterSettings, bool bringLocalServerToTop)
        {
            Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> serversPriorityList = new Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>();
            List<NodeIdentity> nodesList = clusterSettings.Cluster.NodeIdentities;
            string ip = "";

            if (clusterSettings.Cluster != null && clusterSettings.Cluster.NodeIdentities != null)
            {
                int i = 0;
                foreach (NodeIdentity identity in clusterSettings.Cluster.NodeIdentities)
                {
                    Management.ClientConfiguration.Dom.CacheServer serverInstance = new Management.ClientConfiguration.Dom.CacheServer();
                    try
                    {

                        Hashtable h = BindedIp(identity.NodeName);

                        if (h.Contains(Management.CacheServer.Channel.TCP))
                            ip = h[Management.CacheServer.Channel.TCP].ToString();

                        if (!string.IsNullOrEmpty(ip))
                            serverInstance.ServerName = ip;
                        else
                            serverInstance.ServerName = identity.NodeName;
                    }
                    catch (Exception e1)
                    {
                        // A failed address query is logged and the node name is used, so one
                        // unreachable node still gets an entry.
                        ip = identity.NodeName;
                        serverInstance.ServerName = identity.NodeName;
                        ErrorLogger.WriteToLog(e1);
                    }
                    // Priority and dictionary key are the same counter, so keys run 0, 1, 2
                    // without gaps.
                    serverInstance.Priority = i;
                    serversPriorityList[i++] = serverInstance;

                }

                // Reordering is best effort: a failure is logged and the list keeps node order.
                try
                {
                    if (bringLocalServerToTop)
                    {
                        serversPriorityList = BringLocalServerToFirstPriority(clientNode, serversPriorityList);
                    }
                }
                catch(Exception ex)
                {
                    ErrorLogger.WriteToLog(ex);
                }
            }
            return serversPriorityList;
        }

        /// <summary>
        /// Finds the entry whose ServerName equals the local node's name, ignoring case, and
        /// rebuilds the map with it at key 0 and the others after it at 1, 2 and on, in enumeration
        /// order. Example: {0:a, 1:b, 2:c} with local node b gives {0:b, 1:a, 2:c}. If nothing
        /// matches, the map is returned unchanged.
        /// </summary>
        private static Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> BringLocalServerToFirstPriority(string localNode, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> serversPriorityList)
        {
            Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> reOrderedserversPriorityList = new Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>();

            int index = 0;
            bool isCurrentNodeInList = false;

            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(localNode, authenticationMethod);

            string formatLocalNodeName = localNode; 
            // Asks the node itself for its info; this call throws if the node cannot be reached,
            // which the caller logs.
            Hashtable h = gardariaServer.GetNodeInfo();
            string symbollicName = h[Management.CacheServer.Channel.TCP] as string;
            IPAddress ipAddress = null;
            // The reported TCP value replaces the node name only when it parses as an IP address,
            // so the comparison below can match names built from bound addresses.
            if (IPAddress.TryParse(symbollicName, out ipAddress))
                formatLocalNodeName = symbollicName;


            foreach (KeyValuePair<int, Management.ClientConfiguration.Dom.CacheServer> dictionaryElement in serversPriorityList)
            {
                string serverName = dictionaryElement.Value.ServerName.ToLower();
               if (serverName.CompareTo(formatLocalNodeName.ToLower()) == 0)
                {
                    isCurrentNodeInList = true;
                    index = dictionaryElement.Key;
                    break;
                }
            }
            if (isCurrentNodeInList)
            {
                reOrderedserversPriorityList.Add(0, serversPriorityList[index]);
                int newIndex = 1;
                foreach (KeyValuePair<int, Management.ClientConfiguration.Dom.CacheServer> dictionaryElement in serversPriorityList)
                {
                    if (dictionaryElement.Key == index)
                        continue;
                    reOrderedserversPriorityList.Add(newIndex++, dictionaryElement.Value);

                }
                serversPriorityList = reOrderedserversPriorityList;
            }
            return serversPriorityList;
        }

        /// <summary>
        /// Sends each server node of the cluster a server list that puts that node first, then
        /// pushes the editable client configuration to every client node not marked NotAvailable.
        /// Server list failures are only logged; a client configuration failure propagates to the
        /// caller.
        /// </summary>
        private static void ApplyClientOnlyConfiguration(string clusterID)
        {
            //obtain cache settings
            CacheServerConfig clusterSettings = _document.FindEditableCluster(clusterID);

            Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>> clusterServers =
                new Dictionary<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>>();
            List<NodeIdentity> nodesList = clusterSettings.Cluster.NodeIdentities;
            foreach(NodeIdentity node in nodesList)
            {
                // Dictionary.Add throws if a node name appears twice in NodeIdentities, for
                // example with two partition ids.
                clusterServers.Add(node.NodeName, GetPrioritizedServerListForClient(node.NodeName, clusterID, clusterSettings, true));
            }
            foreach (KeyValuePair<string, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer>> cacheServer in clusterServers)
            {
                UpdateServersListOnClients(cacheServer.Key, clusterID, cacheServer.Value, clusterSettings.RuntimeContext);
            }
            if (clusterSettings.ClientNodes != null)
            {
                if (clusterSettings.ClientNodes.NodesList != null)
                {
                    foreach (ClientNode node in clusterSettings.ClientNodes.NodesList)
                    {
                        // NotAvailable clients are skipped, so no connection attempt is made to
                        // them.
                        if (node.Status != ClientNodeStatus.NotAvailable)
                        {
                            UpdateClientConfigurationOnServer(clusterID, node.Name, node.ClientRuntimeContext);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the runtime context to the server's context, then sends the prioritized list for
        /// this cluster to the node; any failure is logged and swallowed.
        /// </summary>
        private static void UpdateServersListOnClients(string clientNode, string clusterID, Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> serversPriorityList, RtContextValue serverRuntimeContext)
        {
            try
            {
                RuntimeContext.CurrentContext = serverRuntimeContext;

                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(clientNode, authenticationMethod);
                gardariaServer.UpdateClientServersList(clusterID, serversPriorityList, serverRuntimeContext);
            }
            catch (Exception e)
            {
                ErrorLogger.WriteToLog(e);
            }
        }
        /// <summary>  Applies the local config on all the instances of a cluster.
        /// </summary>
        /// <param name="owner"> owner viewControl </param>
        /// <param name="hotApply"> should cache be restarted or not </param>
        public static Hashtable ApplyClusterOnlyConfiguration(string clusterID, bool isServerNode, bool hotApply, IWin32Window owner)
        {
            // Applies the editable configuration to the server nodes. Stopped nodes are registered
            // first; a SecurityException there is not recorded and the node is still marked
            // Registered. For a hot apply, every Registered or Running node is then asked whether
            // the new configuration can be applied live, and any entry in the table, including a
            // first-step failure, returns it at once before those nodes are overwritten. Otherwise
            // they are re-registered with overwrite, settings are saved and failed nodes marked
            // Stopped.
            CacheServerConfig configuredSettings = _document.FindEditableCluster(clusterID);
            CacheServerConfig runtimesettings = _document.FindCluster(clusterID);

            ClusterIdentification clusterIdentification = new ClusterIdentification(runtimesettings);

            ClusterManager manager = new ClusterManager();
            Hashtable errorTips = null;
            Dictionary<NodeIdentity, StatusInfo> nodes = runtimesettings.Cluster.Nodes;

            // useCompatible is ignored for Stopped, so nodeNames holds Stopped nodes and
            // stoppedNodes holds Registered and Running ones.
            ArrayList nodeNames = GetNodeNames(clusterID, CacheStatus.Stopped, isServerNode, true);
            ArrayList stoppedNodes = GetNodeNames(clusterID, CacheStatus.Registered, isServerNode, true);
            Exception ex = null;
            

            try
            {
                errorTips = new Hashtable();

                foreach (NodeIdentity nodeIdentity in nodeNames)
                {
                    ex = RegisterServerNode(clusterID, nodeIdentity.NodeName, false, hotApply, owner);

                    if (ex != null && !(ex is SecurityException))
                    {
                        errorTips.Add(nodeIdentity, ex);
                    }
                    else
                    {
                        nodes[nodeIdentity] = new StatusInfo(CacheStatus.Registered);
                    }
                }
            }
            catch (Exception)
            {
            }
            if (errorTips == null)
                errorTips = new Hashtable();
            //Check for hot config using one of the running cache
            if (hotApply)
            {
                ClusterIdentification cacheIdentification = new ClusterIdentification(runtimesettings);
                foreach (NodeIdentity node in stoppedNodes)
                {
                    // The runtime context is reset before each node's proxy is built.
                    RuntimeContext.CurrentContext = runtimesettings.RuntimeContext;
                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(node.NodeName, authenticationMethod);
                    // Returns an exception describing why the new settings cannot be applied
                    // without a restart, or null when they can.
                    ex = gardariaServer.CanApplyHotConfig(cacheIdentification, configuredSettings);
                    if (ex != null)
                    {
                        errorTips.Add(node, ex);
                    }
                }
                // Returning here leaves Registered and Running nodes on their old configuration
                // and skips the save below.
                if (errorTips.Count > 0)
                    return errorTips;
            }

            foreach (NodeIdentity nodeIdentity in stoppedNodes)
            {
                ex = RegisterServerNode(clusterID, nodeIdentity.NodeName, true, hotApply, owner);
                if (ex != null)
                {
                    errorTips.Add(nodeIdentity, ex);

                }
                if (errorTips == null)
                    _document.SynAppliedToEditableClusterMap(clusterID);
                // The applied-to-editable sync runs inside the loop, once per node, while fewer
                // failures have been recorded than the cluster has nodes; once every node has
                // failed it is skipped.
                if (errorTips != null && errorTips.Count < runtimesettings.Cluster.Nodes.Count)
                    _document.SynAppliedToEditableClusterMap(clusterID);
            }

            // Saves even when some nodes failed.
            _document.SaveAllSettings();
            if (errorTips != null && errorTips.Count > 0)
            {
                SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Stopped));
            }
            return errorTips;
        }

        /// <summary>  Applies the cluster configuration on the server nodes and then on the client nodes
        /// </summary>
        /// <param name="owner"> owner viewControl </param>
        public static Hashtable ApplyClusterConfiguration(string clusterID, bool isServerNode, bool hotApply, IWin32Window owner)
        {
            // Server nodes first, then client lists; the client step runs even when server errors
            // were returned, and its own exceptions propagate past this error table.
            Hashtable errorTips = ApplyClusterOnlyConfiguration(clusterID, isServerNode, hotApply, owner);
            ApplyClientOnlyConfiguration(clusterID);
            
            return errorTips;
        }

        /// <summary>
        /// Pushes the editable configuration of one client node to that node, then synchronises the
        /// applied and editable client maps for it. The push is skipped when there is no editable
        /// configuration or no cluster with this id, but the synchronisation still runs. Setting
        /// the context and sending happen under lockObject, so RemoveCache's locked block cannot
        /// change the context in between.
        /// </summary>
        public static void UpdateClientConfigurationOnServer(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();

            ClientConfiguration configuration = null;
            ClientNodeConfig nodeConfiguration = new ClientNodeConfig(clientNode, clientRuntimeContext);
            CacheServerConfig settings = FindCluster(clusterId);
            // TryGetValue leaves configuration null when the node has no editable entry.
            _document.EditableClientNodesMap.TryGetValue(nodeConfiguration, out configuration);

            if (configuration != null)
            {
                try
                {
                    lock (lockObject)
                    {
                        RuntimeContext.CurrentContext = clientRuntimeContext;
                        if (settings != null)
                            UpdateClientConfigurationOnServer(clusterId, clientNode, configuration);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            _document.SynAppliedToEditableClientNodesMap(clusterId, clientNode, clientRuntimeContext);

        }

        /// <summary>
        /// Copies only ClientCacheId and ClientCacheIsOptimistic into this cluster's entry of the
        /// node's editable client configuration. If the node or the cluster entry is missing,
        /// nothing changes. Nothing is sent to the node; UpdateClientConfigurationOnServer does
        /// that.
        /// </summary>
        public static void UpdateClientCacheInformation(string clusterId, string clientNode, Management.ClientConfiguration.Dom.CacheConfiguration configuration, RtContextValue clientRuntimeContext)
        {
            clusterId = clusterId.ToLower();
            clientNode = clientNode.ToLower();

            Management.ClientConfiguration.Dom.ClientConfiguration clientConfiguration = null;
            ClientNodeConfig nodeConfiguration = new ClientNodeConfig(clientNode, clientRuntimeContext);
            if (_document.EditableClientNodesMap.TryGetValue(nodeConfiguration, out clientConfiguration))
            {
                Management.ClientConfiguration.Dom.CacheConfiguration cacheConfig = null;
                if (clientConfiguration != null && clientConfiguration.CacheConfigurationsMap != null)
                {
                    if (clientConfiguration.CacheConfigurationsMap.TryGetValue(clusterId, out cacheConfig))
                    {
                        cacheConfig.ClientCacheId = configuration.ClientCacheId;
                        cacheConfig.ClientCacheIsOptimistic = configuration.ClientCacheIsOptimistic;
                    }
                }
            }
        }

        /// <summary>
        /// Gives a cluster the Bridge of targetClusterSettings and registers it on every node with
        /// overwrite. The document's applied and editable copies take the Bridge; if the lookup or
        /// assignment throws, targetClusterSettings itself is used for both. With stopCluster the
        /// cluster is first stopped on all nodes. Registration failures are collected per
        /// NodeIdentity.
        /// </summary>
        public static Hashtable ApplyClusterConfiguration(string clusterID, bool isServerNode, bool hotApply, CacheServerConfig targetClusterSettings, bool stopCluster, IWin32Window owner)
        {
            ClusterManager manager = new ClusterManager();
            CacheServerConfig configuredSettings = null;
            CacheServerConfig runtimeSettings = null;
            bool configClashHandled = false;

            try
            {
                configuredSettings = _document.FindEditableCluster(clusterID);
                runtimeSettings = _document.FindCluster(clusterID);

                runtimeSettings.Bridge = configuredSettings.Bridge = targetClusterSettings.Bridge;
            }
            catch (Exception)
            {
                configuredSettings = targetClusterSettings;
                runtimeSettings = targetClusterSettings;
            }

            ClusterIdentification clusterIdentification = new ClusterIdentification(runtimeSettings);

            if (stopCluster)
            {
                // The stop result is not inspected; registration goes ahead whatever it returned.
                manager.StopCluster(clusterIdentification, new ArrayList(runtimeSettings.Cluster.NodeIdentities), false, owner);
            }
            Hashtable errorTips = null;
            List<NodeIdentity> nodeNames = runtimeSettings.Cluster.NodeIdentities;
            Exception ex = null;
            if (errorTips == null)
                errorTips = new Hashtable();
            foreach (NodeIdentity nodeIdentity in nodeNames)
            {
                try
                {
                    RuntimeContext.CurrentContext = runtimeSettings.RuntimeContext;
                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(nodeIdentity.NodeName, authenticationMethod);
                    // A false result is turned into an exception so it is recorded in the table
                    // like any other failure.
                    if (!gardariaServer.RegisterCache(clusterIdentification, runtimeSettings, true, hotApply,
                        null, null))
                    {
                        throw new Exception("Already registered.");
                    }
                }
                catch (Exception e) { errorTips.Add(nodeIdentity, e); }
            }
            return errorTips;
        }

        /// <summary>  applies a node configuration
        /// </summary>
        /// <param name="clusterID">id of the cluster where this node is a part of</param>
        /// <param name="nodeID">the id of the node to apply configuration onto</param>
        /// <param name="owner"> owner of the dialogs </param>
        public static Exception ApplyNodeConfiguration(string clusterID, string nodeID, IWin32Window owner)
        {
            // Overwrites the registration on one node without hot apply; returns the failure
            // instead of throwing, or null on success.
            return RegisterServerNode(clusterID, nodeID, true, false, owner);
        }
        /// <summary>
        /// Registers the editable configuration of a cluster on one node, identified by the applied
        /// copy's ClusterIdentification. On a SecurityException the user is asked for credentials
        /// and the call retried once with them; accepted credentials are stored through
        /// Security.UpdateCredentials. Every failure, including a cancelled dialog, is returned
        /// rather than thrown, and null means success.
        /// </summary>
        private static Exception RegisterServerNode(string clusterID, string nodeID, bool overwrite, bool hotApply, IWin32Window owner)
        {
            CacheServerConfig nodeSettings = _document.FindEditableCluster(clusterID);
            CacheServerConfig runtimeSettings = _document.FindCluster(clusterID);
            ClusterIdentification nodeClusterID = new ClusterIdentification(runtimeSettings);

            try
            {
                // The context comes from the applied copy before the proxy is built.
                RuntimeContext.CurrentContext = runtimeSettings.RuntimeContext;
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(nodeID, authenticationMethod);
                try
                {
                    if (!gardariaServer.RegisterCache(nodeClusterID, nodeSettings, overwrite, hotApply, null, null))
                    {
                        // A false result means the node did not accept the registration; it is
                        // turned into an exception so the caller gets it back.
                        throw new Exception("Already registered.");
                    }
                }
                catch (SecurityException se)
                {
                    // The dialog is shown only after the first attempt failed for lack of rights.
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(nodeID, owner);
                    if (userCred.result == DialogResult.OK)
                    {
                        if (!gardariaServer.RegisterCache(nodeClusterID, nodeSettings, overwrite, hotApply, userCred.UserName, userCred.Password))
                        {
                            //Cluster not registered with target cache server
                            throw new Exception("Already registered.");
                        }
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                    }
                    else
                        throw se;
                }
            }
            catch (Exception e)
            {
                return e;
            }
            finally
            {
                // Sets the editable settings' Name back to the cluster id whether or not
                // registration succeeded.
                nodeSettings.Name = clusterID;
            }
            return null;
        }

        /// <summary>
        /// Asks user to provide Windows Credentials
        /// </summary>
        private static DlgUserNamePassword ProvideWindowsCredentials(string nodeID, IWin32Window owner)
        {
            // Shows a modal credentials dialog for the node with a fixed prompt and returns it, so
            // callers can read result, UserName and Password after it closes.
            DlgUserNamePassword dlgCredentials = new DlgUserNamePassword(nodeID);
            dlgCredentials.Label.Text = "This operation requires administrative rights";
            dlgCredentials.ShowDialog(owner);
            return dlgCredentials;
        }

        /// <summary>  adds a new client node in cluster
        /// </summary>
        /// <param name="clusterID">id of the cluster where this node is a part of</param>
        /// <param name="node">the name of the node to add in cluster</param>
        public static CacheServerConfig AddClientNode(string clusterID, string node, IWin32Window owner)
        {
            // Adds a client node to the cluster. The node's status is queried first, which throws
            // if it is unreachable; an expired status shows a warning. If the cluster names a
            // client cache, its settings are looked up among the cluster's client nodes, first
            // under the cluster's runtime context and then under the other RtContextValue chosen
            // by the ternary, and registered on the new node, which marks it
            // RegisteredWithCorrectInput. Otherwise it is NotRegistered. The configuration is then
            // applied; on an exception the node is taken out of NodesList.
            CacheServerConfig settings = _document.FindCluster(clusterID);
            // Node names are lower-cased before they are stored.
            node = node.ToLower();
            ClientNode clientNode = new ClientNode();
            clientNode.Name = node;
            // The client takes the current global runtime context.
            clientNode.ClientRuntimeContext = RuntimeContext.CurrentContext;
            try
            {
                ClusterIdentification cacheID = new ClusterIdentification(settings);
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);

                StatusInfo status = gardariaServer.GetCacheStatus(cacheID);
                if (status.IsExpired)
                    UIShell.WarningBox(null, status.Info(node));

                //if there is a cache running on the client use its settings
                if (settings.ClientNodes != null && !string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId))
                {
                    CacheServerConfig clientCache = FindAnyLocalCache(settings.ClientNodes.ClientCacheId, settings.ClientNodes.Nodes, settings.RuntimeContext);
                    if (clientCache == null)
                        clientCache = FindAnyLocalCache(settings.ClientNodes.ClientCacheId, settings.ClientNodes.Nodes, settings.RuntimeContext == RtContextValue.JVCACHE ? RtContextValue.GARDARIA : RtContextValue.JVCACHE);

                    if (clientCache != null)
                    {
                        try
                        {
                            try
                            {
                                // Registered without overwrite or hot apply, so an existing cache
                                // of that name on the node is not replaced.
                                gardariaServer.RegisterCache(clientCache, false, false, null, null);
                            }
                            catch (SecurityException se)
                            {
                                DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);

                                if (userCred.result == DialogResult.OK)
                                {
                                    gardariaServer.RegisterCache(clientCache, false, false, userCred.UserName, userCred.Password);
                                    Security.UpdateCredentials(userCred.UserName, userCred.Password);
                                }
                                else
                                    throw se;
                            }
                            _document.AddClientNode(clusterID, clientNode, ClientNodeStatus.RegisteredWithCorrectInput);
                            _document.AddLocalCache(clientNode.Name, clientCache, false, settings.RuntimeContext); //it is for tree view and feeding to partner
                        }
                        catch (Exception)
                        {
                            // A failed registration still adds the node, marked NotRegistered,
                            // instead of failing the whole call.
                            _document.AddClientNode(clusterID, clientNode, ClientNodeStatus.NotRegistered);
                        }
                    }
                    else
                    {
                        _document.AddClientNode(clusterID, clientNode, ClientNodeStatus.NotRegistered);
                    }
                }
                else
                {
                    _document.AddClientNode(clusterID, clientNode, ClientNodeStatus.NotRegistered);
                }
                // Applies the configuration with isServerNode false.
                ApplyCacheConfiguration(clusterID, false, false, owner);
                return settings;
            }
            catch (Exception)
            {
                // Removes the node again so a failed add leaves the cluster's client list as it
                // was.
                if (settings.ClientNodes != null)
                    settings.ClientNodes.NodesList.Remove(clientNode);
                throw;
            }

        }

        /// <summary>
        /// Fetches the client node's configuration for the cluster and stores it in the document;
        /// failures propagate before anything is stored.
        /// </summary>
        public static void AddClientConfiguration(string clusterID, string clientNode, RtContextValue clientRuntimeContext)
        {
            ClientConfiguration clientConfiguration = GetClientConfiguration(clusterID, clientNode, clientRuntimeContext);
            _document.AddClientConfiguration(clusterID, clientNode, clientConfiguration, clientRuntimeContext);
        }

        /// <summary>
        /// Adds a server node: the identity gets the cluster's next priority, is added as Stopped
        /// to the applied node map, InitialHosts is rebuilt from all nodes and the TCP port, and
        /// the configuration is registered on the new node with overwrite. In a mirror topology the
        /// node becomes ActiveMirrorNode if it runs as coordinator, or if it is not running and no
        /// active node is set. The node is then added to the document and the configuration
        /// applied; on an exception the identity is removed from the node map.
        /// </summary>
        public static CacheServerConfig AddNode(string clusterID, string node, IWin32Window owner)
        {
            CacheServerConfig settings = _document.FindCluster(clusterID);
            node = node.ToLower();
            // Name is captured here and written back before applying and again in finally,
            // whatever happens in between.
            string clusterName = settings.Name;
            NodeIdentity nodeIdentity = new NodeIdentity(node, null, settings.Cluster.NewNodePriority);

            try
            {
                ClusterIdentification cacheID = new ClusterIdentification(settings);
                settings.Cluster.Nodes.Add(nodeIdentity, new StatusInfo(CacheStatus.Stopped));
                // The host list is rebuilt from the whole node map, so it includes the new node
                // before registration.
                settings.Cluster.Channel.InitialHosts = AppUtil.CreateHostsList(settings.Cluster.Nodes, settings.Cluster.Channel.TcpPort);

                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                try
                {
                    gardariaServer.RegisterCache(cacheID, settings, true, false, null, null);
                }
                catch (SecurityException se)
                {
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);

                    if (userCred.result == DialogResult.OK)
                    {
                        gardariaServer.RegisterCache(cacheID, settings, true, false, userCred.UserName, userCred.Password);
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                        // Makes the proxy pick up the credentials stored just before.
                        gardariaServer.RefreshCredentials();
                    }
                    else
                        throw se;
                }
                StatusInfo status = gardariaServer.GetCacheStatus(cacheID);
                // The else below belongs to the IsRunning test, so it only runs for a mirror
                // topology whose node is not running.
                if(settings.Cluster.Topology.ToLower() == "mirror-server")
                    if (status.IsRunning)
                    {
                        if (status.IsCoordinator)
                            settings.Cluster.ActiveMirrorNode = node;
                    }
                    else
                    {
                        if (settings.Cluster.ActiveMirrorNode == string.Empty)
                            settings.Cluster.ActiveMirrorNode = node;
                    }
                if (status.IsExpired)
                    UIShell.WarningBox(null, status.Info(node));

                bool isServerNode = true;
                // isServerNode is always true here, so the node is recorded as a server node.
                _document.AddNode(clusterID, nodeIdentity, isServerNode, status);

                settings.Name = clusterName;
                ApplyCacheConfiguration(clusterID, isServerNode, false, owner);
                return settings;
            }
            catch (Exception)
            {
                settings.Cluster.Nodes.Remove(nodeIdentity);
                throw;
            }
            finally
            {
                settings.Name = clusterName;
            }
        }
        /// <summary>
        /// Asks one node to rebalance data for the cluster's cache, using the cache Name from the
        /// document.
        /// </summary>
        public static void BalanceDataLoad(string clusterID, string partId, string node)
        {
            try
            {
                CacheServerConfig settings = FindCluster(clusterID);

                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                gardariaServer.BalanceDataOnCache(settings.Name);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Makes the given node the active mirror node of the cluster.
        /// </summary>
        /// <param name="clusterID"></param>
        /// <param name="node"></param>
        public static void ChangeActiveNode(string clusterID, string node, IWin32Window owner)
        {
            // Sets ActiveMirrorNode on both copies and re-applies the configuration to servers and
            // clients. Per-node errors returned by the apply are not inspected; only an exception
            // reaches the catch, which marks the chosen node Stopped in both copies, using a
            // NodeIdentity with no partition id, and throws a new exception carrying only the
            // original message.
            CacheServerConfig settings = _document.FindCluster(clusterID);
            CacheServerConfig editableSettings = _document.FindEditableCluster(clusterID);

            try
            {
                settings.Cluster.ActiveMirrorNode = node;
                editableSettings.Cluster.ActiveMirrorNode = node;

                ApplyClusterConfiguration(clusterID, true, false, owner);
            }
            catch (Exception e)
            {
                NodeIdentity nodeIdentity = new NodeIdentity(node, null);
                settings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Stopped);
                editableSettings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Stopped);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Changes the active flag only when the node reports the cache as running; a stopped cache
        /// is left as it is without error.
        /// </summary>
        public static void MakeCacheActivePassive(CacheServerConfig settings, string node, bool isActive)
        {

            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                if (gardariaServer.IsCacheRunning(settings.Name))
                    gardariaServer.MakeCacheActive(settings.Name, isActive);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns false when the node reports the cache as a bridge target cache and true
        /// otherwise; failures propagate.
        /// </summary>
        public static bool GetCacheActivePassiveStatus(CacheServerConfig settings, string node)
        {

            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                if (gardariaServer.IsBridgeTargetCache(settings.Name))
                    return false;
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>  removes a client node from cluster
        /// </summary>
        /// <param name="clusterID">id of the cluster where this node is a part of</param>
        /// <param name="node">the name of the node to remove from cluster</param>
        public static void RemoveClientNode(string clusterID, string node, RtContextValue clientRuntimeContext, IWin32Window owner)
        {
            // Removes the client node from the applied NodesList (matched by ClientNode's own
            // Equals), from the document's client list and configurations, synchronises the client
            // map and re-applies the configuration. On failure the node is removed from NodesList
            // again and a new exception carrying the original message is thrown.
            CacheServerConfig settings = _document.FindCluster(clusterID);
            ClientNode clientNode = new ClientNode();
            clientNode.Name = node;
            clientNode.ClientRuntimeContext = clientRuntimeContext;
            try
            {
                CacheIdentification cacheID = new ClusterIdentification(settings);
                if (settings.ClientNodes.NodesList.Contains(clientNode))
                    settings.ClientNodes.NodesList.Remove(clientNode);

                _document.RemoveClientNode(clusterID, clientNode);
                // Both the node entry and its stored client configuration are removed, keyed by
                // node name and runtime context.
                _document.RemoveClientConfiguration(clusterID, clientNode.Name, clientNode.ClientRuntimeContext);
                _document.SyncEditableToAppliedClientsMap(clusterID, clientNode.Name, clientNode.ClientRuntimeContext);

                // Applies with isServerNode true, so the server nodes receive the configuration
                // without this client.
                ApplyCacheConfiguration(clusterID, true, false, owner);


            }
            catch (Exception e)
            {
                settings.ClientNodes.NodesList.Remove(clientNode);
                throw new Exception(e.Message);
            }

        }

        /// <summary>  removes a node from cluster
        /// </summary>
        /// <param name="clusterID">id of the cluster where this node is a part of</param>
        /// <param name="node">the name of the node to remove from cluster</param>
        public static void RemoveNode(string clusterID, string node,string partId,
            bool isServerNode, bool unRegister, bool isGracefulShutDown, IWin32Window owner)
        {
            // Removes a server node. Without unRegister it is only dropped from the document, and
            // if it was Stopped the host list is rebuilt and the configuration re-applied. With
            // unRegister the cache is stopped and unregistered on the node, each call retried once
            // with dialog credentials on a SecurityException, then the node is dropped from the
            // document, the host list rebuilt, a new active mirror chosen if needed and the
            // configuration re-applied.
            CacheServerConfig settings = _document.FindCluster(clusterID);

            NodeIdentity nodeIdentity = new NodeIdentity(node, partId);

            // Priorities are reassigned before the node leaves, while its identity is still
            // present.
            settings.Cluster.ReAssignPriority(nodeIdentity);




            if (!unRegister)
            {
                // Captured before RemoveServerNode changes the document. Only Stopped nodes count
                // here, so removing a Registered or Running node this way does not re-apply the
                // configuration.
                ArrayList nodesInConfig = GetNodeNames(clusterID, CacheStatus.Stopped, isServerNode, false);
                _document.RemoveServerNode(clusterID, nodeIdentity, false);

                if (nodesInConfig.Contains(nodeIdentity))
                {
                    settings.Cluster.Channel.InitialHosts = AppUtil.CreateHostsList(settings.Cluster.Nodes, settings.Cluster.Channel.TcpPort);
                    ApplyCacheConfiguration(clusterID, isServerNode, false, owner);
                }
            }
            else
            {
                try
                {
                    ClusterIdentification cacheID = new ClusterIdentification(settings);

                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                    try
                    {
                        gardariaServer.StopCache(cacheID, partId, isGracefulShutDown, null, null);
                    }
                    catch (SecurityException se)
                    {
                        DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                        if (userCred.result == DialogResult.OK)
                        {
                            gardariaServer.StopCache(cacheID, partId, isGracefulShutDown, userCred.UserName, userCred.Password);
                            Security.UpdateCredentials(userCred.UserName, userCred.Password);
                            gardariaServer.RefreshCredentials();
                        }
                        else
                            throw se;
                    }
                    // Guards against an identity that is not in the map, so no new entry is
                    // created for it.
                    if (settings.Cluster.Nodes.ContainsKey(nodeIdentity))
                    {
                        // Shown as Registered once the cache on it has stopped.
                        settings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Registered);
                    }

                    try
                    {
                        gardariaServer.UnRegisterCache(cacheID, partId, true, null, null);
                    }
                    catch (SecurityException se)
                    {
                        DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                        if (userCred.result == DialogResult.OK)
                        {
                            gardariaServer.UnRegisterCache(cacheID, partId, true, userCred.UserName, userCred.Password);
                            Security.UpdateCredentials(userCred.UserName, userCred.Password);
                            gardariaServer.RefreshCredentials();
                        }
                        else
                            throw se;
                    }

                    if (settings.Cluster.Nodes.ContainsKey(nodeIdentity))
                    {
                        settings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Stopped);
                    }
                    // The true flag is passed here; the path without unRegister passes false.
                    _document.RemoveServerNode(clusterID, nodeIdentity, true);
                    settings.Cluster.Channel.InitialHosts = AppUtil.CreateHostsList(settings.Cluster.Nodes, settings.Cluster.Channel.TcpPort);
                    if(settings.Cluster.Topology.ToLower() == "mirror-server")
                    {
                        if (node == settings.Cluster.ActiveMirrorNode)
                        {
                            // When the removed node was the active mirror, the first remaining
                            // identity takes over; with no nodes left, the old name stays.
                            if (settings.Cluster.Nodes.Count > 0)
                            {
                                settings.Cluster.ActiveMirrorNode = settings.Cluster.NodeIdentities[0].NodeName;
                            }
                        }
                    }


                    // Re-applies to the remaining nodes so they drop the removed host.
                    ApplyCacheConfiguration(clusterID, isServerNode, false, owner);
                }
                catch (Exception e)
                {
                    // Any failure leaves the node shown as Stopped and rethrows only the message.
                    settings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Stopped);
                    throw new Exception(e.Message);
                }
            }
        }
        /// <summary>
        /// Treats the node as a server node and passes parentNode on as the partition id.
        /// </summary>
        public static void RemoveNode(string clusterID, string node, string parentNode,
            bool unRegister, bool isGracefulShutDown, IWin32Window owner)
        {
            RemoveNode(clusterID, node, parentNode, true, unRegister, isGracefulShutDown, owner);
        }


        /// <summary>  starts the cluster
        /// </summary>
        /// <param name="clusterID">id of the cluster to start</param>
        public static Hashtable StartCluster(string clusterID, bool isServerNodes, IWin32Window owner)
        {
            // Starts the cluster on nodes marked Registered; Running ones are not included since
            // useCompatible is false. InProc clusters return null without starting. For a mirror
            // topology the active mirror node is moved to the front of the list given to the
            // manager. Afterwards every listed node is marked Running and the failed ones set back
            // to Registered.
            Hashtable errorTips = null;
            ClusterManager manager = new ClusterManager();
            CacheServerConfig settings = _document.FindCluster(clusterID);
            if (settings != null && settings.InProc) return errorTips;

            ClusterIdentification cacheIdentification = new ClusterIdentification(settings);
            Dictionary<NodeIdentity, StatusInfo> nodes = settings.Cluster.Nodes;
            ArrayList nodeNames = GetNodeNames(clusterID, CacheStatus.Registered, isServerNodes, false);
            
            if (settings.Cluster.Topology.ToLower() == "mirror-server")
            {
                // ArrayList.IndexOf compares with Equals, so the entry is found only if it equals
                // the active node name; otherwise the order is unchanged.
                int index = nodeNames.IndexOf(settings.Cluster.ActiveMirrorNode);
                if (index >= 0)
                {
                    object o = nodeNames[index];
                    nodeNames.RemoveAt(index);
                    nodeNames.Insert(0, o);
                }
            }
            errorTips = manager.StartClusterSynchronous(cacheIdentification, nodeNames, owner);


            SetNodesStatus(nodes, nodeNames, new StatusInfo(CacheStatus.Running));
            if (errorTips != null)
            {
                // Failures are downgraded after all listed nodes were marked Running, so only
                // successful nodes stay Running.
                SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Registered));
            }
            return errorTips;
        }
        /// <summary>
        /// Starts the node without a partition id.
        /// </summary>
        public static void StartClusterNode(string clusterID, string node, bool isServerNode, IWin32Window owner)
        {
            StartClusterNode(clusterID, null, node, isServerNode, owner);
        }

        /// <summary>
        /// Asks the node's service to reload its own service configuration; failures propagate.
        /// </summary>
        public static void ReloadSvcConfig(string node)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);

            gardariaServer.ReloadSvcConfig();
        }

        /// <summary>
        /// Registers and then starts the cluster on one node, updating both copies' status step by
        /// step: Stopped before registering, Registered after, and Running after starting, or, for
        /// a mirror topology, the status the node reports. A node not in the applied map is ignored
        /// silently. Each remote call is retried once with dialog credentials on a
        /// SecurityException.
        /// </summary>
        public static void StartClusterNode(string clusterID, string partID, string node, bool isServerNode, IWin32Window owner)
        {
            CacheServerConfig settings = _document.FindCluster(clusterID);
            CacheServerConfig editableSettings = _document.FindEditableCluster(clusterID);
            NodeIdentity nodeIdentity = new NodeIdentity(node, partID);
            try
            {
                if (settings.Cluster.Nodes.ContainsKey(nodeIdentity))
                {
                    ClusterIdentification cacheIdentification = new ClusterIdentification(settings);

                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);

                    // The chained assignment stores the same StatusInfo object in both maps, and
                    // adds the key to the editable map if it was missing.
                    settings.Cluster.Nodes[nodeIdentity] = editableSettings.Cluster.Nodes[nodeIdentity] =  new StatusInfo(CacheStatus.Stopped);
                    try
                    {
                        gardariaServer.RegisterCache(cacheIdentification, settings, partID, false, false, null, null);
                    }
                    catch (SecurityException se)
                    {
                        DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                        if (userCred.result == DialogResult.OK)
                        {
                            gardariaServer.RegisterCache(cacheIdentification, settings, partID, false, false, userCred.UserName, userCred.Password);
                            Security.UpdateCredentials(userCred.UserName, userCred.Password);
                            gardariaServer.RefreshCredentials();
                        }
                        else
                            throw se;
                    }
                    settings.Cluster.Nodes[nodeIdentity] = editableSettings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Registered);  

                    try
                    {
                        gardariaServer.StartCache(cacheIdentification,partID, false, null, null);
                    }
                    catch (SecurityException se)
                    {
                        // Same prompt as ProvideWindowsCredentials, built inline; unlike the
                        // registration retry, no RefreshCredentials follows.
                        DlgUserNamePassword userCred = new DlgUserNamePassword(node);
                        userCred.Label.Text = "This operation requires administrative rights";
                        userCred.ShowDialog(owner);
                        if (userCred.result == DialogResult.OK)
                        {
                            gardariaServer.StartCache(cacheIdentification, partID, false, userCred.UserName, userCred.Password);
                            Security.UpdateCredentials(userCred.UserName, userCred.Password);
                        }
                        else throw se;
                    }
                    // In a mirror topology the node's own status is stored, since a started node
                    // need not be shown simply as Running.
                    if (settings.Cluster.Topology.ToLower() == "mirror-server")
                        settings.Cluster.Nodes[nodeIdentity] = 
                            editableSettings.Cluster.Nodes[nodeIdentity] = gardariaServer.GetCacheStatus(cacheIdentification);
                    else 
                        settings.Cluster.Nodes[nodeIdentity] = 
                            editableSettings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Running);  
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stops only nodes marked Running; useCompatible has no effect for that status. With an
        /// error table all listed nodes become Registered and the failed ones go back to Running,
        /// in both copies; a null table leaves statuses as they were. Null is also returned when no
        /// node is running.
        /// </summary>
        public static Hashtable StopCluster(string clusterID, bool isServerNodes, bool isGracefulDown, IWin32Window owner)
        {
            Hashtable errorTips = null;
            CacheServerConfig settings = _document.FindCluster(clusterID);
            CacheServerConfig editableSettings = _document.FindEditableCluster(clusterID);
            ArrayList nodeNames = GetNodeNames(clusterID, CacheStatus.Running, isServerNodes, true);

            if (nodeNames != null && nodeNames.Count > 0)
            {
                ClusterIdentification cacheIdentification = new ClusterIdentification(settings);
                ClusterManager manager = new ClusterManager();
                errorTips = manager.StopCluster(cacheIdentification, nodeNames, isGracefulDown, owner);


                if (errorTips != null)
                {

                    Dictionary<NodeIdentity, StatusInfo> nodes = settings.Cluster.Nodes;
                    SetNodesStatus(nodes, nodeNames, new StatusInfo(CacheStatus.Registered));
                    SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Running));

                    nodes = editableSettings.Cluster.Nodes;
                    SetNodesStatus(nodes, nodeNames, new StatusInfo(CacheStatus.Registered));
                    SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Running));
                }
            }
            return errorTips;
        }
        /// <summary>
        /// Stops the node without a partition id.
        /// </summary>
        public static void StopClusterNode(string clusterID, string node, bool isServerNode, bool isGracefulShutDown, IWin32Window owner)
        {
            StopClusterNode(clusterID, null, node, isServerNode, isGracefulShutDown, owner);
        }
        /// <summary>
        /// Stops the cluster on one node, retrying once with dialog credentials on a
        /// SecurityException, and marks it Registered in both copies. A node not in the applied map
        /// is ignored.
        /// </summary>
        public static void StopClusterNode(string clusterID, string partId, string node, bool isServerNode, bool isGracefulShutDown, IWin32Window owner)
        {
            CacheServerConfig settings = _document.FindCluster(clusterID);
            CacheServerConfig editableSettings = _document.FindEditableCluster(clusterID);
            NodeIdentity nodeIdentity = new NodeIdentity(node, partId);
            try
            {
                if (settings.Cluster.Nodes.ContainsKey(nodeIdentity))
                {
                    ClusterIdentification cacheIdentification = new ClusterIdentification(settings);

                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                    try
                    {
                        gardariaServer.StopCache(cacheIdentification,partId, isGracefulShutDown, null, null);
                    }
                    catch (SecurityException se)
                    {
                        DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                        if (userCred.result == DialogResult.OK)
                        {
                            gardariaServer.StopCache(cacheIdentification, partId, isGracefulShutDown, userCred.UserName, userCred.Password);
                            Security.UpdateCredentials(userCred.UserName, userCred.Password);
                        }
                        else
                            throw se;
                    }
                    settings.Cluster.Nodes[nodeIdentity] =
                        editableSettings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Registered);  
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sets Stopped when the service is reported stopped and Registered otherwise, in both
        /// copies; the Dictionary indexer adds the identity if it was missing.
        /// </summary>
        public static void SetNodeStatus(string clusterID,string partId, string node, bool isServiceStopped)
        {
            NodeIdentity nodeIdentity = new NodeIdentity(node, partId);
            CacheServerConfig settings = _document.FindCluster(clusterID);
            CacheServerConfig editedSettings = _document.FindEditableCluster(clusterID);
            if (isServiceStopped)
                settings.Cluster.Nodes[nodeIdentity] = 
                    editedSettings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Stopped);
            else
                settings.Cluster.Nodes[nodeIdentity] =
                    editedSettings.Cluster.Nodes[nodeIdentity] = new StatusInfo(CacheStatus.Registered);
        }

        /// <summary>
        /// Without unRegister, drops the cluster from the document only and returns null. With it,
        /// unregisters the cluster on Registered and Running nodes. On full success all nodes are
        /// removed from the document; otherwise listed nodes are marked Stopped and failed ones
        /// Registered, and only nodes now Stopped are removed, so the failed nodes stay listed.
        /// </summary>
        public static Hashtable RemoveCluster(string clusterID, bool isServerNode, bool unRegister, IWin32Window owner)
        {
            if (!unRegister)
            {
                //nodes and cluster confogiration get removed in following function. so outputting this var would not make
                //any sense.
                _document.RemoveClusterCompletely(clusterID);
                return null;
            }
            else
            {
                Hashtable errorTips = null;
                ArrayList nodesList = GetNodeNames(clusterID, CacheStatus.Registered, isServerNode, true);
                try
                {
                    CacheServerConfig settings = _document.FindCluster(clusterID);
                    ClusterIdentification cacheIdentification = new ClusterIdentification(settings);
                    Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager manager =
                        new Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager();
                    errorTips = manager.UnRegisterCluster(cacheIdentification, nodesList, owner);
                    //set cluster map
                    if (errorTips == null || errorTips.Count <= 0)
                    {
                        _document.RemoveClusterNodes(clusterID, new ArrayList(settings.Cluster.NodeIdentities), isServerNode);
                    }
                    else
                    {
                        Dictionary<NodeIdentity, StatusInfo> nodes = settings.Cluster.Nodes;
                        SetNodesStatus(nodes, nodesList, new StatusInfo(CacheStatus.Stopped));
                        SetNodesStatus(nodes, errorTips.Keys, new StatusInfo(CacheStatus.Registered));
                        // Read after the status update, so it returns exactly the nodes that were
                        // unregistered.
                        ArrayList list = GetNodeNames(clusterID, CacheStatus.Stopped, isServerNode, false);
                        _document.RemoveClusterNodes(clusterID, list, isServerNode);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                return errorTips;
            }
        }

        #region ------------- LAST OPENED FILE PROPERTY ------------------
        /// <summary>
        /// Passes the last opened file name through to the document.
        /// </summary>
        public static string LastOpenedFile
        {
            get
            {
                return _document.LastOpenedFileName;
            }
            set
            {
                _document.LastOpenedFileName = value;
            }
        }
        #endregion

        #region IPTOHOST MANAGEMENT

        /// <summary>
        /// if ip is not present it sets host name on ip
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="hostName"></param>
        public static void SetHostName(string ip, string hostName)
        {
            // Records a host name for an address once; later calls for the same address change
            // nothing. A " (Active)" suffix is stripped first. If the name given is itself an IP
            // address, the node is asked for its local host name instead, and if that fails
            // nothing is stored, so a later call can try again. Names are stored lower-case.
            if (ip.Contains("(Active)"))
                ip = ip.Replace(" (Active)", string.Empty);
            if (_ipToHostMap.ContainsKey(ip) == false)
            {
                IPAddress ipAddress;
                if (!IPAddress.TryParse(hostName, out ipAddress))
                    _ipToHostMap.Add(ip, hostName.ToLower());
                else
                {
                    try
                    {
                        CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                        GardaRiaService gardariaServer = new GardaRiaService(ip, authenticationMethod);
                        hostName = gardariaServer.GetLocalHostName();
                        _ipToHostMap.Add(ip, hostName.ToLower());
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Returns the stored host name for the address, or an empty string when none is stored or
        /// the stored value parses as an IP address. The " (Active)" suffix is stripped the same
        /// way as in SetHostName.
        /// </summary>
        public static string GetHostName(string ip)
        {
            if (ip.Contains("(Active)"))
                ip = ip.Replace(" (Active)", string.Empty);
            if (_ipToHostMap.Contains(ip))
            {
                IPAddress ipAdress;
                if (!IPAddress.TryParse(((string)_ipToHostMap[ip]), out ipAdress))
                    return (string)_ipToHostMap[ip];
                else
                    return "";
            }
            else return "";
        }
        #endregion

        #region RESET CLUSTER
        /// <summary>
        /// Passes the nodes marked Running to ClusterManager.ResetCluster and returns its per-node
        /// result; useCompatible has no effect for Running.
        /// </summary>
        public static Hashtable ResetCluster(string clusterID)
        {
            CacheServerConfig settings = FindCluster(clusterID);
            ClusterIdentification cacheIdentification = new ClusterIdentification(settings);

            ArrayList nodeNamesArrayList = GetNodeNames(clusterID, CacheStatus.Running, true, true);
            Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager manager =
                new Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager();
            return manager.ResetCluster(cacheIdentification, nodeNamesArrayList);
        }

        #endregion

        #region Refresh Cluster


        /// <summary>  function to refresh the cluster 
        /// by updating the status of its server and client nodes.
        /// </summary>
        /// <param name="clusterID"> cluster id </param>
        /// <param name="isServerNodes"> is server nodes selected </param>
        /// <returns> errors generated while refreshing the server nodes </returns>
        public static Hashtable RefreshCluster(string clusterID, bool isServerNodes, GetClientNodeStatus getClientNodeStatus, IWin32Window owner)
        {           
            // Refreshes server node statuses, then asks for client node statuses, which are
            // delivered through getClientNodeStatus. If the document lookup fails, settings stays
            // null and null is returned without touching clients; if only the configuration check
            // fails, the error table is null but clients are still refreshed.
            CacheServerConfig settings;
            Hashtable clusterHasErrors = RefreshOnlyCluster(clusterID, isServerNodes, out settings);
            if (settings == null)
                return null;

            RefreshClientNodesOnly(clusterID, settings, getClientNodeStatus, owner);

            return clusterHasErrors;
        }

        /// <summary>
        /// Passes the client node array, settings and owner to AsynClientNodeConfigHandler and asks
        /// it for the statuses of this cluster's client nodes through the given callback. Nothing
        /// happens when the cluster has no client nodes.
        /// </summary>
        private static void RefreshClientNodesOnly(string clusterID, CacheServerConfig settings, GetClientNodeStatus getClientNodeStatus, IWin32Window owner)
        {
            if (settings.ClientNodes != null)
            {
                CacheIdentification cacheID = new CacheIdentification(settings.ClientNodes.ClientCacheId, "client-cache");

                if (settings.ClientNodes.Nodes != null)
                {
                    AsynClientNodeConfigHandler asyncHandler = new AsynClientNodeConfigHandler(settings.ClientNodes.Nodes, settings, owner);
                    asyncHandler.GetClientNodeStatus(clusterID, getClientNodeStatus);
                }
            }
        }

        /// <summary> refreshes only the clusters </summary>
        /// <param name="clusterID"> cluster id </param>
        /// <param name="isServerNodes"> is server nodes option selected</param>
        /// <param name="settings"> returns the cluster configuration if retrieved else null </param>
        /// <returns>Hashtable of errors</returns>
        private static Hashtable RefreshOnlyCluster(string clusterID, bool isServerNodes, out CacheServerConfig settings, List<string> unavailableNodes)
        {
            // Looks up the cluster, switches to its runtime context, reloads its configuration
            // when a node holds a newer one, then asks every node for its status and stores it in
            // the applied node map. Nodes in unavailableNodes are not contacted: they get an empty
            // StatusInfo and a message in the returned table, keyed by NodeIdentity. Returns null
            // when the lookup or configuration check throws.
            StringBuilder clusterErrors = new StringBuilder("");
            settings = null;
            try
            {
                settings = _document.FindCluster(clusterID);
                RuntimeContext.CurrentContext = settings.RuntimeContext;
                // The shared list is passed to the configuration check, so nodes it finds
                // unreachable are added to the caller's list.
                if (isServerNodes)
                    ChecknLoadClusterConfig(clusterID, unavailableNodes);
            }
            catch (Exception)
            {
                return null;
            }
            Hashtable errorTips = new Hashtable();

            //then update other information
            CacheIdentification cacheIdentification = new ClusterIdentification(settings);

            Dictionary<NodeIdentity, StatusInfo> nodes = settings.Cluster.Nodes;

            
            foreach (NodeIdentity identity in settings.Cluster.NodeIdentities)
            {
                try
                {
                    GardaRiaService gardariaServer = null;
                    unavailableNodes = new List<string>(unavailableNodes);
                    if (unavailableNodes.Contains(identity.NodeName))
                        throw new Exception("Exists in unavailable node list");
                    try
                    {
                        CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                        gardariaServer = new GardaRiaService(identity.NodeName, authenticationMethod);
                    }
                    catch (Alachisoft.GardaRia.Runtime.Exceptions.ManagementException)
                    {
                        unavailableNodes.Add(identity.NodeName);
                        throw;
                    }

                    // Asks for this node's partition, so each identity gets its own status.
                    nodes[identity] = gardariaServer.GetCacheStatus(cacheIdentification, identity.PartitionId);
                }
                catch (Exception e)
                {
                    // An empty StatusInfo marks the status as unknown, and the message is kept for
                    // the caller.
                    nodes[identity] = new StatusInfo();
                    errorTips.Add(identity, e.Message);
                }
            }

            return errorTips;
        }

        /// <summary> refreshes only the clusters </summary>
        /// <param name="clusterID"> cluster id </param>
        /// <param name="isServerNodes"> is server nodes option selected</param>
        /// <param name="settings"> returns the cluster configuration if retrieved else null </param>
        /// <returns>Hashtable of errors</returns>
        private static Hashtable RefreshOnlyCluster(string clusterID, bool isServerNodes, out CacheServerConfig settings)
        {
            // Same as the overload above without a skip list; here the runtime context is set
            // after the configuration check instead of before.
            StringBuilder clusterErrors = new StringBuilder("");
            settings = null;
            try
            {
                settings = _document.FindCluster(clusterID);
                if (isServerNodes)
                    ChecknLoadClusterConfig(clusterID);
            }
            catch (Exception)
            {
                return null;
            }
            Hashtable errorTips = new Hashtable();

            //then update other information
            CacheIdentification cacheIdentification = new ClusterIdentification(settings);

            Dictionary<NodeIdentity, StatusInfo> nodes = settings.Cluster.Nodes;
            RuntimeContext.CurrentContext = settings.RuntimeContext;
            foreach (NodeIdentity identity in settings.Cluster.NodeIdentities)
            {

                try
                {
                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(identity.NodeName, authenticationMethod);
                    nodes[identity] = gardariaServer.GetCacheStatus(cacheIdentification, identity.PartitionId);
                }
                catch (Exception e)
                {
                    nodes[identity] = new StatusInfo();
                    errorTips.Add(identity, e.Message);
                }
            }

            return errorTips;
        }

        /// <summary>
        /// Starts with an empty unavailable-node list, so every node may be contacted.
        /// </summary>
        public static Hashtable RefreshCluster(string clusterID, bool isServerNodes)
        {
            CacheServerConfig settings;
            List<string> unavailableNodes = new List<string>();
            Hashtable retVal = RefreshOnlyCluster(clusterID, isServerNodes, out settings, unavailableNodes);
            if (settings == null || retVal == null)
                return null;
            return retVal;
        }
        /// <summary>
        /// RefreshAllClusters passes one list for all clusters, so a node found unreachable while
        /// checking one cluster's configuration is skipped for later clusters.
        /// </summary>
        public static Hashtable RefreshCluster(string clusterID, bool isServerNodes,List<string> unavailableNodes)
        {
            CacheServerConfig settings;
            Hashtable retVal = RefreshOnlyCluster(clusterID, isServerNodes, out settings, unavailableNodes);
            if (settings == null || retVal == null)
                return null;
            return retVal;
        }

        /// <summary>
        /// Stores the reported status on the client node whether or not an exception came with it.
        /// </summary>
        private static void OnGetClientCacheStatus(ClientNode clientNode, object data, Exception exception, ClientNodeStatus statusInfo)
        {
            clientNode.Status = statusInfo;
            if (exception != null)
            {
                clientNode.Status = statusInfo;
            }
        }

        /// <summary>
        /// Asks Running nodes in turn for the cluster's settings and stops at the first whose
        /// settings match the cluster's identity; if none match, the last settings fetched are
        /// used. Nodes present there but missing from the document are added with their remote
        /// status. Returns true when a node was added.
        /// </summary>
        public static bool AddRunningNodes(string clusterID)
        {
            ArrayList nodeNames = null;
            CacheServerConfig existingSettings = null;
            CacheServerConfig remoteSettings = null;

            bool isNodeAdded = false;

            try
            {
                existingSettings = _document.FindCluster(clusterID);

                nodeNames = GetNodeNames(clusterID, CacheStatus.Running, true, false);
            }
            catch (Exception)
            {
            }

            // Built after the try, so a failed lookup surfaces here as an exception.
            ClusterIdentification clusterIdentification = new ClusterIdentification(existingSettings);
            int configNodeCount = existingSettings.Cluster.Nodes.Count;
            for (int i = 0; i < nodeNames.Count; i++)
            {
                try
                {
                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(((NodeIdentity)nodeNames[i]).NodeName, authenticationMethod);
                    remoteSettings = gardariaServer.FetchCacheSettings(clusterID, existingSettings);

                    if (clusterIdentification.Equals(remoteSettings))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }

            if (remoteSettings != null)
            {
                // Also true if the document's node map grew while the nodes were queried.
                isNodeAdded = existingSettings.Cluster.Nodes.Count > configNodeCount;
                foreach (KeyValuePair<NodeIdentity, StatusInfo> node in remoteSettings.Cluster.Nodes)
                {
                    NodeIdentity nodeIdentity = node.Key;
                    StatusInfo statusInfo = node.Value;
                    if (!existingSettings.Cluster.Nodes.ContainsKey(nodeIdentity))
                    {
                        isNodeAdded = true;
                        existingSettings.Cluster.Nodes.Add(nodeIdentity, statusInfo);
                    }
                }
            }

            return isNodeAdded;
        }

        /// <summary>
        /// Refreshes every cluster with one shared unavailable-node list and returns, per cluster
        /// id, a table holding that cluster's error table under the key "data". Clusters whose
        /// refresh returned null are left out.
        /// </summary>
        public static Hashtable RefreshAllClusters()
        {
            Dictionary<string, CacheServerConfig> clusters = _document.ClusterMap;
            Hashtable allHashMap = new Hashtable();
            Hashtable temp = null;
            Hashtable localCacheHashMap = null;
            List<string> unavailableList = new List<string>();
            foreach (KeyValuePair<string, CacheServerConfig> entry in clusters)
            {
                temp = RefreshCluster(entry.Key, true, unavailableList);
                MainFrame.SetStatusBarText("Loading...");
                if (temp != null)
                {
                    localCacheHashMap = new Hashtable(2);
                    if (temp != null)
                    {
                        localCacheHashMap.Add("data", temp);
                    }

                    allHashMap.Add(entry.Key, localCacheHashMap);
                }
            }

            return allHashMap;
        }

        /// <summary>
        /// For each cluster with client nodes, first decides whether the client cache runs on every
        /// client node: any node reporting Stopped or failing to answer makes it false, and it is
        /// false when no client cache id is set. Then each client node's status is fetched;
        /// unreachable nodes become NotAvailable, and NotRegistered becomes
        /// RegisteredWithWrongInput when the client cache runs on all of them.
        /// </summary>
        public static void RefreshClientNodes()
        {
            Dictionary<string, CacheServerConfig> clusters = _document.ClusterMap;
            CacheServerConfig settings;
            String clusterID;
            bool hasRunningClient = false;
            foreach (KeyValuePair<string, CacheServerConfig> entry in clusters)
            {
                MainFrame.SetStatusBarText("Loading...");
                settings = entry.Value;
                clusterID = entry.Key;

                if (settings.ClientNodes != null)
                {
                    hasRunningClient = false;
                    if (!string.IsNullOrEmpty(settings.ClientNodes.ClientCacheId))
                    {
                        hasRunningClient = true;
                        try
                        {
                            // The cache is identified by the client cache id with the type
                            // "client-cache".
                            CacheIdentification cacheID = new CacheIdentification(settings.ClientNodes.ClientCacheId, "client-cache");
                            if (settings.ClientNodes.Nodes != null)
                            {
                                ClientNode[] nodes = settings.ClientNodes.Nodes;

                                foreach (ClientNode node in nodes)
                                {
                                    StatusInfo clientProcessStatus = new StatusInfo();
                                    try
                                    {
                                        CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                                        GardaRiaService gardariaServer = new GardaRiaService(node.Name, authenticationMethod);
                                        clientProcessStatus = gardariaServer.GetCacheStatus(cacheID);
                                        // One stopped node is enough to end the check; the
                                        // remaining nodes are not asked.
                                        if (clientProcessStatus.Status == CacheStatus.Stopped)
                                        {
                                            hasRunningClient = false;
                                            break;
                                        }

                                    }
                                    catch (Exception)
                                    {
                                        hasRunningClient = false;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            hasRunningClient = false;
                        }
                    }

                    if (settings.ClientNodes.Nodes != null)
                    {
                        ClientNode[] nodes = settings.ClientNodes.Nodes;
                        foreach (ClientNode node in nodes)
                        {
                            ClientNodeStatus statusInfo = ClientNodeStatus.NotRegistered;
                            try
                            {
                                statusInfo = GetClientNodeStatus(node.Name, clusterID);
                            }
                            catch (Exception)
                            {
                                statusInfo = ClientNodeStatus.NotAvailable;
                            }
                            // A client without the cache registered is flagged only when the cache
                            // runs everywhere else.
                            if (statusInfo == ClientNodeStatus.NotRegistered && hasRunningClient)
                                statusInfo = ClientNodeStatus.RegisteredWithWrongInput;
                            node.Status = statusInfo;
                        }
                    }
                }
            }
        }

        public static void RefreshInProcCache()
        {
            
        }
        #endregion

        #region cluster management
        /// <summary>  checks if the cluster is running
        /// </summary>
        /// <param name="clusterID">the cluster whose running is needed to be checked</param>
        /// <returns>true or false depending upon the running or not of the cluster</returns>
        public static bool IsClusterRunning(string clusterID, IWin32Window owner)
        {
            // Interprets the manager's per-node error table: no errors means running, every node
            // failing means not running, and a partial failure throws one exception listing each
            // node and message, each of which is also logged. A null table means not running.
            Hashtable error = null;
            CacheServerConfig settings = FindCluster(clusterID);
            ClusterIdentification cacheIdentification = new ClusterIdentification(settings);

            Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager manager =
                new Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager();
            error = manager.IsClusterRunning(cacheIdentification, settings.Cluster.NodeIdentities, owner);

            StringBuilder tips = new StringBuilder("");
            if (error != null)
            {
                if (error.Count == 0)
                {
                    return true;
                }
                else if (error.Count == settings.Cluster.NodeIdentities.Count)
                {
                    return false;
                }
                else
                {
                    IDictionaryEnumerator enu = error.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        Exception exc = enu.Value as Exception;
                        tips.Append("\r\n" + enu.Key + ": " + exc.Message);
                        ErrorLogger.WriteToLog(exc);
                    }
                    throw new Exception(tips.ToString());
                }
            }
            return false;
        }

        /// <summary>  checks if the cluster is running
        /// </summary>
        /// <param name="settings">the cluster whose running is needed to be checked</param>
        /// <returns>true or false depending upon the running or not of the cluster</returns>
        public static bool IsClusterRunning(string clusterID, CacheServerConfig settings, IWin32Window owner)
        {
            // Unlike the overload above, any node without an error counts as running, so the
            // result is true unless every node failed; a null table still gives false.
            Hashtable error = null;
            ClusterIdentification cacheIdentification = new ClusterIdentification(settings);

            Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager manager =
                new Alachisoft.GardaRia.ManagerApp.ServiceControl.ClusterManager();
            error = manager.IsClusterRunning(cacheIdentification, settings.Cluster.NodeIdentities, owner);

            StringBuilder tips = new StringBuilder("");
            if (error != null)
            {
                if (error.Count == 0 || error.Count < settings.Cluster.NodeIdentities.Count)
                {
                    return true;
                }
                else if (error.Count == settings.Cluster.NodeIdentities.Count)
                {
                    return false;
                }
                else
                {
                    IDictionaryEnumerator enu = error.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        Exception exc = enu.Value as Exception;
                        tips.Append("\r\n" + enu.Key + ": " + exc.Message);
                        ErrorLogger.WriteToLog(exc);
                    }
                    throw new Exception(tips.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Passes the names of all the cluster's nodes, in order, to
        /// ManagementWorkFlow.UpdateServerMappingConfig.
        /// </summary>
        public static void UpdateClusterServerMapping(string clusterID)
        {
            CacheServerConfig settings = _document.FindCluster(clusterID);

            List<string> nodes = new List<string>();
            foreach (NodeIdentity nodeId in settings.Cluster.NodeIdentities)
            {
                nodes.Add(nodeId.NodeName);
            }
            ManagementWorkFlow.UpdateServerMappingConfig(nodes.ToArray());

        }


        #endregion

        #region local cache
        /// <summary>
        /// Registers a new local cache on a node without overwrite, retrying once with dialog
        /// credentials on a SecurityException, and copies the node's expired flag onto it.
        /// IsRegistered is set true before the call and back to false if anything fails. The cache
        /// is not added to the document here; AddLocalCache does that.
        /// </summary>
        public static void CreateLocalCache(string atNode, CacheServerConfig localCache, IWin32Window owner)
        {
            try
            {
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(atNode, authenticationMethod);
                localCache.IsRegistered = true;
                try
                {
                    gardariaServer.RegisterCache(localCache, false, false, null, null);
                }
                catch (SecurityException se)
                {
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(atNode, owner);
                    if (userCred.result == DialogResult.OK)
                    {
                        gardariaServer.RegisterCache(localCache, false, false, userCred.UserName, userCred.Password);
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                        gardariaServer.RefreshCredentials();
                    }
                    else
                        throw se;
                }
                StatusInfo status = gardariaServer.GetCacheStatus(localCache.Name);
                localCache.IsExpired = status.IsExpired;
            }
            catch (Exception)
            {
                localCache.IsRegistered = false;
                throw;
            }
        }
        /// <summary>
        /// Adds the cache to the document under the node and runtime context; overwrite decides
        /// whether an existing entry is replaced.
        /// </summary>
        public static void AddLocalCache(string atNode, CacheServerConfig localCache, bool overwrite, RtContextValue nodeRtContext)
        {
            _document.AddLocalCache(atNode, localCache, overwrite, nodeRtContext);
        }

        /// <summary>
        /// Without unRegister only the document entry is removed. Otherwise the cache is
        /// unregistered on the node and the document entry is left in place. The context change and
        /// remote call run under lockObject.
        /// </summary>
        public static void RemoveCache(string cacheName, string node, bool unRegister, RtContextValue rtContext, bool isGraceful, IWin32Window owner)
        {
            if (!unRegister)
            {
                _document.RemoveLocalCache(cacheName, node, rtContext);
            }
            else
            {
                try
                {
                    lock (lockObject)
                    {
                        RuntimeContext.CurrentContext = rtContext;
                        CacheServerConfig settings = FindLocalCache(cacheName, node, rtContext);
                        CacheIdentification cacheID = new CacheIdentification(settings);

                        CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                        GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                        try
                        {
                            gardariaServer.UnRegisterCache(cacheID, isGraceful, false, null, null);
                        }
                        catch (SecurityException se)
                        {
                            DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                            if (userCred.result == DialogResult.OK)
                            {
                                gardariaServer.UnRegisterCache(cacheID, isGraceful, false, userCred.UserName, userCred.Password);
                                Security.UpdateCredentials(userCred.UserName, userCred.Password);
                            }
                            else
                                throw se;
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>  starts the required local cache on the indicated node
        /// </summary>
        /// <param name="cacheName">the identifier of the cache to be started</param>
        /// <param name="node">the node on which the cache is to be started</param>
        public static void StartCache(string cacheName, string node, RtContextValue rtContext, IWin32Window owner)
        {
            // Registers and then starts a local cache on its node, each call retried once with
            // dialog credentials on a SecurityException. IsRegistered is false during registration
            // and true after; IsRunning becomes true only once the start returns. An exception
            // leaves the flags as they stood at that point.
            CacheServerConfig localCache = FindLocalCache(cacheName, node, rtContext);
            try
            {
                CacheIdentification cacheID = new CacheIdentification(localCache);

                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                localCache.IsRegistered = false;
                try
                {
                    gardariaServer.RegisterCache(cacheID, localCache, false, false, null, null);
                }
                catch (SecurityException se)
                {
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);

                    if (userCred.result == DialogResult.OK)
                    {
                        gardariaServer.RegisterCache(cacheID, localCache, false, false, userCred.UserName, userCred.Password);
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                        gardariaServer.RefreshCredentials();
                    }
                    else
                        throw se;
                }
                localCache.IsRegistered = true;
                try
                {
                    gardariaServer.StartCache(cacheID, false, null, null);
                }
                catch (SecurityException se)
                {
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                    if (userCred.result == DialogResult.OK)
                    {
                        gardariaServer.StartCache(cacheID, false, userCred.UserName, userCred.Password);
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                    }
                    else throw se;
                }
                localCache.IsRunning = true;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>  stops the required local cache on the indicated node
        /// </summary>
        /// <param name="cacheName">the identifier of the cache to be stopped</param>
        /// <param name="node">the node on which the cache is to be stopped</param>
        public static void StopCache(string cacheName, string node, RtContextValue rtContext, bool isGracefulShutDown, IWin32Window owner)
        {
            // Stops a local cache on its node with the same credential retry and clears IsRunning
            // on success. A SecurityException, such as one from a cancelled dialog, propagates
            // unchanged; any other failure is wrapped in "Failed to stop the cache" with the
            // original as inner exception.
            CacheServerConfig localCache = FindLocalCache(cacheName, node, rtContext);
            try
            {
                CacheIdentification cacheID = new CacheIdentification(localCache);


                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                try
                {
                    gardariaServer.StopCache(cacheID, isGracefulShutDown, null, null);
                }
                catch (SecurityException se)
                {
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                    if (userCred.result == DialogResult.OK)
                    {
                        gardariaServer.StopCache(cacheID, isGracefulShutDown, userCred.UserName, userCred.Password);
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                    }
                    else
                        throw se;
                }
                localCache.IsRunning = false;
            }
            catch (SecurityException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to stop the cache", e);
            }
        }


        /// <summary>  updates the configuration of the required local cache 
        /// on the indicated node
        /// </summary>
        /// <param name="cacheName">the identifier of the cache</param>
        /// <param name="node">the node on which the configuration is to be applied</param>
        public static void ApplyCacheConfiguration(string cacheName, string node, bool hotApply, RtContextValue rtContext, IWin32Window owner)
        {
            // Registers the editable copy of a local cache on its node with overwrite, optionally
            // hot, identified by the applied copy. On success the applied copy is marked
            // registered, the maps synchronised and all settings saved. Failures are wrapped with
            // the original as inner exception.
            CacheServerConfig runtimeSettings = FindLocalCache(cacheName, node, rtContext);
            CacheServerConfig editedSetting = FindEditableLocalCache(cacheName, node, rtContext);
            try
            {
                CacheIdentification cacheIdentification = new CacheIdentification(runtimeSettings);
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);

                try
                {
                    gardariaServer.RegisterCache(cacheIdentification, editedSetting, true, hotApply, null, null);
                }
                catch (SecurityException se)
                {
                    DlgUserNamePassword userCred = ProvideWindowsCredentials(node, owner);
                    if (userCred.result == DialogResult.OK)
                    {
                        gardariaServer.RegisterCache(cacheIdentification, editedSetting, true, hotApply,
                            userCred.UserName, userCred.Password);
                        Security.UpdateCredentials(userCred.UserName, userCred.Password);
                    }
                    else
                        throw se;
                }
                runtimeSettings.IsRegistered = true;
                _document.SynAppliedToEditableCacheMap(cacheName,node,rtContext);
                _document.SaveAllSettings();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to apply configuration \n" + e.Message, e);
            }
        }


        /// <summary>  reset to the last applied configuration of the required local cache 
        /// on the indicated node
        /// </summary>
        /// <param name="cacheName">the identifier of the cache</param>
        /// <param name="node">the node from which the configuration is loaded</param>
        public static CacheServerConfig ResetCacheConfiguration(string cacheName, string node, RtContextValue rtContext)
        {
            // Reads the cache's configuration from the node, marks the fetched object registered,
            // synchronises the editable and applied cache maps and returns the fetched object. On
            // failure the document's copy is marked neither registered nor running. The proxy is
            // built before the try, so a failure there leaves the flags untouched.
            CacheServerConfig runtimeSettings = FindLocalCache(cacheName, node, rtContext);
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);

            try
            {
                CacheIdentification cacheIdentification = new CacheIdentification(runtimeSettings);
                runtimeSettings = gardariaServer.GetCacheConfiguration(cacheIdentification);
                runtimeSettings.IsRegistered = true;

                _document.SynEditableToAppliedCacheMap(cacheName,node,rtContext);
            }
            catch (Exception)
            {

                runtimeSettings.IsRegistered = false;
                runtimeSettings.IsRunning = false;
                throw;
            }
            return runtimeSettings;
        }

        /// <summary>
        /// Clears the cache's data on its node; on failure the document's copy is marked neither
        /// registered nor running and the exception rethrown.
        /// </summary>
        public static void ResetCache(string cacheName, string node, RtContextValue rtContext)
        {
            CacheServerConfig runtimeSettings = FindLocalCache(cacheName, node, rtContext);
            CacheIdentification cacheIdentification = new CacheIdentification(runtimeSettings);
            if (runtimeSettings != null)
            {
                RuntimeContext.CurrentContext = runtimeSettings.RuntimeContext;
                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);

                try
                {
                    gardariaServer.ClearCache(cacheIdentification.Id);
                }
                catch (Exception)
                {

                    runtimeSettings.IsRegistered = false;
                    runtimeSettings.IsRunning = false;
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads the flag from the document without contacting the node; any lookup error reads as
        /// not registered.
        /// </summary>
        public static bool IsCacheRegistered(string cacheName, string atNode, RtContextValue rtContext)
        {
            try
            {
                CacheServerConfig localCache = FindLocalCache(cacheName, atNode, rtContext);

                return localCache.IsRegistered;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Wraps RefreshCache for the delegate in RefreshNodeCaches: returns the error message, or
        /// an empty string on success.
        /// </summary>
        private static string RefreshNodeCache(string cacheName, string node, RtContextValue rtContext)
        {
            try
            {
                RefreshCache(cacheName, node, rtContext);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return "";
        }
        /// <summary>
        /// Switches to the cache's runtime context, reloads its configuration when the node has a
        /// newer one, then maps the status the node reports onto the document copy's flags. Expired
        /// leaves IsRegistered as it was; any status other than Running, Registered or Expired
        /// clears all three. On an exception running and registered are cleared and the exception
        /// rethrown.
        /// </summary>
        public static void RefreshCache(string cacheName, string node, RtContextValue rtContext)
        {
            CacheServerConfig runningCacheConfig = null;
            try
            {
                runningCacheConfig = FindLocalCache(cacheName, node, rtContext);

                RuntimeContext.CurrentContext = runningCacheConfig.RuntimeContext; 
                CacheIdentification identificationStruct = new CacheIdentification(runningCacheConfig);

                ChecknLoadCacheConfig(cacheName, node, rtContext);

                CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
                StatusInfo status = gardariaServer.GetCacheStatus(identificationStruct);

                switch (status.Status)
                {
                    case CacheStatus.Running:
                        runningCacheConfig.IsRunning = true;
                        runningCacheConfig.IsRegistered = true;
                        runningCacheConfig.IsExpired = false;
                        break;

                    case CacheStatus.Registered:
                        runningCacheConfig.IsRunning = false;
                        runningCacheConfig.IsRegistered = true;
                        runningCacheConfig.IsExpired = false;
                        break;

                    case CacheStatus.Expired:
                        runningCacheConfig.IsRunning = false;
                        runningCacheConfig.IsExpired = true;
                        break;

                    default:
                        runningCacheConfig.IsRunning = false;
                        runningCacheConfig.IsRegistered = false;
                        runningCacheConfig.IsExpired = false;
                        break;
                }
            }
            catch (Exception)
            {
                if (runningCacheConfig != null)
                {
                    runningCacheConfig.IsRunning = false;
                    runningCacheConfig.IsRegistered = false;
                }
                throw;
            }
        }

        /// <summary>
        /// Refreshes every local cache of one node in parallel by BeginInvoke on one delegate per
        /// cache, then collects each result with EndInvoke. Non-empty messages are returned keyed
        /// by cache name. The node key is built with the current global runtime context, while each
        /// refresh uses its cache's own context.
        /// </summary>
        public static Hashtable RefreshNodeCaches(string node)
        {
            Hashtable errors = new Hashtable();
            Dictionary<LocalNodeConfig, Dictionary<string, CacheServerConfig>> nodeTable = _document.LocalCacheNodes;

            Dictionary<string, CacheServerConfig> localCaches = nodeTable[new LocalNodeConfig(node.ToLower(), RuntimeContext.CurrentContext)];

            if (localCaches == null)
                return null;

            ArrayList delList = new ArrayList(localCaches.Count);
            ArrayList delResList = new ArrayList(localCaches.Count);
            ArrayList cacheIdList = new ArrayList(localCaches.Count);

            //send async refresh requests
            foreach (string cacheName in localCaches.Keys)
            {
                RefreshCacheDelegate del = new RefreshCacheDelegate(RefreshNodeCache);
                //recipts
                delList.Add(del);
                //cache ids
                cacheIdList.Add(cacheName);
                IAsyncResult res = del.BeginInvoke(cacheName, node, localCaches[cacheName].RuntimeContext, null, null);
                //async results
                delResList.Add(res);                
            }

            //receive and merge the replies
            string refreshRes =null;
            // EndInvoke blocks until that refresh finishes; the loop order fixes only the order
            // results are read, not the order refreshes run.
            for (int resIndex = 0; resIndex < delResList.Count; resIndex++)
            {
                refreshRes =null;

                refreshRes = ((RefreshCacheDelegate)delList[resIndex]).EndInvoke((IAsyncResult)delResList[resIndex]);
                
                if (refreshRes.CompareTo("") != 0)
                {
                     errors.Add(cacheIdList[resIndex], refreshRes);
                }
            }

            return errors;
        }
        /// <summary>
        /// Refreshes every local cache on every node one at a time, skipping caches whose type is
        /// "client-cache". Errors are grouped per LocalNodeConfig, each group a table of cache name
        /// to message; nodes without errors are left out.
        /// </summary>
        public static Hashtable RefreshAllCaches()
        {
            Hashtable errors = new Hashtable();
            Hashtable nodeCacheErrors = null;
            Dictionary<LocalNodeConfig, Dictionary<string, CacheServerConfig>> nodeTable = _document.LocalCacheNodes;

            Dictionary<string, CacheServerConfig> localCaches;
            CacheServerConfig config;

            foreach (LocalNodeConfig nodeConfig in nodeTable.Keys)
            {
                localCaches = nodeTable[nodeConfig];
                nodeCacheErrors = new Hashtable();

                foreach (string cacheName in localCaches.Keys)
                {

                    try
                    {
                        config = FindLocalCache(cacheName, nodeConfig.IpAddress, localCaches[cacheName].RuntimeContext);
                        // Caches of this type are skipped and nothing is recorded for them.
                        if (config.CacheType == "client-cache")
                        {
                            continue;
                        }
                        RefreshCache(cacheName, nodeConfig.IpAddress, config.RuntimeContext);
                        MainFrame.SetStatusBarText("Loading...");
                    }
                    catch (Exception e)
                    {
                        nodeCacheErrors.Add(cacheName, e.Message);
                    }
                }

                if (nodeCacheErrors.Count > 0)
                    errors.Add(nodeConfig, nodeCacheErrors);
            }
            return errors;
        }

        #endregion

        #region document management
        /// <summary>
        /// Saves all settings through the document.
        /// </summary>
        public static void SaveAllSettings()
        {
            _document.SaveAllSettings();
        }

        /// <summary>
        /// Saves all settings through the document to the given file.
        /// </summary>
        public static void SaveAllSettings(string fileName)
        {
            _document.SaveAllSettings(fileName);
        }

        /// <summary>
        /// Loads the document's settings through the document.
        /// </summary>
        public static void LoadDocument()
        {
            _document.LoadDocument();
        }

        /// <summary>
        /// Loads the document's settings from the given file.
        /// </summary>
        public static void LoadDocument(string fileName)
        {
            _document.LoadDocument(fileName);
        }
        #endregion

        #region bridge management
        /// <summary>
        /// Rejects a null configuration, then adds or, with overwrite, replaces the bridge in the
        /// document only.
        /// </summary>
        public static void AddBridge(string bridgeID, BridgeConfiguration config, bool overwrite)
        {
            if (config == null)
                throw new Exception("Null value for bridge settings.");
            _document.AddBridge(bridgeID, config, overwrite);
        }
        /// <summary>
        /// Reports whether the document holds a bridge with this id.
        /// </summary>
        public static bool FindExistingBridge(string id)
        {
            return _document.FindBridge(id);
        }

        public static void RemoveBridge(string bridgeID)
        {
            // Rejects a null or empty id and removes the bridge from the document only; nodes are
            // not contacted.
            if (string.IsNullOrEmpty(bridgeID))
                throw new Exception("Null value for BridgeID.");

            _document.RemoveBridge(bridgeID);
        }

        /// <summary>  function to return a cluster that has been found with the given cluster ID.
        /// </summary>
        /// <param name="clusterID">cluster id as cluster identifier</param>
        /// <returns>CacheServerConfig</returns>
        public static CacheServerConfig FindCluster(string clusterID)
        {
            // Returns the applied copy of the cluster, as the document finds it.
            return _document.FindCluster(clusterID);
        }
        public static CacheServerConfig FindEditableCluster(string clusterID)
        {
            // Returns the editable copy of the cluster, as the document finds it.
            return _document.FindEditableCluster(clusterID);
        }
        public static CacheServerConfig FindLocalCache(string cacheID, string atNode, RtContextValue rtContext)
        {
            // Looks up the applied copy of a local cache by cache id, node and runtime context.
            return _document.FindLocalCache(cacheID, atNode, rtContext);
        }
        public static CacheServerConfig FindAnyLocalCache(string cacheID, ClientNode[] atNodes, RtContextValue rtContext)
        {
            // Returns the first local cache with this id found on any of the nodes, in array
            // order; lookups that throw are skipped, and null means none was found.
            foreach (ClientNode node in atNodes)
            {
                try
                {
                    CacheServerConfig localCache = FindLocalCache(cacheID, node.Name, rtContext);
                    if (localCache != null)
                        return localCache;
                }
                catch { }
            }
            return null;
        }
        public static CacheServerConfig FindEditableLocalCache(string cacheID, string atNode, RtContextValue rtContext)
        {
            // Looks up the editable copy of a local cache by cache id, node and runtime context.
            return _document.FindEditableLocalCache(cacheID, atNode, rtContext);
        }
        public static Dictionary<string, CacheServerConfig> FindNodeCaches(string atNode, RtContextValue rtContext)
        {
            // The node name is lower-cased to build the LocalNodeConfig key.
            return _document.LocalCacheNodes[new LocalNodeConfig(atNode.ToLower(), rtContext)];
        }

        #endregion

        #region utitlities and common functions
        /// <summary>  gets the list of node identities with the requested status
        /// </summary>
        /// <param name="clusterID">cluster whose nodes are looked up</param>
        /// <param name="status">status of the nodes to return</param>
        /// <returns> the array of node identities in the specified configuration
        /// </returns>
        public static ArrayList GetNodeNames(string clusterID, CacheStatus status, bool isServerNodes, bool useCompatible)
        {
            // Selects nodes whose status equals the requested one. useCompatible matters only for
            // Registered, where Running nodes are included too; for any other status it is
            // switched off. Example: A Stopped, B Registered, C Running; (Registered, true) gives
            // B and C, (Registered, false) gives B, (Running, true) gives C. The list follows the
            // node map's enumeration order.
            CacheServerConfig settings = _document.FindCluster(clusterID);
            CacheStatus compatible = CacheStatus.Running;

            switch (status)
            {
                case CacheStatus.Registered: compatible = CacheStatus.Running; break;
                default: useCompatible = false; break;
            }

            ArrayList list = new ArrayList();

            // A cluster without a node map yields an empty list rather than an exception.
            if (settings.Cluster.Nodes == null)
                return list;
            foreach (KeyValuePair<NodeIdentity, StatusInfo> entry in settings.Cluster.Nodes)
            {
                if (entry.Value.Status == status)
                    list.Add(entry.Key);
                else if (useCompatible && entry.Value.Status == compatible)
                    list.Add(entry.Key);
            }
            return list;
        }

        #endregion

        #region Inproc

        /// <summary>
        /// Lists the instance names of the PC_CATEGORY performance counter category on a machine
        /// and groups them by cache name. An empty machine name, a missing category or no instances
        /// gives a table whose only entry is "error_tip".
        /// </summary>
        public static Hashtable BuildInProcCacheList(string machine)
        {
            Hashtable allCaches = new Hashtable();
            string[] instanceNames = null;
            if (machine != string.Empty)
                instanceNames = GetInstanceNames(machine);
            if (instanceNames == null || instanceNames.Length < 1)
            {
                allCaches.Add("error_tip", "No inproc instance running");
                return allCaches;
            }
            return BuildTable(instanceNames);
        }

        public static string[] GetInstanceNames(string machine)
        {
            PerformanceCounterPermission permissions =
                        new PerformanceCounterPermission(
                            PerformanceCounterPermissionAccess.Browse,
                            machine,
                            PC_CATEGORY);

            // Demand throws a SecurityException when browse permission is denied, before the
            // category is touched.
            permissions.Demand();
            // Returns null when the category does not exist on the machine or when listing its
            // instances throws.
            if (PerformanceCounterCategory.Exists(PC_CATEGORY, machine))
            {
                PerformanceCounterCategory category = new PerformanceCounterCategory(PC_CATEGORY, machine);
                try
                {
                    return category.GetInstanceNames();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Groups instance names by cache. Each name is split on '-': the first piece is the cache
        /// name and the second must split on ':' into at least two pieces. Example:
        /// "cacheA-node1:7000" gives key "cacheA" with {0: "node1:7000"}. If the cache piece
        /// contains ':', the part after the first colon is added as a prefix:
        /// "cacheA:host1-node1:7000" gives key "cacheA:host1" with {0: "host1-node1:7000"}. Names
        /// failing either split are skipped.
        /// </summary>
        private static Hashtable BuildTable(string[] instances)
        {
            Hashtable masterTable = new Hashtable(1);

            foreach (string instanceName in instances)
            {
                string[] separators = instanceName.Split(new char[] { '-' });
                // Names without a '-' are skipped; pieces after the second are ignored.
                if (separators.Length < 2) continue;

                string cacheName = separators[0].Trim();
                string[] ipPort = separators[1].Trim().Split(new char[] { ':' });

                if (ipPort.Length > 1)
                {
                    Hashtable cacheTable = new Hashtable();
                    
                    if (masterTable.Contains(cacheName))
                        cacheTable = (Hashtable)(masterTable[cacheName]);
                    string[] name = cacheName.Split(new char[] { ':' });
                    string hostName = String.Empty;
                    string finalString = String.Empty;
                    if (name != null && name.Length > 1)
                        hostName = name[1];
                    if (hostName != String.Empty)
                        finalString = hostName + "-" + ipPort[0] + ":" + ipPort[1];
                    else
                        finalString = ipPort[0] + ":" + ipPort[1];
                    // Entries of one cache are keyed 0, 1, 2 and on, in the order the instances
                    // were listed.
                    cacheTable.Add(cacheTable.Count, finalString);
                    masterTable[cacheName] = cacheTable;
                }
            }
            // No usable instance leaves a table whose only entry is the "error_tip" message.
            if (masterTable.Count == 0)
                masterTable.Add("error_tip", "No inporc instance running.");
            return masterTable;
        }
        #endregion

        #region------------------- GET SERVER STATUS ----------------

        /// <summary>
        /// Queries the node's status, shows a warning if it is expired, and caches the host name
        /// for the proxy's BindIP. Failures propagate.
        /// </summary>
        public static StatusInfo GetServerStatus(string nodeName)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(nodeName, authenticationMethod);
            StatusInfo status = gardariaServer.GetCacheStatus("");
            if (status.IsExpired)
            {
                UIShell.WarningBox(null, status.Info(nodeName));
            }

            SetHostName(gardariaServer.BindIP, gardariaServer.GetLocalHostName());
            return status;
        }

        /// <summary>
        /// Runs GetBindedIPSync on a thread-pool thread through BeginInvoke, waits on the wait
        /// handle until it finishes and returns its result, so the caller still waits while the
        /// busy cursor is shown. An exception from the query is rethrown by EndInvoke.
        /// </summary>
        public static string GetBindedIPAsync(string nodeName)
        {
            using (BusyCursor waitCursor = new BusyCursor())
            {
                AsyncCallback callBack = new AsyncCallback(GetBindIPCB);
                ReturnedFromGetBindedIP del = new ReturnedFromGetBindedIP(GetBindedIPSync);
                IAsyncResult r = del.BeginInvoke(nodeName, callBack, null);
                r.AsyncWaitHandle.WaitOne();
                return del.EndInvoke(r);
            }


        }

        public static void GetBindIPCB(IAsyncResult ar)
        {
            ReturnedFromGetBindedIP del = (ReturnedFromGetBindedIP)((AsyncResult)ar).AsyncDelegate;

        }
        /// <summary>
        /// Returns the proxy's ClusterIP property for the node.
        /// </summary>
        public static string GetBindedIPSync(string nodeName)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(nodeName, authenticationMethod);
            return gardariaServer.ClusterIP;
        }

        /// <summary>
        /// Credential callback handed to every proxy built here: shows a dialog for user name,
        /// password and SSH port and fills the event arguments on OK; any other result sets Cancel.
        /// The dialog is shown without an owner window.
        /// </summary>
        public static void OnGetCredentials(Management.ServiceControl.CredentialsEventArgs credentailsArgs)
        {
            DlgUnixCredentials cred = new DlgUnixCredentials(credentailsArgs);

            if (cred.ShowDialog() == DialogResult.OK)
            {
                credentailsArgs.UserName = cred.Username;
                credentailsArgs.Password = cred.Password;
                credentailsArgs.SSHPort = cred.SSHPort;
                cred.Close();
            }
            else
            {
                credentailsArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Event-handler form of the callback; the sender is not used.
        /// </summary>
        public static void OnGetCredentials(object sender, Management.ServiceControl.CredentialsEventArgs credentailsArgs)
        {
            OnGetCredentials(credentailsArgs);
        }

        /// <summary>
        /// Returns the address reported by GetBindedIPAsync.
        /// </summary>
        public static string GetBindedIP(string nodeName)
        {
            return GetBindedIPAsync(nodeName);
        }

        /// <summary>
        /// Asks the node for its socket server port; failures propagate.
        /// </summary>
        public static int GetSocketServerPort(string nodeName)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(nodeName, authenticationMethod);

            return gardariaServer.GetSocketServerPort();
        }
        /// <summary>
        /// Asks the node's bridge service for its bridge server port.
        /// </summary>
        public static int GetBridgeServerPort(string nodeName)
        {
            BridgeService bridgeService = new BridgeService(nodeName);
            return bridgeService.GetBridgeServerPort();
        }
        /// <summary>
        /// Asks the node's bridge service for a bridge status without naming a bridge.
        /// </summary>
        public static BridgeStatus GetBridgeServerStatus(string nodeName)
        {
            BridgeService bridgeService = new BridgeService(nodeName);
            BridgeStatus bridgeStatus = bridgeService.GetBridgeStatus("");
            return bridgeStatus;
        }
        /// <summary>
        /// When the bridge runs on no node, the configured BridgeActive decides. When it runs, a
        /// node that is not running is never active, and otherwise the node's own answer decides.
        /// </summary>
        public static bool GetBridgeActiveNode(string bridgeID, string nodeName)
        {
            if (!IsBridgeRunning(bridgeID))
                return _document.GetBridgeConfiguration(bridgeID).BridgeActive == nodeName;
            else
            {
                if (!IsBridgeNodeRunning(bridgeID, nodeName))
                    return false;
                return GetBridgeCoordinatorNode(bridgeID, nodeName);
            }
        }
        public static BridgeConfiguration GetBridgeConfiguration(string bridgeID)
        {
            // Returns the document's copy of the bridge configuration.
            return _document.GetBridgeConfiguration(bridgeID);
        }
        public static BridgeConfiguration GetBridgeConfiguration(string bridgeID, string nodeName)
        {
            // Fetches the configuration as held by the node, under a busy cursor; the document is
            // not changed.
            using (BusyCursor waitCursor = new BusyCursor())
            {
                BridgeService bridgeService = new BridgeService(nodeName);
                return bridgeService.GetBridgeConfiguration(bridgeID);
            }
        }
        #endregion

        /// <summary>
        /// Signature of RefreshNodeCache, so RefreshNodeCaches can start it with BeginInvoke.
        /// </summary>
        private delegate string RefreshCacheDelegate(string cacheName, string node, RtContextValue rtContext);

        /// <summary>
        /// Signature of GetBindedIPSync, used by GetBindedIPAsync and GetBindIPCB.
        /// </summary>
        public delegate string ReturnedFromGetBindedIP(string name);
        #region Health Check Related routines
        /// <summary>
        /// Builds one NodeStatistics per cluster node. Where the cache runs, the node lists the
        /// other members it sees, and serverNodesCount grows by one, or by two when the statistics
        /// class is "partitioned-replicas-server". A second pass labels running nodes by peers seen
        /// against serverNodesCount minus one. Example: three plain running nodes give 3; a node
        /// seeing 2 peers is "Fully connected", one seeing 1 is "Partially connected". Returns null
        /// when the lookup throws.
        /// </summary>
        public static ArrayList GetHealthStatistics(string ClusterID)
        {
            String clusterID = ClusterID;
            ArrayList nodeStatistics = new ArrayList();
            int serverNodesCount =0;
            bool isRunningCaches = true;
            CacheServerConfig settings = null;
            
            using (BusyCursor cursor = new BusyCursor())
            {
                try
                {
                    settings = _document.FindCluster(clusterID);
                }
                catch (Exception)
                {
                    return null;
                }
                Alachisoft.GardaRia.ManagerApp.Data.CacheIdentification ids =
                    new Alachisoft.GardaRia.ManagerApp.Data.ClusterIdentification(settings);

                foreach (NodeIdentity nodeID in settings.Cluster.NodeIdentities)
                {
                    Alachisoft.GardaRia.ManagerApp.UI.NodeStatistics node = new Alachisoft.GardaRia.ManagerApp.UI.NodeStatistics();

                    try
                    {
                        node._nodeName = nodeID.NodeName;
                        CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                        GardaRiaService gardariaServer = new GardaRiaService(nodeID.NodeName, authenticationMethod);
                        // A node whose cache is not running is marked "Cache stopped" and adds
                        // nothing to the count.
                        if (gardariaServer.IsCacheRunning(ids.Id))
                        {

                            Alachisoft.GardaRia.Caching.Statistics.CacheStatistics stats = gardariaServer.GetCacheStatistics(ids.Id);
                            Alachisoft.GardaRia.Caching.Statistics.ClusterCacheStatistics cStat = stats as Alachisoft.GardaRia.Caching.Statistics.ClusterCacheStatistics;
                            foreach (Alachisoft.GardaRia.Caching.Statistics.NodeInfo id in cStat.Nodes)
                            {
                                // The local node is left out, so only peers are counted.
                                if(!cStat.LocalNode.Address.Equals(id.Address))
                                    node._subNodesConnected.Add(id.Address.IpAddress.ToString());
                            }
                            node._status = "Running";

                            if (stats.ClassName == "partitioned-replicas-server")
                                serverNodesCount += 2;
                            else serverNodesCount++;
                        }
                        else node._status = "Cache stopped";
                    }
                    catch (Exception)
                    {
                        // Any failure while querying the node is shown as the service not running.
                        node._status = "Cache service not running";
                    }
                    nodeStatistics.Add(node);
                }

                for (int i = 0; i < nodeStatistics.Count; i++)
                {
                    Alachisoft.GardaRia.ManagerApp.UI.NodeStatistics nodeInfo = (Alachisoft.GardaRia.ManagerApp.UI.NodeStatistics)nodeStatistics[i];
                    // Only nodes still marked "Running" are relabelled; a node seeing more peers
                    // than expected keeps "Running".
                    if (nodeInfo._status == "Running")
                    {
                        if (nodeInfo._subNodesConnected.Count == serverNodesCount - 1)
                            nodeInfo._status = "Fully connected";
                        else if (nodeInfo._subNodesConnected.Count < serverNodesCount - 1)
                            nodeInfo._status = "Partially connected";
                    }
                }
            }
            return nodeStatistics;
        }
        #endregion

        #region brought for local processing

        /// <summary>
        /// Asks the node for the caches running on it; failures propagate.
        /// </summary>
        internal static ArrayList RunningCaches(string node)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
            return gardariaServer.GetRunningCaches();
        }

        /// <summary>
        /// Asks the node for its network interfaces; failures propagate.
        /// </summary>
        internal static Hashtable DetectNICs(string node)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
            return gardariaServer.DetectNICs();
        }

        /// <summary>
        /// Sends the binding table to the node; failures propagate.
        /// </summary>
        internal static void BindToIP(string node, Hashtable bindTable)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
            gardariaServer.BindToIP(bindTable);
        }

        /// <summary>
        /// Returns the node's bound addresses keyed by channel; GetPrioritizedServerListForClient
        /// reads the TCP entry.
        /// </summary>
        internal static Hashtable BindedIp(string node)
        {
            CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
            GardaRiaService gardariaServer = new GardaRiaService(node, authenticationMethod);
            return gardariaServer.BindedIp();
        }

        #region--------------Client Configuration----------- 

        internal static Management.ClientConfiguration.Dom.ClientConfiguration FindEditableClientNodeConfiguration(string clusterId, string clientNode, RtContextValue clientRuntimeContext)
        {
            // Looks up the editable client configuration by cluster, node and runtime context in
            // the document.
            return _document.FindEditableClientNodeConfiguration(clusterId, clientNode, clientRuntimeContext);
        }

        /// <summary>
        /// For "local-cache", sends the file to that one node, skipped when no node is given, and
        /// returns null. For any other type, cacheName is treated as a cluster id and the file is
        /// copied through ClusterManager to nodes marked Registered only, since useCompatible is
        /// false, returning the per-node failures. InProc clusters return null.
        /// </summary>
        internal static Dictionary<string, Exception> CopyAsmbilies(string atNode, string cacheName, string type, string fileName, byte[] data)
        {


            if (type == "local-cache")
            {
                if (!String.IsNullOrEmpty(atNode))
                {
                    CredentialsMethod authenticationMethod = new CredentialsMethod(OnGetCredentials);
                    GardaRiaService gardariaServer = new GardaRiaService(atNode, authenticationMethod);
                    gardariaServer.CopyAssemblies(cacheName,fileName, data);
                }

                return null;
            }
            else
            {
                try
                {
                    ClusterManager manager =
                    new ClusterManager();
                    CacheServerConfig settings = _document.FindCluster(cacheName);
                    if (settings != null && settings.InProc) return null;
                    ClusterIdentification cacheIdentification = new ClusterIdentification(settings);

                    Dictionary<NodeIdentity, StatusInfo> nodes = settings.Cluster.Nodes;
                    ArrayList nodeNames = GetNodeNames(cacheName, CacheStatus.Registered, true, false);
                    return manager.CopyAssemblies(cacheIdentification, nodeNames, fileName, data);

                }
                catch (Exception)
                {

                    throw;
                }
            }
        }
        #endregion

        #endregion

        #region ----- set status common functions ------

        /// <summary>
        /// a common routine to set the status of cache.
        /// </summary>
        /// <param name="nodes">hastable of nodes whose status need to be set.</param>
        /// <param name="nodeNames">all the node names to be set with a specific status.</param>
        /// <param name="status">the status to be set</param>
        private static void SetNodesStatus(Dictionary<NodeIdentity, StatusInfo> nodes, ICollection nodeNames, StatusInfo status)
        {
            // Assigns the same StatusInfo instance to each listed node that is already in the map;
            // names not in the map are ignored, and a null map or list does nothing. Items in
            // nodeNames are cast to NodeIdentity, so they must be identities.
            if (nodes == null) return;
            if (nodeNames == null) return;
            IEnumerator ie = nodeNames.GetEnumerator();
            while (ie.MoveNext())
            {
                if (nodes.ContainsKey((NodeIdentity)ie.Current))
                {
                    nodes[(NodeIdentity)ie.Current] = status;
                }
            }
        }
        #endregion
    }
}
