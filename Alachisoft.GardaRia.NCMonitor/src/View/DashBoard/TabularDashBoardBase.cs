using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Alachisoft.GardaRia.NCMonitor.DOM.ProductInformation;
using Alachisoft.NCMonitor.Components.View.Widget;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.NCMonitor.Components.DOM.Dashboard;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.GardaRia.NCMonitor.DOM.Dashboard;

namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    /// <summary>
    /// Lays the dashboard out as nested SplitContainers: a chain of horizontal containers for the
    /// rows, and inside each row a chain of vertical containers for the columns. Each leaf panel's
    /// Tag holds a TabularPanelData(row, column), which points at its cell in
    /// DashboardConfiguration.Table.
    /// </summary>
    public class TabularDashBoardBase : DashBoardBase
    {
        /// <summary>
        /// Reference to the timer component.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Main panel hosting the main content of the window.
        /// </summary>
        protected Panel pnlMain;
        /// <summary>
        /// Graph refresh timer. It starts at 1000 ms, and UpdateMonitorSettings replaces the
        /// interval with the sample rate.
        /// </summary>
        private Timer timer_Invalidate;

        /// <summary>
        /// List of panels in each column in each row
        /// </summary>
        private List<SplitterPanel> _lstPnlColumn;

        /// <summary>
        /// List of Splitcontainers defining rows
        /// </summary>
        private List<SplitContainer> _lstRowContainer;

        /// <summary>
        /// List of Splitcontainers defining columns
        /// </summary>
        private List<SplitContainer> _lstColumnContainer;

        public List<SplitterPanel> SplitterPanels
        {
            get { return _lstPnlColumn; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private object _syncLock = new object();

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.timer_Invalidate = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(256, 228);
            this.pnlMain.TabIndex = 0;
            // 
            // timer_Invalidate
            // 
            this.timer_Invalidate.Enabled = true;
            this.timer_Invalidate.Interval = 1000;
            this.timer_Invalidate.Tick += new System.EventHandler(this.timer_Invalidate_Tick);
            // 
            // TabularDashBoardBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.Controls.Add(this.pnlMain);
            this.DoubleBuffered = true;
            this.IsVisible = true;
            this.Name = "TabularDashBoardBase";
            this.Text = "TabularDashBoardBase";
            this.Deactivate += new System.EventHandler(this.TabularDashBoardBase_Deactivate);
            this.Activated += new System.EventHandler(this.TabularDashBoardBase_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TabularDashBoardBase_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Creates new instance of TabularDashBoardBase
        /// </summary>
        public TabularDashBoardBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this method is called when Wigdet for is resized. this method resizes the WidgetForm form to match
        /// the size of panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnl_SizeChanged(object sender, EventArgs e)
        {
            SplitterPanel pnlTemp = (SplitterPanel)sender;
            if (pnlTemp.Controls.Count > 0)
            {
                foreach (Control control in pnlTemp.Controls)
                {
                    if (control is Form)
                        control.Size = pnlTemp.Size;
                }
            }
        }

        /// <summary>
        /// this method displays the control that is dropped from toolbox into specified panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void pnl_DragDrop(object sender, DragEventArgs e)
        {
            // A default dashboard never accepts a new widget.
            if (Default)
            {
                AppUtil.Show(AppUtil.MessageType.INFO, "Default Dashboard cannot be modified");
                return;
            }
            Label lblTemp = (Label)e.Data.GetData(typeof(Label));

            SplitterPanel pnlMonitor = (SplitterPanel)sender;
            // Drops whose label Tag is not a toolbox item are ignored.
            if (!(lblTemp.Tag is Alachisoft.GardaRia.NCMonitor.DOM.Toolbox.ToolboxItemConfig)) return;
            Alachisoft.GardaRia.NCMonitor.DOM.Toolbox.ToolboxItemConfig thisItemsInfo = (Alachisoft.GardaRia.NCMonitor.DOM.Toolbox.ToolboxItemConfig)lblTemp.Tag;
            if (thisItemsInfo == null) return;

            // Any widget already in the panel is removed first, so a panel holds at most one
            // widget.
            RemoveForm(pnlMonitor);
            // A null item config makes SetFormConfigData put an empty item into the panel's cell.
            DisplayForm(thisItemsInfo.Name, null, pnlMonitor);

            lblTemp.BorderStyle = BorderStyle.None;
        }
        private void TabularDashBoardBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.pnlMain.Dispose();
        }

        private void TabularDashBoardBase_Activated(object sender, EventArgs e)
        {
            // The active flag follows pnlMain's visibility, not the activation itself. Activation
            // also refreshes graphs at once instead of waiting for the next tick.
            DashBoardContext.IsDashboardActive = pnlMain.Visible;
            InvalidateGraphs();
        }
        private void TabularDashBoardBase_Deactivate(object sender, EventArgs e)
        {
            DashBoardContext.IsDashboardActive = pnlMain.Visible;
        }
        private void timer_Invalidate_Tick(object sender, EventArgs e)
        {
            InvalidateGraphs();
        }

        #region IDashoardBase Members
        /// <summary>
        /// Disposes the particular WidgetForm
        /// </summary>
        /// <param name="sender"></param>
        public void WidgetDisposing(WidgetFormBase sender)
        {
            // The sender's parent must be a tagged SplitterPanel. Clearing the cell keeps a
            // removed widget out of the saved layout.
            SplitterPanel pnlPrnt = (SplitterPanel)(((WidgetFormBase)sender).Parent);
            TabularPanelData panelData = (TabularPanelData)pnlPrnt.Tag;
            DashboardConfiguration.Table.Rows[panelData.Row].Columns[panelData.Column].Item = null;
        }

        /// <summary>
        /// Displays the given dasboard item in a WidgetForm form and adds it to supplied panel.
        /// </summary>
        /// <param name="dashboardItemConfig">Dashboard item to be added to be displayed on supplied panel</param>
        /// <param name="pnlMonitor">Panel on which automatic added dashboard item will be shown.</param>
        protected void DisplayForm(DashboardItemConfig dashboardItemConfig, SplitterPanel splitPanel)
        {
            if (dashboardItemConfig == null)
                return;
            DisplayForm(dashboardItemConfig.Name, dashboardItemConfig, splitPanel);
        }

        /// <summary>
        /// Displays the dashboard item in a WidgetForm form and adds it to supplied panel.
        /// </summary>
        /// <param name="itemName">name of monitor to be added to be displayed on supplied panel</param>
        /// <param name="dashboardItemConfig">DashboardItemConfig item./param>
        /// <param name="pnlMonitor">Panel on which automatic added dashboard item will be shown.</param>
        protected WidgetFormBase DisplayForm(string itemName, DashboardItemConfig dashboardItemConfig, SplitterPanel splitPanel)
        {
            // An unknown item name returns null and leaves the panel untouched.
            Alachisoft.NCMonitor.Components.DOM.View.ItemConfig itemConfig = Alachisoft.NCMonitor.Components.Util.ViewItemProvider.GetItem(itemName);
            if (itemConfig == null) return null;
            WidgetFormBase monitor = GetMonitorForm((Alachisoft.NCMonitor.Components.DOM.View.ItemConfig)itemConfig);

            if (monitor == null || splitPanel == null)
                return null;

            // The config link is made before settings are applied and before the form is shown.
            SetFormConfigData(monitor, dashboardItemConfig, splitPanel);
            if (PreferenceConfiguration != null)
                monitor.UpdateSettings(PreferenceConfiguration);
            splitPanel.Controls.Add(monitor);
            monitor.Size = splitPanel.Size;
            monitor.Location = new Point(0, 0);
            // When the widget is disposed, its table cell is cleared.
            monitor.WidgetFormDisposing += new Alachisoft.NCMonitor.Components.Delegates.WidgetDisposing(WidgetDisposing);
            monitor.FormBorderStyle = FormBorderStyle.None;
            monitor.Default = DefaultDashboard;

            monitor.Show();
            // Re-runs the resize handler so the widget fills the panel.
            pnl_SizeChanged(splitPanel, EventArgs.Empty);
            return monitor;
        }
        
        /// <summary>
        /// Sets the configuration data in the objects of type MonitorForm.
        /// </summary>
        /// <remarks>It also sets the reference to configuration data object in the corresponing configuration objects.</remarks>
        /// <param name="form">Widgetform to be populated with data</param>
        /// <param name="dashboardItemConfig">Configuration of the corresponding dashboard item</param>
        /// <param name="splitPanel">Panel hosting the form</param>
        protected void SetFormConfigData(WidgetFormBase form, DashboardItemConfig dashboardItemConfig, SplitterPanel splitPanel)
        {
            // Creates an empty item if the cell has none. The form is then given the object held
            // in the cell, so its UpdateConfig writes land in the saved layout.
            TabularPanelData panelData = (TabularPanelData)splitPanel.Tag;
            if (DashboardConfiguration.Table.Rows[panelData.Row].Columns[panelData.Column].Item == null)
                DashboardConfiguration.Table.Rows[panelData.Row].Columns[panelData.Column].Item = new DashboardItemConfig();
            form.DashboardItemConfiguration = DashboardConfiguration.Table.Rows[panelData.Row].Columns[panelData.Column].Item;
        }

        #endregion

        /// <summary>
        /// Sets up the content panels according to the columns required in each row.
        /// </summary>
        /// <param name="lstsplit"></param>
        /// <param name="rowSize"></param>
        protected void DrawColumns(List<SplitterPanel> lstsplit, Size rowSize)
        {
            // For each row panel, chains colCount - 1 vertical containers. Each Panel1 is one
            // column, and the innermost Panel2 is the last column. For 3 columns, 2 containers
            // give cells (r,0), (r,1) and (r,2). A row with zero columns divides by zero here.
            _lstColumnContainer = new List<SplitContainer>();
            _lstPnlColumn = new List<SplitterPanel>();
            int colCount = 0;
            for (int splitCount = 0; splitCount < lstsplit.Count; splitCount++)
            {
                SplitterPanel spltPanel = lstsplit[splitCount];
                colCount = DashboardConfiguration.Table.Rows[splitCount].Columns.Length;

                int width = rowSize.Width / colCount;
                for (int j = 0; j < colCount - 1; j++)
                {
                    SplitContainer spltCol = new SplitContainer();
                    spltCol.Orientation = Orientation.Vertical;
                    spltCol.Dock = DockStyle.Fill;
                    spltPanel.Controls.Add(spltCol);
                    spltPanel = spltCol.Panel2;
                    spltCol.Size = new Size(pnlMain.Width, rowSize.Height);
                    SetSplitterPanelEvent(spltCol.Panel1);
                    spltCol.Panel1.Tag = new TabularPanelData(splitCount, j);
                    _lstPnlColumn.Add(spltCol.Panel1);
                    _lstColumnContainer.Add(spltCol);
                }
                SetSplitterPanelEvent(spltPanel);
                spltPanel.Tag = new TabularPanelData(splitCount, colCount - 1);
                _lstPnlColumn.Add(spltPanel);
            }

            for (int j = 0; j < _lstColumnContainer.Count; j++)
            {
                _lstColumnContainer[j].BorderStyle = BorderStyle.Fixed3D;
            }
        }

        /// <summary>
        /// Returns a properely configured SplitContainer for the rows
        /// </summary>
        /// <returns></returns>
        private SplitContainer GetContainerForRow()
        {
            SplitContainer splitContainer = new SplitContainer();
            splitContainer.Orientation = Orientation.Horizontal;
            splitContainer.BorderStyle = BorderStyle.Fixed3D;
            splitContainer.Location = new Point(0, 0);
            splitContainer.Dock = DockStyle.Fill;
            return splitContainer;
        }

        /// <summary>
        /// Draws rows for the layout
        /// </summary>
        /// <remarks>This method automatically calls the column drawing method as well</remarks>
        protected SplitContainer DrawTable()
        {
            // Chains the rows: the first container's Panel1 is row 0, each further container sits
            // in the previous Panel2, and the last Panel2 is the final row. 3 rows use 2
            // containers. 1 row uses one container with Panel2 collapsed.
            int rowCount = DashboardConfiguration.Table.Rows.Length;
            // Even split of the client height, for example 228 / 3 = 76.
            Size rowSize = new Size(base.ClientRectangle.Width, (int)Math.Floor((double)base.ClientRectangle.Height / (double)rowCount));
            List<SplitterPanel> lstsplit = new List<SplitterPanel>();
            _lstRowContainer = new List<SplitContainer>();
            SplitContainer spltRow = GetContainerForRow();

            SplitContainer spltLastRow = spltRow;
            lstsplit.Add(spltRow.Panel1);
            _lstRowContainer.Add(spltRow);

            for (int i = 1; i < rowCount - 1; i++)
            {
                SplitContainer splitContainer = GetContainerForRow();
                _lstRowContainer.Add(splitContainer);
                lstsplit.Add(splitContainer.Panel1);
                spltRow.Panel2.Controls.Add(splitContainer);
                spltRow = splitContainer;
            }

            //if only one row add directly.
            if (rowCount > 1)
                lstsplit.Add(spltRow.Panel2);
            else
                spltRow.Panel2Collapsed = true;

            spltLastRow.Size = new Size(rowSize.Width, ClientSize.Height);
            // Provisional splitter position, for example 76 - 4 = 72. SetDimensions later replaces
            // it with the configured percentages.
            spltLastRow.SplitterDistance = rowSize.Height - 4;

            DrawColumns(lstsplit, rowSize);
            return spltLastRow;
        }

        /// <summary>
        /// MAkes the SplitterPanel to accept drops from toolbox, and handles drag enter, drag drop and size changes.
        /// </summary>
        /// <param name="pnl"></param>
        protected void SetSplitterPanelEvent(SplitterPanel pnl)
        {
            // Each call adds the handlers again, so a panel wired twice gets every handler twice.
            pnl.AllowDrop = true;
            pnl.DragDrop += new DragEventHandler(pnl_DragDrop);
            pnl.DragEnter += new DragEventHandler(pnl_DragEnter);
            pnl.SizeChanged += new EventHandler(pnl_SizeChanged);
        }

        /// <summary>
        /// Loads the widgets controls in the panels contained in the split panels
        /// </summary>
        protected void SetMonitor()
        {
            // The counter advances for every configured cell, including empty ones, so it stays
            // aligned with the row-major panel list.
            int count = 0;
            if (_lstPnlColumn == null) return;
            foreach (RowConfig rowConfig in DashboardConfiguration.Table.Rows)
            {
                if (rowConfig.Columns != null)
                {
                    foreach (ColumnConfig col in rowConfig.Columns)
                    {
                        count++;
                        if (col.Item != null)
                        {
                            DisplayForm(col.Item, _lstPnlColumn[count - 1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts out the position of splitter bars
        /// </summary>
        /// <remarks>The position of the splitting bars is determined by each rows and columns heigth and width set in the configuration file</remarks>
        protected void SetDimensions()
        {
            int count = 0;
            foreach (SplitContainer split in _lstRowContainer)
            {
                // The multiplication is done before dividing. With a height of 450 and a row
                // Height of 40, the result is 18000 / 100 = 180.
                split.SplitterDistance = (pnlMain.Height * ((RowConfig)(DashboardConfiguration.Table.Rows[count])).Height) / 100;
                count++;
            }

            count = 0;
            foreach (RowConfig row in DashboardConfiguration.Table.Rows)
            {
                for (int i = 0; i < row.Columns.Length - 1; i++)
                {
                    // Visits the column containers in the same order DrawColumns created them. The
                    // last column of a row has no splitter.
                    _lstColumnContainer[count].SplitterDistance = (pnlMain.Width * ((ColumnConfig)row.Columns[i]).Width) / 100;
                    count++;
                }
            }
        }

        /// <summary>
        /// Verifies that dashboard can be loaded from the settings in the configurations
        /// </summary>
        /// <returns>true if dashboard can be loaded</returns>
        public bool VerifyConfigurations()
        {
            // Checks only the configuration, table and row list. Column arrays are not checked.
            if (DashboardConfiguration == null)
                return false;
            if (DashboardConfiguration.Table == null)
                return false;
            if (DashboardConfiguration.Table.Rows == null)
                return false;

            return true;
        }

        /// <summary>
        /// Updates the config data for the widgets
        /// </summary>
        public void UpdateMonitorConfig()
        {
            foreach (SplitterPanel pnl in _lstPnlColumn)
            {
                if (pnl.Controls.Count > 0)
                {
                    foreach (Control control in pnl.Controls)
                    {
                        if (control is WidgetFormBase)
                        {
                            WidgetFormBase tempForm = (WidgetFormBase)control;
                            tempForm.UpdateConfig();
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Update the settings in Monitor
        /// </summary>
        /// <param name="preferenceConfig">Current preference settings associated with Performance Monitor</param>
        public void UpdateMonitorSettings(PreferenceConfig preferenceConfig)
        {
            // The sample rate is in seconds, for example 5 gives 5000 ms. A rate of 0 makes the
            // Timer reject the interval.
            timer_Invalidate.Interval = preferenceConfig.GeneralOptions.SampleRate * 1000;
            foreach (SplitterPanel pnl in _lstPnlColumn)
            {
                if (pnl.Controls.Count > 0)
                {
                    foreach (Control control in pnl.Controls)
                    {
                        if (control is WidgetFormBase)
                        {
                            WidgetFormBase tempForm = (WidgetFormBase)control;
                            tempForm.UpdateSettings(preferenceConfig);
                        }
                    }

                }
            }
        }
        
        /// <summary>
        /// Invalidates graphs when monitor tab is active.
        /// </summary>
        public void InvalidateGraphs()
        {
            if (_lstPnlColumn == null)
                return;

            // Graphs are not refreshed while the dashboard is inactive.
            if (DashBoardContext.IsDashboardActive)
            {
                lock (_syncLock)
                {
                    foreach (SplitterPanel pnl in _lstPnlColumn)
                    {
                        if (pnl.Controls.Count > 0)
                        {
                            foreach (Control control in pnl.Controls)
                            {
                                if (control is GraphWidgetFormBase)
                                {
                                    GraphWidgetFormBase graphForm = (GraphWidgetFormBase)control;
                                    graphForm.UpdateGraph();
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Iniital rendering of the complete layout
        /// </summary>
        public override void DrawLayout()
        {
            // Order matters. pnlMain stays hidden while the table and widgets are built, and
            // SetDimensions runs after ResumeLayout because it reads pnlMain's size.
            bool canDraw = VerifyConfigurations();
            if (!canDraw) return;
            base.DrawLayout();
            this.pnlMain.Visible = false;
            SuspendLayout();
            SplitContainer split = DrawTable();
            pnlMain.Controls.Add(split);

            SetMonitor();
            ResumeLayout(false);
            SetDimensions();
            this.pnlMain.Visible = true;
        }

        /// <summary>
        /// Updates the layout setttings that are changable in the loaded template for saving 
        /// </summary>
        public override void UpdateConfig()
        {
            int count = 0;
            base.UpdateConfig();
            for (int i = 0; i < DashboardConfiguration.Table.Rows.Length; i++)
            {
                // The last row has no splitter, so its height is not stored. This is the inverse
                // of SetDimensions plus 2. A distance of 160 over 450 gives ceil(35.6) + 2 = 38.
                if (i < DashboardConfiguration.Table.Rows.Length - 1)
                    DashboardConfiguration.Table.Rows[i].Height = (int)Math.Ceiling((double)_lstRowContainer[i].SplitterDistance / (double)pnlMain.Height * 100) + 2;

                for (int j = 0; j < DashboardConfiguration.Table.Rows[i].Columns.Length - 1; j++)
                {
                    DashboardConfiguration.Table.Rows[i].Columns[j].Width = (int)Math.Ceiling((double)_lstColumnContainer[count].SplitterDistance / (double)pnlMain.Width * 100) + 2;
                    count++;
                }
            }
            // Widget settings are written after the layout sizes.
            UpdateMonitorConfig();
        }

        /// <summary>
        /// Updates the settings of this Monitor
        /// </summary>
        /// <param name="preferenceConfig">Monitor Preferences</param>
        public override void UpdateSettings(PreferenceConfig preferenceConfig)
        {
            // Stores the preferences first, so widgets added later by DisplayForm receive them
            // too.
            base.UpdateSettings(preferenceConfig);
            UpdateMonitorSettings(preferenceConfig);
        }
    }
}
