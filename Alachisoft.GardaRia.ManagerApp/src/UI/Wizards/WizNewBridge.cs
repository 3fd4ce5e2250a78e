/*
 * Windows Forms wizard that collects a new bridge's identifier, member nodes, queue options and
 * target cache options across four pages, then assembles them into a BridgeConfiguration on
 * Finish. The Next handler validates the page being left. After node selection, it queries each
 * selected node's bridge service to propose a bridge port one above the highest port already in
 * use. Callers read BridgeSettings and TargetCacheSettings once the dialog returns OK. The runtime
 * context that was current when the form was created is put back if the wizard is cancelled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.UI.Bridging;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Bridging.Plugins;


namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
    /// <summary>
    /// New bridge wizard form.
    /// </summary>
    internal class WizNewBridge : System.Windows.Forms.Form
    {
        #region	Components & Constructor / Dispose

        private WizardForm mainForm;
        private PgNewClusterId clusterPage;
        private PgSelectBridgeNodes nodesPage;
        private PgQueueOptions queueOptionsPage;
        private PgTargetCacheOptions targetCacheOptionsPage;
        /// <summary>
        /// Captured by the field initializer when the form is constructed, so OnWizCancel can
        /// restore whatever context was current before the wizard ran.
        /// </summary>
        private RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;
        /// <summary>
        /// Replaced by an empty configuration in the constructor and filled in only by OnWizFinish.
        /// </summary>
        private BridgeConfiguration _bridgeSettings = null;
        /// <summary>
        /// Stays null until OnWizFinish copies the target cache page's settings into it.
        /// </summary>
        private Config.Dom.CacheServerConfig _targetCacheSettigns = null;
   

        /// <summary>
        /// Each help string joins the configured online help base with the same page path, so every
        /// page opens the same help topic.
        /// </summary>
        readonly string CLUSTER_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Bridge Topology Operations\create_new_bridge.html";
        readonly string NODES_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Bridge Topology Operations\create_new_bridge.html";
        readonly string BRIDGE_TOPOLOGIES_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Bridge Topology Operations\create_new_bridge.html";
        readonly string TCP_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Bridge Topology Operations\create_new_bridge.html";
        readonly string TARGET_CACHE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Bridge Topology Operations\create_new_bridge.html";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes the wizard and an empty bridge configuration.
        /// </summary>
        public WizNewBridge()
        {
            // The pages must exist before the wizard is used, so InitializeComponent runs first;
            // the empty configuration is then ready for OnWizFinish to populate.
            InitializeComponent();
            _bridgeSettings = new BridgeConfiguration();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region	Windows Form Designer generated code

        /// <summary>
        /// Builds the four pages and adds them to the host wizard in the order bridge id, nodes,
        /// queue options, target cache. It also routes the host's Next, Back, Finish and Cancel
        /// events to the handlers below, and makes the target cache page the finish page.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.clusterPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgNewClusterId();
            this.nodesPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectBridgeNodes();
            this.queueOptionsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgQueueOptions();
            this.targetCacheOptionsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgTargetCacheOptions();
            this.SuspendLayout();

            // 
            // mainForm
            // 
            this.mainForm.AccessibleDescription = "";
            this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mainForm.Location = new System.Drawing.Point(0, 0);
            this.mainForm.Name = "mainForm";
            this.mainForm.PageIndex = 0;
            this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
                                                    this.clusterPage,
                                                    this.nodesPage,
                                                    this.queueOptionsPage,
                                                    this.targetCacheOptionsPage
                                                });
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(490, 357);
            this.mainForm.TabIndex = 0;
            this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
            this.mainForm.Back += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizBack);
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);

            // 
            // newClusterPage
            // 
            this.clusterPage.Description = null;
            
            this.clusterPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.clusterPage.Index = 1;
            this.clusterPage.Name = "clusterPage";
            this.clusterPage.Size = new System.Drawing.Size(474, 246);
            this.clusterPage.TabIndex = 1;
            this.clusterPage.Title = "Specify Bridge Identification";
            this.clusterPage.WizardPageParent = this.mainForm;
            this.clusterPage.HelpString = CLUSTER_PAGE_HELP_STRING;
            this.clusterPage.Id = "BridgeId";
            this.clusterPage.PageDescriptionLabel = "Provide an identifier for the bridge that has to be unique on all nodes that are part of the bridge.";

            // 
            // nodesPage
            // 
            this.nodesPage.Description = null;
            this.nodesPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.nodesPage.HelpString = "";
            this.nodesPage.Index = 2;
            this.nodesPage.Name = "nodesPage";
            this.nodesPage.Size = new System.Drawing.Size(474, 246);
            this.nodesPage.TabIndex = 2;
            this.nodesPage.Title = "Select Bridge Member Nodes";
            this.nodesPage.WizardPageParent = this.mainForm;
            this.nodesPage.HelpString = NODES_PAGE_HELP_STRING;
                        
            // 
            // tcpOptionsPage
            // 
            this.queueOptionsPage.Description = null;
            this.queueOptionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.queueOptionsPage.Index = 6;
            this.queueOptionsPage.Name = "tcpOptionsPage";
            this.queueOptionsPage.BridgePort = 10000;
            this.queueOptionsPage.Size = new System.Drawing.Size(474, 246);
            this.queueOptionsPage.TabIndex = 6;
            this.queueOptionsPage.Title = "Specify Queue Parameters";
            this.queueOptionsPage.WizardPageParent = this.mainForm;
            this.queueOptionsPage.HelpString = TCP_OPTIONS_PAGE_HELP_STRING;

            // 
            // tagetCacheOptionsPage
            // 
            this.targetCacheOptionsPage.Description = null;
            this.targetCacheOptionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.targetCacheOptionsPage.Index = 7;
            this.targetCacheOptionsPage.Name = "tagetCacheOptionsPage";
            this.targetCacheOptionsPage.FinishPage = true;
            this.targetCacheOptionsPage.Size = new System.Drawing.Size(474, 246);
            this.targetCacheOptionsPage.TabIndex = 6;
            this.targetCacheOptionsPage.Title = "Specify Target Cache Options";
            this.targetCacheOptionsPage.WizardPageParent = this.mainForm;
            this.targetCacheOptionsPage.HelpString = TARGET_CACHE_PAGE_HELP_STRING;

            // 
            // WizNewCluster
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizNewCluster";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Bridge Wizard";
            this.ResumeLayout(false);

        }

        #endregion
        #region Properties
        /// <summary>
        /// Holds the populated configuration only after a successful Finish; before that it is the
        /// empty instance created in the constructor.
        /// </summary>
        public BridgeConfiguration BridgeSettings
        {
            get { return _bridgeSettings; }
        }

        /// <summary>
        /// Null unless the wizard finished with OK.
        /// </summary>
        public Alachisoft.GardaRia.Config.Dom.CacheServerConfig TargetCacheSettings
        {
            get { return _targetCacheSettigns; }
        }
        #endregion
        #region	WizardForm Events

        private void OnWizCancel(object sender, WizardForm.EventWizardCancelArgs e)
        {
            // Restores the global runtime context so that cancelling leaves it as it was before
            // the wizard opened.
            RuntimeContext.CurrentContext = _oldRuntimeContext;

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnWizBack(object sender, WizardForm.EventNextArgs e)
        {
            
            if (e.CurrentPage.Equals(queueOptionsPage))
            {
                e.Step = 1;
            }
            else if (e.CurrentPage.Equals(this.nodesPage))
            {
                // The bitwise OR adds the Next button while keeping whatever other buttons are
                // already enabled.
                mainForm.WizardButtons |= WizardForm.TWizardsButtons.Next;
            }
        }

        private void OnWizNext(object sender, WizardForm.EventNextArgs e)
        {
            if (e.CurrentPage.Equals(clusterPage))
            {
                // Invalid input cancels navigation, so the user stays on the identification page.
                if (!clusterPage.ValidateUserInput())
                    e.Cancel = true;
            }

            else if (e.CurrentPage.Equals(this.queueOptionsPage))
            {
                // A port clash only raises a warning; navigation is not cancelled, so the user may
                // keep a port another bridge already uses.
                if (!IsBridgePortAvailable(queueOptionsPage.BridgePort))
                {
                    UIShell.WarningBox(this, "This port is already registered on another bridge.\nSpecifying a pre-registered port may cause port conflict problems in future.");
                }
                e.Step = 1;
            }

            else if (e.CurrentPage.Equals(nodesPage))
            {
                // Both checks run even if the first one fails, and a result below 1 from either
                // cancels moving on; the second check uses the identifier from the first page.
                if (this.nodesPage.VerifyNodeAvailability() < 1)
                    e.Cancel = true;
                if (nodesPage.CheckBridgeAvailability(clusterPage.Id) < 1)
                    e.Cancel = true;

                e.Step = 1;
                // The proposed port is computed from the selected nodes' existing bridges before
                // the queue page is shown. This is done even when navigation was cancelled above.
                queueOptionsPage.BridgePort = this.NextAvailableBridgePort();
                e.Step = 1;
            }
        }
        #endregion

        #region / **                               Util Methods                         ** /

        /// <summary>
        /// Checks whether the given cluster port is free on all selected nodes.
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool IsClusterPortAvailable(int port)
        {
            // Asks every selected node whether the port is free, without stopping at the first
            // refusal; the result is false if any node refuses and true for an empty node list.
            ArrayList nodes = this.nodesPage.NodeNames;
            GardaRiaService serviceControl;
            bool status = true;
            for (int i = 0; i < nodes.Count; i++)
            {
                string nodeName = nodes[i].ToString();
                serviceControl = new GardaRiaService(nodeName);
                if (!serviceControl.PortIsAvailable(port))
                {
                    status = false;
                }
            }
            return status;
        }
        /// <summary>
        /// Method to restrict the user from assigning an already assigned Bridge nodes port
        /// </summary>
        /// <param name="newBridgePort"></param>
        /// <returns></returns>
        private bool IsBridgePortAvailable(int newBridgePort)
        {
            // Scans every bridge registered on every selected node and reports false as soon as
            // one of them already uses the requested port.
            ArrayList selectedNodes = this.nodesPage.NodeNames;
            string strNodeName = "";
            Hashtable bridgeTable = new Hashtable();
            ManagerApp.ServiceControl.BridgeService serviceControl = null;
            bool status = true;
            try
            {
                for (int i = 0; i < selectedNodes.Count; i++)
                {
                    strNodeName = selectedNodes[i].ToString();
                    serviceControl = new BridgeService(strNodeName);
                    bridgeTable = serviceControl.GetBridges();
                    if ((bridgeTable != null))
                    {
                        IDictionaryEnumerator ide = bridgeTable.GetEnumerator();
                        while (ide.MoveNext())
                        {
                            try
                            {
                                String strKey = ide.Key as String;
                                BridgeConfiguration bridgeConfig = new BridgeConfiguration();
                                if (ide.Value is BridgeConfiguration) bridgeConfig = (BridgeConfiguration)ide.Value;
                                if ((bridgeConfig != null) && bridgeConfig.BridgePort == newBridgePort)
                                {
                                    status = false;
                                    // This break leaves only the scan of the current node's
                                    // bridges; the outer loop still contacts the remaining nodes.
                                    break;
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure on any node shows an error naming that node and stops the scan. The
                // port is then reported free unless a clash was already found.
                UIShell.ErrorBox(this.Parent, "Failed to fetch bridge port info from " + strNodeName + "\n\nError: " + e.Message);
            }
            return status;
        }
        /// <summary>
        /// Method to select the next available bridge port
        /// </summary>
        /// <returns></returns>
        private int NextAvailableBridgePort()
        {
            // Returns one more than the highest bridge port found on any selected node, with 10000
            // as the floor. For example, existing ports 10002 and 10005 give 10006, and no bridges
            // at all give 10001.
            ArrayList selectedNodes = this.nodesPage.NodeNames;
            string strNodeName = "";
            int bridgePort = 10000;
            Hashtable bridgeTable = new Hashtable();
            ManagerApp.ServiceControl.BridgeService serviceControl = null;
            try
            {
                for (int i = 0; i < selectedNodes.Count; i++)
                {
                    strNodeName = selectedNodes[i].ToString();
                    serviceControl = new BridgeService(strNodeName);
                    bridgeTable = serviceControl.GetBridges();
                    if ((bridgeTable != null))
                    {
                        IDictionaryEnumerator ide = bridgeTable.GetEnumerator();
                        while (ide.MoveNext())
                        {
                            try
                            {
                                string strKey = ide.Key as string;
                                BridgeConfiguration bridgeConfig = new BridgeConfiguration();
                                if (ide.Value is BridgeConfiguration) bridgeConfig = (BridgeConfiguration)ide.Value;
                                if ((bridgeConfig != null) && bridgeConfig.BridgePort > bridgePort)
                                {
                                    bridgePort = bridgeConfig.BridgePort;
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // After a fetch failure the highest port seen so far is still used, so the result
                // can be lower than a port on an unreachable node.
                UIShell.ErrorBox(this.Parent, "Failed to fetch next bridge availabe port from " + strNodeName + "\n\nError: " + e.Message);

            }
            return bridgePort = bridgePort + 1;
        }

        private int NextAvailableClusterPort()
        {
            // Takes the largest GetMaxPort value across the selected nodes and returns one more,
            // falling back to 7800. For example, maxima 7805 and 7810 give 7811.
            ArrayList selectedNodes = this.nodesPage.NodeNames;
            GardaRiaService serviceControl;
            int counter = 1;
            int maxPortNo = 0;
            int nextPortNo = 7800;
            try
            {
                for (int i = 0; i < selectedNodes.Count; i++)
                {
                    string nodeName = selectedNodes[i].ToString();
                    serviceControl = new GardaRiaService(nodeName);
                    // The counter marks the first node, whose value seeds the maximum; later nodes
                    // only raise it. A larger value is fetched a second time to store it.
                    if (counter == 1)
                    {
                        maxPortNo = serviceControl.GetMaxPort();
                        counter++;
                    }
                    else
                    {
                        if (maxPortNo < serviceControl.GetMaxPort())
                        {
                            maxPortNo = serviceControl.GetMaxPort();
                        }
                    }
                }
            }
            catch (Exception e) { }
            // A maximum of zero or less, from an empty node list, a zero reply or a swallowed
            // failure, leaves the 7800 default.
            if (maxPortNo > 0)
                nextPortNo = maxPortNo + 1;
            return nextPortNo;
        }
        /// <summary>
        /// Bridge Wizard Finish Event.
        /// </summary>
        private void OnWizFinish(object sender, WizardForm.EventNextArgs e)
        {
            #region // BRIDGE ID & TOPOLOGY SETTINGS
            // Performance counters are always enabled and the topology is always active-active,
            // whatever the pages hold.
            _bridgeSettings.ID = clusterPage.Id;
            _bridgeSettings.PerfCounterConfig.PerfEnabled = true;
            _bridgeSettings.BridgeActive = nodesPage.ActiveNode ;
            _bridgeSettings.Topology = "active-active";
            _bridgeSettings.BridgePort = queueOptionsPage.BridgePort;
            _bridgeSettings.QueueConfig.Size = queueOptionsPage.QueueSize;
            _bridgeSettings.QueueConfig.OptimizationEnabled = queueOptionsPage.Optimized;
            #endregion
            #region // TARGET CACHE SETTINGS
            
            // An empty target list is created when missing; the target cache page's settings are
            // kept in a separate field for the caller rather than added to this list.
            if (_bridgeSettings.TargetCacheConfigList == null)
                _bridgeSettings.TargetCacheConfigList = new List<TargetCacheCofiguration>();
            _targetCacheSettigns = this.targetCacheOptionsPage.TargetCacheSettings;

            #endregion

            #region // BRIDGE NODE SETTINGS
            
            // Joins node names with commas and then strips the trailing one. For example, "a" and
            // "b" build "a,b," and then become "a,b". This step requires at least one selected
            // node.
            string bridgeNodes = null;
            ArrayList bridgeNodesArray = this.nodesPage.NodeNames;
            foreach (string node in bridgeNodesArray)
            {
                bridgeNodes += node + ",";
            }
            bridgeNodes = bridgeNodes.Remove(bridgeNodes.LastIndexOf(','), 1);
            _bridgeSettings.BridgeNodes = bridgeNodes;
  
            #endregion
            _bridgeSettings.ReplicatorVirtualQueueSize = queueOptionsPage.ReplicatorQueueSize;
            // Records the runtime context current at finish, which may differ from the one
            // captured when the wizard opened.
            _bridgeSettings.RuntimeContext = RuntimeContext.CurrentContext;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}
