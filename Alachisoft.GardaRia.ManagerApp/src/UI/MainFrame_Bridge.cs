/*
 * Removes, edits and queries bridges and their target caches from the explorer tree's selected
 * node, keeping three things in step: the bridge configuration held by AppManager, the cluster
 * configuration of each target cache (its Bridge section), and the tree and open views. Most
 * actions read the bridge id from the selected node's grandparent, or through GetBridgeIDFromNode,
 * and then fetch a fresh BridgeConfiguration. Role changes go through ChangeBridgeCacheStatus,
 * which updates every target cache's cluster, synchronizes and applies the bridge configuration,
 * and then calls ChangeBridgeCacheRole. The is… and Verify… predicates only read configuration and
 * running state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Alachisoft.GardaRia.Util;
using System.Management;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common.Enum;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagementSnapIn.ClusterSpace.Utility;
using Alachisoft.GardaRia.WinServiceImpl.Common;
using Alachisoft.GardaRia.ManagerApp.UI.Views;




namespace Alachisoft.GardaRia.ManagerApp.UI {
	internal partial class MainFrame : Form
	{
    #region	/                 --- Bridge Methods ---           /

    /// <summary>
    /// Removes the selected bridge. When the bridge is not stopped, the user picks one of three
    /// paths: Cancel does nothing, No drops the bridge from the document and tree without
    /// unregistering it, and Yes also detaches each target cache and unregisters the bridge. A
    /// stopped bridge skips the prompt and the unregistering.
    /// </summary>
    private void RemoveBridge()
    {
      TreeNode bridgeNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
      try
      {
        BridgeConfiguration config = AppManager.GetBridgeConfiguration(bridgeNode.Text);
        // The registered node names are listed one per line in the prompt so the user can see
        // which servers would be affected.
        ArrayList regNodes = config.GetBridgeNodeList();
        StringBuilder nodes = new StringBuilder("");
        foreach (string node in regNodes)
          nodes.AppendLine(node);

        if (AppManager.Document.GetBridgeStatus(bridgeNode.Text.ToString()) != CacheStatus.Stopped)
        {
          StringBuilder nodesMessage = new StringBuilder("");
          nodesMessage.Append("The bridge '" + bridgeNode.Text + "' is registered on the following nodes:\r\n" + nodes.ToString() + "Do you also want to unregister it?");
          DialogResult res = MessageBox.Show(this, nodesMessage.ToString(), "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
          if (res == DialogResult.Cancel) return;
          else if (res == DialogResult.No)
          {
            // Answering No leaves the bridge registered on its nodes; only the local document
            // entry and tree node go away.
            AppManager.RemoveBridge(bridgeNode.Text);
            bridgeNode.Remove();
            _isDirty = true;
            return;
          }


          using (new BusyCursor())
          {
            BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeNode.Text);
            if (conf.TargetCacheConfigList != null
                && conf.TargetCacheConfigList.Count > 0)
            {
              // Each target cluster's Bridge section is cleared and the cluster configuration
              // applied, so the caches stop referring to the bridge before it is unregistered.
              foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
              {
                CacheServerConfig serverConf = AppManager.FindCluster(tcc.CacheID);
                if (serverConf != null && serverConf.Bridge != null)
                {
                  serverConf.Bridge = null;
                  using (new BusyCursor())
                  {
                    AppManager.ApplyClusterConfiguration(serverConf.Name, true, false, serverConf, false, this);
                  }
                }
              }
            }

            AppManager.UnRegisterBridge(bridgeNode.Text);
          }
        }



        // Open views are keyed by name: the bridge itself, "<bridge>-Statistics", and for each
        // node "<bridge>-<node>-Statistics" and "<bridge>.<node>". Each one is closed so none
        // outlives the bridge.
        using (new BusyCursor())
        {
          CloseAssociatedView(bridgeNode.Text);
          CloseAssociatedView(bridgeNode.Text + "-Statistics");
          foreach (object node in AppManager.GetBridgeConfiguration(bridgeNode.Text).GetBridgeNodeList())
          {
            CloseAssociatedView(bridgeNode.Text + "-" + node.ToString() + "-Statistics");
            CloseAssociatedView(bridgeNode.Text + "." + node.ToString());
          }
        }
      }
      catch (Exception)
      {
        _isDirty = true;
        UIShell.ErrorBox(this, "Unable to Unregister bridge: " + bridgeNode.Text + ".\r\n");
      }

      AppManager.RemoveBridge(bridgeNode.Text);
      bridgeNode.Remove();
      _isDirty = true;
    }

    /// <summary>
    /// Unregisters the selected server node from its bridge. The bridge name is two levels up the
    /// tree. After that, every target cache's cluster configuration is rewritten with the bridge's
    /// remaining node list.
    /// </summary>
    private void RemoveBridgeNode()
    {
      TreeNode node = this._gardariaExplorerView.GardariaExplorer.SelectedNode;
      string nodeName = node.Text;
      string bridgeName = node.Parent.Parent.Text;

      try
      {
        StringBuilder sb = new StringBuilder("");
        sb.Append("Are you sure you want to remove the node '" + nodeName + "' from bridge '" + bridgeName + "'");
        DialogResult result = MessageBox.Show(this, sb.ToString(), "GardaRia Manager",
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

        if (result == DialogResult.No) return;

        using (new BusyCursor())
        {
          // The node is unregistered first, then its cached status entry is dropped, and only then
          // does the tree node go, so the tree keeps the node if the unregister call throws.
          AppManager.UnRegisterBridgeNode(bridgeName, node.Text);
          AppManager.Document.RemoveBridgeNodeStatus(bridgeName, nodeName);
          node.Remove();
        }
      }
      catch (Exception ex)
      {
        // After a failure the registration is checked again: if the node is no longer registered,
        // the tree node is removed anyway, and the error is shown only when the node is still
        // there.
        if (!AppManager.IsBridgeRegistered(bridgeName,node.Text))
          node.Remove();
        else
          UIShell.ErrorBox(this, ex.Message);

        ErrorLogger.WriteToLog(ex);
      }

      // The bridge is refreshed before the node list is read back, so the Servers string written
      // below reflects the removal.
      RefreshBridge();

      try
      {
        //Write new Node List in other Configured Cluster of this bridge
        BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeName);
        foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
        {
          CacheServerConfig serverConf = AppManager.FindEditableCluster(tcc.CacheID);
          // Each target cache stores the bridge's servers in its own Bridge section. Without this
          // update a cache would keep pointing at the removed node.
          serverConf.Bridge.Servers = conf.BridgeNodes;
          // The editable copy is synchronized into the applied cluster map before the
          // configuration is applied.
          AppManager.Document.SynEditableToAppliedClusterMap(serverConf.Name);
          using (new BusyCursor())
          {
            AppManager.ApplyClusterConfiguration(serverConf.Name, true, false, serverConf, false, this);
          }
        }
      }
      catch (Exception ex)
      {
        UIShell.ErrorBox(this, ex.Message);
        ErrorLogger.WriteToLog(ex);
      }
      this._isDirty = true;
    }

    /// <summary>
    /// Returns how many server nodes the bridge of the selected tree node has registered.
    /// </summary>
    int BridgeNodesCount()
    {
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);

      return AppManager.GetBridgeConfiguration(bridgeId).GetBridgeNodeList().Count;
    }

    /// <summary>
    /// Counts the target caches of the selected node's bridge that are marked connected, whatever
    /// their status or master flag.
    /// </summary>
    int ConnectedBridgeCachesCount()
    {
      int count = 0;

      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeId);
      string cacheId = _gardariaExplorerView.GardariaExplorer.SelectedNode.Text;
      foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
      {
        if (tcc.IsConnected)
        {
          count++;
        }
      }
      return count;
    }

    /// <summary>
    /// True when the selected cache is a target of its bridge and its Status string equals the name
    /// of BridgeCacheStatus.active. Status is held as text, so the comparison is on the enum's
    /// name.
    /// </summary>
    bool isActiveBridgeCache()
    {
      bool isActive = false;
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeId);
      string cacheId = _gardariaExplorerView.GardariaExplorer.SelectedNode.Text;
      foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
      {
        if (cacheId == tcc.CacheID && tcc.Status == BridgeCacheStatus.active.ToString())
        {
          isActive = true;
          break;
        }
      }
      return isActive;
    }

    /// <summary>
    /// True when any target cache of the selected node's bridge has the active status; the master
    /// and connected flags are ignored.
    /// </summary>
    bool isAnyActiveBridgeCache()
    {
      bool isActive = false;
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeId);
      foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
      {
        if (tcc.Status == BridgeCacheStatus.active.ToString())
        {
          isActive = true;
          break;
        }
      }
      return isActive;
    }

    /// <summary>
    /// True when the selected cache, matched by its node text against CacheID, is marked connected
    /// in its bridge.
    /// </summary>
    bool isConnectedBridgeCache()
    {
      bool isConnected = false;
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeId);
      string cacheId = _gardariaExplorerView.GardariaExplorer.SelectedNode.Text;
      foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
      {
        if (cacheId == tcc.CacheID && tcc.IsConnected)
        {
          isConnected = true;
          break;
        }
      }
      return isConnected;
    }

    /// <summary>
    /// True when the selected cache carries the master flag. It does not check whether that cache
    /// is connected.
    /// </summary>
    bool isMasterBridgeCache()
    {
      bool isMaster = false;
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeId);
      string cacheId = _gardariaExplorerView.GardariaExplorer.SelectedNode.Text;
      foreach (TargetCacheCofiguration tcc in conf.TargetCacheConfigList)
      {
        if (cacheId == tcc.CacheID && tcc.IsMaster)
        {
          isMaster = true;
          break;
        }
      }
      return isMaster;
    }


    /// <summary>
    /// Permits adding a cache only while the bridge has fewer than two target caches: with 0 or 1
    /// it returns true, and with 2 or more it returns false.
    /// </summary>
    bool VerifyAddBridgeCacheStatus(string bridgeID)
    {
      bool allow = true;
      BridgeConfiguration bConfg = AppManager.GetBridgeConfiguration(bridgeID);
      int cacheCount = bConfg.TargetCacheConfigList.Count;

      if (cacheCount >= 2)
        allow = false;

      return allow;
    }

    /// <summary>
    /// Permits making the selected cache active only when the bridge is stopped, no target cache's
    /// cluster is running, and the selected cache is not already active. The first running cluster
    /// found ends the check with false.
    /// </summary>
    bool VerifyActiveBridgeCacheStatus()
    {
      bool allow = true;
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      if (AppManager.IsBridgeRunning(bridgeId))
        return false; //Return false becuase the bridge is running Active cache is not allowed when bridge is running

      BridgeConfiguration bConfg = AppManager.GetBridgeConfiguration(bridgeId);
      string cacheId = _gardariaExplorerView.GardariaExplorer.SelectedNode.Text;
      CacheServerConfig conf = null;
      IEnumerator tcc = (IEnumerator)bConfg.TargetCacheConfigList.GetEnumerator();
      while (tcc.MoveNext())
      {
        TargetCacheCofiguration _tcc = tcc.Current as TargetCacheCofiguration;
        conf = AppManager.FindCluster(_tcc.CacheID);
        if (conf.IsRunning)
        {
          return false;
        }
      }

      foreach (TargetCacheCofiguration _tcc in bConfg.TargetCacheConfigList)
      {
        if (cacheId == _tcc.CacheID && _tcc.Status == BridgeCacheStatus.active.ToString())
        {
          allow = false;
          break;
        }
      }
      return allow;
    }

    /// <summary>
    /// Returns false for the "active-active", "hub-spoke" and "star" topologies and true for any
    /// other topology string, including one no case matches.
    /// </summary>
    bool VerifyPassiveBridgeCacheStatus()
    {
      bool allow = true;
      string bridgeId = GetBridgeIDFromNode(_gardariaExplorerView.GardariaExplorer.SelectedNode);
      BridgeConfiguration bConfg = AppManager.GetBridgeConfiguration(bridgeId);
      int cacheCount = bConfg.TargetCacheConfigList.Count;
      string topology = bConfg.Topology;
      switch (topology)
      {
        case "active-active":
          allow = false;
          break;

        case "hub-spoke":
          allow = false;
          break;

        case "star":
          allow = false;
          break;
      }
      return allow;
    }

    /// <summary>
    /// Removes the selected cache from its bridge. The checks run in order: a master cannot be
    /// removed while more than one cache is connected, a running bridge must be stopped first, and
    /// the user must confirm.
    /// </summary>
    private void RemoveBridgeCache()
    {
      TreeNode cacheNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
      string cacheName = cacheNode.Text;
      string bridgeName = cacheNode.Parent.Parent.Text;


      // Example: a master cache with two connected caches gives a count of 2, so removal is
      // refused; if it is the only connected cache, the count is 1 and removal may go on.
      if ((isMasterBridgeCache())
        && (ConnectedBridgeCachesCount() > 1))
      {
        UIShell.ErrorBox(this, "Unable to remove cache '" + cacheName + "'\nError : Cannot remove a master cache");
        return;
      }

      try
      {

        if (AppManager.IsBridgeRunning(bridgeName))
        {
          StringBuilder message = new StringBuilder("");
          message.Append("Stop the bridge '" + bridgeName + "' and then try to remove the cache from it.");
          DialogResult stopBridge = MessageBox.Show(message.ToString(), "GardaRia Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // The message box offers only OK, so a running bridge always ends the removal here.
          if (stopBridge == DialogResult.OK) return;
        }

        StringBuilder sb = new StringBuilder("");
        sb.Append("Are you sure you want to remove the cache '" + cacheName + "' from bridge '" + bridgeName + "'");
        DialogResult result = MessageBox.Show(this, sb.ToString(), "GardaRia Manager",
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

        if (result == DialogResult.No) return;

        using (new BusyCursor())
        {
          BridgeConfiguration bConf = AppManager.GetBridgeConfiguration(bridgeName);
          bool found = false;
          if (bConf.TargetCacheConfigList != null
            && bConf.TargetCacheConfigList.Count > 0)
          {
            IEnumerator _tcc = (IEnumerator)
              bConf.TargetCacheConfigList.GetEnumerator();

            while (_tcc.MoveNext())
            {
              TargetCacheCofiguration tcc = (TargetCacheCofiguration)_tcc.Current;
              if (cacheName == tcc.CacheID)
              {
                // The loop stops right after Remove, so the enumerator is never advanced over the
                // list it has just changed.
                bConf.TargetCacheConfigList.Remove(tcc);
                found = true;
                break;
              }
            }
          }
          if (found)
          {
            CacheServerConfig serverConf = AppManager.FindCluster(cacheName);
            if (serverConf != null && serverConf.Bridge != null)
            {
              // The cache's cluster loses its Bridge section and is applied, and then the bridge
              // configuration is synchronized without that target.
              serverConf.Bridge = null;
              using (new BusyCursor())
              {
                AppManager.ApplyClusterConfiguration(serverConf.Name, true, false, serverConf, false, this);
                AppManager.Document.SynchronizeBridgeConfiguration(bridgeName);
              }
              // If the cluster does not also appear elsewhere in the explorer tree, its
              // configuration is removed from the document completely.
              if (!CheckNCExplorerCluster(cacheName, _gardariaExplorerView.GardariaExplorer.RootNode.FirstNode))
                AppManager.Document.RemoveClusterCompletely(cacheName);
              ApplyBridgeConfiguration(cacheNode);
            }

            // The tree node is removed whenever the cache was found in the bridge, even if its
            // cluster configuration could not be found.
            cacheNode.Remove();
          }
        }
      }
      catch (Exception ex)
      {
        UIShell.ErrorBox(this, ex.Message);

        ErrorLogger.WriteToLog(ex);
      }
      this._isDirty = true;
    }

    /// <summary>
    /// Detaches the selected cluster from its bridge, starting from the cluster side. The cluster
    /// must be stopped; the user may stop it here. The cluster's Bridge section is then cleared and
    /// applied, and the cache is removed from the bridge's target list, which is then registered
    /// again.
    /// </summary>
    private void DisconnectCacheFromBridge()
    {
      try
      {
        TreeNode cacheNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
        string name = TreeViewHelper.GetClusterId(cacheNode);
        CacheServerConfig configuredCluster = AppManager.FindEditableCluster(name);

        // Without an editable configuration there is nothing to detach, so the method returns
        // quietly.
        if (configuredCluster != null)
        {
          if (configuredCluster.IsRunning)
          {

            string msg = "To perform this action the Cluster needs to be stopped.\nDo you want to stop the cluster now?";

            // The answer decides the path: Yes tries to stop the cluster and aborts if that fails,
            // No aborts, and any other result continues.
            DialogResult asknow = UIShell.AskYesNo(this, msg);
          
            if (asknow == DialogResult.Yes)
            {
              if (!StopCluster(name, false, false))
              {
                UIShell.ErrorBox(this, "Unable to Stop the Cluster");
                return;
              }
            }
            else if (asknow == DialogResult.No)
              return;
          }
        }
        else
          return;

        SetStatusBarText("Diconnecting from Bridge");
        // The server list and bridge id are copied before Bridge is set to null, because they are
        // needed afterwards to find the bridge configuration.
        string bridgeOldNodeList = configuredCluster.Bridge.Servers;
        string bridgeId = configuredCluster.Bridge.Id;
        bool isTargetCache = configuredCluster.Bridge.IsBridgeTargetCache;
        configuredCluster.Bridge = null;
        ApplyClusterConfiguration(cacheNode, false);

        // The saved Servers value is a comma-separated list. Each server is tried in turn until
        // one returns the bridge configuration; errors from unreachable servers are swallowed so
        // the next server can be tried.
        string[] oldServers = bridgeOldNodeList.Split(',');
        BridgeConfiguration bConf = null;
        foreach (string server in oldServers)
        {
          try
          {
            bConf = AppManager.GetBridgeConfiguration(bridgeId, server);
            if (bConf != null)
            {
              break;
            }
          }
          catch { }
        }
        if ((bConf != null) && (bConf.TargetCacheConfigList != null)
          && (bConf.TargetCacheConfigList.Count > 0))
        {
          IEnumerator _tcc = (IEnumerator)
            bConf.TargetCacheConfigList.GetEnumerator();

          while (_tcc.MoveNext())
          {
            TargetCacheCofiguration tcc = (TargetCacheCofiguration)_tcc.Current;
            if (name == tcc.CacheID)
            {
              bConf.TargetCacheConfigList.Remove(tcc);
              break;
            }
          }
          // The shortened target list is registered again and stored in the document under the
          // same bridge id.
          AppManager.RegisterBridge(bConf, true);
          AppManager.Document.AddBridge(bridgeId, bConf, true);
        }
      }
      catch (Exception ex)
      {
        UIShell.ErrorBox(this, ex.Message);
        ErrorLogger.WriteToLog(ex);
      }
      _isDirty = true;
      SetStatusBarText("Ready");
    }

    /// <summary>
    /// If no cache of the bridge is active yet, the selected cache is made active and also master,
    /// so the first active cache becomes the master. Otherwise it only becomes active. Each call
    /// applies every target cluster in full.
    /// </summary>
    private void MakeBridgeCacheActive()
    {
      if (!isAnyActiveBridgeCache())
      {
        ChangeBridgeCacheStatus(BridgeCacheStatus.active);
        ChangeBridgeCacheStatus(BridgeCacheStatus.master);
      }
      else
      {
        ChangeBridgeCacheStatus(BridgeCacheStatus.active);
      }
    }

    private void MakeBridgeCachePassive()
    {
      ChangeBridgeCacheStatus(BridgeCacheStatus.passive);
    }

    /// <summary>
    /// Marks the selected cache connected, then warns when the bridge has no master cache that is
    /// both flagged master and connected.
    /// </summary>
    private void ConnectBridgeCache()
    {
      ChangeBridgeCacheStatus(BridgeCacheStatus.connect);
      if (!VerifyBridgeMasterCache(_gardariaExplorerView.GardariaExplorer.SelectedNode.Parent.Parent.Text, true))
      {
        UIShell.InfoBox(this, "Bridge master cache is either unavailable or disconnected. Select a new bridge master manually.");
      }
    }

    /// <summary>
    /// A master cannot be disconnected while more than one cache is connected. Example: master plus
    /// one other connected cache gives 2, so the request is refused.
    /// </summary>
    private void DisconnectBridgeCache()
    {
      if ((isMasterBridgeCache())
        && (ConnectedBridgeCachesCount() > 1))
      {
        UIShell.ErrorBox(this, "Unable to disconnect '" + _gardariaExplorerView.GardariaExplorer.SelectedNode.Text + "'\nError : Cannot disconnect a master cache");
        return;
      }
      ChangeBridgeCacheStatus(BridgeCacheStatus.disconnect);
    }

    /// <summary>
    /// Only a cache that is both active and connected may become master. If the bridge already has
    /// a master, connected or not, the user must confirm the takeover.
    /// </summary>
    private void MakeBridgeCacheMaster()
    {
      TreeNode cacheNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
      string cacheName = cacheNode.Text;
      string bridgeName = cacheNode.Parent.Parent.Text;

      if (!isActiveBridgeCache() || !isConnectedBridgeCache())
      {
        UIShell.ErrorBox(this, "Failed to make " + cacheName + " a master cache\nError: Only Active and Connected caches are allowed to be a master cache.");
        return;
      }
      else
      {
        if (VerifyBridgeMasterCache(bridgeName, false))
        {
          DialogResult response = UIShell.AskYesNo(this, "Bridge : " + bridgeName + " already has a master cache.\nAre you sure you want to make this cache master instead?");
          if (response == DialogResult.No)
          {
            return;
          }
        }
        ChangeBridgeCacheStatus(BridgeCacheStatus.master);
      }
    }

    /// <summary>
    /// Applies one status change to the selected cache in its bridge. It walks every target cache,
    /// applies each one's cluster configuration, synchronizes and applies the bridge configuration,
    /// and finally sends the matching role operation. Any exception is reported and logged.
    /// </summary>
    private void ChangeBridgeCacheStatus(BridgeCacheStatus status)
    {
      TreeNode bridgeCacheNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
      string bridgeCacheNodeName = bridgeCacheNode.Text;
      string bridgeID = bridgeCacheNode.Parent.Parent.Text;
      string role = string.Empty;

      try
      {
        BridgeConfiguration conf = AppManager.GetBridgeConfiguration(bridgeID);

        if ((conf.TargetCacheConfigList != null)
          && (conf.TargetCacheConfigList.Count > 0))
        {
          CacheServerConfig serverConf = null;
          IEnumerator tcc = (IEnumerator)
            conf.TargetCacheConfigList.GetEnumerator();

          while (tcc.MoveNext())
          {
            TargetCacheCofiguration target = tcc.Current as TargetCacheCofiguration;
            // The cluster configuration is looked up for every target, not just the selected one,
            // because each target's cluster is applied at the end of its loop pass.
            serverConf = AppManager.FindCluster(target.CacheID);
            string channel = serverConf.Cluster.Channel.InitialHosts;
            string[] parts = channel.Replace("[" + serverConf.Cluster.Channel.TcpPort.ToString() + "]", "").Split(',');

            if (bridgeCacheNodeName == target.CacheID)
            {
              // Active and passive set both the bridge entry's Status and the cluster's
              // Bridge.Status; master, connect and disconnect only change flags on the bridge
              // entry.
              switch (status)
              {
                case BridgeCacheStatus.active:
                  target.Status = BridgeCacheStatus.active.ToString();
                  if (serverConf != null && serverConf.Bridge != null)
                  {
                    serverConf.Bridge.Status = BridgeCacheStatus.active.ToString();
                  }

                  role = "active";
                  break;
                case BridgeCacheStatus.passive:
                  target.Status = BridgeCacheStatus.passive.ToString();
                  if (serverConf != null && serverConf.Bridge != null)
                  {
                    serverConf.Bridge.Status = BridgeCacheStatus.passive.ToString();
                  }

                  role = "passive";
                  break;
                case BridgeCacheStatus.master:
                  target.IsMaster = true;

                  role = "master";
                  break;
                case BridgeCacheStatus.connect:
                  target.IsConnected = true;
                  role = "connected";
                  break;
                case BridgeCacheStatus.disconnect:
                  target.IsConnected = false;
                  role = "disconnected";
                  break;
              }
            }
            else
            {
              // Making one cache master clears the master flag on every other target, so at most
              // one stays master after this pass.
              if (status == BridgeCacheStatus.master)
                target.IsMaster = false;
            }

            using (new BusyCursor())
            {
              AppManager.ApplyClusterConfiguration(serverConf.Name, true, false, serverConf, false, this);
            }
          }
        }

        //synchronize all other nodes with configuration
        AppManager.Document.SynchronizeBridgeConfiguration(bridgeID);

        //apply all other nodes with configuration
        ApplyBridgeConfiguration(bridgeCacheNode);

        // The role string from the switch picks the operation sent in ChangeBridgeCacheRole; if no
        // case matched, it stays empty and no operation is sent.
        ChangeBridgeCacheRole(bridgeCacheNode, role);
        
      }
      catch (Exception ex)
      {
        UIShell.ErrorBox(this, ex.Message);
        ErrorLogger.WriteToLog(ex);
      }
    }

    /// <summary>
    /// Maps the role string from ChangeBridgeCacheStatus to a BridgeCacheOperation and sends it
    /// together with the current bridge configuration. The cache name comes from the currently
    /// selected node; the passed node only supplies the bridge id.
    /// </summary>
    private void ChangeBridgeCacheRole(TreeNode selected, string role)
    {
      try
      {

        TreeNode currentNode = _gardariaExplorerView.GardariaExplorer.SelectedNode;
        string nodeName = currentNode.Text;
        string bridgeName = GetBridgeIDFromNode(selected);
        BridgeConfiguration currentConfiguration = AppManager.GetBridgeConfiguration(bridgeName);

        using (new BusyCursor())
        {
          if (role.Equals("active"))
          {
            AppManager.BridgeCacheRoleChange(bridgeName, nodeName, currentConfiguration, BridgeCacheOperation.Make_Active);
          }
          else if (role.Equals("passive"))
          {
            AppManager.BridgeCacheRoleChange(bridgeName, nodeName, currentConfiguration, BridgeCacheOperation.Make_Passive);
          }
          else if (role.Equals("connected"))
          {
            AppManager.BridgeCacheRoleChange(bridgeName, nodeName, currentConfiguration, BridgeCacheOperation.Connect);
          }
          else if (role.Equals("disconnected"))
          {
            AppManager.BridgeCacheRoleChange(bridgeName, nodeName, currentConfiguration, BridgeCacheOperation.Disconnect); ;
          }
          else if (role.Equals("master"))
          {
            AppManager.BridgeCacheRoleChange(bridgeName, nodeName, currentConfiguration, BridgeCacheOperation.Make_Master);
          }
        }


      }
      catch (Exception exc)
      {
        // Failures are shown to the user but not logged here, unlike the other handlers in this
        // region.
        UIShell.ErrorBox(this, "Failed to Apply Configuration:\r\n" + exc.Message);
        return;
      }
    }

    /// <summary>
    /// Starts state transfer for the selected cache on every server node of the bridge, one call
    /// per node, only while the bridge is running and after the user confirms.
    /// </summary>
    private void StartBridgeStateTransfer()
    {
      TreeNode selectedCache = _gardariaExplorerView.GardariaExplorer.SelectedNode;
      string selectedCacheName = selectedCache.Text;
      string bridgeName = selectedCache.Parent.Parent.Text;
      try
      {
        if (AppManager.IsBridgeRunning(bridgeName))
        {
          BridgeConfiguration bConf = AppManager.GetBridgeConfiguration(bridgeName);

          StringBuilder message = new StringBuilder("");
          message.Append("Are you sure you want to start bridge cache '" + selectedCacheName + "' state Transfer.");
          DialogResult startStateTransfer = MessageBox.Show(this, message.ToString(), "GardaRia Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
          if (startStateTransfer == DialogResult.No) return;

          using (new BusyCursor())
          {
            foreach (string serverName in bConf.GetBridgeNodeList())
            {
              AppManager.StartBridgeStateTransfer(bridgeName, selectedCacheName, serverName);
            }
          }
        }
        else
        {
          UIShell.ErrorBox(this, "Bridge is not Running");
        }
      }
      catch (Exception ex)
      {
        UIShell.ErrorBox(this, ex.Message);
      }
    }

    /// <summary>
    /// Reports whether the bridge has a master cache. With findConnectedMaster true the master must
    /// also be connected; with false any master counts. A missing configuration gives false, and
    /// null list entries are skipped.
    /// </summary>
    bool VerifyBridgeMasterCache(string bridgeID, bool findConnectedMaster)
    {
      bool isPresent = false;
      BridgeConfiguration bConfg = AppManager.GetBridgeConfiguration(bridgeID);
      if (bConfg != null)
      {
        foreach (TargetCacheCofiguration tcc in bConfg.TargetCacheConfigList)
        {
          if (tcc != null)
          {
            if (tcc.IsMaster)
            {
              if ((findConnectedMaster && tcc.IsConnected) || (!findConnectedMaster))
              {
                isPresent = true;
                break;
              }
            }
          }
        }
      }
      return isPresent;
    }

    /// <summary>
    /// Returns true only when neither the bridge nor the named cache's cluster is running.
    /// Otherwise it shows a warning and returns false; when both are running, the message about the
    /// bridge is the one shown.
    /// </summary>
    bool VerifyBridgeAndCacheStatus(BridgeConfiguration bConfg, string bridgeID ,string nodeName)
    {

      CacheServerConfig conf = null;
      bool bridgeStatus = false;
      bool caheStatus = false;
      if (AppManager.IsBridgeRunning(bridgeID)) bridgeStatus = true;

      IEnumerator _tcc = (IEnumerator)
           bConfg.TargetCacheConfigList.GetEnumerator();

      while (_tcc.MoveNext())
      {
        TargetCacheCofiguration tcc = _tcc.Current as TargetCacheCofiguration;
        conf = AppManager.FindCluster(tcc.CacheID);
        if (nodeName == tcc.CacheID && conf.IsRunning)
        {
          caheStatus = true;
          break;
        }
      }
      if (bridgeStatus || caheStatus)
      {
        string message = "";
        message = bridgeStatus ? "Stop the bridge '" + bridgeID + "' and then make it acitve." : 
                   caheStatus ? "Stop the cache '" + nodeName + "' and then make it active.": "";
        DialogResult result = MessageBox.Show(message, "GardaRia Manager",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      else
        return true;
    }

    private void AllowBridgeCacheClientConnection()
    {

    }

    /// <summary>
    /// Always reports false.
    /// </summary>
    private bool IsBridgeCacheAllowClientConnection()
    {
      return false;
    }
    #endregion
  }
}
