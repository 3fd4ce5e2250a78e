/*
 * A wizard page for choosing administrator users: it shows the servers being configured, a tree of
 * domain user accounts, and the list of chosen admins. On load the tree gets a domain root node
 * with a placeholder child. The first expansion of the tree starts a background thread that
 * queries the domain controller over LDAP with the credentials held by Security. That thread
 * passes each account name back to the UI thread, which adds it under the root. The ">" and "<"
 * buttons move names into or out of the selected list; loadAvailableAdmins fills that list from a
 * server's security map, and AdminsList returns it. Saving the linked settings dialog reloads the
 * credentials and runs the search again on the UI thread, unless an earlier search already
 * finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using System.Collections;
using System.DirectoryServices;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.Licenses;
using System.Reflection;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
    /// <summary>
    /// ManagerApp Wizard's Page to add the administrators
    /// </summary>
    internal class pgMangLvlSelectAdmins : WizardPageBase
    {
        #region	/                 --- Socket window designer variables ---           /
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region / methods /
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region / windows code /

        /// <summary>
        /// Holds the chosen admin names as strings; AdminsList returns its contents.
        /// </summary>
        private System.Windows.Forms.ListBox _lstBoxSelectedAdmins;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button _btnRemoveNode;
        private System.Windows.Forms.Button _btnAddNode;
        /// <summary>
        /// Its first root node is the domain; every user name, placeholder and error node is added
        /// as a child of Nodes[0].
        /// </summary>
        private System.Windows.Forms.TreeView _tvAvailableAdmins;
        private System.Windows.Forms.LinkLabel _lnkSecOptions;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// A grey list with SelectionMode.None, so it only displays the entries of NodesToModify
        /// and cannot be selected.
        /// </summary>
        private System.Windows.Forms.ListBox _lBoxSelectedNodes;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Component Designer generated method. Do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lstBoxSelectedAdmins = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._lBoxSelectedNodes = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this._tvAvailableAdmins = new System.Windows.Forms.TreeView();
            this._btnRemoveNode = new System.Windows.Forms.Button();
            this._btnAddNode = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._lnkSecOptions = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lstBoxSelectedAdmins
            // 
            this._lstBoxSelectedAdmins.FormattingEnabled = true;
            this._lstBoxSelectedAdmins.Location = new System.Drawing.Point(257, 102);
            this._lstBoxSelectedAdmins.Name = "_lstBoxSelectedAdmins";
            this._lstBoxSelectedAdmins.Size = new System.Drawing.Size(190, 134);
            this._lstBoxSelectedAdmins.TabIndex = 7;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._lBoxSelectedNodes);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._tvAvailableAdmins);
            this.groupBox1.Controls.Add(this._btnRemoveNode);
            this.groupBox1.Controls.Add(this._btnAddNode);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._lstBoxSelectedAdmins);
            this.groupBox1.Location = new System.Drawing.Point(9, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(457, 244);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select GardaRia Admin Users";
            // 
            // _lBoxSelectedNodes
            // 
            this._lBoxSelectedNodes.ForeColor = System.Drawing.SystemColors.GrayText;
            this._lBoxSelectedNodes.FormattingEnabled = true;
            this._lBoxSelectedNodes.Location = new System.Drawing.Point(9, 35);
            this._lBoxSelectedNodes.Name = "_lBoxSelectedNodes";
            this._lBoxSelectedNodes.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._lBoxSelectedNodes.Size = new System.Drawing.Size(190, 43);
            this._lBoxSelectedNodes.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(202, 17);
            this.label1.TabIndex = 31;
            this.label1.Text = "Configuring security on Servers :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tvAvailableAdmins
            // 
            this._tvAvailableAdmins.Location = new System.Drawing.Point(9, 102);
            this._tvAvailableAdmins.Name = "_tvAvailableAdmins";
            this._tvAvailableAdmins.Size = new System.Drawing.Size(190, 134);
            this._tvAvailableAdmins.TabIndex = 30;
            this._tvAvailableAdmins.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            // 
            // _btnRemoveNode
            // 
            this._btnRemoveNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnRemoveNode.Location = new System.Drawing.Point(216, 177);
            this._btnRemoveNode.Name = "_btnRemoveNode";
            this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
            this._btnRemoveNode.TabIndex = 26;
            this._btnRemoveNode.Text = "<";
            this._btnRemoveNode.UseVisualStyleBackColor = true;
            this._btnRemoveNode.Click += new System.EventHandler(this._btnRemoveNode_Click);
            // 
            // _btnAddNode
            // 
            this._btnAddNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnAddNode.Location = new System.Drawing.Point(216, 137);
            this._btnAddNode.Name = "_btnAddNode";
            this._btnAddNode.Size = new System.Drawing.Size(24, 24);
            this._btnAddNode.TabIndex = 25;
            this._btnAddNode.Text = ">";
            this._btnAddNode.UseVisualStyleBackColor = true;
            this._btnAddNode.Click += new System.EventHandler(this._btnAddNode_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(7, 83);
            this.label3.Name = "label3";
            this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label3.Size = new System.Drawing.Size(153, 17);
            this.label3.TabIndex = 24;
            this.label3.Text = "Available Domain Users:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(255, 83);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(158, 16);
            this.label4.TabIndex = 23;
            this.label4.Text = "Selected Users:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lnkSecOptions
            // 
            this._lnkSecOptions.AutoSize = true;
            this._lnkSecOptions.Location = new System.Drawing.Point(201, 250);
            this._lnkSecOptions.Name = "_lnkSecOptions";
            this._lnkSecOptions.Size = new System.Drawing.Size(184, 13);
            this._lnkSecOptions.TabIndex = 31;
            this._lnkSecOptions.TabStop = true;
            this._lnkSecOptions.Text = "Change User and Domain Information";
            this._lnkSecOptions.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnClickLinkSecOptions);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 250);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(183, 14);
            this.label2.TabIndex = 32;
            this.label2.Text = "Having problems browsing domain? ";
            // 
            // pgMangLvlSelectAdmins
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this._lnkSecOptions);
            this.Controls.Add(this.groupBox1);
            this.Name = "pgMangLvlSelectAdmins";
            this.Size = new System.Drawing.Size(678, 566);
            this.Load += new System.EventHandler(onLoad);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region / properties /

        /// <summary>
        /// ArrayList of nodes to modify.
        /// </summary>
        public ArrayList NodesToModify
        {
            // fillListBox reads this list when loadAvailableAdmins runs, so it must be set before
            // that call to appear on the page.
            get { return _nodesToModify; }
            set { _nodesToModify = value; }
        }

        /// <summary>
        /// Builds a new ArrayList each time, a snapshot of the selected list box, so later edits to
        /// the page do not change a list already returned.
        /// </summary>
        public ArrayList AdminsList
        {
            get
            {
                ArrayList temp = new ArrayList();
                for (int i = 0; i < _lstBoxSelectedAdmins.Items.Count; i++)
                {
                    temp.Add(_lstBoxSelectedAdmins.Items[i]);
                }
                return temp;
            }
        }

        #endregion

        #region / .ctor and local variables /

        private ArrayList _nodesToModify = new ArrayList();
        /// <summary>
        /// Replaced by the "administrators" entry of the server's security map; it can become null
        /// if the map has no such entry.
        /// </summary>
        private ArrayList _availableAdmins = new ArrayList();
        /// <summary>
        /// Compared with the selected tree node text in _btnAddNode_Click, so clicking the root
        /// node adds nothing.
        /// </summary>
        private string _domainName = "";
        /// <summary>
        /// Cleared on the first tree expansion, so only one background search thread is ever
        /// started from OnTreeViewExpand.
        /// </summary>
        private bool _isFirstTime = true;
        /// <summary>
        /// Set to true after a search completes without an exception; later calls to
        /// loadDomainUsers then skip the LDAP query.
        /// </summary>
        private bool _isInternal = false; //indicates when the method to load domain users is being called internally.
        public string _username = "";
        public string _password = "";
        public string _dController = "";        
        /// <summary>
        /// Becomes OK once the settings dialog is accepted; when loadDomainUsers runs on the UI
        /// thread it adds users only in that state.
        /// </summary>
        private DialogResult _messageBoxResult = DialogResult.Cancel;
        
        /// <summary>
        /// Overloaded Constructor.
        /// </summary>
        public pgMangLvlSelectAdmins()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        #region	/                 --- Socket window Handlers---           /

        #region	/                 --- Control Events ---           /

        /// <summary>
        /// Load event handler for the page.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event Arguments.</param>
        private void onLoad(object sender, EventArgs e)
        {
            // The credentials must be loaded before they are used by any search, and the domain
            // name is fixed here for the root node text.
            loadCredentials();
            _domainName = getDomainInfo();
            if (_domainName == string.Empty)
                _domainName = "System not part of doamin";

            Assembly executingAssemb = Assembly.GetExecutingAssembly();
            ImageList imageList = new ImageList();
            // The icon becomes image index 0, which the root node uses below.
            imageList.Images.Add(new Bitmap(executingAssemb.GetManifestResourceStream("Alachisoft.GardaRia.ManagerApp.res.Domain.ico")));
            _tvAvailableAdmins.ImageList = imageList;
            _tvAvailableAdmins.Nodes.Clear();
            TreeNode rootNode = new TreeNode(_domainName, 0, 0);
            _tvAvailableAdmins.Nodes.Add(rootNode);
            // A placeholder child gives the root node an expand glyph; expanding it raises
            // AfterExpand, which starts the real user search.
            TreeNode node = new TreeNode("Please wait...");
            node.Tag = "Please wait...";
            _tvAvailableAdmins.Nodes[0].Nodes.Add(node);           
        }
        #endregion
        #region / --- Gettting domain users and its methods and delegates ---       /

        /// <summary>
        /// loads all the domain users, called by new thread in OnTreeViewExpand()
        /// </summary>
        private void loadDomainUsers()
        {
            MainFrame.SetStatusBarText("Loading Domain Users");
                loadCredentials();
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + _dController, _username, _password);
                DirectorySearcher searcher = new DirectorySearcher(entry);
                searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                searcher.ReferralChasing = ReferralChasingOption.All;
                // Selects only user objects in the person category, so computer accounts, which
                // are also of objectClass user, are left out.
                searcher.Filter = "(&(objectClass=user)(objectCategory=person))";
                searcher.PropertiesToLoad.Add("SAMAccountname");
                
                try
                {
                    using (BusyCursor cursor = new BusyCursor())
                    {
                        if (!_isInternal)
                        {
                            // A failure while connecting or searching throws here; control then
                            // goes to the catch block, and _isInternal stays false so a later call
                            // tries again.
                            SearchResultCollection results = searcher.FindAll();
                            foreach (SearchResult result in results)
                            {
                                DirectoryEntry directoryEntry = result.GetDirectoryEntry();
                                string username = result.Properties["SAMAccountname"][0].ToString();
                                // On the worker thread started by OnTreeViewExpand this is true,
                                // and each name is queued to the UI thread with BeginInvoke
                                // instead of touching the tree directly.
                                if (_tvAvailableAdmins.InvokeRequired)
                                {
                                    AddToListDelegate del = new AddToListDelegate(AddToList);
                                    _tvAvailableAdmins.BeginInvoke(del, username);
                                }
                                else
                                {
                                    //if its a user related error
                                    if (_messageBoxResult == DialogResult.OK)
                                    {
                                        AddToListDelegate del = new AddToListDelegate(AddToList);
                                        _tvAvailableAdmins.BeginInvoke(del, username);
                                    }
                                }
                            }
                            _isInternal = true;
                        }
                    }
                }
                catch (Exception)
                {
                    // From the worker thread the error is shown as a "User credentials not
                    // verified" child node, added on the UI thread by CollapseAll.
                    if (_tvAvailableAdmins.InvokeRequired)
                    {
                        CollapseTreeNodes delCollapseTree = new CollapseTreeNodes(CollapseAll);
                        _tvAvailableAdmins.BeginInvoke(delCollapseTree);
                    }
                    else
                    {
                        //if its a users realted error
                        if (_messageBoxResult == DialogResult.OK)
                        {
                            if (_tvAvailableAdmins.InvokeRequired)
                            {
                                CollapseTreeNodes delCollapseTree = new CollapseTreeNodes(CollapseAll);
                                _tvAvailableAdmins.BeginInvoke(delCollapseTree);
                            }
                        }
                    }
                }
                finally
                {
                    // Both the directory entry and the searcher are disposed whether the search
                    // succeeded or failed.
                    entry.Dispose();
                    searcher.Dispose();
                }
            MainFrame.SetStatusBarText("Ready");
        }

        /// <summary>
        /// To show message box of exceptions, used in a another thread running in parallel, called from loadDomainUsers()
        /// </summary>
        /// <param name="message">message to display.</param>
        private void showMessageBox(string message)
        {
            // Shows the error and then collapses the tree, so the user sees the collapsed tree
            // after the error box closes.
            lock (this)
            {
                    UIShell.ErrorBox(this, message);
                    _tvAvailableAdmins.CollapseAll();
            }
        }

        /// <summary>
        /// collapses treview when some error occurs, called by a thread loadDomainUsers()
        /// </summary>
        private void CollapseAll()
        {
            //add this node of unverified user credentials
            TreeNode node = new TreeNode("User credentials not verified");
            node.Tag = "User credentials not verified";
            _tvAvailableAdmins.Nodes[0].Nodes.Add(node);
        }
        #endregion
        #region / --- Add to TreeView ---       /

        /// <summary>
        /// called by a thread in loadDomainUsers(), adds the username to treeview
        /// </summary>
        /// <param name="username">username to add</param>
        public delegate void AddToListDelegate(string username);
        private void AddToList(string username)
        {
            lock (this)
            {
                // Removes an earlier credential-error node so a retried search that succeeds shows
                // only user names.
                TreeNode nodeToRemove = TreeViewHelper.FindNode(_tvAvailableAdmins.Nodes[0].Nodes, "User credentials not verified");
                if (nodeToRemove != null)
                    nodeToRemove.Remove();

                TreeNode node = null;
                node = new TreeNode(username);
                // The tag matches the text, in the same way the placeholder and error nodes are
                // tagged.
                node.Tag = username;
                _tvAvailableAdmins.Nodes[0].Nodes.Add(node);
            }
        }
        private void OnTreeViewExpand(Object sender, TreeViewEventArgs e)
        {
            // Only the first expansion starts the background search; later expansions just tidy
            // and expand the tree.
            if (_isFirstTime)
            {
                System.Threading.Thread thread = new Thread(new ThreadStart(loadDomainUsers));
                thread.Start();
                _isFirstTime = false;
            }

            // Blocks the UI thread for 400 ms; the AddToList calls the worker queues during this
            // pause run only after this handler returns.
            System.Threading.Thread.Sleep(400);
            TreeNode nodeToRemove = TreeViewHelper.FindNode(_tvAvailableAdmins.Nodes[0].Nodes, "Please wait...");
            if (nodeToRemove != null)
                nodeToRemove.Remove();
            // Expands every node, so names added later under the root appear without another
            // click.
            _tvAvailableAdmins.ExpandAll();
        }
        #endregion
        /// <summary>
        /// Launches the Security Dialog Box
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Args</param>
        private void OnClickLinkSecOptions(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (DlgMainSettings dlg = new DlgMainSettings())
            {
                // Opens the dialog on its second tab (index 1); only an OK result reloads the
                // credentials and searches again.
                dlg.SelectTab(1);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _messageBoxResult = DialogResult.OK;
                    loadCredentials();
                    // Runs on the UI thread, so the page waits until the search ends; it returns
                    // at once if an earlier search already finished.
                    loadDomainUsers();
                }
            }
        }
        #endregion

        public delegate void SearchThreadDelegate();
        public delegate void ShowMessageBox(string message);
        public delegate void CollapseTreeNodes();

        /// <summary>
        /// Clears both list boxes and then fills the admin list from the security map of the named
        /// server. Any exception, including a failed cast of the "administrators" entry, is shown
        /// in an error box and logged. fillListBox still runs afterwards, so the server names
        /// appear even when the lookup fails.
        /// </summary>
        public void loadAvailableAdmins(string nodeName)
        {
            using (BusyCursor cursor = new BusyCursor())
            {
                string ipName = nodeName;
                _lBoxSelectedNodes.Items.Clear();
                _lstBoxSelectedAdmins.Items.Clear();
                try
                {
                    GardaRiaService ncService = new GardaRiaService(ipName);
                    Hashtable securityMap = ncService.GetSecurityMap();

                    if (securityMap != null)
                    {
                        // An entry that is missing or null leaves _availableAdmins null, and the
                        // list simply stays empty.
                        _availableAdmins = (ArrayList)securityMap["administrators"];
                        if (_availableAdmins != null && _availableAdmins.Count > 0)
                        {
                            for (int i = 0; i < _availableAdmins.Count; i++)
                                _lstBoxSelectedAdmins.Items.Add(_availableAdmins[i].ToString());
                        }
                    }

                }
                catch (SecurityException se)
                {
                    UIShell.ErrorBox(this, se.Message);
                    ErrorLogger.WriteToLog(se);
                }
                catch (Exception e)
                {
                    UIShell.ErrorBox(this, e.Message);
                    ErrorLogger.WriteToLog(e);
                }
                fillListBox();
            }
        }

        private void fillListBox()
        {
            // With an empty NodesToModify the server list stays empty, because it was cleared in
            // loadAvailableAdmins.
            if (_nodesToModify.Count > 0)
            {
                for (int i = 0; i < _nodesToModify.Count; i++)
                    _lBoxSelectedNodes.Items.Add(_nodesToModify[i]);
            }
        }

        /// <summary>
        /// Asks WMI for Win32_ComputerSystem in the default namespace and returns its Domain
        /// property. With several results the last one wins. Any exception is swallowed and an
        /// empty string is returned, which onLoad replaces with a fixed message.
        /// </summary>
        private String getDomainInfo()
        {
            string name = string.Empty;
            ManagementObjectSearcher searcher = null;
            ManagementObjectCollection collection = null;
            try
            {
                string scopePath = ManagementPath.DefaultPath.NamespacePath;
                ManagementScope scope = new ManagementScope(scopePath);
                string query = "SELECT * FROM Win32_ComputerSystem";
                SelectQuery q = new SelectQuery(query);
                searcher = new ManagementObjectSearcher(scope, q);
                collection = searcher.Get();
                foreach (ManagementObject queryObj in collection)
                {
                    name = (String)queryObj.Properties["Domain"].Value;
                }

            }
            catch (Exception e)
            {

            }
            finally
            {
                if (searcher != null)
                    searcher.Dispose();

                if (collection != null)
                    collection.Dispose();
            }
            return name;
        }

        /// <summary>
        /// The domain root, placeholder and error nodes cannot be added. A name already in the list
        /// is not added twice. With no node selected, SelectedNode is null and the exception is
        /// absorbed by the empty catch, so the click does nothing.
        /// </summary>
        private void _btnAddNode_Click(object sender, EventArgs e)
        {
            try
            {
                if (_tvAvailableAdmins.SelectedNode.Text.Equals(_domainName) || _tvAvailableAdmins.SelectedNode.Text.Equals("User credentials not verified"))
                    return;
                else if (_tvAvailableAdmins.SelectedNode.Text.Equals("Please wait..."))
                    return;

                //insert the selcted comp in the list and highlight it
                if (!_lstBoxSelectedAdmins.Items.Contains(_tvAvailableAdmins.SelectedNode.Text))
                {
                    int index = _lstBoxSelectedAdmins.Items.Add(_tvAvailableAdmins.SelectedNode.Text);
                    // Selecting the new entry highlights it and makes it the item that "<"
                    // removes.
                    _lstBoxSelectedAdmins.SelectedItem = _lstBoxSelectedAdmins.Items[index];
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Removes the highlighted entry and selects the first remaining one. When the last entry
        /// is removed, Items[0] throws and the empty catch absorbs it, leaving the list empty with
        /// nothing selected.
        /// </summary>
        private void _btnRemoveNode_Click(object sender, EventArgs e)
        {
            try
            {
                if (_lstBoxSelectedAdmins.Items.Count > 0)
                {
                    _lstBoxSelectedAdmins.Items.Remove(_lstBoxSelectedAdmins.SelectedItem);
                    _lstBoxSelectedAdmins.SelectedItem = _lstBoxSelectedAdmins.Items[0];
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Copies the current values from Security into the page fields that loadDomainUsers uses
        /// for the LDAP connection.
        /// </summary>
        private void loadCredentials()
        {
            _username = Security.UserName;
            _password = Security.Passwd;
            _dController = Security.DomainController;
        }
    }
}
