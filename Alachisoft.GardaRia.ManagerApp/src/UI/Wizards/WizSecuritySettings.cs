/*
 * Runs a multi-page security wizard and applies its result to the chosen servers. On load, a
 * background thread broadcasts a UDP discovery probe through NetworkSearcher. Each replying server
 * is checked and added to the static _treeNodesInfo as "enabled" or "disabled", and the
 * node-selection pages later read that table. The Next and Back handlers set e.Step to split into
 * two paths: management-level (pages 1–3) or API-level (pages 4–5). Finish gathers administrators
 * or cache users from the current page into one config table and sends it to every node in
 * _nodesToModify. Cancel, Finish and Dispose all abort the search thread and close the socket.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using System.Threading;
using System.Net;
using System.Net.Sockets;

using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	/// <summary>
	/// Summary description for WizSecuritySettings.
	/// </summary>
	public class WizSecuritySettings : System.Windows.Forms.Form
	{
	
		private pgSelectSecLevel  securityLevelPage;
		private pgMangLvlSelectNodes  selectNodesPage;
		private pgMangLvlSelectAdmins selectAdminsPage;
		private pgMangLvlNodesList selectedNodesPage;
		private pgApiLvlSelectCache selectCachePage;
		private pgApiLvlCacheUsers selectCacheUsersPage;

		/// <summary>
		/// These fields are static, so they are shared by every wizard instance; each constructor
		/// resets the node tables, but the others keep the values of the last run until
		/// overwritten.
		/// </summary>
		private static Hashtable _treeNodesInfo = null;
		private static ArrayList _securityEnabledNodes = null;
		private static ArrayList _securityDisabledNodes = null;
		private static ArrayList _nodesToModify = null;
		private static ArrayList _adminsList = null;
		private static ArrayList _cacheUserList = null;
		private static Hashtable _securityConfig = null;
		private static string _domainName="";
		private Form _parent;
		private WizardForm mainForm;		
		private DomainLoader loader = null;
		private ArrayList _nodesInfo = null;
		private bool _nodeSecurityEnabled=false;

		public Thread SearchThreadH=null;
		NetworkSearcher NSearcher = new NetworkSearcher();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initialize
		/// </summary>
		public WizSecuritySettings()
		{
			InitializeComponent();
			selectAdminsPage.FinishPage=true;
			selectedNodesPage.FinishPage=true;
			selectCacheUsersPage.FinishPage=true;
			_treeNodesInfo = new Hashtable();
			_securityEnabledNodes = new ArrayList();
			_securityDisabledNodes = new ArrayList();
			// The search thread is only created here; it is started by OnLoad when mainForm raises
			// Load.
			SearchThreadH = new Thread(new ThreadStart(SearchThread));

		}

		public WizSecuritySettings(Form parent)
		{
			_parent = parent;
			InitializeComponent();
			selectAdminsPage.FinishPage=true;
			selectedNodesPage.FinishPage=true;
			selectCacheUsersPage.FinishPage=true;
			_treeNodesInfo = new Hashtable();
			_securityEnabledNodes = new ArrayList();
			_securityDisabledNodes = new ArrayList();
			SearchThreadH = new Thread(new ThreadStart(SearchThread));

		}

		/// <summary>
		/// Gets the nodes for which the security is enabled.
		/// </summary>
		public ArrayList SecurityEnabledNodes
		{
			get{return _securityEnabledNodes;} set{ _securityEnabledNodes = value;}
		}

		/// <summary>
		/// form's load event performed during the initialization
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLoad(object sender, EventArgs e)
		{

// need for SearchThread in management level
			startSearch();

		}


		/// <summary>
		/// Called when wizard cancel event is raised.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnWizCancel(object sender, WizardForm.EventWizardCancelArgs e)
		{
			// The thread is aborted before the socket is shut down; ShutDown nulls clientSock, so
			// a later call from Dispose does nothing.
			SearchThreadH.Abort();			
			NSearcher.ShutDown();

			this.Close();			

		}

		/// <summary>
		/// Wizard steps are finished, reads all setting from UI and updates
		/// the server.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnWizFinish(object sender, WizardForm.EventNextArgs e)
		{
			// Stays true for the administrator and cache-user pages; only the disable-security
			// node list sends false to UpdateSecurity.
			bool isGardariaManagementSecurity = true;
			Hashtable cacheUsersConfig = new Hashtable();
			_securityConfig = new Hashtable();	
			_adminsList = new ArrayList();
			_cacheUserList = new ArrayList();


			if(e.CurrentPage.Equals(selectAdminsPage))
			{
				_adminsList = selectAdminsPage.AdminsList;
				_nodesToModify = selectAdminsPage.NodesToModify;
			}
			else if(e.CurrentPage.Equals(selectedNodesPage))
			{
				_nodesToModify = selectedNodesPage.NodesList;
				isGardariaManagementSecurity = false;
			}
			else if(e.CurrentPage.Equals(selectCacheUsersPage))
			{
				//for security on a specific cache
				_cacheUserList = selectCacheUsersPage.CacheUsersList;

				// Users are keyed by the first CacheInfo element, so the "users" table holds
				// exactly one cache.
				cacheUsersConfig.Add(selectCacheUsersPage.CacheInfo[0].ToString(), _cacheUserList);

				_nodesToModify = selectCacheUsersPage.NodesToModify;
			}
			
			try
			{
				// The same table, with an empty list for whichever of administrators or users the
				// current page does not supply, is sent to every node.
				_securityConfig.Add("administrators",_adminsList);
				_securityConfig.Add("users", cacheUsersConfig);

				GardaRiaService gardariaService;
				bool failed = false;
				// A failing node is logged and reported, but the loop goes on, so later nodes are
				// still updated. If any failed, the wizard stays open, and nodes already updated
				// keep their new settings.
				for(int i=0; i <_nodesToModify.Count;i++)
				{
					try
					{
						gardariaService = new GardaRiaService(_nodesToModify[i].ToString());
						gardariaService.UpdateSecurity(isGardariaManagementSecurity, _securityConfig,"","");
					}
					catch(Exception ex)
					{
						failed = true;
						ErrorLogger.WriteToLog(ex);
						UIShell.ErrorBox(this, _nodesToModify[i].ToString() + " (" + ex.Message + ")");
					}
				}
				if(failed)
					return;
			}
			catch(Exception ex)
			{
				ErrorLogger.WriteToLog(ex);
				UIShell.ErrorBox(this, ex.Message);
				return;
			}
			SearchThreadH.Abort();
			NSearcher.ShutDown();

			this.Close();			
		}

		/// <summary>
		/// Called when wizard needs to go to forward.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnWizNext(object sender, WizardForm.EventNextArgs e)
		{
			// Page indexes are 0 level, 1 select nodes, 2 admins, 3 nodes list, 4 select cache, 5
			// cache users. Steps line up with these as offsets; for example, from index 1 a Step
			// of 2 matches the nodes-list page at index 3.
			if(e.CurrentPage.Equals(securityLevelPage))
			{
				if(securityLevelPage.ConfigLevel == "Management")
				{
				selectNodesPage.TreeNodesInfo = _treeNodesInfo;
				selectNodesPage.DomainName = _domainName;
				selectNodesPage.atLoad();
				e.Step=1;
				}
				else if(securityLevelPage.ConfigLevel == "API")
				{
				selectCachePage.TreeNodesInfo = _treeNodesInfo;
				selectCachePage.DomainName = _domainName;
				selectCachePage.atLoad();
				e.Step=4;
				}
			}

			// If any selected node needs modifying, the admins page is loaded from the first such
			// node and the default step is used. Otherwise only security-disabled nodes remain,
			// and the wizard skips to the list page with Step 2.
			if(e.CurrentPage.Equals(selectNodesPage))
			{
				_securityEnabledNodes = selectNodesPage.SecurityEnabledNodes;
				_securityDisabledNodes = selectNodesPage.SecurityDisabledNodes;
				_nodesToModify = selectNodesPage.NodesToModify;
				if(_nodesToModify != null && _nodesToModify.Count >0)
				{
					selectAdminsPage.NodesToModify = _nodesToModify;
					selectAdminsPage.loadAvailableAdmins(_nodesToModify[0].ToString());

				}
				else
				{
					selectedNodesPage.NodesList = _securityDisabledNodes;
					selectedNodesPage.Load();
					e.Step = 2;
				}
			}
			else if (e.CurrentPage.Equals(selectCachePage))
			{
				_securityEnabledNodes = selectCachePage.SecurityEnabledNodes;
				_securityDisabledNodes = selectCachePage.SecurityDisabledNodes;
				selectCacheUsersPage.SelectedFromServer = selectCachePage.SelectedServer;
				selectCacheUsersPage.CacheInfo = selectCachePage.CacheInfo;
				// The cache-users page must receive the server and cache info before loadCacheInfo
				// reads them.
				selectCacheUsersPage.loadCacheInfo();
			}
		}

		/// <summary>
		/// Called when wizard needs to go to backward.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnWizBack(object sender, WizardForm.EventNextArgs e)
		{
			// The checks are separate if chains, but each page matches only one branch. From page
			// 4, Step 4 returns to the level page, and from page 3, Step 2 returns to node
			// selection.
			if(e.CurrentPage.Equals(selectCacheUsersPage))
			{
				e.Step=1;
			}
			else if (e.CurrentPage.Equals(selectCachePage))
			{
				e.Step=4;
			}
			if(e.CurrentPage.Equals(selectedNodesPage))
			{
				e.Step=2;
			}
			else if (e.CurrentPage.Equals(selectAdminsPage))
			{
				e.Step=1;
			}
			if(e.CurrentPage.Equals(selectNodesPage))
			{
				e.Step=1;
			}
		}
		private  void startSearch()
		{
			SearchThreadH.Start();
		}

		public  void SearchThread()
		{
			// The probe is sent once. Replies are then read until the thread is aborted, and each
			// receive times out after 100 ms, so the loop wakes regularly even when nobody
			// answers.
			NSearcher.SendMessage("R_U_GARDARIA_SERVER");
			while (true)
			{
				NSearcher.clientSock.ReceiveTimeout =100; 
				string message =NSearcher.RecieveMessage();
				if(message.CompareTo("I_M_GARDARIA_SERVER")==0)
				{
					string[] parsed = NSearcher.remote.ToString().Split(':');
					OnDetectServer(parsed[0].ToString());
				}
			}
		}
		private void OnDetectServer(string node)
		{
			// Runs on the search thread. VerifyNodeAvailability must run before
			// _nodeSecurityEnabled is read, because it sets that field for this node.
			// Hashtable.Add throws ArgumentException if the same node is added twice.
			_domainName = "domain";
			//For verifying node availability... the user should be aware of the hassle
			//if the service is not running.
			int _scanResult = VerifyNodeAvailability(node);
			if(_scanResult > 0)
			{
				if(_nodeSecurityEnabled == true)
					_treeNodesInfo.Add(node, "enabled");
				else
					_treeNodesInfo.Add(node, "disabled");
			}
		}

		/// <summary>
		/// starts scanning network neighbourhood, in another thread.
		/// </summary>
		private void StartAsyncDomainScan()
		{
			//every time the thread is recreated because only one time
			// run now, and then can't run again.
			if(loader == null )
			{
				loader = new DomainLoader(this, new DomainLoader.OnDetectNodeDelegate(OnDetectNode),
					new DomainLoader.OnScanComplete(OnScanComplete));
			}

			//starts the operation
			loader.ReStart();
		}

		/// <summary>
		/// Event structure setuped on the network neighbourhood browser.
		/// </summary>
		/// <param name="domain"></param>
		/// <param name="node"></param>
		private void OnDetectNode(string domain, string node)
		{
			_domainName = domain;
			// _scanResult is fixed at 1, so every reported node is added, tagged with whatever
			// _nodeSecurityEnabled last held.
			int _scanResult = 1;
			if(_scanResult > 0)
			{
				if(_nodeSecurityEnabled == true)
					_treeNodesInfo.Add(node, "enabled");
				else
					_treeNodesInfo.Add(node, "disabled");
			}
		}

		/// <summary>
		/// called when the thread that scans entire network neighbourhood notifies
		/// that operation as completed.
		/// </summary>
		/// <param name="info"></param>
		private void OnScanComplete(object info)
		{
			string status ="";
			if(info == null)
				status = "No item found";
			else if(info is Exception)
			{
				UIShell.InfoBox(this, "Failed to scan netwrok neighbourhood.\nPlease try changing the security options on this page\nor specify node name/ip manually.");
				status = "Failed to scan netwrok neighbourhood. Try changing security options.";
			}
		}

		/// <summary>
		/// Verifies for availability for entered machines in the machine searching list
		/// </summary>
		/// <param name="nodeName">nodeName of server to be verified that whether it is available on the network</param>
		/// <returns></returns>
		public int VerifyNodeAvailability(string nodeName)
		{
			// Only an exception yields -1. A connected service returns 1, and a service that
			// reports not connected without throwing also reaches the final return 1.
			string message = "";
			string messageLine;
			int count=0;
			string separator="";

			using(BusyCursor bc = new BusyCursor())
			{
				string node = nodeName;
				{
					try
					{
						GardaRiaService gardariaService = new GardaRiaService(node);
						// Sets the shared _nodeSecurityEnabled flag that OnDetectServer reads
						// right after this method returns.
						_nodeSecurityEnabled = gardariaService.IsSecurityEnabled();
						if(gardariaService.IsConnected)
							return 1;
					}
					catch (Runtime.Exceptions.SecurityException ex)
					{
						UIShell.ErrorBox(this, ex.Message);
						ErrorLogger.WriteToLog(ex);
						return -1;
					}
					catch(Exception ex)
					{
						messageLine = node + " (" + ex.Message + ")\n";
						message += messageLine;
						count++;
					}
				}
			}

			if(message.Length > 0)
			{
				separator = (count > 1 ? "nodes " : "node ");
				return -1;
			}
			else
				return 1;
		}

		#region Component stuff.

		/// <summary>
		/// forms load event handler ..........
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WizSecuritySettings_Load(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}				
			// Abort and ShutDown run here as well, so closing the form by any route stops
			// discovery.
			SearchThreadH.Abort();
			NSearcher.ShutDown();
		
			base.Dispose( disposing );

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizSecuritySettings));
			this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
			this.securityLevelPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgSelectSecLevel();
			this.selectNodesPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgMangLvlSelectNodes();
			this.selectAdminsPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgMangLvlSelectAdmins();
			this.selectedNodesPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgMangLvlNodesList();
			this.selectCachePage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgApiLvlSelectCache();
			this.selectCacheUsersPage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.SecurityPages.pgApiLvlCacheUsers();
			this.SuspendLayout();
			// 
			// mainForm
			// 
			this.mainForm.ShowCancelConfirm = false;
			this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mainForm.Location = new System.Drawing.Point(2, 2);
			this.mainForm.Name = "mainForm";
			this.mainForm.PageIndex = 0;
			this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
																												 this.securityLevelPage,
																												 this.selectNodesPage,
																												 this.selectAdminsPage,
																												 this.selectedNodesPage,
																												 this.selectCachePage,
																												 this.selectCacheUsersPage});
			this.mainForm.Size = new System.Drawing.Size(490, 375);
			this.mainForm.TabIndex = 0;
			this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
			this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
			this.mainForm.Back += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizBack);
			this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
			this.mainForm.Load += new System.EventHandler(this.OnLoad);
			// 
			// securityLevelPage
			// 
			this.securityLevelPage.Description = null;
			this.securityLevelPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.securityLevelPage.HelpString = "";
			this.securityLevelPage.Index = 0;
			this.securityLevelPage.Location = new System.Drawing.Point(0, 0);
			this.securityLevelPage.Name = "securityLevelPage";
			this.securityLevelPage.Size = new System.Drawing.Size(474, 252);
			this.securityLevelPage.TabIndex = 0;
			this.securityLevelPage.Title = "Specify security configuration level";
			this.securityLevelPage.WizardPageParent = this.mainForm;
			// 
			// selectNodesPage
			// 
			this.selectNodesPage.Description = null;
			this.selectNodesPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectNodesPage.DomainName = "";
			this.selectNodesPage.HelpString = "";
			this.selectNodesPage.Index = 1;
			this.selectNodesPage.Location = new System.Drawing.Point(0, 0);
			this.selectNodesPage.Name = "selectNodesPage";
			this.selectNodesPage.SecurityDisabledNodes = ((System.Collections.ArrayList)(resources.GetObject("selectNodesPage.SecurityDisabledNodes")));
			this.selectNodesPage.SecurityEnabledNodes = ((System.Collections.ArrayList)(resources.GetObject("selectNodesPage.SecurityEnabledNodes")));
			this.selectNodesPage.Size = new System.Drawing.Size(510, 328);
			this.selectNodesPage.TabIndex = 0;
			this.selectNodesPage.Title = "Select GardaRia servers to configure security";
			this.selectNodesPage.TreeNodesInfo = null;
			this.selectNodesPage.WizardPageParent = this.mainForm;
			// 
			// selectAdminsPage
			// 
			this.selectAdminsPage.Description = null;
			this.selectAdminsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectAdminsPage.HelpString = "";
			this.selectAdminsPage.Index = 2;
			this.selectAdminsPage.Location = new System.Drawing.Point(0, 0);
			this.selectAdminsPage.Name = "selectAdminsPage";
			this.selectAdminsPage.NodesToModify = ((System.Collections.ArrayList)(resources.GetObject("selectAdminsPage.NodesToModify")));
			this.selectAdminsPage.Size = new System.Drawing.Size(510, 345);
			this.selectAdminsPage.TabIndex = 0;
			this.selectAdminsPage.Title = "Select GardaRia administrators";
			this.selectAdminsPage.WizardPageParent = this.mainForm;
			// 
			// selectedNodesPage
			// 
			this.selectedNodesPage.Description = null;
			this.selectedNodesPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectedNodesPage.HelpString = "";
			this.selectedNodesPage.Index = 3;
			this.selectedNodesPage.Location = new System.Drawing.Point(0, 0);
			this.selectedNodesPage.Name = "selectedNodesPage";
			this.selectedNodesPage.NodesList = ((System.Collections.ArrayList)(resources.GetObject("selectedNodesPage.NodesList")));
			this.selectedNodesPage.Size = new System.Drawing.Size(609, 592);
			this.selectedNodesPage.TabIndex = 0;
			this.selectedNodesPage.Title = "Nodes selected to disable security on them";
			this.selectedNodesPage.WizardPageParent = this.mainForm;
			// 
			// selectCachePage
			// 
			this.selectCachePage.Description = null;
			this.selectCachePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectCachePage.DomainName = "";
			this.selectCachePage.HelpString = "";
			this.selectCachePage.Index = 4;
			this.selectCachePage.Location = new System.Drawing.Point(0, 0);
			this.selectCachePage.Name = "selectCachePage";
			this.selectCachePage.SecurityDisabledNodes = ((System.Collections.ArrayList)(resources.GetObject("selectCachePage.SecurityDisabledNodes")));
			this.selectCachePage.SecurityEnabledNodes = ((System.Collections.ArrayList)(resources.GetObject("selectCachePage.SecurityEnabledNodes")));
			this.selectCachePage.SelectedServer = "";
			this.selectCachePage.Size = new System.Drawing.Size(822, 592);
			this.selectCachePage.TabIndex = 0;
			this.selectCachePage.Title = "Select a specific cache";
			this.selectCachePage.TreeNodesInfo = null;
			this.selectCachePage.WizardPageParent = this.mainForm;
			// 
			// selectCacheUsersPage
			// 
			this.selectCacheUsersPage.CacheInfo = null;
			this.selectCacheUsersPage.Description = null;
			this.selectCacheUsersPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectCacheUsersPage.HelpString = "";
			this.selectCacheUsersPage.Index = 5;
			this.selectCacheUsersPage.Location = new System.Drawing.Point(0, 0);
			this.selectCacheUsersPage.Name = "selectCacheUsersPage";
			this.selectCacheUsersPage.SelectedFromServer = "";
			this.selectCacheUsersPage.Size = new System.Drawing.Size(822, 592);
			this.selectCacheUsersPage.TabIndex = 0;
			this.selectCacheUsersPage.Title = "Select users for this cache";
			this.selectCacheUsersPage.WizardPageParent = this.mainForm;
			// 
			// WizSecuritySettings
			// 
			this.ShowInTaskbar = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 380);
			this.Controls.Add(this.mainForm);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "WizSecuritySettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Security Configurations Wizard";
			this.Load += new System.EventHandler(this.WizSecuritySettings_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}

	//To be used in the management level.
	internal class NetworkSearcher
	{
		public  EndPoint remote;
		public  IPEndPoint epoint;
		public Socket clientSock=null;
		public int port = 8252;

		public NetworkSearcher()
		{
			clientSock = new Socket(AddressFamily.InterNetwork,SocketType.Dgram,ProtocolType.Udp);
			clientSock.EnableBroadcast =true;
			IPAddress ipaddress = IPAddress.Broadcast; 
			epoint = new IPEndPoint(ipaddress,port);
		}

		public void ShutDown()
		{
			if (clientSock != null)
			{
				clientSock.Close();
				clientSock = null;
			}
		}

		public string RecieveMessage()
		{
			try
			{
				if (clientSock!= null)
				{
					byte[] dataBytes = new byte[100];
					remote = new IPEndPoint(IPAddress.Broadcast,port);
					// ReceiveFrom overwrites remote with the sender's endpoint, which SearchThread
					// then reads. The whole 100-byte buffer is decoded as ASCII.
					clientSock.ReceiveFrom(dataBytes,ref remote);
					string message = Encoding.ASCII.GetString(dataBytes);
					return message;
				}
				else
				{
					MessageBox.Show("Socket not intialized","GardaRia Manager");
					return string.Empty;
				}
			}
			catch(Exception ex)
			{
				// A receive timeout raises a SocketException, which lands here, so SearchThread
				// gets an empty string and keeps looping.
				ErrorLogger.WriteToLog(ex);
				return string.Empty;
			}
		}

		public void SendMessage(string strMsg)
		{
			try
			{
				if (clientSock != null)
				{
					// The message is encoded as ASCII; send errors are logged and shown in a
					// message box rather than thrown.
					byte[] dataBytes = Encoding.ASCII.GetBytes(strMsg);
					clientSock.SendTo(dataBytes, epoint);
				}
				else
				{
					MessageBox.Show("Socket not intialized","GardaRia Manager");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"GardaRia Manager");
				ErrorLogger.WriteToLog(ex);
			}
		}
	}
}
