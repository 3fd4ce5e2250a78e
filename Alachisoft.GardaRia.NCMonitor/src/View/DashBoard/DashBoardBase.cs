/*
 * Hosts monitoring widgets on a docking window. Widget forms are built by reflection from an item
 * configuration and made non-top-level so they can sit inside panels. Dragging a toolbox label
 * onto a panel builds the matching widget and shows it at the drop point. Graph widgets made by
 * one dashboard share a single start time, and every widget gets the dashboard's shared context
 * object. DrawLayout copies the title from the dashboard configuration to the window caption and
 * UpdateConfig copies it back; subclasses extend both, and a configuration must be set before
 * either runs. Disposal raises DashboardDisposing before designer components are released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;


using Alachisoft.NCMonitor.Components.View.Widget;
using Alachisoft.NCMonitor.Components.Util;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.NCMonitor.Components.DOM.View;
using Alachisoft.GardaRia.NCMonitor.DOM.Dashboard;
using Alachisoft.NCMonitor.Components.DOM.Dashboard;
using Alachisoft.GardaRia.NCMonitor.DOM.ProductInformation;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.View.Common;
using DockDotNET;
using System.Threading;

namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    /// <summary>
    /// Subclasses supply the layout; this base supplies widget creation, drag handlers to attach to
    /// panels, and the configuration and preference state they read.
    /// </summary>
    public class DashBoardBase : DockWindow, IDashboardBase, IViewBase
    {
        /// <summary>
        /// Set through DashboardConfiguration or SetConfiguration; DrawLayout, UpdateConfig and
        /// Title read it without a null check.
        /// </summary>
        private DashboardConfig _dashboardConfig;
        /// <summary>
        /// Backing delegate for DashboardDisposing, changed only through the compare-and-swap loops
        /// in the event accessors.
        /// </summary>
        private DashboardDisposing _dashboardDisposing;

        /// <summary>
        /// Designer components container.
        /// </summary>
        private IContainer components;

        public event DashboardDisposing DashboardDisposing
        {
            add
            {
                DashboardDisposing currentDashboardDisposing = _dashboardDisposing;
                DashboardDisposing originalDashboardDisposing;

                // Builds the combined list from a snapshot and publishes it only if the field
                // still holds that snapshot; otherwise CompareExchange returns the newer value and
                // the loop rebuilds from it, so concurrent subscriptions are not lost.
                do
                {
                    originalDashboardDisposing = currentDashboardDisposing;
                    DashboardDisposing newDashboardDisposing = (DashboardDisposing)Delegate.Combine(originalDashboardDisposing, value);
                    currentDashboardDisposing = System.Threading.Interlocked.CompareExchange<DashboardDisposing>(ref _dashboardDisposing, newDashboardDisposing, originalDashboardDisposing);
                }
                while (currentDashboardDisposing != originalDashboardDisposing);
            }
            remove
            {
                DashboardDisposing currentdc = _dashboardDisposing;
                DashboardDisposing originaldc;

                do
                {
                    originaldc = currentdc;
                    // Delegate.Remove drops the last matching subscription; removing a handler
                    // that was never added leaves the list unchanged, and removing the only one
                    // leaves null.
                    DashboardDisposing newdc = (DashboardDisposing)Delegate.Remove(originaldc, value);
                    currentdc = System.Threading.Interlocked.CompareExchange<DashboardDisposing>(ref _dashboardDisposing, newdc, originaldc);
                }
                while (currentdc != originaldc);
            }
        }

        /// <summary>
        /// Latest preferences from UpdateSettings, null until then; TabularDashBoardBase applies
        /// them to new widgets only when set.
        /// </summary>
        protected PreferenceConfig PreferenceConfiguration;

        /// <summary>
        /// Common time origin for the graph widgets this dashboard creates, fixed by the first one.
        /// </summary>
        private DateTime? _graphStartTime = null;

        /// <summary>
        /// One context instance is handed to every widget created here, so activation changes
        /// written to it by TabularDashBoardBase reach all widgets through the same reference.
        /// </summary>
        protected DashboardContext DashBoardContext;

        /// <summary>
        /// Marks whether this dashboard is the default one.
        /// </summary>
        protected bool DefaultDashboard;

        /// <summary>
        /// Creates new instance of Dash board base.
        /// </summary>
        public DashBoardBase()
        {
            InitializeComponent();
            DashBoardContext = new DashboardContext();
        }

        protected override void Dispose(bool disposing)
        {
            // Subscribers run before components and the base window are disposed, so they can
            // still read the dashboard's state.
            if (_dashboardDisposing != null)
            {
                _dashboardDisposing(this);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Constructs mnitor form from itemconfig specified.
        /// </summary>
        /// <param name="itemConfig">config of itme to get monitor form from.</param>
        /// <returns>montitor form if itemconfig specified is a montior whioch is supported by mnitor viewer.</returns>
        public WidgetFormBase GetMonitorForm(ItemConfig itemConfig)
        {
            if (itemConfig == null) return null;

            WidgetFormBase monitorControl = null;

            // The form is created from the assembly and class names; a result that is not a
            // WidgetFormBase leaves monitorControl null and null is returned.
            Form tempMonitor = (Form)InstanceCreator.CreateObject(itemConfig.AssemblyName, itemConfig.ClassName);
            if (tempMonitor is WidgetFormBase)
                monitorControl = (WidgetFormBase)tempMonitor;

            if (monitorControl != null)
            {
                // A top-level form cannot be added to another control's Controls collection;
                // clearing TopLevel lets a panel host it as a child.
                monitorControl.TopLevel = false;

                try
                {
                    if (monitorControl is IGraphWidget)
                    {
                        if (monitorControl.Tag == null)
                        {
                            object tag = monitorControl.Tag;
                            monitorControl = (LineGraphWidgetFormBase)monitorControl;
                            // The first graph widget sets the start time and later ones reuse it,
                            // so a graph dropped a minute later still plots against the first
                            // graph's origin.
                            if (_graphStartTime == null)
                            {
                                _graphStartTime = DateTime.Now;
                                ((LineGraphWidgetFormBase)monitorControl).GraphStartTime = _graphStartTime.Value;
                            }
                            else
                            {
                                ((LineGraphWidgetFormBase)monitorControl).GraphStartTime = _graphStartTime.Value;
                            }
                        }
                    }
                    monitorControl.InitializeWidget(itemConfig);
                }
                catch (Exception ex)
                {
                    // An exception from the casts or from InitializeWidget is shown as an error
                    // message; the form is still returned with its context set.
                    AppUtil.Show(AppUtil.MessageType.ERROR, ex.Message);
                }

                monitorControl.DashboardContextSettings = DashBoardContext;
            }

            return monitorControl;
        }

        /// <summary>
        /// Removes the WidgetForm form from panel, if it already exist.
        /// </summary>
        /// <param name="sender">panel which may contain any WidgetForm.</param>
        protected void RemoveForm(object sender)
        {
            Control pnlTemp = (Control)sender;
            if (pnlTemp.Controls.Count > 0)
            {
                // The controls are copied first because closing a hosted form removes it from the
                // panel's collection, which would break a foreach over that collection.
                Control[] controls = new Control[pnlTemp.Controls.Count];
                pnlTemp.Controls.CopyTo(controls, 0);
                foreach (Control control in controls)
                {
                    if (control is WidgetFormBase)
                    {
                        WidgetFormBase tempForm = (WidgetFormBase)control;
                        tempForm.DisposeWidget();
                        tempForm.Close();
                    }
                }
            }
        }

        /// <summary>
        /// this method sets the (drageff)drageffects enum to copy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnl_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts every drag as a copy; ReportDashBoard attaches a later DragEnter handler
            // that can set the effect to None.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// this method displays the control tha is dropped from toolbox into specified panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnl_DragDrop(object sender, DragEventArgs e)
        {
            // The toolbox drags a Label whose Tag holds its ToolboxItemConfig; other drag data
            // yields null and the drop is ignored.
            Label lblTemp = (Label)e.Data.GetData(typeof(Label));
            if (lblTemp == null) return;
            ToolboxItemConfig thisItemsInfo = (ToolboxItemConfig)lblTemp.Tag;
            if (thisItemsInfo == null) return;

            // Resolves the toolbox name to a view item; a null result makes GetMonitorForm return
            // null, so nothing is added.
            ItemConfig item = ViewItemProvider.GetItem(thisItemsInfo.Name);

            WidgetFormBase widgetForm = GetMonitorForm(item);
            Panel pnlMonitor = (Panel)sender;

            if (widgetForm != null)
            {
                pnlMonitor.Controls.Add(widgetForm);
                widgetForm.Parent = pnlMonitor;
                // e.X and e.Y are screen coordinates, so they are converted to panel client
                // coordinates to place the widget where it was dropped.
                widgetForm.Location = pnlMonitor.PointToClient(new Point(e.X, e.Y));
                widgetForm.Show();
            }
            // The label's border is reset whether or not a widget was created.
            lblTemp.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// this method is called when Wigdet for is resized. this method resizes the WidgetForm form to match
        /// the size of panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnl_SizeChanged(object sender, EventArgs e)
        {
            Panel pnlTemp = (Panel)sender;
            if (pnlTemp.Controls.Count > 0)
            {
                foreach (Control control in pnlTemp.Controls)
                {
                    // Every hosted Form, widget or not, is stretched to fill the panel.
                    if (control is Form)
                        control.Size = pnlTemp.Size;
                }
            }
        }

        #region IDashboardBase Members

        /// <summary>
        /// Currently selected Dahsboard configuration 
        /// </summary>
        public Alachisoft.GardaRia.NCMonitor.DOM.Dashboard.DashboardConfig DashboardConfiguration
        {
            get
            {
                return _dashboardConfig;
            }
            set
            {
                _dashboardConfig = value;
            }
        }

        /// <summary>
        /// Draws the Dashboard layout according to DashBoard configuration available.
        /// </summary>
        public virtual void DrawLayout()
        {
            // Requires a configuration; overrides call this first and then build their layout.
            this.Text = DashboardConfiguration.Title;
        }

        /// <summary>
        /// Updates Config with current form Layout
        /// </summary>
        public virtual void UpdateConfig()
        {
            // Reverse of DrawLayout: a caption changed at runtime is written back to the
            // configuration for saving.
            DashboardConfiguration.Title = this.Text;
        }

        /// <summary>
        /// Updates the Monitor settings 
        /// </summary>
        /// <param name="preferenceConfig"></param>
        public virtual void UpdateSettings(PreferenceConfig preferenceConfig)
        {
            // Only stored here; TabularDashBoardBase overrides this to also push preferences to
            // live widgets and its refresh timer.
            PreferenceConfiguration = preferenceConfig;
        }

        /// <summary>
        /// sets if this dashboasrd is default dashboard.
        /// </summary>
        public bool Default
        {
            set
            {
                // Drops are refused while this is true, and TabularDashBoardBase copies it to each
                // widget it displays.
                DefaultDashboard = value;
            }

            get
            {
                return DefaultDashboard;
            }
        }

        /// <summary>
        /// gets the title of the dashboard.
        /// </summary>
        public string Title
        {
            get
            {
                // Reads through the configuration, so it needs one to be set.
                return DashboardConfiguration.Title;
            }
        }
                
        /// <summary>
        /// Sets the Configuration
        /// </summary>
        /// <param name="dashboardConfig"></param>
        public virtual void SetConfiguration(DashboardConfig dashboardConfig)
        {
            DashboardConfiguration = dashboardConfig;
        }


        #endregion

        /// <summary>
        /// Docking and undocking are turned off for the base window; ReportDashBoard sets its dock
        /// type to Document.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // DashBoardBase
            //
            this.AllowDock = false;
            this.AllowUnDock = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.IsVisible = true;
            this.Name = "DashBoardBase";
            this.Text = "DashBoardBase";
            this.ResumeLayout(false);
        }
    }
}
