/*
 * Dialog that runs a three-page wizard to define a new client cache for a set of client nodes:
 * name and type, then storage, then advanced options. Leaving the first page validates the input,
 * asks each client node's service whether the name is already registered, and rejects a name equal
 * to the cluster name. Finish copies the page values into a CacheServerConfig and a
 * CacheConfiguration, which the caller reads through properties after DialogResult.OK. The global
 * RuntimeContext.CurrentContext is switched per node during the check; Cancel restores the value
 * captured at construction, but Finish does not.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Microsoft.Win32;

using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.ClientCache;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	internal class WizNewClientCache : System.Windows.Forms.Form
	{
		private WizardForm mainForm;
		private pgNewClientCache cacheId;
        private PgSelectStore frontStore;
        private PgAdvCacheOptions advOptions;
        private CacheServerConfig _cacheSettings;
        private CacheConfiguration _clientCacheConfiguration;
        ClientNode[] _clientNodes;
        /// <summary>
        /// Captured when the form is created, before any per-node switch in CheckCacheAvailability,
        /// so Cancel can put it back.
        /// </summary>
        RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;
        string _clusterName = string.Empty;
        public bool _bStartCache = false;

        readonly string CACHE_ID_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        readonly string FRONT_STORE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        readonly string ADV_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";

        private System.ComponentModel.Container components = null;
		/// <summary>
		/// The array is kept as given and enumerated in CheckCacheAvailability, so it must not be
		/// null; an empty array skips the per-node checks.
		/// </summary>
		public WizNewClientCache(ClientNode[] clientNodes, string clusterName)
		{
			InitializeComponent();
            _cacheSettings = new CacheServerConfig();
            _clientCacheConfiguration = new CacheConfiguration();
            _clientNodes    = clientNodes;
            _clusterName    = clusterName;

            advOptions.HideStartCacheOption();		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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




		#region [ Windows Form Designer generated code ]
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.cacheId = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.ClientCache.pgNewClientCache();
            this.frontStore = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore();
            this.advOptions = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgAdvCacheOptions(false);
            this.SuspendLayout();
            // 
            // mainForm
            // 
            this.mainForm.AccessibleDescription = "";
            this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainForm.Location = new System.Drawing.Point(0, 0);
            this.mainForm.Name = "mainForm";
            this.mainForm.PageIndex = 5;
            this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
            this.cacheId,
            this.frontStore,
            this.advOptions});
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(490, 357);
            this.mainForm.TabIndex = 0;
            this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
            this.mainForm.Back += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizBack);
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
            // 
            // cacheId
            // 
            this.cacheId.AllowIdChange = true;
            this.cacheId.Description = null;
            this.cacheId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cacheId.Id = "clientCache";
            this.cacheId.Index = 1;
            this.cacheId.Name = "cacheId";
            this.cacheId.Size = new System.Drawing.Size(474, 246);
            this.cacheId.TabIndex = 1;
            this.cacheId.Title = "Specify cache name and type.";
            this.cacheId.WizardPageParent = this.mainForm;
            this.cacheId.HelpString = this.CACHE_ID_PAGE_HELP_STRING;
            // 
            // frontStore
            // 
            this.frontStore.Description = null;
            this.frontStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.frontStore.Index = 2;
            this.frontStore.Name = "frontStore";
            this.frontStore.Size = new System.Drawing.Size(474, 246);
            this.frontStore.TabIndex = 2;
            this.frontStore.Title = "Specify storage options for primary cache.";
            this.frontStore.WizardPageParent = this.mainForm;
            this.frontStore.HelpString = this.FRONT_STORE_PAGE_HELP_STRING;
            // 
            // advOptions
            // 
            this.advOptions.Description = null;
            this.advOptions.FinishPage = true;
            this.advOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advOptions.Index = 3;
            this.advOptions.Name = "advOptions";
            this.advOptions.Size = new System.Drawing.Size(474, 246);
            this.advOptions.TabIndex = 3;
            this.advOptions.Title = "Advanced options.";
            this.advOptions.WizardPageParent = this.mainForm;
            this.advOptions.HelpString = this.ADV_OPTIONS_PAGE_HELP_STRING;
            // 
            // WizNewClientCache
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizNewClientCache";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Client Cache Wizard";
            this.ResumeLayout(false);

        }
		#endregion
 
        #region	/                   --- Propertiers ---           /
        public CacheServerConfig CacheSettings
        {
            get { return _cacheSettings; }
        }

        public CacheConfiguration ClientCacheConfiguration
        {
            get { return _clientCacheConfiguration; }
        }
        #endregion

        #region	/                 --- Events Handling ---           /

        private void OnWizCancel(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventWizardCancelArgs e)
		{
            // Undoes any context switches made while checking nodes.
            RuntimeContext.CurrentContext = _oldRuntimeContext;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnWizBack(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            if (e.CurrentPage.Equals(advOptions))
            {
                // With the designer indexes 3 and 2, this sets Step to 1, the distance from the
                // options page back to the store page.
                e.Step = advOptions.Index - frontStore.Index;
            }
        }

		private void OnWizNext(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
		{
            if (e.CurrentPage.Equals(cacheId))
            {
                // Input is validated first, so no node is contacted for an invalid name.
                if (!cacheId.ValidateUserInput())
                {
                    e.Cancel = true;
                }
                else if (!CheckCacheAvailability(cacheId.Id))
                {
                    e.Cancel = true;
                }
            }
            else if (e.CurrentPage.Equals(frontStore))
            {
                e.Step = 2;
            }
		}


        private bool CheckCacheAvailability(string cacheID)
        {
            string nodeIP = string.Empty;
            // The first node that already has the cache stops the check with false. A node whose
            // service cannot be reached only shows an error, and the loop moves on, so unreachable
            // nodes do not block the name.
            foreach (ClientNode clientNode in _clientNodes)
            {
                nodeIP = clientNode.Name;
                try
                {
                    using (BusyCursor cursor = new BusyCursor())
                    {
                        // The context is set before the service is created and left in place
                        // afterwards, so after the loop the global context is the last node's.
                        RuntimeContext.CurrentContext = clientNode.ClientRuntimeContext;
                        Action<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs> onCredentialRequested = new Action<Alachisoft.GardaRia.Management.ServiceControl.CredentialsEventArgs>(AppManager.OnGetCredentials);
                        GardaRiaService ncService = new GardaRiaService(nodeIP,onCredentialRequested);

                        if (ncService.IsCacheRegistered(cacheID))
                        {
                            UIShell.ErrorBox(this, "Cache '" + cacheID + "' is already registered\r\non node '" + nodeIP + "' (" + RuntimeContext.CurrentContextName + ")");
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not contacted on '" + nodeIP + "'" + "\n\nError: " + ex.Message);
                }
            }

            // This is checked after all nodes with a case-sensitive ==, so "Cache1" passes against
            // a cluster named "cache1", and node errors are reported before this one.
            if (cacheID == _clusterName)
            {
                UIShell.ErrorBox(this, "Client cache name '"+ cacheID +"' should be different from cluster cache name.");
                return false;
            }
            return true;
        }
        #endregion

        private void OnWizFinish(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            _cacheSettings.Name = cacheId.Id;
            _cacheSettings.CacheType = cacheId.CacheType;
            _cacheSettings.InProc = cacheId.InProc;
            _cacheSettings.AutoStartCacheOnServiceStartup = advOptions.GetAutoStartCacheOnServiceStartupEnable;
            _cacheSettings.Storage = new Storage();
            _cacheSettings.Storage.Type = frontStore.StoreType;
            _cacheSettings.Storage.Size = frontStore.MaxLimit;
            
            // Perf.Counters should always Enabled
            _cacheSettings.PerfCounters = new PerfCounters();
            _cacheSettings.PerfCounters.Enabled = true;

            // Eviction policy should always Enabled
            _cacheSettings.EvictionPolicy = new EvictionPolicy();
            _cacheSettings.EvictionPolicy.Enabled = true;
            _cacheSettings.EvictionPolicy.Policy = advOptions.EvictionPolicy;
            _cacheSettings.EvictionPolicy.EvictionRatio = (decimal)advOptions.EvictionRatio;
            _cacheSettings.EvictionPolicy.DefaultPriority = advOptions.DefaultPriority;

            _cacheSettings.Cleanup = new Cleanup();
            _cacheSettings.Cleanup.Interval = advOptions.CleanInterval;

            // If CheckCacheAvailability visited any node, this is the last visited node's context
            // rather than the one saved at construction.
            _cacheSettings.RuntimeContext = RuntimeContext.CurrentContext;

            _clientCacheConfiguration.ClientCacheId = cacheId.Id;
            _clientCacheConfiguration.ClientCacheIsOptimistic = cacheId.IsOptimistic;
            // The client configuration records the same context as the server settings.
            _clientCacheConfiguration.ServerRuntimeContext = _cacheSettings.RuntimeContext;
            
            // CacheSettings and ClientCacheConfiguration are filled only on this path; after
            // Cancel they remain as created in the constructor.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
