/*
 * Runs the New Cache dialog as a five-page wizard: node, cache name, primary store, secondary
 * store and advanced options. The Next handler gates each step. On the node page it checks
 * availability, then resolves the node's bound IP and queries server status. On the name page it
 * validates input and checks the name is free on the node. From the primary store it jumps two
 * pages, and Back from advanced options jumps the same distance. Finish copies the page values
 * into a CacheServerConfig and closes with OK. Cancel restores the runtime context that was
 * current when the form was built.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
	/// <summary>
	/// Summary description for WizNewCache.
	/// </summary>
	internal class WizNewCache : System.Windows.Forms.Form
	{
		private WizardForm              mainForm;
		private PgSelectNode            nodePage;
        private PgNewCacheId            cacheId;
        private PgSelectStore           frontStore;
        private PgSelectStore           backStore;
        private PgAdvCacheOptions       advOptions;
        private Alachisoft.GardaRia.Config.Dom.CacheServerConfig _cacheSettings;
        /// <summary>
        /// Captured by the field initializer when the form is created, so Cancel can restore it.
        /// </summary>
        private RtContextValue _oldRuntimeContext = RuntimeContext.CurrentContext;

        
        private readonly string NODE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        private readonly string CACHE_ID_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        private readonly string FRONT_STORE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        private readonly string BACK_STORE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        private readonly string ADV_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";
        private readonly string DS_OPTIONS_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + @"Configuring GardaRia\Configuring with GardaRia Manager\Local Cache Operations\create_new.html";

		private System.ComponentModel.Container	components	= null;
        /// <summary>
        /// Public so the caller can read, after the dialog closes, whether the advanced page asked
        /// to start the cache.
        /// </summary>
        public bool _bStartCache = false;

		public WizNewCache()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
            _cacheSettings = new Alachisoft.GardaRia.Config.Dom.CacheServerConfig();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.nodePage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNode();
            this.cacheId = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgNewCacheId();
            this.frontStore = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore();
            this.backStore = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectStore();
            this.advOptions = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgAdvCacheOptions();
            this.SuspendLayout();
            // 
            // mainForm
            // 
            this.mainForm.AccessibleDescription = "";
            this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.mainForm.Location = new System.Drawing.Point(0, 0);
            this.mainForm.Name = "mainForm";
            this.mainForm.PageIndex = 5;
            this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
            this.nodePage,
            this.cacheId,
            this.frontStore,
            this.backStore,
            this.advOptions});
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(490, 357);
            this.mainForm.TabIndex = 0;
            this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
            this.mainForm.Back += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizBack);
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
            
			this.nodePage.Description = null;
            this.nodePage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.nodePage.Index = 1;
            this.nodePage.Name = "nodePage";
            this.nodePage.Size = new System.Drawing.Size(474, 246);
            this.nodePage.TabIndex = 1;
			this.nodePage.Title = "Select a node and target platform";
			this.nodePage.VerifyNode = true;
            this.nodePage.WizardPageParent = this.mainForm;
			this.nodePage.HelpString =NODE_PAGE_HELP_STRING;
            // 
			// cidPage
			// 
            this.cacheId.AllowIdChange = true;
			this.cacheId.Description = null;
            this.cacheId.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cacheId.Id = "Cache";
			this.cacheId.Index = 2;
            this.cacheId.Name = "cacheId";
            this.cacheId.Size = new System.Drawing.Size(474, 246);
            this.cacheId.TabIndex = 2;
			this.cacheId.Title = "Specify cache name and type.";
            this.cacheId.WizardPageParent = this.mainForm;
			this.cacheId.HelpString =CACHE_ID_PAGE_HELP_STRING;
            this.cacheId.GetRuntimeContextPanel.Visible = false;
            // 
            // frontStore
            // 
            this.frontStore.Description = null;
            this.frontStore.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.frontStore.Index = 3;
            this.frontStore.Name = "frontStore";
            this.frontStore.Size = new System.Drawing.Size(474, 246);
            this.frontStore.TabIndex = 3;
            this.frontStore.Title = "Specify storage options for primary cache.";
            this.frontStore.WizardPageParent = this.mainForm;
			this.frontStore.HelpString =FRONT_STORE_PAGE_HELP_STRING;
            // 
            // backStore
            // 
            this.backStore.Description = null;
            this.backStore.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.backStore.Index = 4;
            this.backStore.Name = "backStore";
            this.backStore.Size = new System.Drawing.Size(474, 246);
            this.backStore.TabIndex = 4;
            this.backStore.Title = "Specify storage options for secondary cache.";
            this.backStore.WizardPageParent = this.mainForm;
			this.backStore.HelpString =BACK_STORE_PAGE_HELP_STRING;
            // 
            // advOptions
            // 
            this.advOptions.Description = null;
            this.advOptions.FinishPage = true;
            this.advOptions.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.advOptions.Index = 5;
            this.advOptions.Name = "advOptions";
            this.advOptions.Size = new System.Drawing.Size(474, 246);
            this.advOptions.TabIndex = 5;
            this.advOptions.Title = "Advanced options.";
            this.advOptions.WizardPageParent = this.mainForm;
			this.advOptions.HelpString =ADV_OPTIONS_PAGE_HELP_STRING;
            // 
            // WizNewCache
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizNewCache";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Cache Wizard";
            this.ResumeLayout(false);

		}
        
        #endregion

        /// <summary>
        /// Only populated by OnWizFinish; before Finish it is an empty config created in the
        /// constructor.
        /// </summary>
        public Alachisoft.GardaRia.Config.Dom.CacheServerConfig CacheSettings
        {
            get { return _cacheSettings; }
        }

		public string NodeName
		{
			get { return nodePage.NodeName; }
		}

        private void OnWizCancel(object sender, WizardForm.EventWizardCancelArgs e)
        {
            // Any context change made while the wizard was open is undone before closing.
            RuntimeContext.CurrentContext = _oldRuntimeContext;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnWizBack(object sender, WizardForm.EventNextArgs e)
        {
            if (e.CurrentPage.Equals(advOptions))
            {
                // Index 5 minus 3 gives a step of 2, so Back lands on the primary store page,
                // mirroring the forward skip at the frontStore branch.
                e.Step = advOptions.Index - frontStore.Index;
            }
        }

        private void OnWizNext(object sender, WizardForm.EventNextArgs e)
        {
            if (e.CurrentPage.Equals(nodePage))
            {
                // Setting Cancel keeps the wizard on the node page.
                if (!nodePage.VerifyNodeAvailability())
                    e.Cancel = true;
                else
                {
                    String bindIp = "";
                   
                    try
                    {
                        // On failure the error is shown and logged, then rethrown to whatever
                        // raised the Next event; e.Cancel is not set on this path.
                        bindIp = AppManager.GetBindedIP(NodeName);
                    }
                    catch (Exception ex)
                    {
                        UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + 
                            NodeName + "\n\nError: " + ex.Message);

                        ErrorLogger.WriteToLog(ex);

                        throw;
                    }

                    try
                    {
                        // Only the exception matters here; the returned status is not inspected.
                        AppManager.GetServerStatus(bindIp);
                    }
                    catch (Exception obj)
                    {

                        UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on "  + 
                            NodeName + "\n\nError: " + obj.Message);

                        ErrorLogger.WriteToLog(obj);

                        throw;
                    }
                }
            }
            else if (e.CurrentPage.Equals(cacheId))
            {
                // Availability is only checked once the name passes validation; either failure
                // keeps the wizard on this page.
                if (!cacheId.ValidateUserInput())
                {
                    e.Cancel = true;
                }
                else if (!nodePage.CheckCacheAvailability(cacheId.Id))
                    e.Cancel = true;
            }
            else if (e.CurrentPage.Equals(frontStore))
            {
                // Skips the secondary store page: from index 3 straight to advanced options at 5.
                e.Step = 2;
            }

        }



        private void OnWizFinish(object sender, WizardForm.EventNextArgs e)
        {
            // Values are read from the pages at Finish time, so edits made after moving back and
            // forth are picked up.
            _cacheSettings.Name = cacheId.Id;
            _cacheSettings.AutoStartCacheOnServiceStartup = advOptions.GetAutoStartCacheOnServiceStartupEnable;
            _cacheSettings.Storage = new Alachisoft.GardaRia.Config.Dom.Storage();
            // Storage comes only from the primary store page; nothing from backStore is copied.
            _cacheSettings.Storage.Type = frontStore.StoreType;
            _cacheSettings.Storage.Size = frontStore.MaxLimit;
            _cacheSettings.PerfCounters = new Alachisoft.GardaRia.Config.Dom.PerfCounters();
            _cacheSettings.PerfCounters.Enabled = true;
            _cacheSettings.EvictionPolicy = new Alachisoft.GardaRia.Config.Dom.EvictionPolicy();
            // Eviction is always enabled; only its policy, ratio and default priority come from
            // the advanced page.
            _cacheSettings.EvictionPolicy.Enabled = true;
            _cacheSettings.EvictionPolicy.Policy = advOptions.EvictionPolicy;
            // The ratio is narrowed to float before conversion to decimal.
            _cacheSettings.EvictionPolicy.EvictionRatio = (decimal)(float)advOptions.EvictionRatio;
            _cacheSettings.EvictionPolicy.DefaultPriority = advOptions.DefaultPriority;
            _cacheSettings.Cleanup = new Alachisoft.GardaRia.Config.Dom.Cleanup();
            _cacheSettings.Cleanup.Interval = advOptions.CleanInterval;

            _bStartCache = advOptions.CheckStartCacheEnable;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
