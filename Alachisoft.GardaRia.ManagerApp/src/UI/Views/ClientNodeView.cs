/*
 * A Windows Forms MDI child that edits one client node's configuration through four tab pages.
 * Each page holds a config control built on Load from one editable ClientConfiguration fetched in
 * the constructor. The form combines the controls' dirty flags and their load, save and reset
 * calls, and marks its caption with an asterisk while anything is unsaved. When closed with
 * unsaved changes it asks the user, saves through the MDI parent first and then through the
 * controls, and cancels the close on failure or Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms ;
using Alachisoft.GardaRia.ManagerApp.Utility ;
using Alachisoft.GardaRia.ManagerApp.Exceptions ;
using Alachisoft.GardaRia.ManagerApp.Statistics;
using Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs.ClientView ;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom ; 
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management.ClientConfiguration ;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
	/// <summary>
	/// Tabbed view for the settings of a client node.
	/// </summary>
	internal class ClientNodeView : System.Windows.Forms.Form,IView
	{
		private System.Windows.Forms.TabControl _tabClient;
		private System.Windows.Forms.TabPage _tabPageMain;
		private System.Windows.Forms.TabPage _tabPageSettings;
        private System.Windows.Forms.TabPage _tabPageBackSrc;
        private System.Windows.Forms.TabPage _tabPageSecurity;
    	private ConnectionCfgControl _connectionCfgCtrl;
		private ServerPriorityCfgControl  _ServerPriorityCfgCtrl;
        private Tabs.SecurityCfgControl _securityCfgCtrl;
        private BackSrcCfgControl _backsrcCfgCtrl;
        private ManagerApp.UI.Controls.ExpressEditionNote expressEditionNote1;

        private string _id;
		private string _clusterId;
        private string _nodeId;
        private MainFrame _parent;
        private ClientConfiguration _clientConfiguration;
        private CacheServerConfig _clusterSettings;

        string _viewName;
        RtContextValue _viewRuntimeContext;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region	/                 --- Constructors ---           /

										
		/// <summary>
		/// InitializeComponent runs first, then the cluster settings and the editable client
		/// configuration are looked up; the tab controls receive these later, in Load.
		/// </summary>
		public ClientNodeView(string clusterId,string nodeId,string viewName,MainFrame parent,RtContextValue viewContext)
		{
			InitializeComponent();
            _clusterId = clusterId;
            _nodeId = nodeId;
            _viewName = viewName;
            _viewRuntimeContext = viewContext;
			_clusterSettings = AppManager.FindCluster(clusterId);
            // The same configuration object is handed to all four controls, so their edits land in
            // one shared object.
            _clientConfiguration = AppManager.FindEditableClientNodeConfiguration(clusterId, nodeId,viewContext);
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region /              --- Windows Form Designer generated code ---        /
						
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClientNodeView));
			this._tabClient = new System.Windows.Forms.TabControl();
			this._tabPageMain = new System.Windows.Forms.TabPage();
			this._tabPageSettings = new System.Windows.Forms.TabPage();
            this._tabPageBackSrc = new System.Windows.Forms.TabPage();
            this._tabPageSecurity = new System.Windows.Forms.TabPage();
            this.expressEditionNote1 = new ManagerApp.UI.Controls.ExpressEditionNote();
			this._tabClient.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tabClient
			// 
			this._tabClient.AllowDrop = true;
            this._tabClient.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this._tabClient.Controls.Add(this._tabPageMain);
			this._tabClient.Controls.Add(this._tabPageSettings);
            this._tabClient.Controls.Add(this._tabPageSecurity);
            this._tabClient.Controls.Add(this._tabPageBackSrc);
            this._tabClient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabClient.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._tabClient.Location = new System.Drawing.Point(0, 0);
			this._tabClient.Name = "_tabCache";
			this._tabClient.SelectedIndex = 0;
			this._tabClient.Size = new System.Drawing.Size(610, 650);
			this._tabClient.TabIndex = 0;
			// 
			// _tabPageMain
			// 
			this._tabPageMain.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageMain.Location = new System.Drawing.Point(4, 25);
			this._tabPageMain.Name = "_tabPageMain";
			this._tabPageMain.Size = new System.Drawing.Size(602, 419);
			this._tabPageMain.TabIndex = 0;
			this._tabPageMain.Text = "Main";
			// 
			// _tabPageSettings
			// 
			this._tabPageSettings.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageSettings.Location = new System.Drawing.Point(4, 25);
			this._tabPageSettings.Name = "_tabPageSettings";
			this._tabPageSettings.Size = new System.Drawing.Size(602, 419);
			this._tabPageSettings.TabIndex = 1;
			this._tabPageSettings.Text = "Settings";
			// 
			// _tabPageBackSrc
			// 
			this._tabPageBackSrc.BackColor = System.Drawing.Color.WhiteSmoke;
			this._tabPageBackSrc.Location = new System.Drawing.Point(4, 25);
			this._tabPageBackSrc.Name = "_tabPageBackSrc";
			this._tabPageBackSrc.Size = new System.Drawing.Size(602, 419);
			this._tabPageBackSrc.TabIndex = 2;
			this._tabPageBackSrc.Text = "Backing Source";
            // 
            // _tabPageSecurity
            // 
            this._tabPageSecurity.BackColor = System.Drawing.Color.WhiteSmoke;
            this._tabPageSecurity.Location = new System.Drawing.Point(4, 25);
            this._tabPageSecurity.Name = "_tabPageSecurity";
            this._tabPageSecurity.Size = new System.Drawing.Size(602, 419);
            this._tabPageSecurity.TabIndex = 4;
            this._tabPageSecurity.Text = "Security";
            // 
            // expressEditionNote1
            // 
            this.expressEditionNote1.Location = new System.Drawing.Point(0, 209);
            this.expressEditionNote1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.expressEditionNote1.Name = "expressEditionNote1";
            this.expressEditionNote1.Size = new System.Drawing.Size(343, 30);
            this.expressEditionNote1.TabIndex = 12;
            // 
            // ClientNodeView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(610, 448);
            this.Controls.Add(this._tabClient);
            this.Controls.Add(this.expressEditionNote1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ClientTabbedView";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.ClientTabbedView_Load);
            this.Activated += new System.EventHandler(this.ClientTabbedView_Activated);
            this._tabClient.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        
        #region	/              --- Private methods ---           /

        /// <summary>
        /// Casts MdiParent to MainFrame so the explorer tree selects this cluster and node whenever
        /// this view gains focus.
        /// </summary>
        private void ClientTabbedView_Activated(object sender, System.EventArgs e)
        {
            ((MainFrame)MdiParent).SynchronizeExplorerSelection(_clusterId, _nodeId);
        }

        private void ClientTabbedView_Load(object sender, System.EventArgs e)
        {
			// The controls are built here, after the constructor has stored the ids and
			// configuration they take; IsDirty and the IView methods dereference them, so they
			// rely on Load having run.
			this._connectionCfgCtrl    = new ConnectionCfgControl(_clusterId,_nodeId,_clientConfiguration,this);
            this._ServerPriorityCfgCtrl = new ServerPriorityCfgControl(_clusterId, _nodeId, _clientConfiguration, this);
			// Only the backing-source control also receives the cluster settings.
			this._backsrcCfgCtrl       = new BackSrcCfgControl(_clusterId,_nodeId,_clusterSettings,_clientConfiguration,this);
            this._securityCfgCtrl    = new Tabs.SecurityCfgControl(_clusterId, _nodeId, _clientConfiguration, this);

			this._tabPageMain.Controls.Add(this._connectionCfgCtrl);
		    this._tabPageSettings.Controls.Add(this._ServerPriorityCfgCtrl);
		    this._tabPageBackSrc.Controls.Add(this._backsrcCfgCtrl);
            this._tabPageSecurity.Controls.Add(this._securityCfgCtrl);

			this.AutoScroll          = true;
			this._tabPageMain.AutoScroll       = true;
			this._tabPageBackSrc.AutoScroll    = true;
            this._tabPageSecurity.AutoScroll = true;

			this._tabPageSettings.AutoScroll   = true;

			// Must follow the creation of the controls, since it calls LoadNewSettings on each of
			// them and then sets the caption.
			LoadNewSettings();

            this.expressEditionNote1.Visible = false;

            this._tabClient.Dock = DockStyle.Fill;
            
        }

        #endregion

        #region	/                --- Properties  ---           /

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

		/// <summary>
		/// This MainFrame-typed property hides the inherited Parent and only stores a value; the
		/// MDI parent used elsewhere in this form comes from MdiParent.
		/// </summary>
		public MainFrame Parent
		{
			get{return _parent;}
			set{_parent=value;}
		}

		/// <summary>
		/// True when any of the four controls has unsaved changes; the setter pushes the same value
		/// to all four, for example false after a save.
		/// </summary>
		public bool IsDirty
		{
			get{return (_connectionCfgCtrl.IsDirty                    ||
						_ServerPriorityCfgCtrl.IsDirty                   ||
						_backsrcCfgCtrl.IsDirty                       ||
                        _securityCfgCtrl.IsDirty);}

			set
			{
				_connectionCfgCtrl.IsDirty    = value;
				_ServerPriorityCfgCtrl.IsDirty   = value;
				_backsrcCfgCtrl.IsDirty       = value;
                _securityCfgCtrl.IsDirty      = value;			
			} 
		}

		#endregion

        #region	/                 --- IView ---           /

		public void UpdateUI()
		{
			// For an ID of "node1", the caption reads "node1*" while dirty and "node1" otherwise.
			if(IsDirty) this.Text = this.ID + "*";
			else        this.Text = this.ID;
			this.Tag = this.ID;
		}

		public void LoadNewSettings()
		{
			this._connectionCfgCtrl.LoadNewSettings();
			this._ServerPriorityCfgCtrl.LoadNewSettings();
			this._backsrcCfgCtrl.LoadNewSettings();
            this._securityCfgCtrl.LoadNewSettings();  
			this.UpdateUI();
		}

		/// <summary>
		/// Only dirty controls save, in a fixed order; an exception from one stops the rest, and
		/// OnClosing catches InvalidUserInputException.
		/// </summary>
		public void SaveSettings()
		{
            if (_connectionCfgCtrl.IsDirty) _connectionCfgCtrl.SaveSettings();
            if (_ServerPriorityCfgCtrl.IsDirty) _ServerPriorityCfgCtrl.SaveSettings();
            if (_backsrcCfgCtrl.IsDirty) _backsrcCfgCtrl.SaveSettings();
            if (_securityCfgCtrl.IsDirty) _securityCfgCtrl.SaveSettings(); 
            
			this.UpdateUI();


		}

		public void ResetSettings()
		{
            // Fetches a fresh configuration using the lowercased cluster id, unlike the
            // constructor, and points each control at the new object before reloading all four.
            _clientConfiguration = AppManager.FindEditableClientNodeConfiguration(_clusterId.ToLower(), _nodeId, _viewRuntimeContext);
			
            _connectionCfgCtrl.ResetSettings(_clientConfiguration);
			_ServerPriorityCfgCtrl.ResetSettings(_clientConfiguration);
			_backsrcCfgCtrl.ResetSettings(_clientConfiguration);
            _securityCfgCtrl.ResetSettings(_clientConfiguration);
            
            LoadNewSettings();
		}

		/// <summary>
		/// Does nothing, whatever statusOnly is.
		/// </summary>
		public void Refresh(bool statusOnly)
		{
		}

		#endregion

		/// <summary>
		/// Yes saves through MainFrame.SaveSettings first and saves this form's controls only when
		/// that returns true; an input error shows a message and keeps the form open. No closes
		/// without saving, and Cancel keeps the form open.
		/// </summary>
		protected void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(IsDirty)
			{
				DialogResult res = System.Windows.Forms.MessageBox.Show(this,"Do you want to save the changes you made to " + _nodeId +"?", "GardaRia Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				if(res == DialogResult.Yes)
				{      
					bool success = ((MainFrame)MdiParent).SaveSettings();
					if(success)
					{
						try
						{
							this.SaveSettings();
						}
						catch(InvalidUserInputException ex)
						{
							UIShell.ErrorBox(this,ex.Message);
							e.Cancel = true;
						}
					}
					else
						e.Cancel = true;
				}
				else if(res == DialogResult.Cancel)
					e.Cancel = true;
			}
		}
	}
}
