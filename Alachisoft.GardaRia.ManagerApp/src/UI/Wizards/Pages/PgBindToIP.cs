/*
 * Builds and reads back the IP bindings for a set of caching server nodes on one wizard page. Each
 * node's network cards and current binding come from AppManager and are drawn into the list by
 * BindToIPListView. If one node fails, its error is recorded and the other nodes still load.
 * GetUpdatedBindToIpSettings reads the edited bindings back, one node at a time.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Management;
using System.Net.Sockets;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    /// <summary>
    /// Allows to specify the IP bindings of the selected caching servers.
    /// </summary>
    partial class PgBindToIp : WizardPageBase
    {
        private IContainer components = null;
        private BindToIPListView _view = null;
        private ArrayList _nodes = null;

        public PgBindToIp()
        {
            InitializeComponent();

            // BindToIPListView wraps listView, which InitializeComponent creates, so this line has
            // to come after that call.
            _view = new BindToIPListView(listView);
        }

        internal override void OnActivate()
        {
        }

        private void PgBindToIp_Load(object sender, EventArgs e)
        {
            if (_nodes != null)
            {
                StringBuilder errorReport = new StringBuilder();

                foreach (string node in _nodes)
                {
                    try
                       {  _view.PopulateList(node, AppManager.DetectNICs(node), AppManager.BindedIp(node)); }
                    catch (Exception ex)
                        { errorReport.Append(node + ": " + MainFrame.ExceptionMessage(ex) + "\r\n"); }
                }

                // All failing nodes are reported in one error box, one line per node in the form
                // "node: message".
                if (errorReport.Length > 0)
                    UIShell.ErrorBox(this, errorReport.ToString());
            }
        }

        public ArrayList Nodes
        {
            get { return _nodes; }
            set
            {
                StringBuilder errorReport = new StringBuilder();

                // On the first assignment _nodes is still null, so nothing is drawn here and the
                // Load handler fills the list. Later assignments clear both the rows and the
                // embedded controls, then fill the list again from the new value.
                if (_nodes != null)
                {
                    listView.Items.Clear();
                    listView.Controls.Clear();

                    foreach (string node in value)
                    {
                        try
                           {  _view.PopulateList(node, AppManager.DetectNICs(node), AppManager.BindedIp(node)); }
                        catch (Exception ex)
                            { errorReport.Append(node + ": " + MainFrame.ExceptionMessage(ex) + "\r\n"); }
                    }

                    if (errorReport.Length > 0)
                        UIShell.ErrorBox(this, errorReport.ToString());
                }

                // A shallow copy is stored, so adding or removing nodes in the caller's list later
                // does not change this page's node list.
                _nodes = value.Clone() as ArrayList;
            }
        }

        /// <summary>
        /// Returns updated bind to ip settings of selected cache
        /// </summary>
        /// <param name="node">Node name</param>
        /// <returns>Updated bind to ip settings</returns>
        public Hashtable GetUpdatedBindToIpSettings(string node)
        {
            try
            {
                return _view.GetUpdatedBindings(node);
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, MainFrame.ExceptionMessage(ex));
                // After the error is shown, an empty table is returned, so callers get no bindings
                // instead of an exception.
                return new Hashtable();
            }
        }
    }
}
