/*
 * Shows cache security in one of two modes, chosen by the constructor. Cache mode leaves
 * _clusterId null, edits _settings.Security and registers its editing controls to be locked while
 * the cache runs. Client mode sets _clusterId, leaves _settings null and disables every editing
 * control. LoadNewSettings fills the controls either from _settings or from the cache that
 * AppManager.FindCluster returns. SaveSettings and ValidateUserInput act only in cache mode. The
 * handlers change only the controls and IsDirty, and nothing reaches the configuration until
 * SaveSettings runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.Exceptions;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// Security tab. For a cache it edits cache-level security: whether it is on, the users allowed
    /// to use the cache and the directory they are checked against. For a client node it shows
    /// the security of the cache the node uses, which the node's applications must satisfy; the
    /// client configuration holds no security of its own, so nothing there is editable.
    /// </summary>
    internal class SecurityCfgControl : ViewTab
    {
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.CheckBox _chkEnableSecurity;
        private System.Windows.Forms.Label _lblDomainController;
        private System.Windows.Forms.TextBox _txtDomainController;
        private System.Windows.Forms.Label _lblLdapPort;
        private System.Windows.Forms.TextBox _txtLdapPort;
        private System.Windows.Forms.Label _lblUsers;
        private System.Windows.Forms.ListBox _lstUsers;
        private System.Windows.Forms.TextBox _txtUser;
        private System.Windows.Forms.Button _btnAddUser;
        private System.Windows.Forms.Button _btnRemoveUser;

        private CacheServerConfig _settings;
        private MainFrame _mainWindow;
        /// <summary>Set only for a client node: the cache whose security is shown.</summary>
        private string _clusterId;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Edits the security of the given cache.
        /// </summary>
        public SecurityCfgControl(CacheServerConfig settings, IView parent)
            : base(parent)
        {
            InitializeComponent();
            // Stays null in client mode. SaveSettings and ValidateUserInput tell the modes apart
            // by _clusterId being null.
            _settings = settings;
            SetNotHotAppliableCtrls();
        }

        /// <summary>
        /// Shows, read-only, the security of cache clusterId for client node nodeId.
        /// </summary>
        public SecurityCfgControl(string clusterId, string nodeId, Management.ClientConfiguration.Dom.ClientConfiguration configuration, IView parent)
            : base(parent)
        {
            InitializeComponent();
            _clusterId = clusterId;
            _lblDescription.Text = "Applications on " + nodeId + " that use " + clusterId + " must supply the credentials of one of the users below while its security is enabled. Cache security is set in the cache's own Security tab.";
            // This constructor registers no controls as not hot-appliable. The labels and the user
            // list stay enabled.
            _chkEnableSecurity.Enabled = _txtDomainController.Enabled = _txtLdapPort.Enabled = false;
            _txtUser.Enabled = _btnAddUser.Enabled = _btnRemoveUser.Enabled = false;
        }

        private void SetNotHotAppliableCtrls()
        {
            // Only the editing controls are registered, used as keys. The user list stays enabled
            // so entries can be selected for removal.
            notHotAppliableCtrls[_chkEnableSecurity] = null;
            notHotAppliableCtrls[_txtDomainController] = null;
            notHotAppliableCtrls[_txtLdapPort] = null;
            notHotAppliableCtrls[_txtUser] = null;
            notHotAppliableCtrls[_btnAddUser] = null;
            notHotAppliableCtrls[_btnRemoveUser] = null;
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblDescription = new System.Windows.Forms.Label();
            this._chkEnableSecurity = new System.Windows.Forms.CheckBox();
            this._lblDomainController = new System.Windows.Forms.Label();
            this._txtDomainController = new System.Windows.Forms.TextBox();
            this._lblLdapPort = new System.Windows.Forms.Label();
            this._txtLdapPort = new System.Windows.Forms.TextBox();
            this._lblUsers = new System.Windows.Forms.Label();
            this._lstUsers = new System.Windows.Forms.ListBox();
            this._txtUser = new System.Windows.Forms.TextBox();
            this._btnAddUser = new System.Windows.Forms.Button();
            this._btnRemoveUser = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new System.Drawing.Point(19, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(500, 44);
            this._lblDescription.TabIndex = 0;
            this._lblDescription.Text = "When security is enabled, only the users listed here can use the cache. Users are checked against the directory of the domain controller given below.";
            // 
            // _chkEnableSecurity
            // 
            this._chkEnableSecurity.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkEnableSecurity.Location = new System.Drawing.Point(22, 60);
            this._chkEnableSecurity.Name = "_chkEnableSecurity";
            this._chkEnableSecurity.Size = new System.Drawing.Size(200, 18);
            this._chkEnableSecurity.TabIndex = 1;
            this._chkEnableSecurity.Text = "Enable Security";
            this._chkEnableSecurity.CheckedChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // _lblDomainController
            // 
            this._lblDomainController.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDomainController.Location = new System.Drawing.Point(19, 90);
            this._lblDomainController.Name = "_lblDomainController";
            this._lblDomainController.Size = new System.Drawing.Size(130, 16);
            this._lblDomainController.TabIndex = 2;
            this._lblDomainController.Text = "Domain Controller:";
            // 
            // _txtDomainController
            // 
            this._txtDomainController.Location = new System.Drawing.Point(155, 87);
            this._txtDomainController.Name = "_txtDomainController";
            this._txtDomainController.Size = new System.Drawing.Size(250, 21);
            this._txtDomainController.TabIndex = 3;
            this._txtDomainController.TextChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // _lblLdapPort
            // 
            this._lblLdapPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLdapPort.Location = new System.Drawing.Point(19, 118);
            this._lblLdapPort.Name = "_lblLdapPort";
            this._lblLdapPort.Size = new System.Drawing.Size(130, 16);
            this._lblLdapPort.TabIndex = 4;
            this._lblLdapPort.Text = "LDAP Port:";
            // 
            // _txtLdapPort
            // 
            this._txtLdapPort.Location = new System.Drawing.Point(155, 115);
            this._txtLdapPort.Name = "_txtLdapPort";
            this._txtLdapPort.Size = new System.Drawing.Size(72, 21);
            this._txtLdapPort.TabIndex = 5;
            this._txtLdapPort.TextChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // _lblUsers
            // 
            this._lblUsers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblUsers.Location = new System.Drawing.Point(19, 148);
            this._lblUsers.Name = "_lblUsers";
            this._lblUsers.Size = new System.Drawing.Size(130, 16);
            this._lblUsers.TabIndex = 6;
            this._lblUsers.Text = "Users:";
            // 
            // _lstUsers
            // 
            this._lstUsers.Location = new System.Drawing.Point(22, 168);
            this._lstUsers.Name = "_lstUsers";
            this._lstUsers.Size = new System.Drawing.Size(383, 121);
            this._lstUsers.TabIndex = 7;
            // 
            // _txtUser
            // 
            this._txtUser.Location = new System.Drawing.Point(22, 298);
            this._txtUser.Name = "_txtUser";
            this._txtUser.Size = new System.Drawing.Size(383, 21);
            this._txtUser.TabIndex = 8;
            // 
            // _btnAddUser
            // 
            this._btnAddUser.Location = new System.Drawing.Point(415, 297);
            this._btnAddUser.Name = "_btnAddUser";
            this._btnAddUser.Size = new System.Drawing.Size(80, 23);
            this._btnAddUser.TabIndex = 9;
            this._btnAddUser.Text = "&Add";
            this._btnAddUser.UseVisualStyleBackColor = true;
            this._btnAddUser.Click += new System.EventHandler(this.OnAddUser);
            // 
            // _btnRemoveUser
            // 
            this._btnRemoveUser.Location = new System.Drawing.Point(415, 168);
            this._btnRemoveUser.Name = "_btnRemoveUser";
            this._btnRemoveUser.Size = new System.Drawing.Size(80, 23);
            this._btnRemoveUser.TabIndex = 10;
            this._btnRemoveUser.Text = "&Remove";
            this._btnRemoveUser.UseVisualStyleBackColor = true;
            this._btnRemoveUser.Click += new System.EventHandler(this.OnRemoveUser);
            // 
            // SecurityCfgControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._chkEnableSecurity);
            this.Controls.Add(this._lblDomainController);
            this.Controls.Add(this._txtDomainController);
            this.Controls.Add(this._lblLdapPort);
            this.Controls.Add(this._txtLdapPort);
            this.Controls.Add(this._lblUsers);
            this.Controls.Add(this._lstUsers);
            this.Controls.Add(this._txtUser);
            this.Controls.Add(this._btnAddUser);
            this.Controls.Add(this._btnRemoveUser);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SecurityCfgControl";
            this.Size = new System.Drawing.Size(544, 340);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public MainFrame MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        private void OnChangeValue(object sender, EventArgs e)
        {
            // Serves the checkbox and both text boxes. It also fires while LoadNewSettings fills
            // them.
            IsDirty = true;
        }

        private void OnAddUser(object sender, EventArgs e)
        {
            string user = _txtUser.Text.Trim();
            if (user.Length == 0)
            {
                UIShell.ErrorBox(this, "Please specify the user name.");
                return;
            }
            // User names are compared without regard to case, as the directory does.
            foreach (string listed in _lstUsers.Items)
            {
                // The third argument requests a case-insensitive comparison, so adding "Admin"
                // when "admin" is listed is refused.
                if (string.Compare(listed, user, true) == 0)
                {
                    UIShell.ErrorBox(this, "User '" + user + "' is already listed.");
                    return;
                }
            }
            // The trimmed name is added at the end of the list, and SaveSettings keeps this order.
            _lstUsers.Items.Add(user);
            _txtUser.Text = string.Empty;
            IsDirty = true;
        }

        private void OnRemoveUser(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and the click then does nothing.
            if (_lstUsers.SelectedIndex < 0) return;
            _lstUsers.Items.RemoveAt(_lstUsers.SelectedIndex);
            IsDirty = true;
        }

        protected override void OnCacheStatusModified(CacheServerConfig settings)
        {
            // Each registered control is enabled exactly when the cache is not running. In client
            // mode this constructor registered none.
            if (notHotAppliableCtrls != null && notHotAppliableCtrls.Count > 0)
            {
                IDictionaryEnumerator ide = notHotAppliableCtrls.GetEnumerator();
                while (ide.MoveNext())
                {
                    ((Control)ide.Key).Enabled = !settings.IsRunning;
                }
            }
        }

        #region	/                 --- IView ---           /

        /// <summary>
        /// Shows the cache's security; for a client node, that of the cache as the manager last
        /// saw it.
        /// </summary>
        public void LoadNewSettings()
        {
            Security security = null;
            // Client mode reads the cache's configuration as the manager holds it; when
            // FindCluster returns null, security stays null.
            if (_clusterId != null)
            {
                CacheServerConfig cluster = AppManager.FindCluster(_clusterId);
                if (cluster != null) security = cluster.Security;
            }
            else if (_settings != null)
                security = _settings.Security;

            // Cleared before both branches, so a missing Security shows an empty list.
            _lstUsers.Items.Clear();
            if (security != null)
            {
                // Setting these values raises OnChangeValue, which marks the tab dirty.
                _chkEnableSecurity.Checked = security.Enabled;
                _txtDomainController.Text = security.DomainController;
                _txtLdapPort.Text = security.LdapPort;
                if (security.Users != null)
                {
                    foreach (User user in security.Users)
                        _lstUsers.Items.Add(user.Id);
                }
            }
            else
            {
                _chkEnableSecurity.Checked = false;
                _txtDomainController.Text = _txtLdapPort.Text = string.Empty;
            }
            // Must come last, so the dirty flag set by the change handlers during loading is
            // undone.
            IsDirty = false;
        }

        /// <summary>
        /// Writes the security shown into the cache's configuration; a client node has nothing to
        /// write.
        /// </summary>
        public void SaveSettings()
        {
            if (_clusterId == null && _settings != null)
            {
                // A cache without Security gets a new one, so saving always leaves a Security
                // object, even a disabled one.
                if (_settings.Security == null) _settings.Security = new Security();
                _settings.Security.Enabled = _chkEnableSecurity.Checked;
                _settings.Security.DomainController = _txtDomainController.Text.Trim();
                // The port is stored as trimmed text; nothing here parses it or checks its range.
                _settings.Security.LdapPort = _txtLdapPort.Text.Trim();
                // The array is rebuilt from the list each time, so removed users disappear and an
                // empty list saves a zero-length array.
                User[] users = new User[_lstUsers.Items.Count];
                for (int i = 0; i < users.Length; i++)
                {
                    users[i] = new User();
                    users[i].Id = (string)_lstUsers.Items[i];
                }
                _settings.Security.Users = users;
            }
            IsDirty = false;
        }

        public override void ResetSettings(CacheServerConfig cache)
        {
            base.ResetSettings(cache);
            // The controls keep showing the previous values until LoadNewSettings runs.
            _settings = cache;
        }

        /// <summary>
        /// A client node's configuration holds no security, so there is nothing to take from it;
        /// LoadNewSettings shows the cache's security again.
        /// </summary>
        public void ResetSettings(Management.ClientConfiguration.Dom.ClientConfiguration configuration)
        {
        }

        /// <summary>
        /// Security can be enabled only with at least one user.
        /// </summary>
        public override void ValidateUserInput()
        {
            // Client mode never fails this check. Disabled security passes even with no users.
            if (_clusterId == null && _chkEnableSecurity.Checked && _lstUsers.Items.Count == 0)
                throw new InvalidUserInputException("Please specify a User(s) before enabling Security");
        }

        #endregion
    }
}
