/*
 * Hosts the monitoring dashboards for one cache cluster inside a docking manager, and handles
 * cluster selection, options, help and credential prompts. On Load it subscribes to error events
 * from the stats correlator and event collector, creates the controller, registers itself as the
 * view and raises readDefaultConfiguration. It then either connects straight to the cluster given
 * on the command line or opens the cluster selection wizard. The two IMainWindowBase handlers take
 * a MainWindowEventArgs carrying a monitor config: one adds default dashboard titles to the View
 * menu, the other stores the cluster's config, opens its visible dashboards and docks the toolbox.
 * Open dashboards and default configs are both keyed by lower-case title, and defaults must be
 * loaded before a cluster config for their menu items to be checked.
 */
using System;
using System.Collections.Generic;
using DockDotNET;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Alachisoft.GardaRia.Runtime.Exceptions;

using Alachisoft.NCMonitor.Components.Model;
using Alachisoft.NCMonitor.Components.Model.Notifications;
using Alachisoft.NCMonitor.Components.Model.Management;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;
using Alachisoft.NCMonitor.Components.DOM;
using Alachisoft.NCMonitor.Components.DOM.Toolbox;
using Alachisoft.NCMonitor.Components.Security;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.Model.SystemEvents;


using Alachisoft.GardaRia.Common.DataStructures;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.DOM.Dashboard;
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;
using Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard;
using Alachisoft.GardaRia.NCMonitor.View;
using Alachisoft.GardaRia.NCMonitor.Util;
using Alachisoft.GardaRia.NCMonitor.Controller.MainWindow;
using Alachisoft.GardaRia.NCMonitor.Security;
using Alachisoft.GardaRia.NCMonitor.Enums;
using Alachisoft.GardaRia.NCMonitor.View.Wizard;
using Alachisoft.GardaRia.NCMonitor.View.Dialogs;
using Alachisoft.GardaRia.NCMonitor.DOM.Preferences;
using Alachisoft.GardaRia.NCMonitor.Util.Collection;
using Alachisoft.GardaRia.NCMonitor.View.Wizard.SelectCluster;
using Alachisoft.GardaRia.NCMonitor.Properties;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;

namespace Alachisoft.GardaRia.NCMonitor
{
#pragma warning disable 1591
    internal partial class MonitorWindow : System.Windows.Forms.Form, Alachisoft.GardaRia.NCMonitor.View.IMainWindowBase
    {
        /// <summary>
        /// Address opened in the browser by both the Help contents menu item and the toolbar help
        /// button.
        /// </summary>
        internal const string BROWSE_HELP_STRING = "http://docs.example/resources/docs/help.php?id=NC&v=4.3";
        #region Fields
        /// <summary>
        /// Configuration of the connected cluster; null until LoadConfigurationEventHandler stores
        /// one and reset to null by ConnectCluster, so the options and highlight commands do
        /// nothing until it arrives.
        /// </summary>
        private DOM.MonitorConfig _monitorConfig;

        /// <summary>
        /// Default dashboard configurations keyed by lower-case title, filled by
        /// LoadDefaultConfigurationEventHandler; each key has a matching View menu item with the
        /// original casing.
        /// </summary>
        private Dictionary<string, DashboardConfig> _defaultDashboardConfig;

        /// <summary>
        /// Open dashboards keyed by lower-case title; entries are added in CreateDashBoard and
        /// removed in DashboardClose, so a closed title can be opened again.
        /// </summary>
        private Dictionary<string, IDashboardBase> _dictDashboards;
        
        /// <summary>
        /// Docked toolbox, created by the first LoadToolbox call and kept for later cluster loads.
        /// </summary>
        private ToolBox _toolBox;

        private IMainWindowController _mainWindowController;

        /// <summary>
        /// Cache passed to the last successful ConnectCluster; InitializeCluster compares it with
        /// the wizard's choice to skip reconnecting, and SaveConfigurations passes it to
        /// saveConfiguration.
        /// </summary>
        private string _selectedCache;

        /// <summary>
        /// One credentials dialog reused for every machine; its Visible flag decides whether a new
        /// prompt may open.
        /// </summary>
        private UserCredentials _userCredentials;

        /// <summary>
        /// Command-line arguments; only exactly three of them (cache, node, runtime context)
        /// trigger a direct connection on Load.
        /// </summary>
        private string[] _args;

        /// <summary>
        /// Monitor object shared by Dispose and DisposeAsync for their wait and pulse handshake.
        /// </summary>
        private object _disposeMutex = new object();

       
        #endregion

        #region Constructor Region

        /// <summary>
        /// Only builds the designer controls and keeps the arguments; controller, dictionaries and
        /// cluster connection are set up later in Load.
        /// </summary>
        public MonitorWindow(string[] args)
        {

            InitializeComponent();

            _args = args;
        }

        #endregion

        #region System Events


        /// <summary>
        /// The dictionaries and controller are created before readDefaultConfiguration is raised
        /// because LoadDefaultConfigurationEventHandler adds to _defaultDashboardConfig and the
        /// View menu.
        /// </summary>
        private void MonitorWindow_Load(object sender, EventArgs e)
        {
            // Static dock manager setting, set before any window is docked by this form.
            DockManager.FastMoveDraw = false;
            // Register to capture global errors.
            CommonStatsCorrelator.Instance.OnErrorMessage += new Alachisoft.NCMonitor.Components.Delegates.ErrorMessage(OnErrorMessage);
            // Errors from both sources go to OnErrorMessage, which moves them onto the UI thread
            // before any credentials prompt.
            SystemEventCollector.OnErrorMessage += new Alachisoft.NCMonitor.Components.Delegates.ErrorMessage(OnErrorMessage);

            _dictDashboards = new Dictionary<string, IDashboardBase>();
            _defaultDashboardConfig = new Dictionary<string, DashboardConfig>();
            _mainWindowController = new MainWindowController();

            // Created once so GetUserCredentialsHandler can test whether a prompt is already
            // showing.
            _userCredentials = new UserCredentials();

            // FormClosing unregisters this view, so the controller stops routing events to a
            // closing form.
            _mainWindowController.RegisterView(this);

            // Requesting to load configuration
            this.readDefaultConfiguration();

            // With exactly three arguments the form connects to cache _args[0] on node _args[1];
            // any other count, including none, opens the cluster selection wizard. For example,
            // arguments mycache, node1, JvCache set the JVCACHE context and then connect to
            // mycache on node1.
            if (_args != null && _args.Length == 3)
            {
                // The third argument is compared case-sensitively; any value other than these two
                // leaves the runtime context unchanged.
                if (_args[2].Equals("GardaRia"))
                    Common.RuntimeContext.CurrentContext = Common.RtContextValue.GARDARIA;
                else if (_args[2].Equals("JvCache"))
                    Common.RuntimeContext.CurrentContext = Common.RtContextValue.JVCACHE;

                ConnectCluster(_args[0], _args[1]);
            }
            else
                InitializeCluster();
        }
        /// <summary>
        /// Shared by the File menu item and the toolbar button; cancelling the wizard leaves every
        /// dashboard as it is.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateDashboardWizard wizard = new CreateDashboardWizard();
            wizard.SetDashboards(this._dictDashboards, this._defaultDashboardConfig);
            if (wizard.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The new dashboard is opened as non-default; if its title is already open,
            // CreateDashBoard returns without docking anything.
            DashboardConfig dashboardConfig = CreateDefaultConfig(wizard.DashboardType, wizard.DashboardLayout, wizard.DashboardTitle);
            CreateDashBoard(dashboardConfig, false);
        }   

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which saves the configuration before the form goes away.
            this.Close();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Before a cluster's configuration has loaded there are no preferences to edit.
            if (this._monitorConfig == null)
            {
                return;
            }

            Options optionsWindow = new Options();
            optionsWindow.SetPreferences(this._monitorConfig.Preferences);

            if (optionsWindow.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // After OK, the sample rate and preferences are pushed to the polling manager and
            // every open dashboard.
            UpdateDashboardSettings();
        }

        /// <summary>
        /// Hides the dock area while dashboard configs are collected and saved, then unregisters
        /// from the controller.
        /// </summary>
        private void MonitorWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetStatusBarText("Closing...");
            _dockManagerNMonitor.Visible = false;
            SaveConfigurations();

            // Remove from controlller to stop further events from being route to this instance
            this._mainWindowController.UnRegisterView(this);

            // Closing goes ahead even when saving failed, since SaveConfigurations reports its own
            // errors.
            e.Cancel = false;
            _dockManagerNMonitor.Visible = true;
        }

        #endregion

        #region Dashboard Registration Callbacks

        /// <summary>
        /// Attached to each dashboard's DashboardDisposing event in CreateDashBoard. Removing the
        /// title lets it be opened again, and for a default dashboard its View menu check mark is
        /// cleared so the next click reopens it.
        /// </summary>
        public void DashboardClose(IDashboardBase sender)
        {
            _dictDashboards.Remove(sender.Title.ToLower());

            if (_defaultDashboardConfig.ContainsKey(sender.Title.ToLower()))
            {              
                ToolStripMenuItem menuItem = GetDashboardMenuItem(sender.Title);
                if (menuItem != null)
                {
                    menuItem.Checked = false;
                }
            }
        }
 
        #endregion

        #region User Control Events

        /// <summary>
        /// Does nothing before LoadToolbox has run; when shown again the toolbox is re-docked at
        /// its stored DockState.
        /// </summary>
        private void toolboxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_toolBox == null)
            {
                return;
            }

            //Toggle visibility
            this._toolBox.IsVisible = !this._toolBox.IsVisible;

            if (this._toolBox.IsVisible)
            {
                this._dockManagerNMonitor.DockWindow(this._toolBox, this._toolBox.DockState);
            }
        }

        /// <summary>
        /// The Toolbox check mark is refreshed from the toolbox's visibility every time the View
        /// menu opens.
        /// </summary>
        private void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            //Update Toolbox menu item
            //For some case toolbox is not created yet
            if (_toolBox != null)
            {
                toolboxToolStripMenuItem.Checked = this._toolBox.IsVisible;
            }
        }

        /// <summary>
        /// Also bound to the toolbar select-cluster button; the success flag returned by
        /// InitializeCluster is not needed here.
        /// </summary>
        private void selectClusterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitializeCluster();
        }
   
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutDialog about = new AboutDialog();
            about.ShowDialog();
        }

        /// <summary>
        /// Because the button has CheckOnClick, Checked already holds the new state when Click
        /// fires. The flag is stored in the preferences so it is saved with the config, and
        /// GraphOptions is created on first use.
        /// </summary>
        private void _toolStripButtonHighlight_Click(object sender, EventArgs e)
        {
            if (_monitorConfig == null || _monitorConfig.Preferences == null)
            {
                return;
            }

            if (_monitorConfig.Preferences.GraphOptions == null)
            {
                _monitorConfig.Preferences.GraphOptions = new Alachisoft.NCMonitor.Components.DOM.Preferences.GraphOptionsConfig();
            }

            _monitorConfig.Preferences.GraphOptions.Hightlight = _toolStripButtonHighlight.Checked;

            UpdateDashboardSettings();
        }
#endregion

        #region Default Dashboard Registration

        /// <summary>
        /// Each default dashboard's View menu item acts as a toggle keyed by its text. A checked
        /// item means the dashboard is open, so its panel is found and closed, and DashboardClose
        /// later clears the check. An unchecked item opens the dashboard from its stored default
        /// config and checks the item.
        /// </summary>
        private void defaultDashboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            if (menuItem.Checked)
            {
                IDashboardBase dashboard;
                // The menu text is lower-cased to match the dictionary key format.
                if (_dictDashboards.TryGetValue(menuItem.Text.ToLower(), out dashboard))
                {
#pragma warning disable 168
                    DashBoardBase dashboardInstance = (DashBoardBase) dashboard;

                    DockPanel dockPanel = null;
                    // Finds the dock panel hosting this exact dashboard instance by reference
                    // comparison.
                    foreach (DockPanel panel in DockManager.ListDocument)
                    {
                        if (panel.Form is DashBoardBase && dashboard == (IDashboardBase)panel.Form)
                        {
                            dockPanel = panel;
                            break;
                        }
                    }
#pragma warning restore 168

                    if (dockPanel != null)
                    {
                        try
                        {

                            // Records whether the panel being closed is the active one, and which
                            // panel was active, before closing changes the selection.
                            bool isActive = false;
                            DockPanel currentPanel = dockPanel.Form.HostContainer.SetActivePanel;
                            if (dockPanel == dockPanel.Form.HostContainer.SetActivePanel)
                                isActive = true; // Means the window to be closed is also selected in panel
                            // When the panel needs marshalling, the close is posted through
                            // BeginInvoke to DisposeClosePanelHandler; otherwise the form closes
                            // here.
                            if (dockPanel.InvokeRequired)
                                this.BeginInvoke(new DisposeClosePanel(DisposeClosePanelHandler), dockPanel);
                            else
                                dockPanel.Form.Close();



                            // If the closed panel was active, the last document becomes active;
                            // otherwise, when more than one document remains, the previously
                            // active panel is set again through the last document's host. For
                            // example, with A, B and C open and B active, closing B activates C,
                            // while closing C re-selects B. Errors in closing or reselecting are
                            // swallowed.
                            if (DockManager.ListDocument.Count > 0 && isActive!=false)
                            {
                                DockManager.ListDocument[DockManager.ListDocument.Count - 1].Form.HostContainer.SetActivePanel = DockManager.ListDocument[DockManager.ListDocument.Count - 1];
                            }
                            else if(DockManager.ListDocument.Count-1>0)
                            {
                                DockManager.ListDocument[DockManager.ListDocument.Count - 1].Form.HostContainer.SetActivePanel = currentPanel;
                            }

                        }
                        catch (Exception) { }
                    }

               
                 
                }
            }
            else
            {
                DashboardConfig dashboardConfig;
                if (_defaultDashboardConfig.TryGetValue(menuItem.Text.ToLower(), out dashboardConfig))
                {
                    // Opened with the default flag so the dashboard knows it came from the default
                    // set.
                    CreateDashBoard(dashboardConfig, true);
                }

                menuItem.Checked = !menuItem.Checked;
            }

        }
        /// <summary>
        /// Signature used to post a panel close through BeginInvoke.
        /// </summary>
        delegate void DisposeClosePanel(DockPanel e);

        /// <summary>
        /// Runs on the UI thread; any exception from closing is swallowed so the posted callback
        /// cannot throw.
        /// </summary>
        protected void DisposeClosePanelHandler(DockPanel e)
        {
            try
            {
                e.Form.Close();
            }
            catch (Exception) { }
           
        }

#endregion

        #region Load Config

        /// <summary>
        /// Creates the toolbox only once; later calls return, so the first config's dock position
        /// is the one used.
        /// </summary>
        private void LoadToolbox(MonitorToolboxConfig toolboxConfig)
        {
            if (this._toolBox != null)
            {
                return;
            }

            _toolBox = new ToolBox();
            // As an owned form, the toolbox is minimized and closed together with this window.
            this.AddOwnedForm(_toolBox);

            // LoadConfigurationEventHandler passes _monitorConfig.Toolbox, so the field and the
            // parameter refer to the same toolbox settings.
            _toolBox.ToolboxConfiguration = _monitorConfig.Toolbox;

            this._dockManagerNMonitor.DockWindow(this._toolBox, toolboxConfig.DockStyle);
        }
        #endregion

        #region Save Config

        /// <summary>
        /// Collects every docked dashboard's config, stores them in _monitorConfig and raises
        /// saveConfiguration for the selected cache. It returns without saving when no handler is
        /// attached or no toolbox exists yet, which is the case before any cluster config has
        /// loaded. Any exception is reported as a single error message.
        /// </summary>
        private void SaveConfigurations()
        {
            try
            {
                SetStatusBarText("Saving...");

                if (this.saveConfiguration == null)
                {
                    return;
                }
                
                if (this._toolBox == null)
                {
                    return;
                }

                // UpdateConfig is called on the toolbox and on each dashboard before their
                // configuration objects are read.
                this._toolBox.UpdateConfig();

                List<DashboardConfig> dashboardConfigs = new List<DashboardConfig>();

                // Only panels whose form is a DashBoardBase are collected, in dock list order;
                // other docked forms are skipped.
                foreach (DockPanel panel in DockManager.ListDocument)
                {
                    if (panel.Form is DashBoardBase)
                    {
                        DashBoardBase dashboard = (DashBoardBase)panel.Form;
                        dashboard.UpdateConfig();
                        dashboardConfigs.Add(dashboard.DashboardConfiguration);
                    }
                }

                // The whole array is replaced, so dashboards closed earlier are absent from the
                // saved config.
                this._monitorConfig.DashboardConfiguration = dashboardConfigs.ToArray();

                MainWindowEventArgs windowEventArgs = new MainWindowEventArgs(_monitorConfig);

                this.saveConfiguration(this._selectedCache, windowEventArgs);

            }
            catch (Exception e)
            {
                AppUtil.Show(AppUtil.MessageType.ERROR, "Failed to save configuration");
            }
        }

        #endregion
        #region Create Dashboards
        /// <summary>
        /// Maps the stored type number to a dashboard class; an unknown type leaves dashboard null,
        /// and nothing is docked.
        /// </summary>
        private void CreateDashBoard(DashboardConfig dashboardConfig, bool defaultDashboard)
        {
            SetStatusBarText("Creating dashboard....");

            IDashboardBase dashboard = null;
            switch ((DashboardTypes)dashboardConfig.Type)
            {
                case DashboardTypes.EMPTY:
                    dashboard = new DashBoard();
                    break;

                case DashboardTypes.TABULAR:
                    dashboard = new TabularDashBoard();
                    break;

                case DashboardTypes.REPORTVIEW:
                    dashboard = new ReportDashBoard();
                    break;
            }

            // Titles compare in lower case, so "Cache Stats" and "cache stats" count as the same
            // dashboard and the second is not opened.
            if (_dictDashboards.ContainsKey(dashboardConfig.Title.ToLower()))
            {
                return;
            }

            if (dashboard != null)
            {
                // Configuration, default flag and close handler are set before docking; the layout
                // is drawn after docking, preferences are applied next and the dashboard is
                // registered by title last.
                dashboard.DashboardConfiguration = dashboardConfig;
                dashboard.Default = defaultDashboard;
                dashboard.DashboardDisposing += new DashboardDisposing(this.DashboardClose);

                this._dockManagerNMonitor.DockWindow(dashboard, DockStyle.Fill);
                dashboard.DrawLayout();
                dashboard.UpdateSettings(_monitorConfig.Preferences);
                _dictDashboards.Add(dashboard.Title.ToLower(), dashboard);
            }

            SetStatusBarText("Ready");
        }

        private void VerifyCommandLineArgument()
        {
            // Writes each process argument to the console, starting with the executable path at
            // index 0.
            String[] args = System.Environment.GetCommandLineArgs();
            foreach (String arg in args)
            {
                Console.WriteLine("Args: {0}", arg);
            }
        }

        

        /// <summary>
        /// Turns a wizard layout into percentages: rows share 100 evenly and each row's columns
        /// share 100 evenly, using integer division. For example, 3 rows get height 33 each (99 in
        /// total), and a row of 3 columns gets widths of 33. The layout needs at least one row and
        /// each row at least one column, otherwise a division throws DivideByZeroException.
        /// </summary>
        private DashboardConfig CreateDefaultConfig(DashboardTypes type, Table layout , string title)
        {
            DashboardConfig dashboardConfig = new DashboardConfig();
            dashboardConfig.Title = title;
            dashboardConfig.Type = (int)type;

            // REPORTVIEW discards the wizard's layout and builds its own table from two InsertRow
            // calls.
            if (type == DashboardTypes.REPORTVIEW)
            {
                layout = new Table();
                layout.InsertRow(1);
                layout.InsertRow(1);
            }

            dashboardConfig.Table = new LayoutConfig();
            dashboardConfig.Table.Rows = new RowConfig[layout.RowCount];

            int height = 100 / layout.RowCount;

            for (int i = 0; i < layout.RowCount; i++)
            {
                dashboardConfig.Table.Rows[i] = new RowConfig();
                // The layout indexer gives the column count for row i.
                dashboardConfig.Table.Rows[i].Columns = new ColumnConfig[layout[i]];
                dashboardConfig.Table.Rows[i].Height = height;

                int width = 100 / dashboardConfig.Table.Rows[i].Columns.Length;

                for (int j = 0; j < dashboardConfig.Table.Rows[i].Columns.Length; j++)
                {
                    dashboardConfig.Table.Rows[i].Columns[j] = new ColumnConfig();
                    dashboardConfig.Table.Rows[i].Columns[j].Width = width;
                }
            }

            return dashboardConfig;
        }
        #endregion
        
        #region Update Settings

        /// <summary>
        /// Requires a loaded _monitorConfig; both callers check for one first. The sample rate goes
        /// to the shared PollingManager, then the preferences go to each open dashboard.
        /// </summary>
        private void UpdateDashboardSettings()
        {
            _toolboxStripStatusLabel.Text = "Updating settings....";

            PollingManager.Instance.PollInterval = _monitorConfig.Preferences.GeneralOptions.SampleRate;

            foreach (DashBoardBase dashboard in _dictDashboards.Values)
            {
                dashboard.UpdateSettings(_monitorConfig.Preferences);
            }

            SetStatusBarText("Ready");

        }

        #endregion

        #region Cluster Selection
        /// <summary>
        /// Returns false when the wizard is cancelled or no cache is chosen, and true otherwise,
        /// including when the current cache is chosen again and nothing changes. With a cluster
        /// already connected, settings are saved and dashboards closed while _selectedCache still
        /// names the old cache, then the old manager is uninitialized and disposed before the new
        /// connection.
        /// </summary>
        private bool InitializeCluster()
        {
            SetStatusBarText("Initializing....");

            SelectClusterWizard wizard = new SelectClusterWizard();
            if (wizard.ShowDialog() != DialogResult.OK)
            {
                SetStatusBarText("Ready");
                return false;
            }

            if (wizard.SelectedCache == null)  
            {
                SetStatusBarText("Ready");
                return false;
            }
            
            // Already Selected, Do nothing
            if (_selectedCache == wizard.SelectedCache)
            {
                SetStatusBarText("Ready");
                return true;
            }

            // A null singleton means no cluster has been connected yet, so there is nothing to
            // save or close.
            if (ClusterManager.Instance == null)
            {  
                ConnectCluster(wizard.SelectedCache, wizard.SelectedNode);    
            }
            else
            {
                SetStatusBarText("Saving Settings....");
                this.SaveConfigurations();

                SetStatusBarText("Closing Dashboards....");
                CloseAllDashboard();

                // Singleton Instance, Used in whole application
                
                ClusterManager.Instance.UnInitialize();
                ClusterManager.Instance.Dispose();
                ConnectCluster (wizard.SelectedCache, wizard.SelectedNode);
            }

            return true;
        }

        /// <summary>
        /// Hides the dock area and cluster-dependent commands while connecting. On
        /// ManagementException it shows the message, makes the dock area visible again and returns
        /// with the commands still hidden and _selectedCache unchanged. On success it records the
        /// cache, requests that cache's configuration, retitles the window and turns the commands
        /// back on.
        /// </summary>
        private void ConnectCluster(string cache, string node)
        {
            _dockManagerNMonitor.Visible = false;

            // Make Options Disable Untill Cluster is loaded
            viewToolStripMenuItem.Visible = false;
            toolsToolStripMenuItem.Visible = false;
            newToolStripMenuItem.Enabled = false;
            newToolStripButton.Enabled = false;
            _toolStripButtonHighlight.Enabled = false;

            SetStatusBarText("Initializing....");
            
            try
            {
                // Singleton Instance, Used in whole application
                ClusterManager.Instance = new ClusterManager(cache);
                ClusterManager.Instance.Initialize(node);
            }
            catch (ManagementException m)
            {
                AppUtil.Show(AppUtil.MessageType.ERROR, m.Message);
                SetStatusBarText("Error occured while initializing");
                _dockManagerNMonitor.Visible = true;
                return;
            }

            _selectedCache = cache;

            SetStatusBarText("Ready");
            // Cleared so options and highlight do nothing until the new cluster's configuration
            // arrives through LoadConfigurationEventHandler.
            _monitorConfig = null;

            //Send Request to load dashboard for this cluster
            if (readConfiguration != null)
            {
                if (_monitorConfig == null)
                {
                    this.readConfiguration(cache);
                }
            }

            // For cache mycache the title becomes the application title followed by "@mycache".
            this.Text = Alachisoft.GardaRia.NCMonitor.Util.AppUtil.APP_TITLE + "@" + cache;

            viewToolStripMenuItem.Visible = true;
            toolsToolStripMenuItem.Visible = true;
            newToolStripMenuItem.Enabled = true;
            newToolStripButton.Enabled = true;
            _toolStripButtonHighlight.Enabled = true;
            _dockManagerNMonitor.Visible = true;
        }

        /// <summary>
        /// Dashboards are copied to a list before closing so the dock list is not being enumerated
        /// while Close may change it.
        /// </summary>
        private void CloseAllDashboard()
        {
            List<DashBoardBase> dashboardBases = new List<DashBoardBase>();

            foreach (DockPanel panel in DockManager.ListDocument)
            {
                if (panel.Form is DashBoardBase)
                {
                    dashboardBases.Add((DashBoardBase)panel.Form);
                }
            }

            foreach (DashBoardBase dashboardbase in dashboardBases)
            {
                dashboardbase.Close();
            }
        }
        #endregion
        #region Helper Method

        /// <summary>
        /// Set Text in the status strip label
        /// </summary>
        /// <param name="message">Meseage to be set</param>
        private void SetStatusBarText(string message)
        {
            this._toolboxStripStatusLabel.Text = message;
        }

        /// <summary>
        /// Returns the first View menu item whose text matches ignoring case; separators are
        /// skipped by the type test, and any exception gives null.
        /// </summary>
        private ToolStripMenuItem GetDashboardMenuItem(string strTitle)
        {
            try
            {
                for (int i = 0; i < this.viewToolStripMenuItem.DropDownItems.Count; i++)
                    if( this.viewToolStripMenuItem.DropDownItems[i] is ToolStripMenuItem && this.viewToolStripMenuItem.DropDownItems[i].Text.ToLower() == strTitle.ToLower())
                        return (ToolStripMenuItem)this.viewToolStripMenuItem.DropDownItems[i];
                return null;
            }
            catch (Exception)
            {
                return null;
            }

        }

        #endregion

        #region IMainWindowBase Members

        /// <summary>
        /// Stores the config, applies its sample rate and opens each visible dashboard under a busy
        /// cursor. A visible title that is also a default with a View menu item is checked and
        /// opened as default, so defaults must have been loaded first. The toolbox is docked after
        /// the dashboards.
        /// </summary>
        public void LoadConfigurationEventHandler(MainWindowEventArgs e)
        {
#pragma warning disable 168
            using (BusyCursor cursor = new BusyCursor())
            {
                _monitorConfig = e.MontiorConfig;
                // Preferences and GeneralOptions must be present in the received config.
                PollingManager.Instance.PollInterval = _monitorConfig.Preferences.GeneralOptions.SampleRate;
                SetStatusBarText("Loading dashboard....");
                if (_monitorConfig.DashboardConfiguration != null)
                {
                    foreach (DashboardConfig config in this._monitorConfig.DashboardConfiguration)
                    {
                        if (config.Visible)
                        {
                            bool defaultDashboard = false;
                            if (_defaultDashboardConfig.ContainsKey(config.Title.ToLower()))
                            {
                                ToolStripMenuItem menuItem = GetDashboardMenuItem(config.Title);
                                if (menuItem != null)
                                {
                                    menuItem.Checked = true;
                                    defaultDashboard = true;
                                }
                            }

                            CreateDashBoard(config, defaultDashboard);
                        }
                    }
                }
                LoadToolbox(_monitorConfig.Toolbox);
                SetStatusBarText("Ready");
            }
#pragma warning restore 168
        }

        /// <summary>
        /// Adds one View menu item per new default title; titles already known, compared in lower
        /// case, are ignored. A null config adds nothing. Each item toggles its dashboard through
        /// defaultDashboardToolStripMenuItem_Click, which looks the config up by the item's
        /// lower-cased text.
        /// </summary>
        public void LoadDefaultConfigurationEventHandler(MainWindowEventArgs e)
        {
#pragma warning disable 168
            using (BusyCursor cursor = new BusyCursor())
            {
                if (e.MontiorConfig == null)
                {
                    return;
                }

                if (e.MontiorConfig.DashboardConfiguration != null)
                {
                    foreach (DashboardConfig dashboardConfig in e.MontiorConfig.DashboardConfiguration)
                    {
                        if (!_defaultDashboardConfig.ContainsKey(dashboardConfig.Title.ToLower()))
                        {
                            _defaultDashboardConfig.Add(dashboardConfig.Title.ToLower(), dashboardConfig);

                            ToolStripMenuItem ts = new ToolStripMenuItem(dashboardConfig.Title);
                            ts.Click += new EventHandler(defaultDashboardToolStripMenuItem_Click);
                            viewToolStripMenuItem.DropDownItems.Add(ts);
                        }
                    }
                }
            }
#pragma warning restore 168
        }

        #endregion

        #region Handle ERrrors

        /// <summary>
        /// Signature used to marshal error reports onto the UI thread with Invoke.
        /// </summary>
        private delegate void GetUserCredentials(string machineName, Exception exception);
        /// <summary>
        /// Runs on the UI thread through OnErrorMessage, holding _lock_authenticate for the whole
        /// prompt. The dialog is shown again after a rejected login or an exception and stops only
        /// on success or cancel.
        /// </summary>
        protected void GetUserCredentialsHandler(string machine, Exception exception)
        {
            lock (_lock_authenticate)
            {
                // Only an exception whose message equals "access is denied", ignoring case, leads
                // to a prompt; every other error is dropped here.
                if (exception.Message.ToLower() != "access is denied")
                    return;

                // Credentials have already been requested for this machine.
                if (_dictAuthenticated.ContainsKey(machine))
                    return;

                // The machine is recorded before the dialog opens, so later errors for the same
                // machine return at the check above, even while the prompt is still showing. If
                // the user cancels, the entry stays UNAUTHENTICATED and that machine is never
                // prompted for again in this session.
                // While the dialog is showing for another machine, this machine is left unrecorded
                // so that a later error for it can still lead to a prompt.
                if (_userCredentials.Visible)
                    return;

                _dictAuthenticated.Add(machine, MACHINE_AUTHETICATED.UNAUTHENTICATED);

                // Need to ask for credentials.
                if(!_userCredentials.Visible)
                {
                    // The dialog is told which machine the credentials are for before it is shown.
                    _userCredentials.MachineName = machine;
                    _userCredentials.BringToFront();
                    bool result;
                    do
                    {
                        // Cancelling returns and keeps whatever state the last attempt recorded.
                        if (_userCredentials.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                result = MonitorSecurityManager.AuthenticateUser(_userCredentials.UserName, machine,
                                    _userCredentials.Password);
                                if (result)
                                    _dictAuthenticated[machine] = MACHINE_AUTHETICATED.AUTHENTICATED;
                                else
                                {
                                    AppUtil.Show(Alachisoft.GardaRia.NCMonitor.Util.AppUtil.MessageType.ERROR,
                                                 "User Authentication failed");
                                    // A rejected login keeps the machine UNAUTHENTICATED, so the
                                    // loop shows the dialog again.
                                    _dictAuthenticated[machine] = MACHINE_AUTHETICATED.UNAUTHENTICATED;
                                }
                            }
                            catch (Exception e)
                            {
                                System.Console.WriteLine(e.Message);
                                AppUtil.Show(Alachisoft.GardaRia.NCMonitor.Util.AppUtil.MessageType.ERROR, e.Message);
                                // An exception during authentication is recorded as
                                // TRIEDBUTFAILED, which also repeats the loop.
                                _dictAuthenticated[machine] = MACHINE_AUTHETICATED.TRIEDBUTFAILED;
                            }

                            
                        }
                        else
                        {
                            return;
                        }
                    } while (_dictAuthenticated[machine] != MACHINE_AUTHETICATED.AUTHENTICATED); 
                     
                }
            }
        }

        /// <summary>
        /// Invoke runs GetUserCredentialsHandler on the UI thread and blocks the reporting thread
        /// until it returns, including while a credentials dialog is open.
        /// </summary>
        private void OnErrorMessage(string machine, Exception exception)
        {
            GetUserCredentials handler = new GetUserCredentials(GetUserCredentialsHandler);
            this.Invoke(handler, machine, exception);
        }

        #endregion

        #region HELP events

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the help address in Internet Explorer rather than the default browser; shared
            // by the Help menu item and the toolbar help button.
            System.Diagnostics.Process.Start("iexplore.exe", BROWSE_HELP_STRING);
        }

        /// <summary>
        /// Bound to FormClosed in the designer; saving and unregistering already happen in
        /// FormClosing.
        /// </summary>
        private void MonitorWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        #endregion
    }
#pragma warning restore 1591
}
