/*
 * Edits one cluster's client settings inside a tab: client load balancing, client cache sync mode
 * and the priority order of cache servers. LoadNewSettings finds the cluster's CacheConfiguration
 * under the lowercased cluster id, fills the controls from it and keeps its priority dictionary.
 * The move buttons reorder the list box and swap entries in that dictionary. SaveSettings writes
 * the controls and the dictionary back. Each user edit sets IsDirty, and loading or saving clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientView
{
    partial class ServerPriorityCfgControl : ViewTab
    {
        private string _clusterId;
        private string _nodeId;
        private Management.ClientConfiguration.Dom.ClientConfiguration _configuration;
        
        /// <summary>
        /// Maps each priority number to the server holding it; SwapServerPriority looks servers up
        /// by their Priority value, so keys must match the servers' Priority fields.
        /// </summary>
        private Dictionary<int, Management.ClientConfiguration.Dom.CacheServer> _serversPriorityList;

        public ServerPriorityCfgControl(string clusterId,string nodeId, Management.ClientConfiguration.Dom.ClientConfiguration configuration,IView parent):base(parent)
        {
            _clusterId = clusterId;
            _nodeId = nodeId;
            _configuration = configuration;
            InitializeComponent();
        }

        /// <summary>
        /// Index 0 cannot move up and the last index cannot move down; with three servers,
        /// selecting index 2 enables up and disables down.
        /// </summary>
        private void _lstServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = _lstServers.SelectedIndex;
            if (selectedIndex == 0) _cmdMoveUp.Enabled = false;
            else  _cmdMoveUp.Enabled = true;
            if (selectedIndex == _lstServers.Items.Count-1) _cmdMoveDown.Enabled = false;
            else _cmdMoveDown.Enabled = true;
        }

        private void _chkClientLoadBalance_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void _cmdMoveDown_Click(object sender, EventArgs e)
        {
            MoveDown();
            IsDirty = true;
        }

        private void _cmdMoveUp_Click(object sender, EventArgs e)
        {
            MoveUp();
            IsDirty = true;
        }

        private void _cmbSyncMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        #region / --- ViewTab --- /

        public virtual void ResetSettings(Management.ClientConfiguration.Dom.ClientConfiguration configuration)
        {
            _configuration = configuration;
        }

        public virtual void LoadNewSettings()
        {
            Management.ClientConfiguration.Dom.CacheConfiguration cacheConfiguration = null;
            // When no entry is found, the controls keep their current values and only the dirty
            // flag is reset.
            _configuration.CacheConfigurationsMap.TryGetValue(_clusterId.ToLower(), out cacheConfiguration);

            if (cacheConfiguration != null)
            {
                cacheConfiguration.BindIp = _configuration.BindIp;
                _chkClientLoadBalance.Checked = cacheConfiguration.LoadBalance;
                _lblClientCache.Text = cacheConfiguration.ClientCacheId;

                Management.ClientConfiguration.Dom.CacheServer[] cacheServers = cacheConfiguration.Servers;
                _serversPriorityList = cacheConfiguration.ServersPriorityList;
                ShowServers(cacheServers);
                // Index 0 is Optimistic and 1 is Pessimistic, matching the order of the combo box
                // items.
                int index = cacheConfiguration.ClientCacheIsOptimistic ? 0 : 1;
                _cmbSyncMode.SelectedIndex = index;
            }

            // Setting the checkbox and combo box above can fire their change handlers, which mark
            // the tab dirty, so the flag is cleared last.
            IsDirty = false;
          
        }

        private void ShowServers(Management.ClientConfiguration.Dom.CacheServer[] servers)
        {
            _lstServers.Items.Clear();
            // The list has no selection after clearing, so both move buttons stay off until the
            // user selects a server.
            _cmdMoveUp.Enabled = _cmdMoveDown.Enabled = false;
            for (int i = 0; i < servers.Length; i++)
                _lstServers.Items.Add(servers[i]);
        }

        public virtual void SaveSettings()
        {
            Management.ClientConfiguration.Dom.CacheConfiguration cacheConfiguration = null;
            _configuration.CacheConfigurationsMap.TryGetValue(_clusterId.ToLower(), out cacheConfiguration);

            if (cacheConfiguration == null) cacheConfiguration = new Management.ClientConfiguration.Dom.CacheConfiguration();

            cacheConfiguration.LoadBalance = _chkClientLoadBalance.Checked;
            int index = _cmbSyncMode.SelectedIndex;
            // Any index other than 0, including -1 for no selection, saves as pessimistic.
            if (index == 0) cacheConfiguration.ClientCacheIsOptimistic = true;
            else cacheConfiguration.ClientCacheIsOptimistic = false;
            cacheConfiguration.ServersPriorityList = _serversPriorityList;
            IsDirty = false;
        }
        #endregion

        #region Operations
        private void MoveUp()
        {
            int index = _lstServers.SelectedIndex;
            object item = _lstServers.SelectedItem;
            if (item != null)
            {
                _lstServers.Items.RemoveAt(index);
                _lstServers.Items.Insert(index - 1, item);
                // Selecting the moved item again raises SelectedIndexChanged, which updates the
                // move buttons for its new position.
                _lstServers.SelectedItem = item;
            }

            SwapServerPriority(true);
        }

        private void MoveDown()
        {
            int index = _lstServers.SelectedIndex;
            object item = _lstServers.SelectedItem;
            if (item != null)
            {
                _lstServers.Items.RemoveAt(index);
                _lstServers.Items.Insert(index + 1, item);
                _lstServers.SelectedItem = item;
            }

            SwapServerPriority(false);
        }

        /// <summary>
        /// Swaps priorities between the selected server, already at its new list position, and its
        /// neighbour. Example: moving up a server with Priority 2 fetches the server under key 1,
        /// sets their priorities to 1 and 2, and stores them under keys 1 and 2 in swapped order.
        /// </summary>
        private void SwapServerPriority(bool moveUp)
        {
            Management.ClientConfiguration.Dom.CacheServer server = (Management.ClientConfiguration.Dom.CacheServer)_lstServers.SelectedItem;
            int priority = server.Priority;
            int updatedPriority = moveUp ? priority - 1 : priority + 1;
                
            Management.ClientConfiguration.Dom.CacheServer other = (Management.ClientConfiguration.Dom.CacheServer)_serversPriorityList[updatedPriority];
            server.Priority = updatedPriority;
            other.Priority = priority;
            _serversPriorityList[updatedPriority] = server;
            _serversPriorityList[priority] = other;
        }
        #endregion

    }
}
