/*
 * Runs a modal, single-page wizard that picks a node to add to a named bridge and returns that
 * node's bound IP through NodeName. On finish, the page first verifies the node. The node name is
 * then resolved to its bound IP, and a BridgeService is created for that IP. Finally, the bridge's
 * configured node list is checked for the same IP. Cancel restores the runtime context captured
 * when the form was created and closes with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Microsoft.Win32;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Management.Services;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Management.Statistics;
using Alachisoft.GardaRia.Management.RemoteConnection;
using Alachisoft.GardaRia.ManagerApp.Manager;
using Alachisoft.GardaRia.Web.Communication;

using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	/// <summary>
	/// Wizard for selecting a node to add to a bridge.
	/// </summary>
	internal class WizAddBridgeNode : System.Windows.Forms.Form
	{

        private Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm mainForm;

        private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectBridgeNode bridgeNodePage;
        /// <summary>
        /// Field initializers run before the constructor body, so this is already built when
        /// InitializeComponent assigns it to the page.
        /// </summary>
        private readonly string NODE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\add_server.html";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        string _bridgeName = null;
        /// <summary>
        /// Holds the bound IP rather than the entered node name, and stays null unless finish
        /// succeeds.
        /// </summary>
        string _selNode = null;
        /// <summary>
        /// Captured at form creation so cancel can put the global runtime context back; finish does
        /// not restore it.
        /// </summary>
        Alachisoft.GardaRia.Common.RtContextValue _oldRuntimeContext = Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext;

        public WizAddBridgeNode(string bridgeName, bool showRtContextPanel)
        {
            // 
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _bridgeName = bridgeName;

            // The page title follows the runtime context that is current when the wizard is
            // created.
            if (Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext == Alachisoft.GardaRia.Common.RtContextValue.JVCACHE)
                bridgeNodePage.Title = "Select a node running TayzGrid";
            else
                bridgeNodePage.Title = "Select a node running GardaRia";

            // Callers pass false to hide the page's runtime context panel.
            if (!showRtContextPanel) bridgeNodePage.GetRuntimeContextPanel.Visible = false;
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

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.bridgeNodePage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectBridgeNode();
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
																	   this.bridgeNodePage});
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(490, 357);
            this.mainForm.TabIndex = 0;
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
            // 
            // bridgeNodePage
            // 
            this.bridgeNodePage.Description = null;
            this.bridgeNodePage.FinishPage = true;
            this.bridgeNodePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.bridgeNodePage.Index = 1;
            this.bridgeNodePage.Name = "bridgeNodePage";
            this.bridgeNodePage.Size = new System.Drawing.Size(474, 246);
            this.bridgeNodePage.TabIndex = 1;
            this.bridgeNodePage.Title = "Select a node and target platform";
            this.bridgeNodePage.VerifyNode = true;
            this.bridgeNodePage.WizardPageParent = this.mainForm;
            this.bridgeNodePage.HelpString = NODE_PAGE_HELP_STRING;
            // 
            // WizAddNode
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizAddNode";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Node Wizard";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Selected node name.
        /// </summary>
        public string NodeName
        {
            // After OK this is the bound IP set in OnWizFinish; after cancel it is null.
            get { return _selNode; }
        }

        private void OnWizCancel(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventWizardCancelArgs e)
        {
            // Undoes any runtime context change made while the wizard was open.
            Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext = _oldRuntimeContext;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnWizFinish(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            // If verification fails, e.Cancel keeps the wizard open on the page.
            if (bridgeNodePage.VerifyNodeAvailability())
            {
                BridgeService bridgeService;

                string bindedIP = "";
                try
                {
                    // Any exception from resolving the IP or constructing BridgeService shows an
                    // error, is logged and cancels the finish, so no result is stored.
                    bindedIP = AppManager.GetBindedIP(bridgeNodePage.NodeName);

                    // Now read the target info
                    bridgeService = new BridgeService(bindedIP);
                }
                catch (Exception ex)
                {
                    Alachisoft.GardaRia.ManagerApp.Utility.UIShell.ErrorBox(this, "Node can not be added, Error:" + ex.Message);
                    ErrorLogger.WriteToLog(ex);
                    e.Cancel = true;
                    return;
                }

                Alachisoft.GardaRia.Bridging.Configuration.BridgeConfiguration bridgeConfiguration = AppManager.GetBridgeConfiguration(_bridgeName);
                // With no configuration, the duplicate check is skipped. Otherwise the node list
                // is lowercased, split on commas and each entry trimmed before an exact comparison
                // with the IP. For example, "NodeA, NodeB" becomes "nodea" and "nodeb". The IP
                // itself is not lowercased.
                if (bridgeConfiguration != null)
                {
                    // First check for same node if it s already part of bridge configuration
                    if (Array.Exists(bridgeConfiguration.BridgeNodes.ToLower().Split(','), delegate(string node) { return node.Trim() == bindedIP; }))
                    {
                        Alachisoft.GardaRia.ManagerApp.Utility.UIShell.ErrorBox(this, bridgeNodePage.NodeName + " is already a part of bridge '" + _bridgeName + "'");
                        e.Cancel = true;
                        return;
                    }
                }

                // The bound IP, not bridgeNodePage.NodeName, becomes the result.
                _selNode = bindedIP;

                // Setting DialogResult before Close lets the caller of ShowDialog see OK and read
                // NodeName.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                e.Cancel = true;
        }
	}

}
