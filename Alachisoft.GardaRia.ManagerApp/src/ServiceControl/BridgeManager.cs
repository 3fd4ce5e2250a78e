/*
 * Runs bridge operations from the manager UI by creating a BridgeService for each node name and
 * calling it for status, start, stop, register, unregister, configuration, state transfer and
 * replicator role changes. Multi-node operations walk the node list from a BridgeConfiguration or
 * from a supplied list. IsBridgeRunning and UnRegisterBridge start every node call with delegate
 * BeginInvoke and then collect the results with EndInvoke in node order, while the other
 * operations call nodes one after another. Start operations first try without credentials. On the
 * runtime SecurityException they show a modal username and password dialog, retry with what was
 * entered, and then store those credentials. The class keeps no state of its own, and each call
 * builds new service objects.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Bridging.Configuration;


namespace Alachisoft.GardaRia.ManagerApp.ServiceControl
{
    class BridgeManager
    {
        /// <summary>
        /// Values compared with BridgeStatus.Status: IsBridgeRegistered tests for the
        /// not-registered code, IsBridgeNodeRunning tests for the running code, and
        /// GetBridgeNodeStatus builds a status with the unknown code when a node cannot be queried.
        /// </summary>
        private const byte BridgeStatusNotRegistered = 0;
        private const byte BridgeStatusRunning = 5;
        private const byte BridgeStatusUnknown = 7;

        public BridgeManager()
        {
        }

        /// <summary>
        /// this method is made for delgation
        /// </summary>
        delegate bool BridgeCacheDelegate(string bridgeId, string node);
        delegate void RegisterBridgeDelegate(BridgeConfiguration config, string node);
        /// <summary>
        /// UnRegisterBridge wraps UnRegisterBridgeNode in this type so that each node call can run
        /// through BeginInvoke.
        /// </summary>
        delegate void UnRegisterBridgeDelegate(string bridgeID, string node);

        /// <summary>
        /// This method will check whether bridge is running on any of its nodes or not.
        /// </summary>
        /// <returns></returns>
        public bool IsBridgeRunning(BridgeConfiguration bridgeConfig)
        {
            string bridgeId = bridgeConfig.ID;
            ArrayList delegates = new ArrayList(bridgeConfig.NumberOfBridgeNodes);
            ArrayList results = new ArrayList(bridgeConfig.NumberOfBridgeNodes);
            // Starts one asynchronous IsBridgeNodeRunning call per node before waiting on any of
            // them, so the node queries overlap instead of running back to back.
            foreach (string node in bridgeConfig.GetBridgeNodeList())
            {
                BridgeCacheDelegate bdlg = new BridgeCacheDelegate(IsBridgeNodeRunning);
                delegates.Add(bdlg);
                IAsyncResult r = bdlg.BeginInvoke(bridgeId, node, null, null);
                results.Add(r);
            }

            bool isRunning = false;
            // Results are read in node order, and the first true ends the method.
            // IsBridgeNodeRunning swallows its own errors, so EndInvoke does not rethrow here.
            // With nodes [A, B] where only B runs, A's false is read first, then B's true is
            // returned.
            for (int i = 0; i < results.Count; i++)
            {
                isRunning = ((BridgeCacheDelegate)delegates[i]).EndInvoke((IAsyncResult)results[i]);
                if (isRunning) return true;
            }
            // Also reached for an empty node list, so a bridge with no nodes reports not running.
            return false;
        }

        /// <summary>
        /// This method will check whether bridge is running on given node or not.
        /// </summary>
        /// <returns></returns>
        public bool IsBridgeNodeRunning(string bridgeId, string node)
        {
            // Any failure, such as an unreachable node, counts as not running instead of
            // propagating.
            try
            {
                BridgeService bridgeService = new BridgeService(node);
                BridgeStatus status = bridgeService.GetBridgeStatus(bridgeId);
                // Only the running code counts; every other status yields false.
                if (status.Status == BridgeStatusRunning) return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// This method will return the status of a bridge at given node.
        /// </summary>
        /// <returns></returns>
        public BridgeStatus GetBridgeNodeStatus(string bridgeId, string node)
        {
            try
            {
                BridgeService bridgeService = new BridgeService(node);
                return bridgeService.GetBridgeStatus(bridgeId);
            }
            catch (Exception)
            {
                // Errors become a synthetic unknown status, so callers get a status object back
                // instead of an exception.
                return new BridgeStatus(BridgeStatusUnknown);
            }
        }

        /// <summary>
        /// Check if bridge is already registered with the gateway services
        /// </summary>
        /// <param name="bridgeID"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool IsBridgeRegistered(string bridgeID, string node)
        {
            // Unlike the two status methods above, connection and service errors are not caught
            // here and reach the caller.
            BridgeService bridgeService = new BridgeService(node);
            BridgeStatus status = bridgeService.GetBridgeStatus(bridgeID);

            // Any code other than not-registered counts as registered.
            if (status.Status == BridgeStatusNotRegistered)
                return false;
            else
                return true;
        }

        /// <summary>
        /// This method will start bridge on active node first and then will start on other nodes.
        /// Exceptions are returned per node.
        /// </summary>
        /// <returns></returns>
        
        public  Hashtable StartBridgeSynchronus(BridgeConfiguration bridgeConfig, System.Windows.Forms.IWin32Window owner)
        {
            // Maps each failing node name to the exception it raised. An empty table means every
            // start call succeeded.
            Hashtable exceptions = new Hashtable();

            ArrayList bNodes = bridgeConfig.GetBridgeNodeList();
            Alachisoft.GardaRia.Management.BridgeService bridgeService;
            #region start on active node

            try
            {
                // The active node is started before the loop so it comes up ahead of the others.
                // If it fails, the failure is recorded and the remaining nodes are still tried.
                bridgeService = new BridgeService(bridgeConfig.BridgeActive);
                try
                {
                    // The first attempt passes null credentials; only a SecurityException leads to
                    // the credential prompt.
                    bridgeService.StartBridge(bridgeConfig.ID, null, null);
                }
                catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException e)
                {
                    DlgUserNamePassword dlg = ProvideWindowsCredentials(bridgeConfig.ID, owner);
                    if (dlg.result == DialogResult.OK)
                    {
                        // Credentials are stored through Management.Security only after the retry
                        // succeeds. If the retry throws, the outer catch records that exception
                        // instead.
                        bridgeService.StartBridge(bridgeConfig.ID, dlg.UserName, dlg.Password);
                        Management.Security.UpdateCredentials(dlg.UserName, dlg.Password);
                    }
                    else
                        throw e;
                }
            }
            catch (Exception e)
            {

                // BridgeActive is used as the key, whether or not it appears in the node list.
                exceptions.Add(bridgeConfig.BridgeActive, e);

            }

            #endregion

            #region start on non-Active nodes
            for (int i = 0; i < bNodes.Count; i++)
            {
                try
                {
                    // Skips the active node already started above, comparing case-insensitively:
                    // an active node "Node1" matches the list entry "node1".
                    if ((((string)bNodes[i])).ToLower() == bridgeConfig.BridgeActive.ToLower()) continue;

                    bridgeService = new BridgeService((string)bNodes[i]);

                    try
                    {
                                bridgeService.StartBridge(bridgeConfig.ID, null, null);
                   }
                    catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException e)
                    {
                        DlgUserNamePassword dlg = ProvideWindowsCredentials(bridgeConfig.ID, owner);
                        if (dlg.result == DialogResult.OK)
                        {
                            bridgeService.StartBridge(bridgeConfig.ID, dlg.UserName, dlg.Password);
                            Management.Security.UpdateCredentials(dlg.UserName, dlg.Password);
                        }
                        else
                            throw e;
                    }
                }
                catch (Exception e)
                {
                    exceptions.Add(((string)bNodes[i]), e);

                }
            }

            #endregion
            return exceptions;


        }

        /// <summary>
        /// Shows a modal credential dialog over owner and returns it once closed, and callers then
        /// read result, UserName and Password from it. StartBridgeSynchronus passes the bridge ID
        /// as nodeID, while StartBridgeNode passes the node name.
        /// </summary>
        private static DlgUserNamePassword ProvideWindowsCredentials(string nodeID, IWin32Window owner)
        {
            DlgUserNamePassword dlg = new DlgUserNamePassword(nodeID);
            dlg.Label.Text = "This operation requires administrative rights";
          
            dlg.ShowDialog(owner);
            return dlg;
        }
        /// <summary>
        /// This method will start bridge on the given node.
        /// </summary>
        /// <returns></returns>
        public bool StartBridgeNode(string bridgeID, string node, IWin32Window owner)
        {
            try
            {
                BridgeService bridgeService = new BridgeService(node);
                try
                {
                    bridgeService.StartBridge(bridgeID, null, null);
                }
                catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException e)
                {
                    DlgUserNamePassword dlg = ProvideWindowsCredentials(node, owner);
                    if (dlg.result == DialogResult.OK)
                    {
                        bridgeService.StartBridge(bridgeID, dlg.UserName, dlg.Password);
                        Management.Security.UpdateCredentials(dlg.UserName, dlg.Password);
                    }
                    else
                        throw e;
                }
            }
            catch (Exception e)
            {
                // Rethrows, so every failure, including a cancelled credential prompt, reaches the
                // caller; true is returned only on success.
                throw e;
            }

            return true;
        }

        public Hashtable StopBridge(BridgeConfiguration bridgeConfig)
        {
            Hashtable exceptions = new Hashtable();

            ArrayList bNodes = bridgeConfig.GetBridgeNodeList();

            // Nodes are stopped one after another with isGracefulDown set to false. A failing node
            // is recorded and does not end the loop.
            for (int i = 0; i < bNodes.Count; i++)
            {
                try
                {
                    BridgeService bridgeService = new BridgeService((string)bNodes[i]);
                    bridgeService.StopBridge(bridgeConfig.ID, false);
                }
                catch (Exception e)
                {
                    exceptions.Add(((string)bNodes[i]), e);

                }
            }

            return exceptions;

        }

        public bool StopBridgeNode(string bridgeID, string node, bool isGracefulDown)
        {
            try
            {
                BridgeService bridgeService = new BridgeService(node);
                bridgeService.StopBridge(bridgeID,isGracefulDown);
            }
            catch (Exception e)
            {
                throw e;

            }

            return true;
        }

        public void RegisterBridge(BridgeConfiguration config, bool overwrite)
        {
            ArrayList delegates = new ArrayList(config.NumberOfBridgeNodes);
            ArrayList results = new ArrayList(config.NumberOfBridgeNodes);
            // Registration runs in sequence without a per-node catch. The first node that throws
            // ends the loop, leaving earlier nodes registered and later ones untouched.
            foreach (string node in config.GetBridgeNodeList())
            {
                this.RegisterBridgeNode(config, node, overwrite);
            }
        }

        public void RegisterBridgeNode(BridgeConfiguration config, string node, bool overwrite)
        {
            BridgeService bridgeService = new BridgeService(node);
            // overwrite is passed straight to the node's service.
            bridgeService.RegisterBridge(config,overwrite);
        }

        public void UnRegisterBridge(string bridgeID, ArrayList nodes)
        {
            ArrayList delegates = new ArrayList(nodes.Count);
            ArrayList results = new ArrayList(nodes.Count);
            // Unregistration is started on all nodes at once through BeginInvoke.
            foreach (string node in nodes)
            {
                UnRegisterBridgeDelegate bdlg = new UnRegisterBridgeDelegate(UnRegisterBridgeNode);
                delegates.Add(bdlg);
                IAsyncResult r = bdlg.BeginInvoke(bridgeID, node, null, null);
                results.Add(r);
            }

            // EndInvoke waits in node order and rethrows the exception of a failed call. The first
            // failing node in list order therefore surfaces to the caller, and the loop stops
            // there.
            for (int i = 0; i < results.Count; i++)
            {
                ((UnRegisterBridgeDelegate)delegates[i]).EndInvoke((IAsyncResult)results[i]);
            }
        }

        public void UnRegisterBridgeNode(string bridgeID, string node)
        {
            BridgeService bridgeService = new BridgeService(node);
            bridgeService.UnRegisterBridge(bridgeID);
        }

        public BridgeConfiguration GetBridgeConfiguration(string bridgeId, string node)
        {
            BridgeService bridgeService = new BridgeService(node);
            return bridgeService.GetBridgeConfiguration(bridgeId);
        }

        public void ApplyBridgeConfiguration(BridgeConfiguration bridgeConfig, ArrayList nodes)
        {
            // Applied node by node. An exception ends the loop, and nodes earlier in the list keep
            // the new configuration.
            foreach (string node in nodes)
            {
                BridgeService service = new BridgeService(node);
                service.ApplyConfiguration(bridgeConfig);
            }
        }
        /// <summary>
        /// Start state transfer
        /// </summary>
        /// <param name="node"></param>
        /// <param name="BridgeId"></param>
        /// <param name="cacheID"></param>
        /// <returns></returns> 
        public bool StartStateTransfer(string BridgeId, string cacheID, string node)
        {
            try
            {
                BridgeService bridgeService = new BridgeService(node);
                bridgeService.StartStateTransfer(BridgeId, cacheID);
              
            }
            catch (Exception e)
            {
                // Rethrows any failure; true means the single given node accepted the state
                // transfer request for cacheID.
                throw e;

            }

            return true;
        }

        /// <summary>
        /// Change replicator role on all bridge nodes
        /// </summary>
        /// <param name="bridgeId"></param>
        /// <param name="cacheId"></param>
        /// <param name="bConfg"></param>
        /// <param name="bridgeReplicatorRoleValue"></param>
        public void ReplicatorRoleChange(string bridgeId, string cacheId, BridgeConfiguration bConfg, int bridgeReplicatorRoleValue)
        {          
          // Sends the role value as a plain int to each node of bConfg in order. bridgeId comes
          // from the parameter, not from bConfg.ID, and the first exception ends the loop.
          foreach (string node in bConfg.GetBridgeNodeList())
          {
              BridgeService service = new BridgeService(node);
              service.ReplicatorRoleChange(bridgeId, cacheId, bridgeReplicatorRoleValue);
          }
        }
        
    }
}
