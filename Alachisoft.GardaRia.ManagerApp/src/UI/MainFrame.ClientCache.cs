/*
 * Disables the client cache of one client node in a cluster. The node is first shown as Stopping
 * in the document and the explorer tree. If the cache runs out of process, it is stopped through
 * the node's service, and on a security error the user is asked for Windows credentials for one
 * retry. The cache id is then cleared from the node's client configuration, which is pushed to the
 * server. Finally the node gets its end status, the cluster configuration is reapplied for
 * matching node entries, and the status bar and _isDirty are updated along the way.
 */
using System;
using System.Net.Sockets;

using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices.Expando;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Security.Principal;

using Alachisoft.GardaRia.ManagerApp.Views;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.UI.Reporting;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.PerfMonGraph;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Runtime.Exceptions;

using Alachisoft.GardaRia.Config.Dom;

using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.Management.ClusterInformation;
using Alachisoft.GardaRia.Runtime.Monitoring;
using Alachisoft.GardaRia.Web.Caching;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Monitoring;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Management.ServiceControl;

using Alachisoft.GardaRia.Web.Command;
using Alachisoft.GardaRia.Common.Monitoring;

using Alachisoft.GardaRia.Common.Stats;
using Alachisoft.GardaRia.Common.Util;

using Alachisoft.GardaRia.Management;


namespace Alachisoft.GardaRia.ManagerApp.UI
{
    /// <summary>
    /// MainFrame class represents a window
    /// </summary>
    internal partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// onRemove picks the end status and whether the cluster-wide client cache id is cleared.
        /// throwException decides whether a failure while stopping propagates or is swallowed.
        /// </summary>
        private void DisableClientCache(string node, string clientCacheId, string clusterId, bool onRemove, bool throwException, Alachisoft.GardaRia.Common.RtContextValue clientRuntimeContext)
        {
            // The end status defaults to Unregistered. With onRemove set to true it becomes
            // RemovalInitiated, and that value is written to both the document and the matching
            // cluster node entries.
            ClientNodeStatus temp = ClientNodeStatus.Unregistered;

            if (onRemove)
                temp = ClientNodeStatus.RemovalInitiated;

            // A fresh ClientNode holding only the name and runtime context is enough to identify
            // the node to the document and the explorer.
            Config.Dom.ClientNode node1 = new Alachisoft.GardaRia.Config.Dom.ClientNode();
            node1.Name = node;
            node1.ClientRuntimeContext = clientRuntimeContext;
            AppManager.Document.UpdateClientNodeStatus(clusterId, node1, ClientNodeStatus.Stopping);
            _gardariaExplorerView.GardariaExplorer.RefreshClientNode(node1, AppManager.FindCluster(clusterId));
            SetStatusBarText("Ready");
            _isDirty = true;
            // If no local cache matches the id, node and context, the stop step is skipped but the
            // configuration is still cleared.
            CacheServerConfig cache = AppManager.FindLocalCache(clientCacheId, node1.Name, clientRuntimeContext);

            if (cache != null)
            {
                try
                {
                    lock (this)
                    {
                        Action<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs> getCredentials = new Action<CredentialsEventArgs>(AppManager.OnGetCredentials);
                        Alachisoft.GardaRia.ManagerApp.ServiceControl.GardaRiaService gardariaService = new Alachisoft.GardaRia.ManagerApp.ServiceControl.GardaRiaService(node, getCredentials);

                        // Only out-of-process caches are stopped through the service. An InProc
                        // cache is just marked as not running.
                        if (!cache.InProc)
                        {
                            RefreshSecurity(cache.RuntimeContext);
                            try
                            {
                                // The first attempt passes no explicit user name or password.
                                gardariaService.StopCache(new CacheIdentification(clientCacheId, "client-cache"), null, false, null, null);
                            }
                            catch (SecurityException ex)
                            {
                                // If the prompt is cancelled, the security exception is rethrown
                                // and reaches the outer catch.
                                DlgUserNamePassword dlgUser = ProvideWindowsCredentials(node, this);
                                if (dlgUser.result == DialogResult.OK)
                                {
                                    gardariaService.StopCache(new CacheIdentification(clientCacheId, "client-cache"), null, false, dlgUser.UserName, dlgUser.Password);
                                    // The accepted credentials are stored for later management
                                    // calls only after the retry succeeds.
                                    Alachisoft.GardaRia.Management.Security.UpdateCredentials(dlgUser.UserName, dlgUser.Password);
                                }
                                else
                                    throw ex;
                            }
                        }
                    }

                }
                catch (Exception exc)
                {
                    // When throwException is false, the stop failure is ignored and the cache is
                    // still marked as not running.
                    if (throwException)
                        throw exc;
                }

                cache.IsRunning = false;
            }

            ClientConfiguration conf = AppManager.FindEditableClientNodeConfiguration(clusterId, node, clientRuntimeContext);
            // The map is keyed by the lowercased cluster id.
            Alachisoft.GardaRia.Management.ClientConfiguration.Dom.CacheConfiguration cacheConf = conf.CacheConfigurationsMap[clusterId.ToLower()];
            // The empty id is applied to the local client information first and then pushed to the
            // server.
            cacheConf.ClientCacheId = string.Empty;
            AppManager.UpdateClientCacheInformation(clusterId, node, cacheConf, node1.ClientRuntimeContext);
            AppManager.UpdateClientConfigurationOnServer(clusterId, node, node1.ClientRuntimeContext);

            node1 = new Alachisoft.GardaRia.Config.Dom.ClientNode();
            node1.Name = node;
            node1.ClientRuntimeContext = clientRuntimeContext;
            AppManager.Document.UpdateClientNodeStatus(clusterId, node1, temp);
            _gardariaExplorerView.GardariaExplorer.RefreshClientNode(node1, AppManager.FindCluster(clusterId));
            SetStatusBarText("Ready");
            _isDirty = true;
            CacheServerConfig clenode = AppManager.FindEditableCluster(clusterId);

            // The cluster-wide client cache id is cleared only when the node is being removed.
            if (onRemove)
                clenode.ClientNodes.ClientCacheId = string.Empty;

            foreach (Config.Dom.ClientNode n in clenode.ClientNodes.NodesList)
            {
                // Only the stored name is lowercased, so node must already be lowercase to match.
                // For example, a node passed as "Web1" never matches.
                if (n.Name.ToLower() == node && n.ClientRuntimeContext == clientRuntimeContext)
                {
                    n.Status = temp;
                    RefreshSecurity(clenode.RuntimeContext);

                     // The cluster configuration is applied once for each matching entry.
                     AppManager.ApplyClusterOnlyConfiguration(clusterId, true,true, this);
                }
            }

            try
            {
                CacheServerConfig confCluster = AppManager.FindCluster(clusterId);

                // If ba is set, it is called with the cluster configuration found by clusterId,
                // and any exception from it is rethrown.
                if (ba != null)
                    ba(confCluster);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
