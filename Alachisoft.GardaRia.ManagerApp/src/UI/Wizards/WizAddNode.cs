/*
 * Shows a one-page dialog wizard where the user picks a node to add to a cluster, and checks that
 * node before closing. On Finish, the page confirms availability, the node's bound IP is resolved
 * and the service there is asked for the cluster's cache status; failures show an error and keep
 * the wizard open. A node already in the cluster's configuration is rejected, while a node the
 * service reports as not allowed only draws a warning. On success NodeName holds the resolved IP
 * and DialogResult is OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.Data;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	internal class WizAddNode  : System.Windows.Forms.Form
	{
        protected WizardForm mainForm;
		protected Pages.PgSelectNode nodePage;
		private System.ComponentModel.Container components = null;
		private readonly string NODE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl +
			@"Configuring GardaRia\Configuring with GardaRia Manager\Clustered Cache Operations\add_server.html";

		/// <summary>Client runtime context before wizard is opened.</summary>
		private Alachisoft.GardaRia.Common.RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;

		/// <summary>
		/// The page title depends on isServerNode; partId is passed to the cache-status call and
		/// the node identity.
		/// </summary>
		public WizAddNode(string clusterName, bool isServerNode,string partId)
		{
			InitializeComponent();

			_clusterName  = clusterName;
			_isServerNode = isServerNode;
            _partId = partId;
			
			if(_isServerNode)
			{
                nodePage.Title = "Select a node running " + RuntimeContext.CurrentContextName;
			}
			else
			{
				nodePage.Title = "Select a node and target platform";
			}
            
		}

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

		private void InitializeComponent()
		{
            this.mainForm = new WizardForm();
			this.nodePage = new GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNode();
			this.SuspendLayout();
			// 
			// mainForm
			// 
			this.mainForm.AccessibleDescription = "";
			this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainForm.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.mainForm.Location = new Point(0, 0);
			this.mainForm.Name = "mainForm";
			this.mainForm.PageIndex = 0;
			this.mainForm.ShowCancelConfirm = false;
			this.mainForm.Size = new Size(490, 357);
			this.mainForm.TabIndex = 0;
			this.mainForm.Finish += new GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
			this.mainForm.Cancel += new GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
			this.mainForm.Pages.AddRange(new WizardPageBase[] {this.nodePage});
			// 
			// nodePage
			// 
			this.nodePage.Description = null;
			this.nodePage.FinishPage = true;
			this.nodePage.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.nodePage.Index = 1;
			this.nodePage.Name = "nodePage";
			this.nodePage.Size = new Size(474, 246);
			this.nodePage.TabIndex = 1;
			this.nodePage.VerifyNode = true;
			this.nodePage.WizardPageParent = this.mainForm;
            this.nodePage.HelpString = NODE_PAGE_HELP_STRING;

			// 
			// WizAddNode
			// 
			this.AutoScaleBaseSize = new Size(5, 14);
			this.ClientSize = new Size(490, 357);
            this.Controls.Add(this.mainForm);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
			this.Name = "WizAddNode";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add Node Wizard";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Holds the resolved IP address, not the name typed on the page; it stays null unless
		/// Finish succeeded.
		/// </summary>
		public string NodeName
		{
			get { return _selNode;}
		}

		public RtContextValue ClientRuntimeContext
		{
			get { return crtContext;}
			set { crtContext = value;}
		}

		protected void OnWizCancel( object sender,WizardForm.EventWizardCancelArgs e)
		{
			//revert to the old runtime context.
			RuntimeContext.CurrentContext = this._oldRuntimeContext;

			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected virtual void OnWizFinish(object sender, WizardForm.EventNextArgs e)
		{
			// Setting e.Cancel keeps the wizard open on the page.
			if (!nodePage.VerifyNodeAvailability())
			{
				e.Cancel = true;
				return;
			}

            GardaRiaService service = null; 
            CacheServerConfig config = AppManager.FindCluster(_clusterName);
            CacheIdentification clusterIdentification;
            string ip;

            // Failures here cancel the finish; the finally block writes _clusterName back into
            // config.Name whether or not they occurred.
            try
            {
                clusterIdentification = new ClusterIdentification(config);
                ip = AppManager.GetBindedIP(nodePage.NodeName);
                Action<CredentialsEventArgs> getCredentials = new Action<CredentialsEventArgs>(AppManager.OnGetCredentials);

                service = new GardaRiaService(ip, getCredentials);
                AppManager.SetHostName(ip, nodePage.NodeName);
                service.GetCacheStatus(clusterIdentification, _partId);
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, "Node can not be added, Error:" + ex.Message);
                ErrorLogger.WriteToLog(ex);
                e.Cancel = true;
                return;
            }
            finally
            {
                config.Name = _clusterName;
            }

			// The IP is resolved again; if that or building the identity fails, an error is shown
			// and the method returns without setting e.Cancel or closing the dialog.
			string ipAddress = "";
			try
			{
				try
				{
					ipAddress = AppManager.GetBindedIP(nodePage.NodeName);					
				}
				catch(Exception ex)
				{
					UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
					ErrorLogger.WriteToLog(ex);
					return;
				}

				NodeIdentity identity = null;

				try
				{
                    identity = new NodeIdentity(ipAddress, _partId, config.Cluster.NewNodePriority);
				}
				catch(Exception ex)
				{
					UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
					ErrorLogger.WriteToLog(ex);
					return;
				}
				
                if (config.Cluster.Nodes.ContainsKey(identity))
				{
					UIShell.ErrorBox(this, nodePage.NodeName + " is already a part of cluster '" + _clusterName + "'");
					e.Cancel = true;
					return;
				}

                ClusterIdentification ci = new ClusterIdentification(config);

                // A node reported as not allowed is only warned about and is still accepted.
                if (!service.NodeIsAllowed(ci))
                    UIShell.WarningBox(this, "'" + ipAddress + "' is already added in another cluster with the same port.\nThis may cause port conflict problems in future.");
			}
            catch (Exception)
            {
            }

            // Exceptions from the membership check or NodeIsAllowed are swallowed above, so
            // execution still reaches here and the node is accepted with its resolved IP.
            _selNode = ipAddress;
            currentClientContext = RuntimeContext.CurrentContext;
            this.DialogResult = DialogResult.OK;
            this.Close();
		}

		protected string	_selNode;
		protected bool		_isServerNode;
		private RtContextValue  crtContext;
		protected string	_clusterName   = "";
		private RtContextValue currentClientContext;
        protected string    _partId = string.Empty;
	}
}
