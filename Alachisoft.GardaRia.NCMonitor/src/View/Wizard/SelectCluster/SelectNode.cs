/*
 * Lets the user name the node to query for running cluster caches, either by typing a name or IP
 * address or by picking a server in the domain browser tree. The text box holds that choice, and
 * SelectedNode reads or replaces it. On load the box starts with the local machine name in
 * lowercase.
 */
using System;
using System.Windows.Forms;
using Alachisoft.NCControls;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster
{
    partial class SelectNode : Alachisoft.NCControls.WizardCtrl.WizardPage
    {
        public SelectNode()
        {
            InitializeComponent();
        }

        private void SelectNode_Load(object sender, EventArgs e)
        {
            _txtbxNode.Text = System.Environment.MachineName.ToLower();
            // Queues the focus call until after Load returns, since focusing a control before the
            // page is shown may not take effect.
            this.BeginInvoke(new MethodInvoker(this.SetFocusOnNodeName));
            _gardaRiaRadioButton.Checked = true;
            _gardaRiaRadioButton.Text += " (Default)";
        }

        private void _domainBrowserCtrl_ServerNodeSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Replaces any typed text with the picked tree node's label.
            this._txtbxNode.Text = e.Node.Text;
        }

        private void SetFocusOnNodeName()
        {
            this._txtbxNode.Focus();
        }

        #region Properties

        public string SelectedNode
        {
            get
            {
                // Returns the raw text, untrimmed and possibly empty.
                return _txtbxNode.Text;
            }
            set
            {
                _txtbxNode.Text = value;
            }
        }

        public RtContextValue SelectedContext
        {
            get
            {
               // Always GARDARIA; the radio buttons are never read.
               return RtContextValue.GARDARIA;
            }
        }

        #endregion
    }
}
