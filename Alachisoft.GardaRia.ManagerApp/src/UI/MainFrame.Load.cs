/*
 * Runs once when the main window loads and builds its whole command interface, then opens whatever
 * the command line names. Inside a BusyCursor scope it adds the menu bar and its popups (File,
 * View, Cluster, Cache, Tools, Security, Help) and then seven toolbars, all through
 * Xtreme.AddButton. Each entry carries a command ID, and several IDs are reused on purpose:
 * ID_VIEW_PERFORMANCE appears on two menus and three toolbars, and ID_VIEW_CACHE_EXPLORER names
 * both a View menu item and the docking pane. The command bars are then tied to the MDI client,
 * the status bar and tab workspace are set up, and the Cache Explorer pane is created. Last, the
 * first command-line argument is loaded as a document, or an empty view is shown, and the splash
 * screen is closed. Popups and bars needed after loading go into fields of the partial class; the
 * rest stay local.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Alachisoft.GardaRia.Management;
using System.Threading;
using Alachisoft.GardaRia.Common.Monitoring;
using Alachisoft.GardaRia.ManagerApp.Forms;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.Peformance;
using Alachisoft.GardaRia.ManagerApp.Service;
using Alachisoft.GardaRia.ManagerApp.ServiceControl;
using System.ServiceProcess;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.Management.ClientConfiguration.Dom;
using Alachisoft.GardaRia.Common.DataStructures;
using Alachisoft.GardaRia.Common.Enum;


namespace Alachisoft.GardaRia.ManagerApp.UI
{
	/// <summary>
	/// MainFrame handles events of *all* doccuments and views.
	///  </summary>
	internal partial class MainFrame : Form
	{
        private void MainFrame_Load(object sender, EventArgs e)
        {
       

            // The static AutoWaitCursor is set up fully before Start. TimeSpan(0, 0, 0, 0, 25)
            // reads as days, hours, minutes, seconds and milliseconds, so the delay is 25 ms.
            // Reading this.Handle here makes WinForms create the form's window handle if it does
            // not exist yet.
            AutoWaitCursor.Cursor = Cursors.WaitCursor;
            AutoWaitCursor.Delay = new TimeSpan(0, 0, 0, 0, 25);
            AutoWaitCursor.MainWindowHandle = this.Handle;
            AutoWaitCursor.Start();
            // These popups and this control are only needed while the menus are built, so they are
            // locals. Popups that are reached later (_newFile, _openFile, _recentProjects,
            // _menuView, _menuCluster, _menuCache, _service, _bridgeService) go into fields
            // instead.
            XtremeCommandBars.CommandBarPopup popNew;
            XtremeCommandBars.CommandBarControl btnCacheGraph;
            XtremeCommandBars.CommandBarPopup popToolbars;
            XtremeCommandBars.CommandBarPopup popMenuView;
            XtremeCommandBars.CommandBarPopup popMenuHelp;
            XtremeCommandBars.CommandBarPopup popMenuSecurity;

            // Everything up to the end of the Options docking and status setup runs inside this
            // using block. BusyCursor is disposed when the block exits, which is before
            // Application.Splash.EndSplash at the end of the method.
            using (BusyCursor bc = new BusyCursor())
            {
                // ********************************************************************
                // Menu bar
                // ********************************************************************

                popNew = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    0, "&File");


                // Each AddButton call appends to the Controls collection it is given, so the order
                // of calls is the order of the menu. The New popup takes the literal ID 1006,
                // while the Open popup below uses a CommandIDs constant.
                _newFile = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup, 1006,
                    "&New");
                // Children of New are added to _newFile.CommandBar.Controls, not to the File
                // popup, so they show up as a cascading submenu.
                Xtreme.AddButton(_newFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_NEW_PROJECT,
                    "&Project");
                Xtreme.AddButton(_newFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_NEW_CLUSTER,
                     "&Clustered Cache...");
                Xtreme.AddButton(_newFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_NEW_BRIDGE,
                    "&New Bridge...");
                Xtreme.AddButton(_newFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_NEW_CACHE,
                    "C&ache...");


                // The Open popup uses ID_FILE_OPEN as its own ID. Its three "from node" items
                // reuse the same IDs as the matching Standard toolbar buttons further down.
                _openFile = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup, CommandIDs.ID_FILE_OPEN,
                    "&Open");
                Xtreme.AddButton(_openFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_OPEN_CLUSTER,
                    "Cl&ustered Cache From Node...");
                Xtreme.AddButton(_openFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_OPEN_BRIDGE_FROM_NODE,
                    "Add Existing Bridge From Node...");
                Xtreme.AddButton(_openFile.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_OPEN_CACHE_FROM_NODE,
                    "Cache From &Node...");
                // Open Project, Close Project, Save and Save As are kept in fields so that later
                // code can reach these controls. The trailing true is the same optional argument
                // that the beginGroup variable supplies on the Standard toolbar.
                _openProject = Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_OPEN_PROJECT,
                    "Op&en Project...", true);
                _closeProject = Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_CLOSE_PROJECT,
                    "&Close Project");
                _save = Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_SAVE,
                    "&Save", true);
                _saveAs = Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_SAVE_AS,
                    "Save &As...");

                // The Recent Projects submenu gets exactly four slots with empty captions and
                // consecutive IDs from RECENTFILES to RECENTFILES + 3. For example, the third slot
                // is RECENTFILES + 2. A fifth slot would need another AddButton call with
                // RECENTFILES + 4. Captions are left empty here and filled elsewhere, and a
                // successful command-line load records its file through MruFileList.SetMRUFile.
                _recentProjects = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup
                    , CommandIDs.ID_RECENT_PROJECTS, "&Recent Projects", true);
                Xtreme.AddButton(_recentProjects.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.RECENTFILES, "");
                Xtreme.AddButton(_recentProjects.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.RECENTFILES + 1, "");
                Xtreme.AddButton(_recentProjects.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.RECENTFILES + 2, "");
                Xtreme.AddButton(_recentProjects.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.RECENTFILES + 3, "");

                // Exit is the last item of File. Because it is added after the Recent Projects
                // popup, it appears below it.
                Xtreme.AddButton(popNew.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_APP_EXIT,
                     "E&xit", true);

                // -------------------------
                // View
                _menuView = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    0, "&View");

                // ID_VIEW_CACHE_EXPLORER is also the ID of the docking pane created later, so this
                // menu item and _paneClusterExplorer share one ID.
                Xtreme.AddButton(_menuView.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_CACHE_EXPLORER,
                      "&Cache Explorer", true);

                // The Toolbars submenu has ID 0. Two of its items use the same constants as
                // toolbar BarIDs: ID_VIEW_BRIDGE matches _bridgeBar.BarID and ID_VIEW_CACHE
                // matches _cacheBar.BarID. The Cluster, Cache Service and Cache Bridge Service
                // bars instead get literal BarIDs (1048, 1074, 1123).
                popToolbars = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_menuView.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    0, "&Toolbars", true);

                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_STANDARD,
                      "&Standard");

                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_CLUSTER,
                      "&Cluster");

                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_CACHE,
                      "C&ache");

                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_VIEW_CACHE_SERVICE,
                      "&Cache Service");

                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_OPTIONS,
                      "&Options");

                //Bridge
                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_VIEW_BRIDGE,
                      "&Bridge");

                Xtreme.AddButton(popToolbars.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_VIEW_BRIDGE_SERVICE,
                      "Cache B&ridge Service");

                // Unlike File, View, Security and Help, which use ID 0, the Cluster popup has its
                // own constant ID, ID_CLUSTER_CLUSTERED_CACHE.
                _menuCluster = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    CommandIDs.ID_CLUSTER_CLUSTERED_CACHE, "&Cluster");

                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_START,
                    "&Start Cluster");
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_STOP,
                    "St&op Cluster");

                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_RESTART,
                    "Restart Cluster");

                // ID_VIEW_PERFORMANCE is used here, on the Cache menu, and on the Bridge, Cluster
                // and Cache toolbars, so all five entries share one command ID.
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_PERFORMANCE,
                    "Statisti&cs", true);


                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_PERFORMANCE,
                    "Statistics in New &Window");
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_MONITOR,
                    "&Monitor Cluster");

                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_VIEW_CONNECTIVITY,
                    "&View Cluster Connectivity");

                // btnCacheGraph holds the Add Server Node control. This menu item uses the literal
                // 1221, while the Cluster toolbar's Add Server Node button uses
                // CommandIDs.ID_ADD_NODE.
                btnCacheGraph = Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1221,
                    "&Add Server Node...", true);
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1224,
                    "Cl&ear Contents", true);
                // This menu Remove uses ID_CLUSTER_REMOVE, but the toolbar's Remove Node button
                // uses the literal 1023. Changing one of these IDs does not change the other.
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_REMOVE,
                    "&Remove");

                // This menu item uses the literal 1226, whereas the Cluster and Bridge toolbars
                // use CommandIDs.ID_CLUSTER_RESET_CONFIGURATION for reset. Apply and Hot Apply use
                // the same constants in both places.
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1226,
                "Rese&t Configuration", true);
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION,
                    "A&pply Configuration");
                Xtreme.AddButton(_menuCluster.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_HOT_APPLY_CONFIGURATION,
                   "&Hot Apply Configuration");
                // ----------------------

                _menuCache = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    CommandIDs.ID_CACHE, "C&ache");

                // The Cache popup mirrors the Cluster popup's start, stop and restart items. It
                // also adds Graceful Stop, which appears only here and not on the Cache toolbar.
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_START,
                    "&Start Cache");
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_STOP,
                    "St&op Cache");
                //Added GracefulStop
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CACHE_GRACEFULSTOP,
                    "Graceful Stop Cache");

                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CACHE_RESTART,
                    "Restart Cache");

                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_PERFORMANCE,
                    "Statisti&cs", true);

                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_PERFORMANCE,
                    "Statistics in New &Window");

                // Clear Contents, Remove and Reset Configuration on the Cache menu use the
                // literals 1231, 1232 and 1233. The Cache toolbar's reset uses
                // ID_CACHE_RESET_CONFIGURATION.
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1231,
                    "Cl&ear Contents", true);
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1232,
                    "&Remove");
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, 1233,
                "Rese&t Configuration", true);


                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_APPLY_CONFIGURATION,
                     "A&pply Configuration");
                Xtreme.AddButton(_menuCache.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CACHE_HOT_APPLY_CONFIGURATION,
                     "&Hot Apply Configuration");

                // ----------------------
                popMenuView = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    CommandIDs.ID_TOOLS, "&Tools");

                // popMenuView holds the Tools popup, not View (View is _menuView). Options here
                // uses the literal 1240, while the Options toolbar button uses 1040.
                Xtreme.AddButton(popMenuView.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1240,
                    "&Options...");

                // Security is added to the menu bar right after Tools. The Cache Service and Cache
                // Bridge Service submenus that follow go into Tools, so Security stays between
                // Tools and Help.
                popMenuSecurity = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    0, "&Security");

                Xtreme.AddButton(popMenuSecurity.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CONFIGURE_SECURITY,
                    "&Configure Security");

                Xtreme.AddButton(popMenuSecurity.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SECURITY_CREDENTIALS,
                    "&Security Credentials");

                // ----------------------
                _service = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(popMenuView.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    0, "&Cache Service", true);

                // _service was added to popMenuView, so Start, Stop, Restart and Select NIC form a
                // submenu of Tools. They share their IDs with the Cache Service toolbar buttons.
                Xtreme.AddButton(_service.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SERVICE_START,
                    "&Start");

                Xtreme.AddButton(_service.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SERVICE_STOP,
                    "St&op");

                Xtreme.AddButton(_service.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SERVICE_RESTART,
                    "&Restart");

                Xtreme.AddButton(_service.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SERVICE_SETNIC,
                    "Select &NIC");

                //----------------
                _bridgeService = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(popMenuView.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                    0, "Cache &Bridge Service", true);

                // The bridge service submenu follows the same pattern as the cache service one. It
                // is also inside Tools, and its IDs match the Cache Bridge Service toolbar.
                Xtreme.AddButton(_bridgeService.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGESERVICE_START,
                    "&Start");

                Xtreme.AddButton(_bridgeService.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGESERVICE_STOP,
                    "St&op");

                Xtreme.AddButton(_bridgeService.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGESERVICE_RESTART,
                    "&Restart");

                //----------------


                popMenuHelp = (XtremeCommandBars.CommandBarPopup)Xtreme.AddButton(_commandBar.ActiveMenuBar.Controls, XtremeCommandBars.XTPControlType.xtpControlPopup,
                     0, "&Help");

                // Help is added last, so it is the rightmost top-level menu.
                Xtreme.AddButton(popMenuHelp.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_HELP_CONTENTS,
                    "&Contents...");
                Xtreme.AddButton(popMenuHelp.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_START_PAGE,
                    "&Show Start Page");
                Xtreme.AddButton(popMenuHelp.CommandBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_APP_ABOUT,
                   "&About");

                // ********************************************************************
                // Toolbar
                // ********************************************************************

                _standardBar = _commandBar.Add("Standard", XtremeCommandBars.XTPBarPosition.xtpBarTop);
                // The Standard bar's New Project and Open Project buttons use the literals 1253
                // and 1251, not the constants used by the File menu entries.
                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, 1253,
                    "New Project");
                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, 1251,
                    "Open Project");
                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_SAVE,
                     "Save");

                // After these two assignments beginGroup is false. For example, New Cache and Open
                // Cache From Node receive false, while their neighbours New Clustered Cache, New
                // Bridge, Open Clustered Cache From Node and Open Bridge From Node pass true
                // directly.
                bool beginGroup = true;
                beginGroup = false;
                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_FILE_NEW_CLUSTER,
                    "New Clustered Cache", true);

                //Bridge
                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_NEW_BRIDGE,
                    "New Bridge", true);

                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_NEW_CACHE,
                    "New Cache", beginGroup);


                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_OPEN_CLUSTER,
                    "Open Clustered Cache From Node", true);

                //Bridge
                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_OPEN_BRIDGE_FROM_NODE,
                    "Open Bridge From Node",true);

                Xtreme.AddButton(_standardBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_FILE_OPEN_CACHE_FROM_NODE,
                    "Open Cache From Node", beginGroup);



                // ----------------------
                //Bridge
                _bridgeBar = _commandBar.Add("Bridge", XtremeCommandBars.XTPBarPosition.xtpBarTop);
                // This BarID is the same constant as the Toolbars > Bridge menu item. The Standard
                // and Options bars get no BarID here.
                _bridgeBar.BarID = CommandIDs.ID_VIEW_BRIDGE;
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_START,
                    "Start Bridge");
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_STOP,
                    "Stop Bridge");
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_ADD_NODE,
                    "Add Bridge Node", true);
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_ADD_CLUSTEREDCACHE,
                    "Add Bridge Clustered Cache", true);
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_REMOVE_CLUSTEREDCACHE,
                    "Remove Bridge Clustered Cache");
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_REMOVE_NODE,
                    "Remove Bridge Node");
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGE_REFRESH,
                    "Refresh Bridge", true);
                // The Bridge bar uses the cluster reset, apply and hot-apply IDs rather than
                // separate bridge IDs. These buttons therefore carry the same command IDs as the
                // matching Cluster bar buttons.
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_RESET_CONFIGURATION,
                    Constants.DisplayNames.ResetConfiguration);
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION,
                    Constants.DisplayNames.ApplyConfiguration);
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_HOT_APPLY_CONFIGURATION,
                    Constants.DisplayNames.HotApplyConfiguration);
                Xtreme.AddButton(_bridgeBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_VIEW_PERFORMANCE,
                   Constants.ToolTips.ShowStatistics);
            // ----------------------
            _clusterBar = _commandBar.Add("Cluster", XtremeCommandBars.XTPBarPosition.xtpBarTop);
            // The Cluster bar's BarID is the literal 1048, not a CommandIDs constant.
            _clusterBar.BarID = 1048;
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_START,
                "Start Clustered Cache" );
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_STOP,
                "Stop Clustered Cache" );
            Xtreme.AddButton(_clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_RESTART,
                "Restart Clustered Cache");

            // This button uses ID_ADD_NODE, while the Cluster menu's Add Server Node uses 1221.
            // The literal 1023 below is the Remove Node button's ID.
            Xtreme.AddButton(_clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_ADD_NODE,
                "Add  Server Node", true );
            Xtreme.AddButton(_clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, 1023,
                "Remove Node" );
            Xtreme.AddButton(_clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_REFRESH,
                "Refresh Cluster", true );
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_RESET_CONFIGURATION,
                Constants.DisplayNames.ResetConfiguration);
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_APPLY_CONFIGURATION,
                Constants.DisplayNames.ApplyConfiguration );
            Xtreme.AddButton(_clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_HOT_APPLY_CONFIGURATION,
                Constants.DisplayNames.HotApplyConfiguration);
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_PERFORMANCE,
                Constants.ToolTips.ShowStatistics );
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CLUSTER_MONITOR,
               Constants.DisplayNames.MonitorCluster  );
            Xtreme.AddButton( _clusterBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CLUSTER_VIEW_CONNECTIVITY,
                Constants.DisplayNames.ViewClusterConnectivity);


            // ----------------------
            _cacheBar = _commandBar.Add("Cache", XtremeCommandBars.XTPBarPosition.xtpBarTop);
            // ID_VIEW_CACHE is also the ID of the Toolbars > Cache menu item.
            _cacheBar.BarID = CommandIDs.ID_VIEW_CACHE;
            Xtreme.AddButton( _cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CACHE_START,
                "Start Cache" );
            Xtreme.AddButton( _cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_STOP,
                "Stop Cache" );
            Xtreme.AddButton(_cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CACHE_RESTART,
                "Restart Cache");
            Xtreme.AddButton( _cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_REFRESH,
                "Refresh Cache", true );
            Xtreme.AddButton( _cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_RESET_CONFIGURATION,
                Constants.DisplayNames.ResetConfiguration );
            Xtreme.AddButton( _cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_CACHE_APPLY_CONFIGURATION,
                Constants.DisplayNames.ApplyConfiguration );
            Xtreme.AddButton(_cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_CACHE_HOT_APPLY_CONFIGURATION,
                Constants.DisplayNames.HotApplyConfiguration);
            Xtreme.AddButton( _cacheBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_VIEW_PERFORMANCE,
                 Constants.ToolTips.ShowStatistics);

            // ----------------------
            _serviceBar = _commandBar.Add("Cache Service", XtremeCommandBars.XTPBarPosition.xtpBarTop);
            // The Cache Service bar's BarID is the literal 1074. Its four buttons share IDs with
            // the Tools > Cache Service submenu.
            _serviceBar.BarID = 1074;
            Xtreme.AddButton(_serviceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SERVICE_START,
                "Start Cache Service");
            Xtreme.AddButton( _serviceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_SERVICE_STOP,
                "Stop Cache Service"  );
            Xtreme.AddButton(_serviceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_SERVICE_RESTART,
                "Restart Cache Service");
            Xtreme.AddButton( _serviceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , CommandIDs.ID_SERVICE_SETNIC,
                "Select Network Interface Card" );

            //----------------
            _bridgeServiceBar = _commandBar.Add("Cache Bridge Service", XtremeCommandBars.XTPBarPosition.xtpBarTop);
            // The Cache Bridge Service bar's BarID is the literal 1123. Its three buttons share
            // IDs with the Tools > Cache Bridge Service submenu.
            _bridgeServiceBar.BarID = 1123;
            Xtreme.AddButton(_bridgeServiceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGESERVICE_START,
                "Start Bridge Service");

            Xtreme.AddButton(_bridgeServiceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGESERVICE_STOP,
                "Stop Bridge Service");

            Xtreme.AddButton(_bridgeServiceBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, CommandIDs.ID_BRIDGESERVICE_RESTART,
                "Restart Bridge Service");

            //----------------

            _monitorBar = _commandBar.Add("Options", XtremeCommandBars.XTPBarPosition.xtpBarTop);
            // The Options bar holds a single button with the literal ID 1040 and has no BarID.
            Xtreme.AddButton( _monitorBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton , 1040,
                "Options" );

            // make the options toolbar display next to the standard one
            // rather than on a row by its self
            DockRightOf( _monitorBar, _standardBar );
            // Every remaining bar is docked relative to _standardBar. The calls run in this order:
            // Options, Cache Service, Cache Bridge Service, Cache, Cluster, Bridge.
            DockRightOf( _serviceBar, _standardBar );
            DockRightOf(_bridgeServiceBar, _standardBar);
            DockRightOf( _cacheBar, _standardBar );
            DockRightOf( _clusterBar, _standardBar );
            DockRightOf(_bridgeBar, _standardBar);


            // This attaches the command bars to the handle that FindMDIClient returns. The loop
            // further down calls SetMDIClient again for each MdiClient among the form's direct
            // controls.
            _commandBar.SetMDIClient(FindMDIClient().Handle.ToInt32());
            // The command bars draw their button images from the icon set held by axImageManager1.
            _commandBar.Icons = axImageManager1.Icons;

            // The status bar is set up through the command bar's StatusBar. IdleText "Ready" is
            // the same text that the command-line branch writes back after loading.
            _statusBar = _commandBar.StatusBar;
            _statusBar.Visible = true;
            _statusBar.IdleText = "Ready";
            // Four panes are added in this order: pane 0, then the command, operation and
            // last-update indicator IDs.
            _statusBar.AddPane(0);
            _statusBar.AddPane(CommandIDs.IND_COMMAND);
            _statusBar.AddPane(CommandIDs.IND_OPERATION);
            _statusBar.AddPane(CommandIDs.IND_LASTUPDATE);

            // Documents open in a tab workspace. Groups are enabled, and the tabs show icons.
            _workspace = _commandBar.ShowTabWorkspace( true );
            _workspace.EnableGroups( );
            _commandBar.TabWorkspace.PaintManager.ShowIcons = true;

            //-------------------------------
            DockingPaneManager.SetCommandBars( _commandBar.GetDispatch() );

            // The Cache Explorer pane is created docked to the left. Its ID matches the View >
            // Cache Explorer menu item, so the same ID refers to both.
            _paneClusterExplorer = DockingPaneManager.CreatePane(
                CommandIDs.ID_VIEW_CACHE_EXPLORER, 200, 120, XtremeDockingPane.DockingDirection.xtpPaneDockLeft, null );
            _paneClusterExplorer.Title = "Cache Explorer";



            //-------------------------------
            DockingPaneManager.Options.ThemedFloatingFrames = true;
            // These floating-frame options are set after the pane exists. They apply to the
            // docking pane manager as a whole.
            DockingPaneManager.Options.LunaColors = false;
            DockingPaneManager.Options.FloatingFrameCaption = "Panes";


            // Users cannot customize the toolbars or menus that were just built.
            _commandBar.EnableCustomization(false);



            // Only the form's direct children are checked here. An MdiClient nested inside another
            // control would not be found.
            foreach (Control c in Controls)
            {
                if (c is MdiClient)
                {
                    _commandBar.SetMDIClient(c.Handle.ToInt32());
                }
            }
            // UseDisabledIcons and ShowExpandButtonAlways are set only after all bars exist. The
            // status bar is made visible a second time.
            _commandBar.Options.UseDisabledIcons = true;

            _commandBar.Options.ShowExpandButtonAlways = false;
            _commandBar.StatusBar.Visible = true;

            // The chained assignment sets all three flags to true. The cluster, cache and bridge
            // toolbars are therefore marked hidden at start-up.
            _isClusterToolbarHidden = _isCacheToolbarHidden = _isBridgeToolbarHidden = true;

            // Element 0 of GetCommandLineArgs is the program's own path, so a length above 1 means
            // the user passed at least one argument. Only element 1 is used. For example, the
            // arguments {exePath, "Demo"} give filename "Demo", and any further arguments are
            // ignored.
            string[] commandLineArguments = System.Environment.GetCommandLineArgs();
            if (commandLineArguments.Length > 1)
            {
                string filename = commandLineArguments[1];
                SetStatusBarText("Loading " + filename);
                // LoadDocument reports success as a boolean. On failure the error text is shown
                // and an empty view replaces the document. Only a successful load is recorded in
                // the recent-files list.
                if (!LoadDocument(filename))
                {
                    SetStatusBarText("Error loading " + filename);
                    ShowEmpty();
                }
                else
                    MruFileList.SetMRUFile(filename);
                // This overwrites whichever message the branch above set. After a failed load, the
                // error text is replaced by "Ready" at once.
                SetStatusBarText("Ready");

            }
            else
            {
                // With no arguments the empty view is shown and the Cache Explorer pane is hidden.
                // After a failed load, the pane keeps the state it was created in.
                ShowEmpty();
                _paneClusterExplorer.Hidden = true;
            }

        }
          // This runs after the using block, so BusyCursor has already been disposed. It runs on
          // both the argument path and the no-argument path.
          Application.Splash.EndSplash();
        }
    }
}
