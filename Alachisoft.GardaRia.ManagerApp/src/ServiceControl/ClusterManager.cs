/*
 * Drives cache operations across a set of cluster nodes from the management UI: checking status,
 * registering and unregistering, applying configuration, starting, stopping, clearing, copying
 * assemblies and reading configuration. Most public methods hand each node to a private per-node
 * worker through asynchronous delegate calls, then gather each worker's returned exception into a
 * table keyed by the node item. An empty table means every node succeeded, and null means no nodes
 * were given. Each worker opens a GardaRiaService for the node name and returns any failure
 * instead of throwing it. Workers that hit a SecurityException show a modal credentials dialog,
 * retry once with what the user typed, and store those credentials only after the retry succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Alachisoft.GardaRia.Management;
using Security = Alachisoft.GardaRia.Management.Security;
using Alachisoft.GardaRia.Management.ServiceControl;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;

using Alachisoft.GardaRia.Config;

namespace Alachisoft.GardaRia.ManagerApp.ServiceControl
{
    /// <summary>
    /// GardaRia service controller for any node.
    /// </summary>
    internal class ClusterManager
    {
        /// <summary>
        /// Static, so one lock is shared by every ClusterManager instance and registrations made
        /// from different instances are also serialized.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Creates new instance
        /// </summary>
        public ClusterManager()
        {
        }
        /// <summary>
        /// Returns the nodes on which the cache is not running.
        /// </summary>
        public Hashtable IsClusterRunning(ClusterIdentification ci, List<NodeIdentity> nodes, IWin32Window owner)
        {
            // Null or empty input returns null rather than an empty table, so callers must check
            // for null before reading the result.
            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            Hashtable result = new Hashtable();

            // The delegate and async-result lists are filled in the same order as nodes, so index
            // i in all three refers to the same node when results are collected.
            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            ArrayList asyncResults = new ArrayList(nodes.Count);

            for (int i = 0; i < nodes.Count; i++)
            {
                CacheDelegate start = new CacheDelegate(IsCacheRunning);
                aysncDelegates.Add(start);
                // Each node's check runs on its own delegate call, so all nodes are queried at the
                // same time rather than one after another.
                IAsyncResult result1 = start.BeginInvoke(ci, nodes[i].NodeName, false, false, null, null, owner);
                asyncResults.Add(result1);
            }
            Exception ex = null;

            // EndInvoke blocks until that node's call finishes, so this loop returns only after
            // every node has answered or failed.
            for (int i = 0; i < asyncResults.Count; i++)
            {
                ex = ((CacheDelegate)aysncDelegates[i]).
                    EndInvoke((IAsyncResult)asyncResults[i]);
                if (ex != null)
                {
                    // Only failing nodes are added, so a cluster running on every node yields an
                    // empty table.
                    result.Add(nodes[i], ex);
                }
            }
            return result;
        }
        /// <summary>
        /// Shared signature for the per-node status, unregister, start and stop workers. Workers
        /// that have no use for the graceful-down or server-only flags still accept them so that
        /// one delegate type fits them all.
        /// </summary>
        private delegate Exception CacheDelegate(CacheIdentification ci, string cacheID, bool isGracefulDown, bool removeServerOnly, IWin32Window owner);
        /// <summary>
        /// Returns if the cache is running.
        /// </summary>
        /// <param name="node">Node where to check.</param>
        public Exception IsCacheRunning(CacheIdentification ci, string node, bool isGracefulDown, bool removeServerOnly, IWin32Window owner)
        {
            // Null means the cache is running on the node. Any other result is a reason it is not.
            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                StatusInfo sInfo = ncs.GetCacheStatus(ci);
                // Any status other than Running, for example stopped or still initializing, is
                // reported as an exception with an empty message.
                if (sInfo.Status != CacheStatus.Running)
                    ex = new Exception("");
            }
            catch (Exception e)
            {
                // Connection or service failures are wrapped with an "Error:" message and keep the
                // original exception as the inner exception, so callers can tell them apart from
                // the plain not-running case.
                e = new Exception("Error:", e);
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Applies the cache configuration on the given nodes.
        /// </summary>
        public Hashtable ApplyCacheConfiguration(ClusterIdentification ci, string props, ArrayList nodes, bool hotApply)
        {
            // Forwards null credentials to the overload that accepts them.
            return ApplyCacheConfiguration(ci, props, nodes, null, null, hotApply);
        }

        /// <summary>
        /// Applies the cache configuration on the given nodes.
        /// </summary>
        public Hashtable ApplyCacheConfiguration(ClusterIdentification ci, string props, ArrayList nodes, string userId, string password, bool hotApply)
        {
            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            ArrayList asyncResults = new ArrayList(nodes.Count);
            Hashtable result = new Hashtable();
            for (int i = 0; i < nodes.Count; i++)
            {
                // Binds to the four-argument private ApplyCacheConfiguration. The delegate's
                // parameter types decide which overload is chosen.
                UpdateCacheDelegate disc = new UpdateCacheDelegate(ApplyCacheConfiguration);
                aysncDelegates.Add(disc);
                // Each node receives the same props string and hotApply flag, and all nodes are
                // updated at the same time.
                IAsyncResult result1 = disc.BeginInvoke(ci, props, (string)nodes[i], hotApply, null, null);
                asyncResults.Add(result1);
            }
            Exception ex = null;
            for (int i = 0; i < asyncResults.Count; i++)
            {
                ex = ((UpdateCacheDelegate)aysncDelegates[i]).EndInvoke((System.IAsyncResult)asyncResults[i]);

                if (ex != null)
                {

                    // The table holds only nodes whose update failed or threw, keyed by the node
                    // item from the input list.
                    result.Add(nodes[i], ex);
                }
            }

            return result;
        }
        private delegate Exception UpdateCacheDelegate(CacheIdentification ci, string node, string props, bool hotApply);

        private Exception ApplyCacheConfiguration(CacheIdentification ci, string props, string node, bool hotApply)
        {
            // Forwards null credentials to the six-argument worker.
            return ApplyCacheConfiguration(ci, props, node, null, null, hotApply);
        }

        /// <summary>
        /// Applies the cache configuration on the given node.
        /// </summary>
        private Exception ApplyCacheConfiguration(CacheIdentification ci, string props, string node, string userId, string password, bool hotApply)
        {
            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                // A false return from the service is turned into an exception so it is reported
                // the same way as a thrown error.
                if (!ncs.ApplyCacheConfiguration(ci, props, hotApply))
                {
                    throw new Exception("Failed to update configuration.");
                }
            }
            catch (Exception e)
            {
                // Both the false-return case and service exceptions end up here and are returned
                // as the node's error.
                ex = e;
            }
                return ex;
        }

        /// <summary>
        /// Registers the cache with given settings on the given nodes.
        /// </summary>
        /// <param name="settings"></param>
        public Hashtable RegisterCluster(ClusterIdentification ci, CacheServerConfig settings, List<NodeIdentity> nodes, bool overwrite, IWin32Window owner)
        {
            // Forwards null credentials. overwrite decides whether an existing registration on a
            // node may be replaced.
            return RegisterCluster(ci, settings, nodes, overwrite, null, null, owner);
        }

        /// <summary>
        /// Registers the cache with given settings on the given nodes.
        /// </summary>
        public Hashtable RegisterCluster(ClusterIdentification ci, CacheServerConfig settings, List<NodeIdentity> nodes, bool overwrite, String userId, String password, IWin32Window owner)
        {
       

            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            ArrayList aysncDelegates = new ArrayList();
            ArrayList asyncResults = new ArrayList();
            Hashtable result = new Hashtable();
            for (int i = 0; i < nodes.Count; i++)
            {
                // Each node is registered under its own partition ID, taken from its NodeIdentity.
                RegisterCacheDelegate disc = new RegisterCacheDelegate(RegisterCache);
                aysncDelegates.Add(disc);
                NodeIdentity node = nodes[i];
                // The calls start together, but RegisterCache takes the shared lock, so the
                // registrations themselves run one at a time.
                IAsyncResult result1 = disc.BeginInvoke(ci, settings, node.NodeName, node.PartitionId, overwrite, null, null, owner);
                asyncResults.Add(result1);
            }
            Exception ex = null;
            for (int i = 0; i < asyncResults.Count; i++)
            {
                ex = ((RegisterCacheDelegate)aysncDelegates[i]).
                    EndInvoke((System.IAsyncResult)asyncResults[i]);
                if (ex != null)
                {
                    // Keyed by the NodeIdentity object, so callers look up failures with the same
                    // items they passed in.
                    result.Add(nodes[i], ex);
                }
            }
            return result;
        }
        /// <summary>
        /// Carries the partition ID and overwrite flag in addition to the common arguments, so it
        /// needs its own delegate type.
        /// </summary>
        private delegate Exception RegisterCacheDelegate(CacheIdentification ci, CacheServerConfig cacheProps, string node, string partId, bool overwrite, IWin32Window owner);

        /// <summary>
        /// Registers the cache with given settings on given node.
        /// </summary>
        /// <param name="node"></param>
        private Exception RegisterCache(CacheIdentification ci, CacheServerConfig settings, string node, string partId, bool overwrite, IWin32Window owner)
        {
            // Holding the lock covers both setting the runtime context and any credentials dialog.
            // Without it, concurrent registrations could overwrite each other's context and show
            // several dialogs at once.
            lock (lockObject)
            {

                Exception ex = null;

                try
                {

                    // Sets the runtime context from the settings through a static property before
                    // the service is created. This is why the body runs under the static lock.
                    Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext = settings.RuntimeContext;

                    // The service receives AppManager.OnGetCredentials as a callback for
                    // credential requests.
                    Action<CredentialsEventArgs> handler = new Action<CredentialsEventArgs>(AppManager.OnGetCredentials);
                    GardaRiaService ncs = new GardaRiaService(node, handler);
                    try
                    {
                        // The first attempt uses no credentials. A false return means the service
                        // declined to register, and it is reported as "Already registered."
                        if (!ncs.RegisterCache(ci, settings, partId, overwrite, false, null, null))
                        {
                            throw new Exception("Already registered.");
                        }
                    }
                    catch (SecurityException ee)
                    {
                        // On a SecurityException the user is asked for Windows credentials for
                        // this node, and the dialog blocks until it closes.
                        DlgUserNamePassword dlg = ProvideWindowsCredentials(node, owner);
                        if (dlg.result == DialogResult.OK)
                        {
                            if (!ncs.RegisterCache(ci, settings, partId, overwrite, false, dlg.UserName, dlg.Password))
                            {
                                throw new Exception("Already registered.");
                            }
                            // Reached only if the retry returned true. A failing retry throws
                            // first, so the stored credentials are never updated with ones that
                            // did not work.
                            Security.UpdateCredentials(dlg.UserName, dlg.Password);
                        }
                        else
                            throw ee;
                    }
                }
                catch (System.Exception e)
                {
                    

                    // Failures, including a cancelled credentials dialog that rethrows the
                    // original SecurityException, become this node's return value.
                    ex = e;
                }
                return ex;
            }
        }

        /// <summary>
        /// Unregisters the cluster from given nodes.
        /// </summary>      
        public Hashtable UnRegisterCluster(ClusterIdentification ci, ArrayList nodes, IWin32Window owner)
        {
            // Forwards null credentials.
            return UnRegisterCluster(ci, nodes, null, null, owner);
        }

        /// <summary>
        /// Unregisters the cluster from given nodes.
        /// </summary>
        public Hashtable UnRegisterCluster(ClusterIdentification ci, ArrayList nodes, String userId, String password, IWin32Window owner)
        {
        

            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            ArrayList asyncResults = new ArrayList(nodes.Count);
            Hashtable result = new Hashtable();
            for (int i = 0; i < nodes.Count; i++)
            {
                // UnRegisterCache fits CacheDelegate. The two false arguments become
                // isGracefulDown and removeServerOnly.
                CacheDelegate disc = new CacheDelegate(UnRegisterCache);
                aysncDelegates.Add(disc);
                IAsyncResult result1 = disc.BeginInvoke(ci, ((NodeIdentity)nodes[i]).NodeName, false, false, null, null, owner);
                asyncResults.Add(result1);
            }
            Exception ex = null;
            for (int i = 0; i < asyncResults.Count; i++)
            {
                ex = ((CacheDelegate)aysncDelegates[i]).
                    EndInvoke((System.IAsyncResult)asyncResults[i]);
                if (ex != null)
                {

                    // Only nodes whose unregistration failed appear in the returned table.
                    result.Add(nodes[i], ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Unregisters the cache from given node.
        /// </summary>
        /// <param name="node"></param>
        private Exception UnRegisterCache(CacheIdentification ci, string node, bool isGracefulDown, bool removeServerOnly, IWin32Window owner)
        {
            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                try
                {
                    // Passes through the isGracefulDown and removeServerOnly flags and first tries
                    // without credentials.
                    ncs.UnRegisterCache(ci, isGracefulDown, removeServerOnly, null, null);
                }
                catch (SecurityException ee)
                {
                    DlgUserNamePassword dlg = ProvideWindowsCredentials(node, owner);
                    if (dlg.result == DialogResult.OK)
                    {
                        // Retries once with the credentials from the dialog. If this call throws,
                        // the credentials are not stored and the outer catch returns the error.
                        ncs.UnRegisterCache(ci, isGracefulDown, removeServerOnly, dlg.UserName, dlg.Password);
                        Security.UpdateCredentials(dlg.UserName, dlg.Password);
                    }
                    else
                        throw ee;
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Starts the cache on given node.
        /// </summary>
        /// <param name="nodes"></param>
        public Hashtable StartCluster(ClusterIdentification ci, ArrayList nodes, IWin32Window owner)
        {
            // Forwards null credentials.
            return StartCluster(ci, nodes, null, null, owner);
        }

        /// <summary>
        /// Starts the cache on given node.
        /// </summary>
        /// <param name="nodes"></param>
        public Hashtable StartCluster(ClusterIdentification ci, ArrayList nodes, String userId, String password, IWin32Window owner)
        {
         

            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            ArrayList asyncResults = new ArrayList(nodes.Count);
            Hashtable result = new Hashtable();
            for (int i = 0; i < nodes.Count; i++)
            {
                // Binds to the five-argument StartCache, which CacheDelegate's parameter list
                // selects. The first false is passed as twoPhaseInitialization, so each node
                // starts in a single phase.
                CacheDelegate disc = new CacheDelegate(StartCache);
                aysncDelegates.Add(disc);

                IAsyncResult result1 = disc.BeginInvoke(ci, ((NodeIdentity)nodes[i]).NodeName, false, false, null, null, owner);
                // Waiting here before starting the next node means nodes are started one after
                // another in list order, not at the same time. EndInvoke below then only collects
                // results that are already finished.
                result1.AsyncWaitHandle.WaitOne();
                asyncResults.Add(result1);
            }
            Exception ex = null;
            for (int i = 0; i < asyncResults.Count; i++)
            {
                ex = ((CacheDelegate)aysncDelegates[i]).
                    EndInvoke((System.IAsyncResult)asyncResults[i]);
                if (ex != null)
                {
                    // Only nodes that failed to start are added.
                    result.Add(nodes[i], ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Starts the cluster on given nodes synchronously
        /// </summary>
        public Hashtable StartClusterSynchronous(ClusterIdentification ci, ArrayList nodes, IWin32Window owner)
        {
            // Forwards null credentials.
            return StartClusterSynchronous(ci, nodes, null, null, owner);
        }

        /// <summary>
        /// Starts the cluster on given nodes synchronously
        /// </summary>
        public Hashtable StartClusterSynchronous(ClusterIdentification ci, ArrayList nodes, String userId, String password, IWin32Window owner)
        {
            // Starts the cluster in two passes on the calling thread. The first pass runs phase 1
            // on every node, and the second runs phase 2 only on nodes that passed phase 1.
            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            Hashtable exceptions = new Hashtable();
            Exception ex = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                // twoPhaseInitialization is true here, so each node stops after its first phase
                // until StartCachePhase2 is called for it.
                ex = StartCache(ci, ((NodeIdentity)nodes[i]).NodeName, true, false, owner);
                if (ex != null)
                {
                    exceptions.Add(nodes[i], ex);
                }
            }

            for (int i = 0; i < nodes.Count; i++)
            {
                // Skipping nodes that failed phase 1 also keeps the same key from being added
                // twice to exceptions.
                if (exceptions.Contains(nodes[i]))
                    continue;

                ex = StartCachePhase2(ci, ((NodeIdentity)nodes[i]).NodeName);
                // For the "partitioned-replicas-server" topology, the code waits two seconds after
                // each node's phase 2, whether it succeeded or not. With three nodes this adds
                // about six seconds.
                if (ci.Topology == "partitioned-replicas-server")
                {
                    System.Threading.Thread.Sleep(2000);
                }
                if (ex != null)
                {
                    exceptions.Add(nodes[i], ex);
                }
            }

            // Holds failures from both passes. A node that failed phase 2 appears with its phase 2
            // error.
            return exceptions;
        }


        /// <summary>
        /// Starts the cluster on given nodes synchronously
        /// </summary>
        public Hashtable StartClusterSynchronous(ClusterIdentification ci, string partId, ArrayList nodes, String userId, String password, IWin32Window owner)
        {
            // Starts only the nodes whose partition ID matches partId, in list order on the
            // calling thread.
            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            Hashtable exceptions = new Hashtable();
            Exception ex = null;


            for (int i = 0; i < nodes.Count; i++)
            {
                // Partition IDs are compared without regard to case, so "P1" matches "p1". A null
                // partId or null node partition ID would throw here.
                if (((NodeIdentity)nodes[i]).PartitionId.ToLower() == partId.ToLower())
                {
                    // Uses the four-argument StartCache, which always starts with
                    // twoPhaseInitialization false. The false passed here is its isGracefulDown
                    // argument.
                    ex = StartCache(ci, ((NodeIdentity)nodes[i]).NodeName, false, owner);

                    if (ex != null)
                    {
                        exceptions.Add(nodes[i], ex);
                    }
                }
            }




            // Nodes in other partitions never appear in this table.
            return exceptions;
        }

        /// <summary>
        /// Sends the same file buffer to each node under the cache's Id. Unlike the other methods,
        /// the result has an entry for every node, with null meaning success.
        /// </summary>
        public Dictionary<string, Exception> CopyAssemblies(ClusterIdentification ci, ArrayList nodes, string fileName, byte[] buffer)
        {
            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;

            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            Dictionary<string, Exception> exceptions = new Dictionary<string, Exception>();

            for (int i = 0; i < nodes.Count; i++)
            {
                // The delegate is only stored in the list. The copy below runs directly on the
                // calling thread, one node at a time.
                CopyAssembliesDelegate disc = new CopyAssembliesDelegate(CopyAssembliesToNodes);
                aysncDelegates.Add(disc);

                String node = ((NodeIdentity)nodes[i]).NodeName;

                // Keyed by node name, so a name that appears twice in nodes makes Add throw an
                // ArgumentException after the first copy to that node.
                exceptions.Add(node, CopyAssembliesToNodes(ci.Id, node, fileName, buffer));
            }

            return exceptions;

        }

        private Exception CopyAssembliesToNodes(string cacheName, string node, string fileName, byte[] buffer)
        {
            Exception ex = null;
            GardaRiaService ncs = null;

            try
            {
                ncs = new GardaRiaService(node);
                // Keeps the runtime from running a finalizer for this service object.
                System.GC.SuppressFinalize(ncs);
                // Any failure from the copy, including creating the service, is returned as the
                // node's error.
                ncs.CopyAssemblies(cacheName, fileName, buffer);
            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Four-argument start worker: always asks the service for a single-phase start.
        /// isGracefulDown is accepted but not passed on.
        /// </summary>
        private Exception StartCache(CacheIdentification ci, string node, bool isGracefulDown, IWin32Window owner)
        {
            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                try
                {
                    ncs.StartCache(ci, false, null, null);
                }
                catch (SecurityException ee)
                {
                    // Same credentials pattern as the other workers: ask the user, retry once,
                    // store the credentials only if the retry succeeds, and rethrow the original
                    // SecurityException when the dialog is cancelled.
                    DlgUserNamePassword dlg = ProvideWindowsCredentials(node, owner);
                    if (dlg.result == DialogResult.OK)
                    {
                        ncs.StartCache(ci, false, dlg.UserName, dlg.Password);
                        Security.UpdateCredentials(dlg.UserName, dlg.Password);
                    }
                    else
                        throw ee;
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Five-argument start worker: passes twoPhaseInitialization through to the service. The
        /// synchronous start calls it with true for phase 1, and StartCluster calls it with false.
        /// </summary>
        private Exception StartCache(CacheIdentification ci, string node, bool twoPhaseInitialization, bool isGracefulDown, IWin32Window owner)
        {
            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                try
                {
                    // The first attempt uses no credentials.
                    ncs.StartCache(ci, twoPhaseInitialization, null, null);
                }
                catch (SecurityException ee)
                {
                    DlgUserNamePassword dlg = ProvideWindowsCredentials(node, owner);
                    if (dlg.result == DialogResult.OK)
                    {
                        ncs.StartCache(ci, twoPhaseInitialization, dlg.UserName, dlg.Password);
                        Security.UpdateCredentials(dlg.UserName, dlg.Password);
                    }
                    else
                        throw ee;
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Completes a start that began with twoPhaseInitialization true. No credentials prompt is
        /// made here, so a SecurityException is returned like any other error.
        /// </summary>
        private Exception StartCachePhase2(CacheIdentification ci, string node)
        {

            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                ncs.StartCachePhase2(ci);

            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Stops the cache on given nodes.
        /// </summary>
        /// <param name="nodes"></param>
        public Hashtable StopCluster(ClusterIdentification ci, ArrayList nodes, bool isGracefulDown, IWin32Window owner)
        {
            // Forwards null credentials. isGracefulDown is passed through to every node.
            return StopCluster(ci, nodes, null, null, isGracefulDown, owner);
        }

        /// <summary>
        /// Stops the cache on given nodes.
        /// </summary>
        /// <param name="nodes"></param>
        public Hashtable StopCluster(ClusterIdentification ci, ArrayList nodes, String userId, String password, bool isGracefulDown, IWin32Window owner)
        {
         

            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            ArrayList asyncResults = new ArrayList(nodes.Count);
            Hashtable result = new Hashtable();
            for (int i = 0; i < nodes.Count; i++)
            {
                // All nodes are stopped at the same time through StopCache.
                CacheDelegate disc = new CacheDelegate(StopCache);
                aysncDelegates.Add(disc);

                // removeServerOnly is false. StopCache accepts it only to fit CacheDelegate and
                // does not use it.
                IAsyncResult result1 = disc.BeginInvoke(ci, ((NodeIdentity)nodes[i]).NodeName, isGracefulDown, false, null, null,owner);
                asyncResults.Add(result1);
            }
            Exception ex = null;
            for (int i = 0; i < asyncResults.Count; i++)
            {
                ex = ((CacheDelegate)aysncDelegates[i]).
                    EndInvoke((System.IAsyncResult)asyncResults[i]);
                if (ex != null)
                {
                    // Only nodes that failed to stop are added.
                    result.Add(nodes[i], ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Stops the cache on given node.
        /// </summary>
        /// <param name="node"></param>
        private Exception StopCache(CacheIdentification ci, string node, bool isGracefulDown, bool removeServerOnly, IWin32Window owner)
        {
            Exception ex = null;
             
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                try
                {
                    // isGracefulDown is passed to the service unchanged. The first attempt uses no
                    // credentials.
                    ncs.StopCache(ci, isGracefulDown, null, null);
                }
                catch (SecurityException ee)
                {
                    DlgUserNamePassword dlg = ProvideWindowsCredentials(node, owner);
                    if (dlg.result == DialogResult.OK)
                    {
                        // Retries once with the credentials from the dialog, and stores them only
                        // if this call returns without throwing.
                        ncs.StopCache(ci, isGracefulDown, dlg.UserName, dlg.Password);
                        Security.UpdateCredentials(dlg.UserName, dlg.Password);
                    }
                    else
                        throw ee;
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// Clears the cache cluster of all the data and resets the stats.
        /// </summary>
        public Hashtable ResetCluster(ClusterIdentification ci, ArrayList nodes)
        {
            // Clearing one node is treated as enough for the whole cluster, so this stops at the
            // first node that succeeds.
            if (nodes == null) return null;
            if (nodes.Count <= 0) return null;
            Hashtable result = new Hashtable();
            ArrayList aysncDelegates = new ArrayList(nodes.Count);
            ArrayList asyncResults = new ArrayList(nodes.Count);
            // Topology is compared in lower case, so "Mirror-Server" also takes this path.
            if (ci.Topology.ToLower() == "mirror-server")
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    GardaRiaService ncs = new GardaRiaService(((NodeIdentity)nodes[i]).NodeName);

                    // Only the node reporting itself as coordinator is cleared. A status query
                    // that throws here is not caught and leaves this method.
                    if (ncs.GetCacheStatus(ci).IsCoordinator)
                    {
                        // The result of ResetCache is ignored on this path, so a mirror topology
                        // always returns an empty table unless the status query throws.
                        ResetCache(ci, ((NodeIdentity)nodes[i]).NodeName);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Nodes are tried in list order until one clears successfully.
                    Exception e = ResetCache(ci, ((NodeIdentity)nodes[i]).NodeName);
                    if (e == null)
                    {
                        // One success discards the errors of earlier nodes. For example, if node A
                        // fails and node B succeeds, the result is empty. If A, B and C all fail,
                        // the result holds all three errors.
                        result.Clear();
                        break;
                    }
                    else
                        result.Add(nodes[i], e);
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the cache of all the data and resets the stats.
        /// </summary>
        /// <param name="node"></param>
        private Exception ResetCache(CacheIdentification ci, string node)
        {
            Exception ex = null;
            try
            {
                GardaRiaService ncs = new GardaRiaService(node);
                // A node where the cache is not running is skipped without error and counts as a
                // success.
                if (ncs.IsCacheRunning(ci.Id))
                {
                    ncs.ClearCache(ci.Id);
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            return ex;
        }

        /// <summary>
        /// This function is call to re-register the cluster forcefully overriden all already registered 
        /// configuration.
        /// </summary>
        public Hashtable ApplyConfiguration(ClusterIdentification ci, CacheServerConfig settings, List<NodeIdentity> nodes, String userId, String password, IWin32Window owner)
        {
            // overwrite is always true here, so existing registrations on the nodes are replaced.
            return RegisterCluster(ci, settings, nodes, true, userId, password, owner);
        }

        public Hashtable ApplyConfiguration(ClusterIdentification ci, CacheServerConfig settings, List<NodeIdentity> nodes, IWin32Window owner)
        {
            // Same as the overload above, without credentials.
            return RegisterCluster(ci, settings, nodes, true, owner);
        }


        /// <summary>
        /// Get the cluster configuration..
        /// </summary>
        /// <param name="nodes"></param>
        public CacheServerConfig GetConfiguration(ClusterIdentification ci, List<NodeIdentity> nodes)
        {
            // Tries nodes in order and returns the first configuration read successfully. Later
            // nodes are not contacted once one succeeds.
            if (nodes == null || nodes.Count <= 0) return null;
            CacheServerConfig settings = null;

            String ex = "";
            int nodeCnt = 0;
            while (nodeCnt < nodes.Count)
            {
                try
                {
                    String node = nodes[nodeCnt].NodeName;
                    GardaRiaService ncs = new GardaRiaService(node);
                    // A null configuration returned without an exception is still returned as the
                    // result.
                    settings = ncs.GetCacheConfiguration((CacheIdentification)ci);
                    return settings;
                }
                catch (Exception e)
                {
                    // Records one line per failing node, using the NodeIdentity's string form.
                    // With two nodes where A fails and B succeeds, B's settings are returned and
                    // A's error is discarded.
                    ex += nodes[nodeCnt] + ": " + e.Message + "\r\n";
                    nodeCnt++;
                    continue;
                }
            }
            // Reached only when every node failed. The message lists each node's error on its own
            // line.
            throw new Exception(ex);
        }

        /// <summary>
        /// Returns the cache configuration for the given cache on all the given nodes.
        /// </summary>
        public Hashtable GetConfigurationFromAllNodes(ClusterIdentification ci, ArrayList nodes)
        {
            // Reads each node's configuration in list order and keys it by the node item. Nodes
            // returning null are left out.
            Hashtable settings = new Hashtable();
            CacheServerConfig csasp;
            String ex = "";
            for (int i = 0; i < nodes.Count; i++)
            {
                try
                {
                    GardaRiaService ncs = new GardaRiaService(((NodeIdentity)nodes[i]).NodeName);
                    csasp = ncs.GetCacheConfiguration((CacheIdentification)ci);
                    if (csasp != null)
                    {
                        settings.Add(nodes[i], csasp);
                    }
                }
                catch (Exception e)
                {
                    // The first failing node ends the whole call, so the message holds only that
                    // node's error and configurations already read are discarded.
                    ex += nodes[i] + ": " + e.Message + "\r\n";
                    throw new Exception(ex);
                }
            }
            return settings;
        }
        /// <summary>
        /// Shows a modal credentials dialog for the node, owned by the given window. The caller
        /// reads result, UserName and Password from the returned dialog after it closes.
        /// </summary>
        private static DlgUserNamePassword ProvideWindowsCredentials(string nodeID, IWin32Window owner)
        {
            DlgUserNamePassword dlg = new DlgUserNamePassword(nodeID);
            dlg.Label.Text = "This operation requires administrative rights";
            dlg.ShowDialog(owner);
            return dlg;
        }

        /// <summary>
        /// Declared for the per-node copy worker. CopyAssemblies creates instances of it but calls
        /// the worker directly.
        /// </summary>
        private delegate Exception CopyAssembliesDelegate(string cacheName, string node, string fileName, byte[] buffer);
    }
}
