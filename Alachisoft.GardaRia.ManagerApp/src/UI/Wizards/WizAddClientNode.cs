/*
 * Wizard that adds a client node to a cluster. Its finish handler runs its checks in order and
 * closes the form only when all of them pass. It first asks the node page whether the node is
 * reachable, then resolves the node's bound IP, then rejects the node if the cluster's client node
 * list already holds an equal entry. Only then does it record the resolved IP and the current
 * runtime context for the caller and close with OK.
 */
using System;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	/// <summary>
	/// Wizard form for adding a client node to a cluster.
	/// </summary>
	internal class WizAddClientNode : WizAddNode
	{
        public WizAddClientNode(string clusterName,bool isServerNode,string partId)
            : base( clusterName,false, partId)
        {
           
        }

        protected override void OnWizFinish(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            // Cancelling the finish event keeps the wizard open on the node page so the user can
            // choose another node.
            if (!nodePage.VerifyNodeAvailability())
            {
                e.Cancel = true;
                return;
            }

            Config.Dom.CacheServerConfig settings = AppManager.FindCluster(_clusterName);

            string nodeName = "";
            try
            {

                // The resolved bound IP, not the name typed on the page, is what is compared and
                // stored below.
                nodeName = AppManager.GetBindedIP(nodePage.NodeName);
                if (string.IsNullOrEmpty(nodeName))
                {
                    UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodePage.NodeName + ".\n");
                    return;
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
                ErrorLogger.WriteToLog(ex);
                return;
            }
            try
            {
                // When the cluster settings have no client node section, the duplicate check is
                // skipped and the node is accepted.
                if (settings.ClientNodes != null)
                {
                    Config.Dom.ClientNode clientNode = new Config.Dom.ClientNode();
                    clientNode.Name = nodeName;
                    clientNode.ClientRuntimeContext = Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext;
                    // A throwaway ClientNode carrying the resolved IP and the current runtime
                    // context serves only as a lookup key, so finding a match depends on how
                    // ClientNode defines equality.
                    if (settings.ClientNodes.NodesList.Contains(clientNode))
                    {
                        UIShell.ErrorBox(this, nodePage.NodeName + " is already added as client node in cluster '" + _clusterName + "'");
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            
            // The caller reads the resolved IP here, which may differ from the name the user
            // entered.
            _selNode = nodeName;

            this.DialogResult = DialogResult.OK;
            ClientRuntimeContext = Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext;
            this.Close();
        }
	}
}
