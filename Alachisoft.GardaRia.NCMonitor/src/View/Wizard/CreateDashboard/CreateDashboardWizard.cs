using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.NCControls.WizardCtrl;
using Alachisoft.NCControls.WizardEventArgs;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.DOM.Dashboard;
using Alachisoft.GardaRia.NCMonitor.Enums;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;

namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard
{
    /// <summary>
    /// Asks for a new dashboard's title and kind, then for a graphical one its rows and the columns
    /// of each row. A report view needs no layout, so it may finish from the first page.
    /// </summary>
    internal class CreateDashboardWizard : Form
    {
        private wizardControl _wizardControl;
        private SpecifyDashboard _specifyDashboard;
        private SpecifyLayout _specifyLayout;

        public CreateDashboardWizard()
        {
            InitializeComponent();

            _specifyDashboard = new SpecifyDashboard();
            _specifyLayout = new SpecifyLayout();
            _specifyDashboard.OnFinishStatusChanged += new WizardFinishStatusChanged(_specifyDashboard_OnFinishStatusChanged);
            _wizardControl.Pages.Add(_specifyDashboard);
            _wizardControl.Pages.Add(_specifyLayout);
            _wizardControl.PageChanging += new CancelEventHandler(_wizardControl_PageChanging);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._wizardControl = new Alachisoft.NCControls.WizardCtrl.wizardControl();
            this.SuspendLayout();
            // 
            // _wizardControl
            // 
            this._wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardControl.Location = new System.Drawing.Point(0, 0);
            this._wizardControl.Name = "_wizardControl";
            this._wizardControl.Size = new System.Drawing.Size(457, 254);
            this._wizardControl.TabIndex = 0;
            // 
            // CreateDashboardWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 254);
            this.Controls.Add(this._wizardControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateDashboardWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Dashboard";
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        public string DashboardTitle
        {
            get { return _specifyDashboard.DashboardTitle; }
        }

        public DashboardTypes DashboardType
        {
            get { return _specifyDashboard.DashboardType; }
        }

        /// <summary>
        /// The rows and their columns; empty when the wizard finished before the layout page.
        /// </summary>
        public Table DashboardLayout
        {
            get { return _specifyLayout.DashboardLayout; }
        }

        #endregion

        /// <summary>
        /// The dashboards open and the default ones, whose titles a new dashboard may not take.
        /// </summary>
        public void SetDashboards(Dictionary<string, IDashboardBase> dashboards, Dictionary<string, DashboardConfig> defaultDashboards)
        {
            _specifyDashboard.SetDashboards(dashboards, defaultDashboards);
        }

        private void _specifyDashboard_OnFinishStatusChanged(object sender, WizardCtrlArgs args)
        {
            _wizardControl.Finish.Enabled = args.FinishWizard;
        }

        /// <summary>
        /// Going on to the layout page lets the wizard finish: any layout can be made.
        /// </summary>
        private void _wizardControl_PageChanging(object sender, CancelEventArgs e)
        {
            _wizardControl.Finish.Enabled = true;
        }
    }
}
