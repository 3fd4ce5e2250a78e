/*
 * A dialog that lets the user pick a node and then an existing bridge on that node. After
 * DialogResult.OK, the caller gets the chosen configuration, the lower-cased node name and the
 * bridge server port through properties. Moving past the node page verifies the node, reads its
 * port and loads its bridges into the browse page. Finish checks the chosen bridge in one of two
 * ways, depending on the constructor flag. Cancel puts back the runtime context that was in effect
 * when the form was created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.Bridging.Configuration;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	/// <summary>
	/// Summary description for WizAddBridge.
	/// </summary>
	internal class WizAddBridge : System.Windows.Forms.Form
	{
		private Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm mainForm;
		private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectBridgeNode nodePage;
		private Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgBrowseBridge browseBridge;

        private int _socketServerPort;
        /// <summary>
        /// The field initializer runs when the wizard is constructed, so this holds the context
        /// that was current before any page ran. OnWizCancel restores it.
        /// </summary>
        private RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;
        private readonly string NODE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring-GardaRia\Configuring-with-GardaRia-Manager\BridgeTopologyOperations\add_existing_bridge.html";
        private readonly string BROWSE_CLUSTER_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Bridge Topology Operations\add_existing_bridge.html";
        private string _selNode = "";
        private BridgeConfiguration _bridgeSettings = null;
        /// <summary>
        /// When true, Finish skips the check against bridges already in the explorer. It instead
        /// rejects a bridge that already has a source cache. The parameterless constructor leaves
        /// it false.
        /// </summary>
        private bool _linkSrc = false;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizAddBridge()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public WizAddBridge(bool linkSrcToBridge)
        {
            //
            // Required for Windows Form Designer support
            //
            _linkSrc = linkSrcToBridge;
            InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
			this.nodePage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectBridgeNode();
			this.browseBridge = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgBrowseBridge();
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
																											this.nodePage,
																											this.browseBridge});
			this.mainForm.ShowCancelConfirm = false;
			this.mainForm.Size = new System.Drawing.Size(490, 357);
			this.mainForm.TabIndex = 0;
			this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
			this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
			this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
			// 
			// nodePage
			// 
			this.nodePage.Description = null;
			this.nodePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nodePage.HelpString = NODE_PAGE_HELP_STRING;
			this.nodePage.Index = 1;
			this.nodePage.Name = "nodePage";
			this.nodePage.Size = new System.Drawing.Size(474, 246);
			this.nodePage.TabIndex = 1;
			this.nodePage.Title = "Select a node and target Platform";
			this.nodePage.VerifyNode = true;
			this.nodePage.WizardPageParent = this.mainForm;
			// 
			// browseBridge
			// 
			this.browseBridge.Description = null;
			this.browseBridge.FinishPage = true;
			this.browseBridge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseBridge.HelpString = BROWSE_CLUSTER_PAGE_HELP_STRING;
			this.browseBridge.Index = 2;
			this.browseBridge.Name = "browseBridge";
			this.browseBridge.Size = new System.Drawing.Size(474, 246);
			this.browseBridge.TabIndex = 2;
			this.browseBridge.Title = "Select a Bridge";
			this.browseBridge.WizardPageParent = this.mainForm;
			// 
			// WizAddBridge
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(490, 357);
			this.Controls.Add(this.mainForm);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizAddBridge";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Bridge Wizard";
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Empty until the node page succeeds. Lower-cased on every read, so "Node1" comes back as
        /// "node1".
        /// </summary>
        public string NodeName
        {
            get { return _selNode.ToLower(); }
        }

        /// <summary>
        /// Null until Finish passes its checks.
        /// </summary>
        public BridgeConfiguration BridgeSettings
        {
            get { return _bridgeSettings; }
        }

        /// <summary>
        /// Stays 0 until step 1 has passed node verification.
        /// </summary>
        public int SocketServerPort
        {
            get { return _socketServerPort; }
        }

        private void OnWizCancel(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventWizardCancelArgs e)
        {
            RuntimeContext.CurrentContext = _oldRuntimeContext;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnWizNext(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            // Only step 1, the node page (Index 1), has work to do here; any other step goes on
            // unchecked.
            int index = e.Step;
            switch (index)
            {
                case 1:
                    // If verification fails, e.Cancel keeps the wizard on the node page, and none
                    // of the selection fields change.
                    if (nodePage.VerifyNodeAvailability())
                    {
                        _selNode = nodePage.NodeName;
                        // The port is looked up with the name as the user entered it, while
                        // DisplayBridges gets the lower-cased NodeName.
                        _socketServerPort = AppManager.GetBridgeServerPort(_selNode);
                        bool runningAsService = AppManager.GetBridgeServerStatus(_selNode) != null;
                        browseBridge.DisplayBridges(NodeName);
                    }
                    else
                        e.Cancel = true;
                    break;
            }
        }

        private void OnWizFinish(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            try
            {
                // Every check reads browseBridge.BridgeSettings. Any exception raised here or in
                // the lookups is caught below, shown to the user, and the finish is cancelled.
                if (!_linkSrc && AppManager.FindExistingBridge(browseBridge.BridgeSettings.ID))
                {
                    UIShell.ErrorBox(this, "'" + browseBridge.BridgeSettings.ID + "' bridge is already listed in the GardaRia explorer.");
                    e.Cancel = true;
                    return;
                }

                // In link mode, a bridge that already names a source cache is rejected. An empty
                // or null SourceCacheId passes.
                if(_linkSrc && !string.IsNullOrEmpty(browseBridge.BridgeSettings.SourceCacheId))
                {
                    UIShell.ErrorBox(this, "'" + browseBridge.BridgeSettings.ID + "' bridge is already connected to source cache '" + browseBridge.BridgeSettings.SourceCacheId + "'.");
                    e.Cancel = true;
                    return;
                }

                _bridgeSettings = browseBridge.BridgeSettings;
                // The returned settings carry the runtime context that is current at Finish, not
                // the one saved at construction.
                _bridgeSettings.RuntimeContext = RuntimeContext.CurrentContext;
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, ex.Message);
                e.Cancel = true;
                return;
            }
            // Reached only when every check passes, so OK always comes with BridgeSettings set.
            this.DialogResult = DialogResult.OK;
            Close();
        }
	}
}
