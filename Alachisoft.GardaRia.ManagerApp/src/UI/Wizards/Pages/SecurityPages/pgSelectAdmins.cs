/*
 * Shows and edits the administrator list and security switch for a node. It does this through one
 * hosted SecurityControl, which holds all the state; the page's properties only read or write it.
 * LoadAvailableAdmins asks a GardaRiaService for the node's security map. It passes each
 * administrator entry through parsedAvailableAdmins, then pushes the list and the enabled flag
 * into the control. AdminsList reads the result back out of the control, and the runtime context
 * decides which collection it reads. VerifyNodeAdministrator checks a user name against the
 * directory server in Management.Security, with a different LDAP mechanism for each context.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using Alachisoft.GardaRia.Management;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Common.Net;
using System.Net;
using System.DirectoryServices.Protocols;
using Alachisoft.GardaRia.Common.Security;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages
{
	internal class pgSelectAdmins : WizardPageBase
	{
		#region Properties
        private SecurityControl securityControl;
        private System.ComponentModel.IContainer components = null;
		
		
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

		public SecurityControl SecurityControl
		{
			get{ return securityControl; }
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pgSelectAdmins));
            this.securityControl = new Alachisoft.GardaRia.ManagerApp.UI.Controls.SecurityControl();
            this.SuspendLayout();
            // 
            // securityControl
            // 
            this.securityControl.CurrentContext = Alachisoft.GardaRia.Common.RtContextValue.GARDARIA;
            this.securityControl.EnableEncryption = false;
            this.securityControl.EnableSecurity = false;
            this.securityControl.EncryptionKey = "";
            this.securityControl.EncryptionProvider = "3DES 128";
            this.securityControl.Loading = false;
            this.securityControl.Location = new System.Drawing.Point(0, 5);
            this.securityControl.Name = "securityControl";
            this.securityControl.Size = new System.Drawing.Size(473, 252);
            this.securityControl.TabIndex = 0;
            this.securityControl.Users = ((System.Collections.ArrayList)(resources.GetObject("securityControl.Users")));
            // 
            // pgSelectAdmins
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.securityControl);
            this.Name = "pgSelectAdmins";
            this.Size = new System.Drawing.Size(1011, 571);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Gets/set whether security is enabled.
		/// </summary>
		public bool Enabled
		{
			// Each read refreshes _enabled from the control, so the control stays the source of
			// truth and the field only mirrors its last value.
			get{ _enabled = securityControl.EnableSecurity; return _enabled;}
			set{ _enabled = value; securityControl.EnableSecurity = _enabled; }
		}

		/// <summary>
		/// Gets/sets the list of administrators
		/// </summary>
		public ArrayList Users
		{
            get { _users = securityControl.Users; return _users; }
            set 
            {
                _users = value; securityControl.Users = _users;
            }
		}

        public string Description
        {
            set { securityControl.Description = value; }
        }

		//A variable we need to update the list of managed/active nodes.
		private string _nodesToModify ="";
		public string NodesToModify
		{
			get{ return _nodesToModify; } set{ _nodesToModify = value; }
		}

		/// <summary>
		/// Gets the list of admins selected by the user(s).
		/// </summary>
		public ArrayList AdminsList
		{
			get 
			{
				// A new list is built on every read, so adding to or removing from the result
				// leaves the control's own collections unchanged.
				ArrayList finalAdminsList = new ArrayList();
                // In the JVCACHE context the values of the control's DistiguishName entries are
                // returned, in that collection's enumeration order; otherwise Users is copied one
                // element at a time.
                if (RuntimeContext.CurrentContext.Equals(RtContextValue.JVCACHE))
                {
                    foreach (DictionaryEntry de in securityControl.DistiguishName)
                    {
                        finalAdminsList.Add(de.Value);
                    }
                }
                else
                {
                    for (int i = 0; i < securityControl.Users.Count; i++)
                    {
                        finalAdminsList.Add(securityControl.Users[i]);
                    }
                }
				return finalAdminsList;
			}
		}

		
		#endregion
		//ArryList to maintain the existing list of admins on the server

		private ArrayList _availableAdmins = new ArrayList();
		private bool _enabled = false;
		private ArrayList _users = new ArrayList();


		#region Constructor
		/// <summary>
		/// Initializes
		/// </summary>
		public pgSelectAdmins()
		{
			InitializeComponent();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Method to retreive all the admins/users stored in server config.
		/// </summary>
		/// <param name="nodeName">Node to retrieve from.</param>
		/// <returns></returns>
		public bool LoadAvailableAdmins(string nodeName)
		{
			// The using block disposes bc on every exit, including the two early false returns.
			using(BusyCursor bc = new BusyCursor())
			{
				string node = nodeName;
				// Users are cleared before the node is contacted, so if the call fails or returns
				// no map, the control is left empty rather than showing the previous node's list.
				if(securityControl.Users != null) 
					securityControl.Users.Clear();
				{
					try
					{
						GardaRiaService service = new GardaRiaService(node);
						// The map is read for the keys "administrators" (cast to ArrayList) and
						// "enabled"; a map that is not an ArrayList under that key throws
						// InvalidCastException, which the general catch turns into false.
						Hashtable securityTable = service.GetSecurityMap();
						if (securityTable != null)
						{
							_availableAdmins = (ArrayList)securityTable["administrators"];
							ArrayList tempList = new ArrayList();
							if (_availableAdmins != null && _availableAdmins.Count > 0)
							{
								for(int i = 0;i<_availableAdmins.Count;i++)
									tempList.Add(parsedAvailableAdmins(_availableAdmins[i].ToString()));
							}
							
							// Users is replaced even when tempList is empty, so a node with no
							// administrators clears the control.
							Users = tempList;
							// A missing "enabled" key gives null, which Convert.ToBoolean turns
							// into false.
							Enabled = Convert.ToBoolean(securityTable["enabled"]);

						}
					}
					catch (Alachisoft.GardaRia.Runtime.Exceptions.SecurityException ex)
					{
						UIShell.ErrorBox(this, ex.Message);
						ErrorLogger.WriteToLog(ex);
						return false;
					}
					catch(Exception ex)
					{
						UIShell.ErrorBox(this, ex.Message);
						ErrorLogger.WriteToLog(ex);
						return false;
					}
				}
			}
			return true;
		}

		private string parsedAvailableAdmins(string availableAdminsToParsed)
		{
			// In the GARDARIA context entries pass through unchanged; otherwise the first
			// comma-separated part whose key contains "cn" (case-insensitive) supplies the value,
			// e.g. "CN=admin1,OU=Staff,DC=corp" gives "admin1". If no part matches, the result is
			// "".
			if(RuntimeContext.CurrentContext.Equals(RtContextValue.GARDARIA))
				return availableAdminsToParsed;
			else
			{
				string finalAvailableAdminsToReturn = "";
				string[] parsedVariable = availableAdminsToParsed.Split(',');
				string[] temp;

				foreach(string var in parsedVariable)
				{
					temp = var.Split('=');
					if(temp[0].ToLower().Contains("cn"))
					{
						finalAvailableAdminsToReturn = temp[1].ToString();
						break;
					}
				}
				return finalAvailableAdminsToReturn;
			}
		}

		public bool VerifyWindowsUser(string nodeName, string userName, string password)
		{
			GardaRiaService service = new GardaRiaService(nodeName);
			return service.VerifyWindowsUser(nodeName, userName, password);

		}

		public bool VerifyNodeAdministrator(string userName)
		{
            // In the JVCACHE context, a basic-auth bind with the trimmed user name and the
            // password from Management.Security counts as success; any exception from Bind leaves
            // found false.
            if (RuntimeContext.CurrentContext.Equals(RtContextValue.JVCACHE))
            {
                bool found = false;
                System.Net.NetworkCredential ld = new NetworkCredential();
                ld.UserName = userName.Trim();
                ld.Password = Management.Security.Passwd;
                LdapConnection connection;
                // 389 is the standard LDAP port; Port overrides it, and a non-numeric Port makes
                // Convert.ToInt32 throw before the try block.
                int portConvert = 389;
                if (!string.IsNullOrEmpty(Management.Security.Port))
                {
                    portConvert = Convert.ToInt32(Management.Security.Port);
                }

                connection = new LdapConnection(new LdapDirectoryIdentifier(Management.Security.DomainController, portConvert), ld, AuthType.Basic);
                connection.SessionOptions.ProtocolVersion = 3;
                try
                {
                    connection.Bind(ld);
                    found = true;
                }
                catch (Exception)
                {

                }

                return found;
            }
            else
            {
                bool found = false;
                // Otherwise the search root authenticates with userName and the shared password;
                // finding any one-level child counts as verified, and any exception counts as not
                // found.
                System.DirectoryServices.DirectoryEntry searchRoot = new System.DirectoryServices.DirectoryEntry("LDAP://" + Management.Security.DomainController, userName, Management.Security.Passwd);
                System.DirectoryServices.DirectorySearcher searcher = new System.DirectoryServices.DirectorySearcher(searchRoot);
                searcher.SearchScope = System.DirectoryServices.SearchScope.OneLevel;
                try
                {
                    System.DirectoryServices.SearchResult result = searcher.FindOne();
                    found = result != null ? true : false;
                }
                catch
                {
                    found = false;
                }

                return found;
            }
		}

		/// <summary>
		/// Forwards to the control so the wizard can stop the control's background work.
		/// </summary>
		public void CancelAsyn()
		{
			securityControl.CancelAsync();
		}

		public bool IsWorkerRunning()
		{
			return securityControl.IsWorkerRunning();
		
		}


		#endregion
	}
}
