/*
 * A two-page wizard for adding an existing cache from a chosen node. Pressing Next on the node
 * page checks that the node is available, resolves its bound IP, confirms the service answers
 * there, and lists that server's caches. Finish rejects a cache that AppManager.FindLocalCache
 * already finds for that IP and runtime context. Otherwise it stores the cache settings and closes
 * with DialogResult.OK, after which callers read NodeName and CacheSettings. Cancel restores the
 * runtime context captured when the wizard was created and closes with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;
using Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards
{
    ///<summary>
    ///Wizard used to add local cache to the ucenter.
    ///</summary>
    internal class WizAddCache : System.Windows.Forms.Form
    {
        private Controls.WizardForm mainForm;
        private Wizards.Pages.PgSelectNode nodePage;
        private Wizards.Pages.PgBrowseCache browseCache;
        private string _atNode;
        /// <summary>
        /// Captured by the field initializer when the wizard is constructed, and written back in
        /// OnWizCancel so cancelling leaves the runtime context as it was then.
        /// </summary>
        private Alachisoft.GardaRia.Common.RtContextValue _oldRuntimeContext
            = Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext;

        /// <summary>
        /// After Next this holds the bound IP returned by GetBindedIP, not the node name typed on
        /// the page, and NodeName returns that value.
        /// </summary>
        private string _selNode = "";
        private CacheServerConfig _cacheSettings = null;

        /// <summary>
        /// Both pages point to the same help page.
        /// </summary>
        private readonly string NODE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + "Configuring GardaRia\\Configuring with GardaRia Manager\\Local Cache Operations\\add_existing.html";
        private readonly string BROWSE_CACHE_PAGE_HELP_STRING = AppOptions.OnlineHelpUrl + "Configuring GardaRia\\Configuring with GardaRia Manager\\Local Cache Operations\\add_existing.html";
        
        private System.ComponentModel.Container components = null;

        public WizAddCache()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The given node is copied into _selNode only when the form loads, and only if it is not
        /// null.
        /// </summary>
        public WizAddCache(string atNode) : this()
        {
            _atNode = atNode;
        }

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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.mainForm = new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm();
            this.nodePage = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgSelectNode();
            this.browseCache = new Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages.PgBrowseCache();
            this.SuspendLayout();
            // 
            // mainForm
            // 
            this.mainForm.AccessibleDescription = "";
            this.mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainForm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainForm.Location = new System.Drawing.Point(0, 0);
            this.mainForm.Name = "mainForm";
            this.mainForm.PageIndex = 0;
            this.mainForm.Pages.AddRange(new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardPageBase[] {
            this.nodePage,
            this.browseCache});
            this.mainForm.ShowCancelConfirm = false;
            this.mainForm.Size = new System.Drawing.Size(490, 357);
            this.mainForm.TabIndex = 0;
            this.mainForm.Next += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizNext);
            this.mainForm.Finish += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardNextEventHandler(this.OnWizFinish);
            this.mainForm.Cancel += new Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.WizardCancelEventHandler(this.OnWizCancel);
            // 
            // nodePage
            // 
            this.nodePage.Description = null;
            this.nodePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nodePage.Index = 1;
            this.nodePage.Name = "nodePage";
            this.nodePage.Size = new System.Drawing.Size(474, 246);
            this.nodePage.TabIndex = 1;
            this.nodePage.Title = "Select a node and target platform";
            this.nodePage.VerifyNode = true;
            this.nodePage.WizardPageParent = this.mainForm;
            this.nodePage.HelpString = NODE_PAGE_HELP_STRING;
            // 
            // browseCache
            // 
            this.browseCache.Description = null;
            this.browseCache.FinishPage = true;
            this.browseCache.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseCache.Index = 2;
            this.browseCache.Name = "browseCache";
            this.browseCache.Size = new System.Drawing.Size(474, 246);
            this.browseCache.TabIndex = 2;
            this.browseCache.Title = "Select a cache.";
            this.browseCache.WizardPageParent = this.mainForm;
            this.browseCache.HelpString = BROWSE_CACHE_PAGE_HELP_STRING;
            // 
            // WizAddCache
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(490, 357);
            this.Controls.Add(this.mainForm);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizAddCache";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Cache Wizard";
            this.Load += new System.EventHandler(this.WizAddCache_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the node name for which the local cache is to be added.
        /// </summary>
        public string NodeName
        {
            get { return _selNode; }
        }
        /// <summary>
        /// Gets cache settings for the selected cache.
        /// </summary>
        public CacheServerConfig CacheSettings
        {
            get { return _cacheSettings; }
        }
        #endregion

        #region Events Handlers


        private void OnWizCancel(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventWizardCancelArgs e)
        {
            Alachisoft.GardaRia.Common.RuntimeContext.CurrentContext = _oldRuntimeContext;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void OnWizNext(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            // Only step 1, leaving the node page, is handled. Other steps pass through unchanged.
            switch (e.Step)
            {
                case 1:
                    // The availability check runs first, so no service call is made for a node
                    // that fails it.
                    if (!nodePage.VerifyNodeAvailability())
                        e.Step = 0;
                    else
                    {
                        try
                        {
                            // The bound IP is fetched first because the status check and the cache
                            // listing both use it. If either call fails, the handler shows an
                            // error and sets e.Step to 0, and no caches are listed.
                            _selNode = AppManager.GetBindedIP(nodePage.NodeName);
                        }
                        catch (Exception ex)
                        {
                            UIShell.ErrorBox(this, RuntimeContext.CurrentContextName+ " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
                            ErrorLogger.WriteToLog(ex);
                            e.Step = 0;
                            return;
                        }
                        try
                        {
                            // The returned status is not used. The call only serves to throw when
                            // the service at the bound IP cannot be reached.
                            AppManager.GetServerStatus(_selNode);
                        }
                        catch (Exception ex)
                        {
                            UIShell.ErrorBox(this, RuntimeContext.CurrentContextName + " service could not be contacted on " + nodePage.NodeName + "\n\nError: " + ex.Message);
                            ErrorLogger.WriteToLog(ex);
                            e.Step = 0;
                            return;
                        }
                        // Reached only when both calls succeed, so the cache page is filled from
                        // the bound IP just checked.
                        browseCache.DisplayCaches(_selNode);
                    }
                    break;
            }

        }
        private void OnWizFinish(object sender, Alachisoft.GardaRia.ManagerApp.UI.Controls.WizardForm.EventNextArgs e)
        {
            try
            {
                // Looks up by cache name, bound IP and runtime context. Any exception from the
                // lookup is swallowed, and finishing proceeds as if no duplicate existed.
                CacheServerConfig existingCache = AppManager.FindLocalCache(browseCache.CacheSettings.Name, _selNode, browseCache.CacheSettings.RuntimeContext);
                if (existingCache != null)
                {
                    UIShell.ErrorBox(this, browseCache.CacheSettings.Name + " is already listed in the cluster explorer.");
                    // Setting Cancel keeps the wizard open so the user can pick another cache.
                    e.Cancel = true;
                    return;

                }
            }
            catch (Exception) { }

            // Settings are stored only on this success path, so CacheSettings stays null after a
            // cancel.
            _cacheSettings = browseCache.CacheSettings;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void WizAddCache_Load(object sender, System.EventArgs e)
        {
            // The null check keeps the empty default when the wizard was built without a node.
            if (_atNode != null)
                _selNode = _atNode;

        }
        #endregion
    }
}
