/*
 * Wizard page that lists running clustered caches so the user can pick one to monitor. The host
 * sets ConfiguredRunningCaches first. OnSetActive then rebuilds the list, keeping running caches
 * with Mirror, Partitioned, PartitionedReplica or Replicated topology, each with an icon and a
 * topology name. Selection changes store the chosen cache name and enable or disable the wizard's
 * Finish button, and a double-click advances the parent SelectClusterWizard.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Alachisoft.NCControls.WizardCtrl;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.GardaRia.Common.Monitoring;
using Alachisoft.GardaRia.Common.Enum;

namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster
{
    internal partial class SelectCache : WizardPage
    {
        private string _nodeName;
        private string _nodeSelected;
        private string _selectedCache;
        private wizardControl _clusterSelectWizardCtrl;
        List<ConfiguredCacheInfo> _lstConfiguredCaches;

        public List<ConfiguredCacheInfo> ConfiguredRunningCaches
        {
            set { _lstConfiguredCaches = value; }
        }

        public String SelectedNode
        {
            get { return _nodeName; }

            set
            {
                // Assigning the current value again leaves the field unchanged.
                if (value == _nodeName) return;
                _nodeName = value;
            }
        }

        public String SelectedCache
        {
            get { return _selectedCache; }
        }

        public SelectCache(wizardControl clusterSelectWizardCtrl)
        {
            InitializeComponent();
            this._clusterSelectWizardCtrl = clusterSelectWizardCtrl;
        }


        public override void OnSetActive()
        {
            // With no cache list set, the list view keeps whatever it showed before.
            if (_lstConfiguredCaches == null) return;

            _lstViewClusters.Items.Clear();
            ListViewItem item;

            foreach (ConfiguredCacheInfo cache in _lstConfiguredCaches)
            {
                if (cache.Topology == CacheTopology.Partitioned || cache.Topology == CacheTopology.PartitionedReplica ||
                    cache.Topology == CacheTopology.Replicated || cache.Topology == CacheTopology.Mirror)
                {
                    if (cache.IsRunning)
                    {
                        item = new ListViewItem(cache.CacheId);

                        switch (cache.Topology)
                        {
                            // The image indexes follow the ImageList key order from the designer:
                            // 0 mirror, 1 partition, 2 por, 3 replicated.
                            case CacheTopology.Mirror:
                                item.ImageIndex = 0;
                                break;
                            case CacheTopology.Partitioned:
                                item.ImageIndex = 1;
                                break;
                            case CacheTopology.Replicated:
                                item.ImageIndex = 3;
                                break;
                            case CacheTopology.PartitionedReplica:
                                item.ImageIndex = 2;
                                break;
                        }

                        item.SubItems.Add(AppUtil.TopologyName(cache.Topology));
                        _lstViewClusters.Items.Add(item);
                    }


                }
            }
            // Preselects the first cache so the page opens with a choice already made.
            if (_lstViewClusters.Items.Count > 0)
                _lstViewClusters.Items[0].Selected = true;

            _nodeSelected = _nodeName;
        }

        private void _lstViewClusters_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (_lstViewClusters.SelectedItems.Count > 0)
            {
                // The item's Text is the cache id. When several rows are selected, only the first
                // one is used.
                this._selectedCache = _lstViewClusters.SelectedItems[0].Text;
                this._clusterSelectWizardCtrl.Finish.Enabled = true;
            }

            else
            {
                // An empty selection, for example after the list is cleared, disables Finish until
                // a cache is picked again.
                this._clusterSelectWizardCtrl.Finish.Enabled = false;
            }



        }

        /// <summary>
        /// The cast requires the page's form to be a SelectClusterWizard. Any other parent throws
        /// InvalidCastException.
        /// </summary>
        private void _lstViewClusters_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ((SelectClusterWizard)this.ParentForm).NextStep();
        }
    }
}
