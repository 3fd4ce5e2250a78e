/*
 * Wizard page where the user names a new dashboard and picks its layout. The host passes the
 * existing and reserved default dashboards through SetDashboards. OnSetInActive then keeps the
 * user on the page when the name is blank or its lowercased form is a key in either dictionary.
 * Each layout radio button records DashboardType and, when OnFinishStatusChanged has subscribers,
 * raises it with FinishWizard true for Report View and false for Graphical.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Alachisoft.NCControls.WizardCtrl;
using Alachisoft.NCControls.WizardEventArgs;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.GardaRia.NCMonitor.Enums;
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;
using Alachisoft.GardaRia.NCMonitor.Delegates;

namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard
{
    internal partial class SpecifyDashboard : WizardPage
    {
        /// <summary>
        /// TABULAR matches the Graphical radio button, which the designer checks by default, so
        /// DashboardType is right before any click.
        /// </summary>
        private DashboardTypes _dashboardType = DashboardTypes.TABULAR;
        /// <summary>
        /// One args instance is reused for every raise, so a subscriber that keeps it sees
        /// FinishWizard change on later raises.
        /// </summary>
        private WizardCtrlArgs _wizardCtrlArgs = new WizardCtrlArgs();
        Dictionary<string, IDashboardBase> _dictDashboards = null;
        Dictionary<string, DOM.Dashboard.DashboardConfig> _dictDefaultDashboards = null;
        private event WizardFinishStatusChanged _eventChangeWizardFinishStatus;

        public string DashboardTitle
        {
            get { return _txtbxDashboardTitle.Text;}
        }

        public DashboardTypes DashboardType
        {
            get { return _dashboardType; }
        }


        /// <summary>
        /// Fired when dash board type changed.
        /// </summary>
        public event WizardFinishStatusChanged OnFinishStatusChanged
        {
            add { _eventChangeWizardFinishStatus += value; }
            remove { _eventChangeWizardFinishStatus -= value; }
        }
        public SpecifyDashboard()
        {
            InitializeComponent();
        }

        public override void OnSetActive()
        {
            base.OnSetActive();
           
        }

        public override bool OnSetInActive()
        {
            if (_txtbxDashboardTitle.Text.Trim().Length == 0)
            {
                AppUtil.Show(AppUtil.MessageType.INFO, "Specify Dashboard Name");
                return false;
            }
            // The lookup uses the lowercased but untrimmed text, while the blank check trims. For
            // example, "Sales " is compared as "sales ", not "sales", so it only matches keys
            // stored in that exact lowercase form.
            if (this._dictDashboards != null && _dictDashboards.ContainsKey(_txtbxDashboardTitle.Text.ToLower()))
            {
                AppUtil.Show(AppUtil.MessageType.INFO, "Specified dashboard already exists");
                return false;
            }

            if (_dictDefaultDashboards != null && _dictDefaultDashboards.ContainsKey(_txtbxDashboardTitle.Text.ToLower() ))
            {
                AppUtil.Show(AppUtil.MessageType.INFO, "Dashboard with reserved default dashboard cannot be created!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set already ready dashboard in this wizard.
        /// </summary>
        /// <param name="dashboard">Dashboard</param>
        public void SetDashboards(Dictionary<string, IDashboardBase> dashboard,Dictionary<string,DOM.Dashboard.DashboardConfig> defaultDashboards )
        {
            _dictDashboards = dashboard;
            _dictDefaultDashboards = defaultDashboards;
        }

        private void SpecifyDashboard_Load(object sender, System.EventArgs e)
        {
            // BeginInvoke posts the focus call to run after the Load handler returns, when the
            // text box can take focus.
            this.BeginInvoke(new MethodInvoker(this.SetFocusOnTitle));
            // Clears the finish flag each time the page loads.
            _wizardCtrlArgs.FinishWizard = false;
        }

        private void SetFocusOnTitle()
        {
            this._txtbxDashboardTitle.Focus();
        }

        /// <summary>
        /// The handler does not test Checked, so it also runs when this button becomes unchecked.
        /// </summary>
        private void _rdbGraphicalLayout_CheckedChanged(object sender, System.EventArgs e)
        {
            _dashboardType = DashboardTypes.TABULAR;
            if (_eventChangeWizardFinishStatus != null)
            {
                WizardEvent(false);
            }
        }

        private void _rdbReportViewLayout_CheckedChanged(object sender, System.EventArgs e)
        {
            _dashboardType = DashboardTypes.REPORTVIEW;
            if (_eventChangeWizardFinishStatus != null)
            {
                WizardEvent(true);
            }
        }

        private void WizardEvent(bool finishStatus)
        {
            _wizardCtrlArgs.FinishWizard = finishStatus;
            // Called only after the callers have checked that the delegate is not null.
            _eventChangeWizardFinishStatus(this, _wizardCtrlArgs);
        }
        
    }
}
