using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
	/// <summary>
	/// Last page of the API level branch of the security wizard: the users allowed to use the cache
	/// picked on the previous page. The wizard writes CacheUsersList for that cache to every server
	/// in NodesToModify.
	/// </summary>
	internal class pgApiLvlCacheUsers : WizardPageBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label _lblCache;
		private System.Windows.Forms.Label _lblCacheName;
		private System.Windows.Forms.Label _lblServers;
		private System.Windows.Forms.ListBox _lBoxServers;
		private System.Windows.Forms.Label _lblUserName;
		private System.Windows.Forms.TextBox _txtUserName;
		private System.Windows.Forms.Button _btnAddUser;
		private System.Windows.Forms.Label _lblCacheUsers;
		private System.Windows.Forms.ListBox _lstBoxCacheUsers;
		private System.Windows.Forms.Button _btnRemoveUser;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region private data
		private ArrayList _cacheInfo = null;
		private ArrayList _nodesToModify = new ArrayList();
		private string _selectedFromServer = "";
		#endregion

		public pgApiLvlCacheUsers()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._lblCache = new System.Windows.Forms.Label();
			this._lblCacheName = new System.Windows.Forms.Label();
			this._lblServers = new System.Windows.Forms.Label();
			this._lBoxServers = new System.Windows.Forms.ListBox();
			this._lblUserName = new System.Windows.Forms.Label();
			this._txtUserName = new System.Windows.Forms.TextBox();
			this._btnAddUser = new System.Windows.Forms.Button();
			this._lblCacheUsers = new System.Windows.Forms.Label();
			this._lstBoxCacheUsers = new System.Windows.Forms.ListBox();
			this._btnRemoveUser = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._lblCache);
			this.groupBox1.Controls.Add(this._lblCacheName);
			this.groupBox1.Controls.Add(this._lblServers);
			this.groupBox1.Controls.Add(this._lBoxServers);
			this.groupBox1.Controls.Add(this._lblUserName);
			this.groupBox1.Controls.Add(this._txtUserName);
			this.groupBox1.Controls.Add(this._btnAddUser);
			this.groupBox1.Controls.Add(this._lblCacheUsers);
			this.groupBox1.Controls.Add(this._lstBoxCacheUsers);
			this.groupBox1.Controls.Add(this._btnRemoveUser);
			this.groupBox1.Location = new System.Drawing.Point(9, 1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(457, 244);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Cache Users";
			// 
			// _lblCache
			// 
			this._lblCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblCache.Location = new System.Drawing.Point(8, 18);
			this._lblCache.Name = "_lblCache";
			this._lblCache.Size = new System.Drawing.Size(48, 16);
			this._lblCache.TabIndex = 0;
			this._lblCache.Text = "Cache:";
			// 
			// _lblCacheName
			// 
			this._lblCacheName.Location = new System.Drawing.Point(60, 18);
			this._lblCacheName.Name = "_lblCacheName";
			this._lblCacheName.Size = new System.Drawing.Size(380, 16);
			this._lblCacheName.TabIndex = 1;
			// 
			// _lblServers
			// 
			this._lblServers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblServers.Location = new System.Drawing.Point(8, 40);
			this._lblServers.Name = "_lblServers";
			this._lblServers.Size = new System.Drawing.Size(300, 17);
			this._lblServers.TabIndex = 2;
			this._lblServers.Text = "Configuring security on Servers :";
			// 
			// _lBoxServers
			// 
			this._lBoxServers.ForeColor = System.Drawing.SystemColors.GrayText;
			this._lBoxServers.FormattingEnabled = true;
			this._lBoxServers.Location = new System.Drawing.Point(9, 59);
			this._lBoxServers.Name = "_lBoxServers";
			this._lBoxServers.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this._lBoxServers.Size = new System.Drawing.Size(190, 43);
			this._lBoxServers.TabIndex = 3;
			// 
			// _lblUserName
			// 
			this._lblUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblUserName.Location = new System.Drawing.Point(8, 112);
			this._lblUserName.Name = "_lblUserName";
			this._lblUserName.Size = new System.Drawing.Size(153, 17);
			this._lblUserName.TabIndex = 4;
			this._lblUserName.Text = "User name:";
			// 
			// _txtUserName
			// 
			this._txtUserName.Location = new System.Drawing.Point(9, 131);
			this._txtUserName.MaxLength = 256;
			this._txtUserName.Name = "_txtUserName";
			this._txtUserName.Size = new System.Drawing.Size(190, 21);
			this._txtUserName.TabIndex = 5;
			// 
			// _btnAddUser
			// 
			this._btnAddUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._btnAddUser.Location = new System.Drawing.Point(216, 129);
			this._btnAddUser.Name = "_btnAddUser";
			this._btnAddUser.Size = new System.Drawing.Size(24, 24);
			this._btnAddUser.TabIndex = 6;
			this._btnAddUser.Text = ">";
			this._btnAddUser.UseVisualStyleBackColor = true;
			this._btnAddUser.Click += new System.EventHandler(this._btnAddUser_Click);
			// 
			// _lblCacheUsers
			// 
			this._lblCacheUsers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblCacheUsers.Location = new System.Drawing.Point(255, 112);
			this._lblCacheUsers.Name = "_lblCacheUsers";
			this._lblCacheUsers.Size = new System.Drawing.Size(158, 16);
			this._lblCacheUsers.TabIndex = 7;
			this._lblCacheUsers.Text = "Cache Users:";
			// 
			// _lstBoxCacheUsers
			// 
			this._lstBoxCacheUsers.FormattingEnabled = true;
			this._lstBoxCacheUsers.Location = new System.Drawing.Point(257, 131);
			this._lstBoxCacheUsers.Name = "_lstBoxCacheUsers";
			this._lstBoxCacheUsers.Size = new System.Drawing.Size(190, 95);
			this._lstBoxCacheUsers.TabIndex = 8;
			// 
			// _btnRemoveUser
			// 
			this._btnRemoveUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._btnRemoveUser.Location = new System.Drawing.Point(216, 169);
			this._btnRemoveUser.Name = "_btnRemoveUser";
			this._btnRemoveUser.Size = new System.Drawing.Size(24, 24);
			this._btnRemoveUser.TabIndex = 9;
			this._btnRemoveUser.Text = "<";
			this._btnRemoveUser.UseVisualStyleBackColor = true;
			this._btnRemoveUser.Click += new System.EventHandler(this._btnRemoveUser_Click);
			// 
			// pgApiLvlCacheUsers
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "pgApiLvlCacheUsers";
			this.Size = new System.Drawing.Size(678, 566);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region / - - - - -  Properties  - - - - - /

		/// <summary>
		/// The cache picked on the previous page, as [cache id, "local-cache" or "cluster-cache",
		/// server names...]; null when none is picked.
		/// </summary>
		public ArrayList CacheInfo
		{
			get { return _cacheInfo; }
			set { _cacheInfo = value; }
		}

		/// <summary>
		/// The server the cache was picked from; its security map supplies the current users.
		/// </summary>
		public string SelectedFromServer
		{
			get { return _selectedFromServer; }
			set { _selectedFromServer = value; }
		}

		/// <summary>
		/// The servers of the cache, each once, as loadCacheInfo found them in CacheInfo.
		/// </summary>
		public ArrayList NodesToModify
		{
			get { return _nodesToModify; }
		}

		public ArrayList CacheUsersList
		{
			get
			{
				// Returns a new list built from the current list box items, so changing it does
				// not change the page.
				ArrayList temp = new ArrayList();
				for (int i = 0; i < _lstBoxCacheUsers.Items.Count; i++)
				{
					temp.Add(_lstBoxCacheUsers.Items[i]);
				}
				return temp;
			}
		}

		#endregion

		/// <summary>
		/// Shows the cache in CacheInfo with its servers and the users the security map of
		/// SelectedFromServer holds for it, replacing what the page showed before. A server that
		/// cannot be read leaves the user list empty after an error message.
		/// </summary>
		public void loadCacheInfo()
		{
			_lblCacheName.Text = "";
			_lBoxServers.Items.Clear();
			_lstBoxCacheUsers.Items.Clear();
			_nodesToModify = new ArrayList();

			if (_cacheInfo != null && _cacheInfo.Count > 0)
			{
				string cacheId = _cacheInfo[0].ToString();
				if (_cacheInfo.Count > 1 && _cacheInfo[1].ToString() == "local-cache")
					_lblCacheName.Text = cacheId + " (local cache)";
				else
					_lblCacheName.Text = cacheId + " (clustered cache)";

				// A clustered cache lists one entry per host of its initial hosts; a node is
				// configured once however often it appears.
				for (int i = 2; i < _cacheInfo.Count; i++)
				{
					string server = _cacheInfo[i].ToString().Trim();
					if (server.Length > 0 && !_nodesToModify.Contains(server))
					{
						_nodesToModify.Add(server);
						_lBoxServers.Items.Add(server);
					}
				}

				try
				{
					GardaRiaService ncService = new GardaRiaService(_selectedFromServer);
					Hashtable securityMap = ncService.GetSecurityMap();

					// The map keeps the users of each cache as an ArrayList under "users", keyed
					// by cache id, as the wizard writes them.
					Hashtable users = securityMap != null ? securityMap["users"] as Hashtable : null;
					ArrayList cacheUsers = users != null ? users[cacheId] as ArrayList : null;
					if (cacheUsers != null)
					{
						foreach (object user in cacheUsers)
							_lstBoxCacheUsers.Items.Add(user.ToString());
					}
				}
				catch (Exception e)
				{
					UIShell.ErrorBox(this, e.Message);
					ErrorLogger.WriteToLog(e);
				}
			}
			UpdateUIControls();
		}

		internal override void OnActivate()
		{
			UpdateUIControls();
		}

		/// <summary>
		/// Finish is enabled only when the cache has a server to write to.
		/// </summary>
		private void UpdateUIControls()
		{
			if (_nodesToModify.Count > 0)
				WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
			else
				WizardPageParent.WizardButtons &= ~WizardForm.TWizardsButtons.Next;
		}

		private void _btnAddUser_Click(object sender, EventArgs e)
		{
			string userName = _txtUserName.Text.Trim();
			if (userName.Length < 1)
			{
				UIShell.ErrorBox(this, "Please specify a user name");
				_txtUserName.Focus();
				return;
			}

			//insert the user in the list and highlight it
			if (!_lstBoxCacheUsers.Items.Contains(userName))
				_lstBoxCacheUsers.Items.Add(userName);
			_lstBoxCacheUsers.SelectedItem = userName;
			_txtUserName.Text = "";
		}

		private void _btnRemoveUser_Click(object sender, EventArgs e)
		{
			if (_lstBoxCacheUsers.SelectedItem != null)
				_lstBoxCacheUsers.Items.Remove(_lstBoxCacheUsers.SelectedItem);
		}
	}
}
