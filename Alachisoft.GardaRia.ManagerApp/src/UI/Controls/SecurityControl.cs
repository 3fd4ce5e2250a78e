/*
 * A WinForms user control lets the user pick domain users for security and set encryption options:
 * on or off, a provider and a key. The tree starts as a root with a placeholder child. The first
 * expansion looks up the domain name through DomainSearcher and swaps the placeholder for a domain
 * node. A later expansion starts a BackgroundWorker that fetches the domain's users and posts each
 * name back to the UI thread with BeginInvoke. Users move into the selected list by button or
 * double-click, and Users and DistiguishName read that list back, the latter pairing each name
 * with a distinguished name fetched for the JVCACHE context. Changes raise ValueChangedEvent or
 * EncrypyionChangedEvent for the host.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.DataStructures;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI;

#pragma warning disable 1591

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    /// <summary>
    /// Summary description for SecurityControl.
    /// </summary>
    public class SecurityControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing fields that are refreshed from the checkboxes each time EnableSecurity or
        /// EnableEncryption is read, so they only mirror the UI.
        /// </summary>
        bool _enableSecurity;
        bool _enableEncryption;
        /// <summary>
        /// Holds the last list handed out or taken in through Users.
        /// </summary>
        ArrayList _users;
        bool _loading = false;
        /// <summary>
        /// JVCACHE here makes directory lookups bind with the distinguished name and makes
        /// LoadDomainUsers keep the distinguished-name map.
        /// </summary>
        RtContextValue _currentContext;
        DomainInfo _domainInfo = new DomainInfo();
        string _domainName = "";
        /// <summary>
        /// Taken around the tree changes in OnLoad, AddToList, AddDomainToList and the domain-node
        /// rebuild in OnTreeViewExpand.
        /// </summary>
        readonly object _mutex = new object();
        /// <summary>
        /// Set by CancelAsync; tells WorkCompleted_Background to leave the wait placeholder in
        /// place.
        /// </summary>
        bool _isCanceled = false;
        private string _domainController = "";
        /// <summary>
        /// Names already added under the domain node, used to skip duplicates; cleared before each
        /// reload.
        /// </summary>
        ArrayList _domainUsers = new ArrayList();
        /// <summary>
        /// Filled when the domain is resolved, or 389 when no port is configured.
        /// </summary>
        private string _ldapPort = "";
        /// <summary>
        /// Maps user name to distinguished name; filled only for JVCACHE by LoadDomainUsers.
        /// </summary>
        Hashtable _distiguishName = new Hashtable();
        Hashtable _getDNUser = new Hashtable();
        /// <summary>
        /// True until the first expansion after load or RefreshControl has resolved the domain
        /// name.
        /// </summary>
        bool _selectedNode = true;
        BackgroundWorker _bgWorker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Signature used to post each user name from the worker thread to AddToList.
        /// </summary>
        public delegate void AddToListDelegate(string userName);

        #region [ Properties ]

        public RtContextValue CurrentContext
        {
            get { return _currentContext; }
            set { _currentContext = value; }
        }

        /// <summary>
        /// Resets the control for another configuration: setting _selectedNode makes the next
        /// expansion resolve the domain name again, and the user nodes and selected list are
        /// cleared. Unchecking security raises CheckedChanged, so OnValueChanged runs as well.
        /// </summary>
        public void RefreshControl()
        {
            _selectedNode = true;
            if (_tvAvailableAdmins.Nodes.Count != 0)
                _tvAvailableAdmins.Nodes[0].Nodes[0].Nodes.Clear();
            _lstBoxSelectedAdmins.Items.Clear();
            _chkEnableSecurity.Checked = false;
            _tvAvailableAdmins.CollapseAll();
        }

        public string LdapPort
        {
            get { return _ldapPort; }
        }

        public string DomainController
        {
            get { return _domainController; }
        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Intializes a new instance of the SecurityControl class.
        /// </summary>
        public SecurityControl()
        {
            // 
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Setting the value changes Checked, which raises CheckedChanged and so runs
        /// OnValueChanged.
        /// </summary>
        public bool EnableSecurity
        {

            get
            {
                _enableSecurity = _chkEnableSecurity.Checked;
                return _enableSecurity;
            }
            set
            {
                _enableSecurity = value;
                _chkEnableSecurity.Checked = _enableSecurity;
            }
        }

        /// <summary>
        /// Same pattern as EnableSecurity; setting it runs OnEncryptionValueChanged, which enables
        /// or disables the provider list and key box.
        /// </summary>
        public bool EnableEncryption
        {
            get
            {
                _enableEncryption = _chkEnableEncryption.Checked;
                return _enableEncryption;
            }
            set
            {
                _enableEncryption = value;
                _chkEnableEncryption.Checked = _enableEncryption;
            }
        }

        public string EncryptionKey 
        {
            get { return _txtKey.Text; }
            set { _txtKey.Text = value; }
        }

        public TextBox EncryptionKeyTextBox 
        {
            get { return _txtKey; }
        }

        public ComboBox EncryptionProviderList
        {
            get { return _cmbProviders; }
        }

        public string EncryptionProvider
        {
            get { return _cmbProviders.Text; }
            set { _cmbProviders.SelectedItem = value; }
        }



        /// <summary>
        /// While true, OnValueChanged skips the empty-user check, so the host can set
        /// EnableSecurity before it fills Users.
        /// </summary>
        public bool Loading
        {
            get { return _loading; }
            set { _loading = value; }
        }

        /// <summary>
        /// Rebuilt from the selected list on every read, which can also drop selected users that
        /// have no distinguished name.
        /// </summary>
        public Hashtable DistiguishName
        {
            get
            {
                _getDNUser = ListboxToHashtable(_lstBoxSelectedAdmins);
                return _getDNUser;
            }

        }

        /// <summary>
        /// Maps each selected user name to its distinguished name from _distiguishName. When no
        /// names have been loaded, for example outside JVCACHE, the map comes back empty and the
        /// list box is left untouched.
        /// </summary>
        private Hashtable ListboxToHashtable(ListBox listBox)
        {
            Hashtable ht = new Hashtable();
            if (_distiguishName.Count > 0)
            {
                for (int i = 0; i < listBox.Items.Count; i++)
                {
                    // A name with no entry makes the lookup null so ToString throws, and a
                    // repeated name makes Add throw; either way the item is taken out of the list
                    // box.
                    try
                    {
                        ht.Add(listBox.Items[i].ToString(), _distiguishName[listBox.Items[i].ToString()].ToString());
                    }
                    catch
                    {
                        // RemoveAt shifts later items down, so i steps back to revisit the item
                        // that moved into this position.
                        listBox.Items.RemoveAt(i);
                        i--;
                    }
                }
                return ht;
            }
            else
                return ht;
        }

        /// <summary>
        /// The getter replaces _users with a fresh copy of the list's names on each read. The
        /// setter empties the previously held list before taking the new one and refilling the list
        /// box from it.
        /// </summary>
        public System.Collections.ArrayList Users
        {
            get
            {
                _users = ListboxToArrayList(_lstBoxSelectedAdmins);
                return _users;
            }
            set
            {
                if (_users != null && _users.Count > 0)
                    _users.Clear();
                _users = value;
                ArrayListToListBox(_users);
            }

        }

        public string Description
        {
            set { this._lblDescription.Text = value; }
        }

        #region [ event methods ]

        /// <summary>
        /// Runs on every CheckedChanged of the security box. Turning security on with no users
        /// outside loading shows a message and unchecks the box, which raises CheckedChanged again,
        /// so ValueChangedEvent fires twice: once for the reset and once for the rejected change.
        /// </summary>
        private void OnValueChanged(Object sender, EventArgs e)
        {
            if (EnableSecurity)
            {
                if (Users.Count == 0 && !Loading)
                {
                    MessageBox.Show("Please specify a User(s) before enabling Security", "User Not Specified", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    EnableSecurity = false;
                }
            }
            if (this.ValueChangedEvent != null)
            {
                this.ValueChangedEvent(sender, e);
            }
        }
        public event ValueChangedEventHandler ValueChangedEvent;

        /// <summary>
        /// Keeps the provider list and key box usable only while encryption is checked, then
        /// notifies the host.
        /// </summary>
        private void OnEncryptionValueChanged(Object sender, EventArgs e)
        {
            if (EnableEncryption)
            {
                this._enableEncryption = true;
                this._cmbProviders.Enabled = true;
                this._txtKey.Enabled = true;
            }
            else
            {
                this._enableEncryption = false;
                this._cmbProviders.Enabled = false;
                this._txtKey.Enabled = false;
            }
            if (this.EncrypyionChangedEvent != null)
            {
                this.EncrypyionChangedEvent(sender, e);
            }
        }

        public event ValueChangedEventHandler EncrypyionChangedEvent;

        /// <summary>
        /// Shared by provider selection and key text changes, so an edit to either one raises
        /// EncrypyionChangedEvent.
        /// </summary>
        private void OnChangeProvider(Object sender, EventArgs e)
        {
            if (this.EncrypyionChangedEvent != null)
            {
                this.EncrypyionChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Builds the initial tree: a root with one placeholder child. The placeholder gives the
        /// root an expand glyph, and because it has no children OnTreeViewExpand knows the domain
        /// node still has to be created.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            lock (_mutex)
            {
                _tvAvailableAdmins.Nodes.Clear();

                var root = new TreeNode("Domain Users", 0, 0);
                _tvAvailableAdmins.Nodes.Add(root);

                TreeNode wait = new TreeNode("Please wait...");
                wait.Tag = "Please wait...";
                _tvAvailableAdmins.Nodes[0].Nodes.Add(wait);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Names are sorted, then each one is posted to AddToList with
        /// BeginInvoke, since the tree must be changed on the UI thread. A cancel request stops
        /// further posts but not those already queued.
        /// </summary>
        private void LoadDomainUsers()
        {
            MainFrame.SetStatusBarText("Loading domain users");
            string SecurityUserName = "";

            if (_currentContext == RtContextValue.JVCACHE)
                SecurityUserName = Security.DistinguishedName;
            else
                SecurityUserName = Security.UserName;

            _domainInfo = DomainSearcher.GetDomainInfo(Security.DomainController, Security.Port,
                SecurityUserName, Security.Passwd, Security.SearchBase, _currentContext);

            if (_currentContext == RtContextValue.JVCACHE) 
                _distiguishName = _domainInfo.DistiguishNames;
            if (_domainInfo.Users != null)
                _domainInfo.Users.Sort();
            for (int i = 0; i < _domainInfo.Users.Count; i++)
            {
                AddToListDelegate a = new AddToListDelegate(this.AddToList);

                if (!_bgWorker.CancellationPending)
                    _tvAvailableAdmins.BeginInvoke(a, new object[] { _domainInfo.Users[i].ToString() });
            }

        }

        /// <summary>
        /// Runs on the UI thread. Removes any "User credentials not verified" node, then adds the
        /// user under the domain node only when _domainUsers lacks the name, so a repeated name
        /// appears once.
        /// </summary>
        private void AddToList(string username)
        {
            lock (_mutex)
            {
                TreeNode n = TreeViewHelper.FindNode(_tvAvailableAdmins.Nodes[0].Nodes[0].Nodes, "User credentials not verified");
                if (n != null)
                    n.Remove();
                TreeNode node = null;
                node = new TreeNode(username);
                node.Tag = username;
                if (!_domainUsers.Contains(username))
                {
                    _domainUsers.Add(username);
                    _tvAvailableAdmins.Nodes[0].Nodes[0].Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Replaces every child of the root with one node for the given domain name.
        /// </summary>
        private void AddDomainToList(string domainName)
        {
            lock (_mutex)
            {
                _tvAvailableAdmins.Nodes[0].Nodes.Clear();

                var root = new TreeNode(domainName, 0, 0);

                root.Tag = domainName;
                _tvAvailableAdmins.Nodes[0].Nodes.Add(root);
            }
        }



        /// <summary>
        /// Handles AfterExpand in two phases. While _selectedNode is set or the first child has no
        /// children, as with the OnLoad placeholder, it resolves the domain name and swaps in a
        /// domain node with its own placeholder. Otherwise it clears the domain node's children and
        /// starts the worker to load users.
        /// </summary>
        private void OnTreeViewExpand(Object sender, TreeViewEventArgs e)
        {

            // Brings the shared Security settings to this control's context before any lookup,
            // refreshing them only when the context differs.
            if (Security.Context != _currentContext)
            {
                Security.Context = _currentContext;
                Security.Refresh();
            }

            if (_selectedNode || _tvAvailableAdmins.Nodes[0].Nodes[0].Nodes.Count == 0)
            {

                try
                {
                    string SecurityUserName = "";

                    if (_currentContext == RtContextValue.JVCACHE)
                        SecurityUserName = Security.DistinguishedName;
                    else
                        SecurityUserName = Security.UserName;

                    _domainName = DomainSearcher.GetDomainName(Security.DomainController, Security.Port,
                        SecurityUserName, Security.Passwd, _currentContext);
                    _domainController = Security.DomainController;
                    // An empty port falls back to 389, the standard LDAP port.
                    if (!string.IsNullOrEmpty(Security.Port))
                    {
                        _ldapPort = Security.Port;
                    }
                    else
                    {
                        _ldapPort = "389";
                    }
                }
                catch
                {
                    // Any lookup failure offers the credentials dialog. After OK the handler calls
                    // itself with the same event args to retry; Cancel or No clears
                    // _domainController.
                    string message = "Unable to browse domain; invalid user credentials can be one of the reason."
                        + "\nYou can specify your credentials in \"Security Credentials\" in \"Security\" menu" + "\n Do you want to specify it now?";

                    DialogResult result = UIShell.AskYesNo(this, message);

                    if (result == DialogResult.Yes)
                    {

                        using (UI.Dialogs.DlgSecurityCredentials dlg = new UI.Dialogs.DlgSecurityCredentials(_currentContext))
                        {
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                _domainController = dlg.DomainController;
                                _ldapPort = dlg.LdapPort;
                                OnTreeViewExpand(this, e);
                            }
                            else
                            {
                                _domainController = "";
                            }
                        }
                    }
                    else
                    {
                        _domainController = "";
                    }
                }

                // With no domain name the node is labelled as unverified and gets no placeholder
                // below it, so it has nothing to expand.
                if (_domainName == string.Empty) _domainName = "Domain credentials not verified";

                if (_tvAvailableAdmins.Nodes[0].Nodes[0].Nodes.Count == 0)
                {
                    lock (_mutex)
                    {

                        _tvAvailableAdmins.Nodes[0].Nodes.Clear();
                        var root = new TreeNode(_domainName, 0, 0);

                        _tvAvailableAdmins.Nodes[0].Nodes.Add(root);

                        if (_domainName != "Domain credentials not verified")
                        {
                            TreeNode waitt = new TreeNode("Please wait...");
                            waitt.Tag = "Please wait...";
                            _tvAvailableAdmins.Nodes[0].Nodes[0].Nodes.Add(waitt);
                        }
                    }
                }

                // Later expansions take the loading branch until RefreshControl sets this again.
                _selectedNode = false;
            }
            else
            {
                // Clears old user nodes and the duplicate list so a reload starts fresh. The
                // worker is reused, and RunWorkerAsync is skipped while an earlier load is still
                // running.
                _tvAvailableAdmins.Nodes[0].Nodes[0].Nodes.Clear();
                _domainUsers.Clear();
                _bgWorker.WorkerSupportsCancellation = true;
                DoWorkEventHandler doWork = new DoWorkEventHandler(LoadDomainUsers_Background);
                RunWorkerCompletedEventHandler doCompleted = new RunWorkerCompletedEventHandler(WorkCompleted_Background);
                _bgWorker.DoWork += doWork;
                _bgWorker.RunWorkerCompleted += doCompleted;
                if (!_bgWorker.IsBusy)
                    _bgWorker.RunWorkerAsync();
            }
        }

        public bool IsWorkerRunning()
        {
            return _bgWorker.IsBusy;
        }

        /// <summary>
        /// Flags the cancel for WorkCompleted_Background and asks the worker to stop;
        /// LoadDomainUsers checks the request only between posts.
        /// </summary>
        public void CancelAsync()
        {
            _isCanceled = true;
            _bgWorker.CancelAsync();
        }

        private void LoadDomainUsers_Background(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoadDomainUsers();
        }

        /// <summary>
        /// Runs on the UI thread after the load. Removes the wait placeholder unless the load was
        /// canceled, expands the whole tree and resets the status bar.
        /// </summary>
        private void WorkCompleted_Background(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TreeNode n = TreeViewHelper.FindNode(_tvAvailableAdmins.Nodes[0].Nodes[0].Nodes, "Please wait...");

            if (n != null && !_isCanceled)
                n.Remove();

            _tvAvailableAdmins.ExpandAll();
            MainFrame.SetStatusBarText("Ready");
        }


        private ArrayList ListboxToArrayList(ListBox listBox)
        {
            ArrayList al = new ArrayList();
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                al.Add(listBox.Items[i].ToString());
            }
            return (al);
        }

        /// <summary>
        /// Clears the list box first, so it ends up holding exactly the given names in order.
        /// </summary>
        private void ArrayListToListBox(ArrayList al)
        {
            _lstBoxSelectedAdmins.Items.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                _lstBoxSelectedAdmins.Items.Add(al[i].ToString());
            }
        }

        /// <summary>
        /// Also wired to double-click on the tree. The root, the domain node and placeholders are
        /// ignored by comparing node text, and a user already in the list is not added again. The
        /// new entry is selected and the host is notified.
        /// </summary>
        private void _btnAddNode_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_tvAvailableAdmins.SelectedNode == null || _tvAvailableAdmins.SelectedNode.Text.Equals(_domainName) || _tvAvailableAdmins.SelectedNode.Text.Equals("Domain Users")
                    || _tvAvailableAdmins.SelectedNode.Text.Equals("User credentials not verified")
                    || _tvAvailableAdmins.SelectedNode.Text.Equals("Please wait..."))
                {
                    return;
                }
                if (!_lstBoxSelectedAdmins.Items.Contains(_tvAvailableAdmins.SelectedNode.Text))
                {
                    int index = _lstBoxSelectedAdmins.Items.Add(_tvAvailableAdmins.SelectedNode.Text);
                    _lstBoxSelectedAdmins.SelectedItem = _lstBoxSelectedAdmins.Items[index];
                    ValueChangedEvent(sender,e);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Also wired to double-click on the list. After removal the selection moves to the item
        /// before the removed one: removing index 2 selects index 1, and removing index 0 selects
        /// the new first item. Emptying the list turns security off.
        /// </summary>
        private void _btnRemoveNode_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lstBoxSelectedAdmins.Items.Count > 0)
                {
                    int index = _lstBoxSelectedAdmins.SelectedIndex;
                    _lstBoxSelectedAdmins.Items.Remove(_lstBoxSelectedAdmins.SelectedItem);
                    if (_lstBoxSelectedAdmins.Items.Count == 0)
                    {
                        EnableSecurity = false;
                    }
                    if (_lstBoxSelectedAdmins.Items.Count > 0)
                        _lstBoxSelectedAdmins.SelectedItem = _lstBoxSelectedAdmins.Items[Math.Max(index - 1, 0)];
                    ValueChangedEvent(sender, e);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Locks the whole encryption group, the checkbox included.
        /// </summary>
        internal void DisableEncryptionContorls()
        {
            this._chkEnableEncryption.Enabled = false;
            this._cmbProviders.Enabled = false;
            this._txtKey.Enabled = false;
        }

        /// <summary>
        /// Re-enables the checkbox, but the provider list and key box only while encryption is
        /// checked, as OnEncryptionValueChanged does.
        /// </summary>
        internal void EnableEncryptionContorls()
        {
            this._chkEnableEncryption.Enabled = true;
            if (this._chkEnableEncryption.Checked)
            {
                this._cmbProviders.Enabled = true;
                this._txtKey.Enabled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // Drops the list of loaded user names after the base dispose.
            _domainUsers = null;
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            this._chkEnableSecurity = new System.Windows.Forms.CheckBox();
            this._lblAvailableUsers = new System.Windows.Forms.Label();
            this._tvAvailableAdmins = new System.Windows.Forms.TreeView();
            this._btnAddNode = new System.Windows.Forms.Button();
            this._btnRemoveNode = new System.Windows.Forms.Button();
            this._lstBoxSelectedAdmins = new System.Windows.Forms.ListBox();
            this._lblSelectedUsers = new System.Windows.Forms.Label();
            this._lblDescriptionEncrytption = new System.Windows.Forms.Label();
            this._enableSecurityDescription = new System.Windows.Forms.Label();
            this._lblProvider = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            this._gbxEncryption = new System.Windows.Forms.GroupBox();
            this._chkEnableEncryption = new System.Windows.Forms.CheckBox();
            this._cmbProviders = new System.Windows.Forms.ComboBox();
            this._gbxEncryption.SuspendLayout();
            this._lblKey = new System.Windows.Forms.Label();
            this._txtKey = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _chkEnableSecurity
            // 
            this._chkEnableSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._chkEnableSecurity.Location = new System.Drawing.Point(23, 224);
            this._chkEnableSecurity.Name = "_chkEnableSecurity";
            this._chkEnableSecurity.Size = new System.Drawing.Size(115, 17);
            this._chkEnableSecurity.TabIndex = 0;
            this._chkEnableSecurity.Text = "Enable Security";
            this._chkEnableSecurity.UseVisualStyleBackColor = true;
            this._chkEnableSecurity.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // _lblAvailableUsers
            // 
            this._lblAvailableUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblAvailableUsers.Location = new System.Drawing.Point(22, 40);
            this._lblAvailableUsers.Name = "_lblAvailableUsers";
            this._lblAvailableUsers.Size = new System.Drawing.Size(145, 13);
            this._lblAvailableUsers.TabIndex = 3;
            this._lblAvailableUsers.Text = "Available Domain Users:";
            // 
            // _tvAvailableAdmins
            // 
            this._tvAvailableAdmins.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._tvAvailableAdmins.Location = new System.Drawing.Point(23, 56);
            this._tvAvailableAdmins.Name = "_tvAvailableAdmins";
            this._tvAvailableAdmins.Size = new System.Drawing.Size(190, 147);
            this._tvAvailableAdmins.TabIndex = 4;
            this._tvAvailableAdmins.DoubleClick += new System.EventHandler(this._btnAddNode_Click);
            this._tvAvailableAdmins.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewExpand);
            // 
            // _btnAddNode
            // 
            this._btnAddNode.Location = new System.Drawing.Point(225, 107);
            this._btnAddNode.Name = "_btnAddNode";
            this._btnAddNode.Size = new System.Drawing.Size(24, 24);
            this._btnAddNode.TabIndex = 5;
            this._btnAddNode.Text = ">";
            this._btnAddNode.UseVisualStyleBackColor = true;
            this._btnAddNode.Click += new System.EventHandler(this._btnAddNode_Click);
            // 
            // _btnRemoveNode
            // 
            this._btnRemoveNode.Location = new System.Drawing.Point(225, 140);
            this._btnRemoveNode.Name = "_btnRemoveNode";
            this._btnRemoveNode.Size = new System.Drawing.Size(24, 24);
            this._btnRemoveNode.TabIndex = 6;
            this._btnRemoveNode.Text = "<";
            this._btnRemoveNode.UseVisualStyleBackColor = true;
            this._btnRemoveNode.Click += new System.EventHandler(this._btnRemoveNode_Click);
            // 
            // _lstBoxSelectedAdmins
            // 
            this._lstBoxSelectedAdmins.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lstBoxSelectedAdmins.FormattingEnabled = true;
            this._lstBoxSelectedAdmins.Location = new System.Drawing.Point(262, 56);
            this._lstBoxSelectedAdmins.Name = "_lstBoxSelectedAdmins";
            this._lstBoxSelectedAdmins.Size = new System.Drawing.Size(190, 147);
            this._lstBoxSelectedAdmins.TabIndex = 7;
            this._lstBoxSelectedAdmins.DoubleClick += new System.EventHandler(this._btnRemoveNode_Click);
            // 
            // _lblSelectedUsers
            // 
            this._lblSelectedUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblSelectedUsers.Location = new System.Drawing.Point(260, 40);
            this._lblSelectedUsers.Name = "_lblSelectedUsers";
            this._lblSelectedUsers.Size = new System.Drawing.Size(97, 13);
            this._lblSelectedUsers.TabIndex = 8;
            this._lblSelectedUsers.Text = "Selected Users:";
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblDescription.Location = new System.Drawing.Point(22, 5);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(58, 13);
            this._lblDescription.TabIndex = 9;
            this._lblDescription.Text = "description";
            // 
            // _enableSecurityDescription
            // 
            this._enableSecurityDescription.AutoSize = true;
            this._enableSecurityDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._enableSecurityDescription.Location = new System.Drawing.Point(20, 206);
            this._enableSecurityDescription.Name = "_enableSecurityDescription";
            this._enableSecurityDescription.Size = new System.Drawing.Size(261, 13);
            this._enableSecurityDescription.TabIndex = 10;
            this._enableSecurityDescription.Text = "At least one User must be provided to Enable Security";
            // 
            // _gbxEncryption
            // 
            this._gbxEncryption.Location = new System.Drawing.Point(23, 255);
            this._gbxEncryption.Name = "_gbxEncryption";
            this._gbxEncryption.Size = new System.Drawing.Size(429, 160);
            this._gbxEncryption.TabIndex = 0;
            this._gbxEncryption.TabStop = false;
            this._gbxEncryption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._gbxEncryption.Text = "Encryption";
            this._gbxEncryption.Visible = true;
            //
            //_lblDescriptionEncrytption
            //
            this._lblDescriptionEncrytption.AutoSize = true;
            this._lblDescriptionEncrytption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblDescriptionEncrytption.Location = new System.Drawing.Point(30, 272);
            this._lblDescriptionEncrytption.Name = "_lblDescriptionEncrytption";
            this._lblDescriptionEncrytption.Size = new System.Drawing.Size(58, 26);
            this._lblDescriptionEncrytption.TabIndex = 0;
            this._lblDescriptionEncrytption.Text = "Encryption ensures secure communication between client and cache servers and\namong cache servers as well.";
            // 
            //_lblProvider
            // 
            this._lblProvider.AutoSize = true;
            this._lblProvider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblProvider.Location = new System.Drawing.Point(30, 335);
            this._lblProvider.Name = "_lblProvider";
            this._lblDescriptionEncrytption.Size = new System.Drawing.Size(58, 13);
            this._lblProvider.TabIndex = 0;
            this._lblProvider.Text = "Provider:";
            // 
            // _chkEnableEncryption
            // 
            this._chkEnableEncryption.AutoSize = true;
            this._chkEnableEncryption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._chkEnableEncryption.Location = new System.Drawing.Point(32, 307);
            this._chkEnableEncryption.Name = "_chkEnableSecurity";
            this._chkEnableEncryption.Size = new System.Drawing.Size(115, 25);
            this._chkEnableEncryption.TabIndex = 11;
            this._chkEnableEncryption.Text = "Enable";
            this._chkEnableEncryption.UseVisualStyleBackColor = true;
            this._chkEnableEncryption.CheckedChanged += new System.EventHandler(this.OnEncryptionValueChanged);
            // 
            // _cmbProviders
            // 
            this._cmbProviders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbProviders.Items.AddRange(new object[] {
            "3DES 128",
            "3DES 192",
            "AES 128",
            "AES 192",
            "AES 256"});
            this._cmbProviders.Location = new System.Drawing.Point(167, 335);
            this._cmbProviders.Name = "_cmbProviders";
            this._cmbProviders.Size = new System.Drawing.Size(196, 31);
            this._cmbProviders.TabIndex = 12;
            this._cmbProviders.SelectedIndexChanged += new System.EventHandler(this.OnChangeProvider);
            this._cmbProviders.SelectedIndex = 0;
            this._cmbProviders.Enabled = false;
            //
            //_lblKey
            //
            this._lblKey.AutoSize = true;
            this._lblKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblKey.Location = new System.Drawing.Point(30, 365);
            this._lblKey.Name = "_lblKey";
            this._lblKey.Size = new System.Drawing.Size(108, 13);
            this._lblKey.TabIndex = 0;
            this._lblKey.Text = "Key:";
            //
            //_txtKey
            // 
            this._txtKey.AutoSize = false;
            this._txtKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._txtKey.Location = new System.Drawing.Point(167, 365);
            this._txtKey.Name = "_txtKey";
            this._txtKey.Size = new System.Drawing.Size(196, 21);
            this._txtKey.MaxLength = 32;
            this._txtKey.TabIndex = 13;
            this._txtKey.TextChanged += new System.EventHandler(this.OnChangeProvider);
            this._txtKey.Text = "";
            this._txtKey.Enabled = false;
           
            // 
            // SecurityControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._enableSecurityDescription);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._lblSelectedUsers);
            this.Controls.Add(this._lstBoxSelectedAdmins);
            this.Controls.Add(this._btnRemoveNode);
            this.Controls.Add(this._btnAddNode);
            this.Controls.Add(this._tvAvailableAdmins);
            this.Controls.Add(this._lblAvailableUsers);
            this.Controls.Add(this._chkEnableSecurity);
            this.Controls.Add(this._chkEnableEncryption);
            this.Controls.Add(this._gbxEncryption);
            this.Controls.Add(this._lblDescriptionEncrytption);
            this.Controls.Add(this._lblProvider);
            this.Controls.Add(this._cmbProviders);
            this.Controls.Add(this._lblKey);
            this.Controls.Add(this._txtKey);
            this.Name = "SecurityControl";
            this.Size = new System.Drawing.Size(473, 452);
            this.Load += new System.EventHandler(this.OnLoad);
            this._gbxEncryption.ResumeLayout();
            this._gbxEncryption.PerformLayout();
           
            this.ResumeLayout(false);
            this.PerformLayout();
            _gbxEncryption.SendToBack();
            _lblDescriptionEncrytption.BringToFront();
            _lblProvider.BringToFront();
        }


        //Variables
        private System.Windows.Forms.CheckBox _chkEnableSecurity;
        private System.Windows.Forms.Label _lblAvailableUsers;
        /// <summary>
        /// Holds the "Domain Users" root, one domain node below it and user nodes below that;
        /// placeholder nodes are recognised by their text.
        /// </summary>
        private System.Windows.Forms.TreeView _tvAvailableAdmins;
        private System.Windows.Forms.Button _btnAddNode;
        private System.Windows.Forms.Button _btnRemoveNode;
        /// <summary>
        /// Names chosen for security; read back by Users and DistiguishName.
        /// </summary>
        private System.Windows.Forms.ListBox _lstBoxSelectedAdmins;
        private System.Windows.Forms.Label _lblSelectedUsers;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _enableSecurityDescription;
        /// <summary>
        /// Its CheckedChanged runs OnEncryptionValueChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox _chkEnableEncryption;
        private System.Windows.Forms.Label _lblDescriptionEncrytption;
        private System.Windows.Forms.Label _lblProvider;
        private System.Windows.Forms.GroupBox _gbxEncryption;
        /// <summary>
        /// Fixed drop-down list of provider names; starts disabled until encryption is checked.
        /// </summary>
        private System.Windows.Forms.ComboBox _cmbProviders;
        private System.Windows.Forms.Label _lblKey;
        /// <summary>
        /// Key text limited to 32 characters; each edit raises EncrypyionChangedEvent.
        /// </summary>
        private System.Windows.Forms.TextBox _txtKey;
        #endregion
    }
}
