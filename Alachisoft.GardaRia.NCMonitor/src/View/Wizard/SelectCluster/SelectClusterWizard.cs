/*
 * A two-page cluster picker built on the wizard control, with a node page and a cache page. When
 * Next leaves the node page, the PageChanging handler sets the runtime context from that page. It
 * then reads the node's caches through a cache service client, turns each config's topology text
 * into an enum, sorts the list by id, and hands the list and the node to the cache page. Callers
 * read the chosen cache and node back from the cache page. NextStep lets them drive the wizard as
 * the buttons would.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.NCControls.WizardCtrl;
using Alachisoft.GardaRia.Common.Enum;
using Alachisoft.GardaRia.Common.Monitoring;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.NCMonitor.Util;

namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster
{
    /// <summary>
    /// Asks for a node, then lists the clustered caches running on it and asks for one. The list is
    /// read from the node's cache service as the wizard leaves the node page; a node that does not
    /// answer keeps the wizard on that page.
    /// </summary>
    internal class SelectClusterWizard : Form
    {
        private wizardControl _wizardControl;
        private SelectNode _selectNode;
        private SelectCache _selectCache;

        public SelectClusterWizard()
        {
            InitializeComponent();

            _selectNode = new SelectNode();
            _selectCache = new SelectCache(_wizardControl);
            _wizardControl.Pages.Add(_selectNode);
            _wizardControl.Pages.Add(_selectCache);
            // The wizard raises PageChanging only after the page being left accepts through
            // OnSetInActive, so the node page's own checks run before any caches are fetched.
            _wizardControl.PageChanging += new CancelEventHandler(_wizardControl_PageChanging);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._wizardControl = new Alachisoft.NCControls.WizardCtrl.wizardControl();
            this.SuspendLayout();
            // 
            // _wizardControl
            // 
            this._wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardControl.Location = new System.Drawing.Point(0, 0);
            this._wizardControl.Name = "_wizardControl";
            this._wizardControl.Size = new System.Drawing.Size(457, 310);
            this._wizardControl.TabIndex = 0;
            // 
            // SelectClusterWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 310);
            this.Controls.Add(this._wizardControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectClusterWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Cluster";
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The cache chosen; null until one is.
        /// </summary>
        public string SelectedCache
        {
            get { return _selectCache.SelectedCache; }
        }

        /// <summary>
        /// The node the caches were listed from.
        /// </summary>
        public string SelectedNode
        {
            get { return _selectCache.SelectedNode; }
        }

        #endregion

        /// <summary>
        /// Goes on as Next does, and from the last page finishes as Finish does.
        /// </summary>
        public void NextStep()
        {
            if (_wizardControl.CurrentPage == _selectCache)
            {
                // On the cache page, NextStep finishes only once Finish has been enabled;
                // otherwise the call does nothing.
                if (_wizardControl.Finish.Enabled)
                {
                    _wizardControl.Finish.PerformClick();
                }
            }
            else
            {
                _wizardControl.Next();
            }
        }

        /// <summary>
        /// Leaving the node page reads the node's clustered caches for the cache page.
        /// </summary>
        private void _wizardControl_PageChanging(object sender, CancelEventArgs e)
        {
            // Only a move off the node page loads caches; every other page change is let through
            // unchanged.
            if (_wizardControl.CurrentPage != _selectNode)
            {
                return;
            }

            // Trimming makes a name of only spaces count as empty, so it is refused with a
            // message.
            string node = _selectNode.SelectedNode.Trim();
            if (node.Length == 0)
            {
                AppUtil.Show(AppUtil.MessageType.INFO, "Specify a node");
                e.Cancel = true;
                return;
            }

            using (new BusyCursor())
            {
                try
                {
                    // The context is set before GetConfiguredCaches, so that call runs in the
                    // context chosen on the node page.
                    Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext = _selectNode.SelectedContext;
                    _selectCache.ConfiguredRunningCaches = GetConfiguredCaches(node);
                    // Both assignments come after the read, so a failed read leaves the cache
                    // page's earlier list and node in place.
                    _selectCache.SelectedNode = node;
                }
                catch (Exception ex)
                {
                    AppUtil.Show(AppUtil.MessageType.ERROR, ex.Message);
                    // Cancelling keeps the wizard on the node page so that another node can be
                    // tried.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The clustered caches registered on the node, each with its topology and whether it runs.
        /// </summary>
        private static List<ConfiguredCacheInfo> GetConfiguredCaches(string node)
        {
            List<ConfiguredCacheInfo> caches = new List<ConfiguredCacheInfo>();
            CacheServiceClient client = new CacheServiceClient(node, null);
            Hashtable serverCaches = client.GetServerCaches();

            foreach (DictionaryEntry entry in serverCaches)
            {
                Alachisoft.GardaRia.Config.Dom.CacheServerConfig config = (Alachisoft.GardaRia.Config.Dom.CacheServerConfig)entry.Value;
                // A config with no cluster passes a null topology, which GetTopology maps to
                // Local.
                caches.Add(new ConfiguredCacheInfo((string)entry.Key, GetTopology(config.Cluster != null ? config.Cluster.Topology : null), config.IsRunning));
            }

            // The order ignores case, so the ids "beta" and "Alpha" are listed as Alpha, then
            // beta.
            caches.Sort(delegate(ConfiguredCacheInfo x, ConfiguredCacheInfo y) { return string.Compare(x.CacheId, y.CacheId, StringComparison.OrdinalIgnoreCase); });
            return caches;
        }

        private static CacheTopology GetTopology(string topology)
        {
            switch (topology)
            {
                case "partitioned-server":
                    return CacheTopology.Partitioned;
                case "partitioned-replicas-server":
                    return CacheTopology.PartitionedReplica;
                case "replicated-server":
                    return CacheTopology.Replicated;
                case "mirror-server":
                    return CacheTopology.Mirror;
                // Any other text, null included, falls to Local, because a switch on a null string
                // takes the default branch.
                default:
                    return CacheTopology.Local;
            }
        }
    }
}
