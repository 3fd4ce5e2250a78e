/*
 * A wizard page where the user picks a target machine, either by typing a name or IP or by
 * choosing it from a network tree filled by a background domain scan. On load the text box gets
 * the local machine name, and the tree gets a root with a "Please wait..." child. Expanding the
 * tree starts the scan, whose callbacks add domain and machine entries and then close out the
 * placeholder. Edits to the text box turn the wizard's Next button on or off. Callers can then
 * check that the service on the chosen node answers and authorizes the user, and that a cache ID
 * is not already registered there.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;

using Alachisoft.GardaRia.Management;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Management.HostAdmin;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.Utility.FSMonitoring;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;

using Alachisoft.GardaRia.Runtime.Exceptions;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    /// <summary>
    /// Wizard page for selecting the node to work with.
    /// </summary>
    internal class PgSelectNode : WizardPageBase
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _lblDesc1;
        private System.Windows.Forms.TextBox _txtSelNode;
        private System.Windows.Forms.TreeView _tvNodes;
        private System.Windows.Forms.Label _lblDesc2;
        private System.Windows.Forms.CheckBox _chkVerify;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel _lnkSecOptions;
        private System.Windows.Forms.Label label2;
        private string userId;
        private string password;
        private System.Windows.Forms.Panel panel2;
        private PgSelectRuntimeContext pgSelectRuntimeContext1;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Exposes panel2, which holds the runtime-context selector and its label and starts with
        /// Visible set to false, so the hosting wizard can show or swap it.
        /// </summary>
        public System.Windows.Forms.Panel GetRuntimeContextPanel
        {
            get { return panel2; }
            set { panel2 = value; }
        }




        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private member to store the domain load object used for browsing network neighbourhood.
        /// </summary>
        private bool IsInternal = false;
        /// <summary>
        /// Created on first use by StartAsyncDomainScan and reused after that; stopped by
        /// OnScanComplete and Dispose. IsInternal above becomes true once the scan adds a domain,
        /// and is reset to false on load and on scan failure, so OnTreeViewExpand rescans only
        /// while it is false.
        /// </summary>
        private DomainLoader loader = null;


        public PgSelectNode()
        {
            userId = ConfigurationSettings.AppSettings["user-id"];
            password = ConfigurationSettings.AppSettings["password"];
            InitializeComponent();
        }

        /// <summary>
        /// Stops any running domain scan and drops the loader reference together with the designer
        /// components.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                if(loader != null)
                {
                    loader.Stop();
                    loader = null;
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pgSelectRuntimeContext1 = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectRuntimeContext();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._lnkSecOptions = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this._chkVerify = new System.Windows.Forms.CheckBox();
            this._lblDesc1 = new System.Windows.Forms.Label();
            this._txtSelNode = new System.Windows.Forms.TextBox();
            this._tvNodes = new System.Windows.Forms.TreeView();
            this._lblDesc2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this._lnkSecOptions);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._chkVerify);
            this.panel1.Controls.Add(this._lblDesc1);
            this.panel1.Controls.Add(this._txtSelNode);
            this.panel1.Controls.Add(this._tvNodes);
            this.panel1.Controls.Add(this._lblDesc2);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(463, 240);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pgSelectRuntimeContext1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Location = new System.Drawing.Point(226, 82);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(347, 75);
            this.panel2.TabIndex = 10;
            this.panel2.Visible = false;
            // 
            // pgSelectRuntimeContext1
            // 
            this.pgSelectRuntimeContext1.ContextTaskType = ContextTaskType.CREATE_NEW_CLUSTERED_CACHE;
            this.pgSelectRuntimeContext1.Description = null;
            this.pgSelectRuntimeContext1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgSelectRuntimeContext1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pgSelectRuntimeContext1.HelpAvailable = false;
            this.pgSelectRuntimeContext1.HelpString = "";
            this.pgSelectRuntimeContext1.Location = new System.Drawing.Point(0, 13);
            this.pgSelectRuntimeContext1.Name = "pgSelectRuntimeContext1";
            this.pgSelectRuntimeContext1.Size = new System.Drawing.Size(347, 62);
            this.pgSelectRuntimeContext1.TabIndex = 1;
            this.pgSelectRuntimeContext1.Title = null;
            this.pgSelectRuntimeContext1.WelcomePage = true;
            this.pgSelectRuntimeContext1.WizardPageParent = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Select target platform";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(224, 197);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(216, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "Having problems browsing network? ";
            // 
            // _lnkSecOptions
            // 
            this._lnkSecOptions.Location = new System.Drawing.Point(224, 216);
            this._lnkSecOptions.Name = "_lnkSecOptions";
            this._lnkSecOptions.Size = new System.Drawing.Size(128, 13);
            this._lnkSecOptions.TabIndex = 8;
            this._lnkSecOptions.TabStop = true;
            this._lnkSecOptions.Text = "Change Security Options";
            this._lnkSecOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
            // 
            // label1
            // 
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(224, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 40);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select the following box to have GardaRia verify service availability on the select" +
                "ed node. (Recommended)";
            this.label1.Visible = false;
            // 
            // _chkVerify
            // 
            this._chkVerify.Checked = true;
            this._chkVerify.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkVerify.Enabled = false;
            this._chkVerify.Location = new System.Drawing.Point(224, 176);
            this._chkVerify.Name = "_chkVerify";
            this._chkVerify.Size = new System.Drawing.Size(160, 16);
            this._chkVerify.TabIndex = 6;
            this._chkVerify.Text = "Verify node availability";
            this._chkVerify.Visible = false;
            // 
            // _lblDesc1
            // 
            this._lblDesc1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblDesc1.Location = new System.Drawing.Point(8, 8);
            this._lblDesc1.Name = "_lblDesc1";
            this._lblDesc1.Size = new System.Drawing.Size(104, 16);
            this._lblDesc1.TabIndex = 5;
            this._lblDesc1.Text = "Available Nodes:";
            // 
            // _txtSelNode
            // 
            this._txtSelNode.Location = new System.Drawing.Point(224, 48);
            this._txtSelNode.Name = "_txtSelNode";
            this._txtSelNode.Size = new System.Drawing.Size(208, 21);
            this._txtSelNode.TabIndex = 2;
            this._txtSelNode.TextChanged += new System.EventHandler(this.OnSelNodeTextChange);
            // 
            // _tvNodes
            // 
            this._tvNodes.Location = new System.Drawing.Point(8, 24);
            this._tvNodes.Name = "_tvNodes";
            this._tvNodes.Size = new System.Drawing.Size(208, 208);
            this._tvNodes.TabIndex = 4;
            this._tvNodes.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            this._tvNodes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnNodeSelectionChange);
            // 
            // _lblDesc2
            // 
            this._lblDesc2.Location = new System.Drawing.Point(224, 24);
            this._lblDesc2.Name = "_lblDesc2";
            this._lblDesc2.Size = new System.Drawing.Size(224, 24);
            this._lblDesc2.TabIndex = 3;
            this._lblDesc2.Text = "Please specify Node Name/IP Address.";
            // 
            // PgSelectNode
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "PgSelectNode";
            this.Size = new System.Drawing.Size(0, 0);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Trimmed and lower-cased, so " Server01 " gives "server01"; text made only of whitespace
        /// gives an empty name, which leaves Next disabled.
        /// </summary>
        public string NodeName
        {
            get
            {
                return this._txtSelNode.Text.Trim().ToLower();
            }
        }

        /// <summary>
        /// Verify if host node is reachable.
        /// </summary>
        [Description("Verify Node's Availability.")]
        [Browsable(true)]
        [Category("GardaRia Manager")]
        public bool VerifyNode
        {
            // The checkbox is hidden and disabled but starts checked, so both availability checks
            // run unless this property turns them off.
            get { return this._chkVerify.Checked; }
            set { this._chkVerify.Checked = value; }
        }


        /// <summary>
        /// Verifies if GardaRia service is running on the host node.
        /// </summary>
        public bool VerifyNodeAvailability()
        {
            // With verification off, the node is reported available without contacting it.
            if (!this._chkVerify.Checked) return true;
            // This host lookup runs outside the try block, so any exception it throws reaches the
            // caller instead of the error boxes below.
            if (RuntimeContext.CurrentContext == RtContextValue.GARDARIA)
                HostInfo.GetHostInfo(NodeName);

            string node = this.NodeName;
            try
            {

                using (BusyCursor bs = new BusyCursor())
                {
                    Action<CredentialsEventArgs> credentialsCallback = AppManager.OnGetCredentials;

                    GardaRiaService ncService = new GardaRiaService(node, credentialsCallback);
                    // When the stored credentials are not authorized, the user is asked for
                    // Windows credentials. If they are accepted they are saved through
                    // Security.UpdateCredentials for later calls. Cancelling or entering rejected
                    // credentials throws SecurityException, which the first catch turns into an
                    // error box.
                    if (!ncService.Authorize())
                    {
                        DlgUserNamePassword dlg = new DlgUserNamePassword(node);
                        dlg.Label.Text = "This operation requires administrative rights";
                        dlg.ShowDialog(this);
                        if (dlg.result == DialogResult.OK)
                        {
                            if (ncService.AuthorizeWindowsUser(dlg.UserName, dlg.Password))
                            {
                                Alachisoft.GardaRia.Management.Security.UpdateCredentials(dlg.UserName, dlg.Password);
                            }
                            else
                            {
                                throw new Alachisoft.GardaRia.Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
                            }
                        }
                        else
                        {
                            throw new Alachisoft.GardaRia.Runtime.Exceptions.SecurityException("You do not have permissions to perform this operation");
                        }
                    }

                    // Reached only after authorization succeeded by either path; returns whatever
                    // connection state the service object reports.
                    return ncService.IsConnected;
                }
            }
            catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException ex)
            {
                // Security failures show their own message, and every other failure shows a "could
                // not be contacted" message naming the node. Both are logged, and both fall
                // through to return false.
                UIShell.ErrorBox(this, ex.Message);
                ErrorLogger.WriteToLog(ex);
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + node + "\n\nError: " + ex.Message);
                ErrorLogger.WriteToLog(ex);
            }
            return false;
        }

        public bool CheckCacheAvailability(string cacheID)
        {
            // Same shortcut as VerifyNodeAvailability: with verification off, any cache ID is
            // accepted.
            if (!this._chkVerify.Checked) return true;

            string node = this.NodeName;

            try
            {
                using (BusyCursor bs = new BusyCursor())
                {

                    Action<CredentialsEventArgs> credentialsCallback = AppManager.OnGetCredentials;

                    GardaRiaService ncService = new GardaRiaService(node, credentialsCallback);
                    // True only when the node says the cache is not registered. A registered
                    // cache, or any exception while asking, shows an error box and returns false.
                    // Unlike VerifyNodeAvailability, errors here are not logged.
                    if (!ncService.IsCacheRegistered(cacheID))
                        return true;

                    UIShell.ErrorBox(this, "Cache '" + cacheID + "' is already registered\r\non node '" + node + "'");
                }
            }
            catch (Exception ex)
            {
                UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not contacted on '" +
                    node + "'\n\nError: " + ex.Message);
            }
            return false;
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            // Skips resource loading and tree setup when the page is hosted in the designer.
            if (DesignMode) return;

            Assembly asm = Assembly.GetExecutingAssembly();

            // Setting the text raises OnSelNodeTextChange, so Next is enabled from the start
            // whenever the machine name is not empty.
            _txtSelNode.Text = Environment.MachineName.ToLower();
            // Images are added in order, so index 0 is the neighbourhood icon, 1 the domain icon
            // and 2 the node icon, matching the indices passed to the TreeNode constructors.
            ImageList list = new ImageList();
            list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Neigh.ico")));
            list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
            list.Images.Add(new Bitmap(asm.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Node.ico")));
            _tvNodes.ImageList = list;
            _tvNodes.Nodes.Clear();

            TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(root);
            // The placeholder child gives the root an expand box; expanding it raises AfterExpand,
            // which starts the real scan.
            root.Nodes.Add(new TreeNode("Please wait...", 3, 3));

            IsInternal = false;
        }

        /// <summary>
        /// Rebuilds the same root and placeholder as OnLoad, creates the loader once with the
        /// detect and complete callbacks, and restarts it only if it is not already running.
        /// </summary>
        private void StartAsyncDomainScan()
        {
            _tvNodes.Nodes.Clear();
            TreeNode root = new TreeNode("Network Neighbourhood", 0, 0);
            _tvNodes.Nodes.Add(root);
            root.Nodes.Add(new TreeNode("Please wait...", 3, 3));

            if (loader == null)
            {
                loader = new Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader(this,
                    new Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader.OnDetectNodeDelegate(this.OnDetectNode),
                    new Alachisoft.GardaRia.ManagerApp.Utility.DomainLoader.OnScanComplete(this.OnScanComplete));

            }
            if (!loader.IsRunning)
                loader.ReStart();
        }

        /// <summary>
        /// OR-ing sets only the Next flag and AND-ing with its complement clears only that flag,
        /// leaving the other wizard buttons as they were.
        /// </summary>
        internal override void OnActivate()
        {
            if (NodeName.Length > 0)
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
        }

        /// <summary>
        /// The first detected node removes the placeholder. An unknown domain gets a new child
        /// under the root and sets IsInternal, so later expands do not restart the scan. The
        /// machine name is stored in Tag, which marks the entry as selectable.
        /// </summary>
        private void OnDetectNode(string domain, string node)
        {
            TreeNode temp = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");
            if (temp != null) temp.Remove();

            TreeNode domainNode = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, domain);
            if (domainNode == null)
            {
                domainNode = new TreeNode(domain, 1, 1);
                _tvNodes.Nodes[0].Nodes.Add(domainNode);
                IsInternal = true;
                _tvNodes.Nodes[0].Expand();
            }
            TreeNode node_node = new TreeNode(node, 2, 2);
            node_node.Tag = node;
            domainNode.Nodes.Add(node_node);
        }

        /// <summary>
        /// The placeholder is still present only if no node was detected. In that case it is
        /// replaced by a message: null info gives "No item found". An exception shows an info box
        /// and clears IsInternal so the next expand retries. Any other info value adds a node with
        /// empty text. The loader is stopped in every case.
        /// </summary>
        private void OnScanComplete(object info)
        {
            string mesg = "";
            TreeNode temp = TreeViewHelper.FindNode(_tvNodes.Nodes[0].Nodes, "Please wait...");

            if (temp != null)
            {
                temp.Remove();

                if (info == null)
                    mesg = "No item found";
                else if (info is Exception)
                {
                    UIShell.InfoBox(this, "Failed to scan network neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
                    mesg = "Failed to scan netwrok neighbourhood. Try changing security options.";
                    IsInternal = false;
                }
                _tvNodes.Nodes[0].Nodes.Add(new TreeNode(mesg, 3, 3));
            }
            if (loader != null)
                loader.Stop();
        }

        /// <summary>
        /// Only machine entries carry a Tag; root, domain and message nodes do not, so selecting
        /// them leaves the text box unchanged.
        /// </summary>
        private void OnNodeSelectionChange(object sender, TreeViewEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            TreeNode node = tv.SelectedNode;

            if (node.Tag != null)
            {
                _txtSelNode.Text = node.Text;
            }
        }

        /// <summary>
        /// Fires for the root and for domain nodes alike; once a domain has been found, expanding
        /// no longer rescans.
        /// </summary>
        private void OnTreeViewExpand(object sender, TreeViewEventArgs e)
        {
            if (!IsInternal)
                StartAsyncDomainScan();
        }

        private void OnSelNodeTextChange(object sender, EventArgs e)
        {
            if (NodeName.Length > 0)
                WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
            else
                WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
        }

        /// <summary>
        /// Confirming new security options always starts a fresh scan, whatever IsInternal holds.
        /// </summary>
        private void OnClickLinkSecOptions(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (DlgSecurityCredentials dlg = new DlgSecurityCredentials())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    StartAsyncDomainScan();
                }
            }
        }

    }
}
