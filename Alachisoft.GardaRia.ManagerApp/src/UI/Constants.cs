namespace Alachisoft.GardaRia.ManagerApp.UI
{
	/// <summary>
	/// Names of the commands as the main window's update handler knows them, and the captions and
	/// tips shared by several toolbar buttons.
	/// </summary>
	internal class Constants
	{
		/// <summary>
		/// The commands whose enabled, checked or visible state the update handler sets. A command
		/// the menus, toolbars or tree popups build has the id it has there (see CommandIDs and
		/// TreeViewHelper): its rule here tests the same selection the command acts on. The names
		/// from 3001 on have no such command and match no control.
		/// </summary>
		public enum CommandId
		{
			ID_CLUSTER_NEW_CONFIG = CommandIDs.ID_FILE_NEW_CLUSTER,
			ID_CLUSTER_OPEN_CONFIG = CommandIDs.ID_FILE_OPEN_CLUSTER,
			ID_CLUSTER_BAR_CMD = CommandIDs.ID_VIEW_CACHE_EXPLORER,
			ID_STANDARD_BAR_CMD = CommandIDs.ID_VIEW_STANDARD,
			ID_CLUSTER_EDIT = CommandIDs.ID_VIEW_CLUSTER,
			ID_CACHE_EDIT = CommandIDs.ID_VIEW_CACHE,
			ID_CACHE_ADD_TO_CLUSTER = CommandIDs.ID_VIEW_CACHE_SERVICE,
			ID_MONITOR_BAR_CMD = CommandIDs.ID_VIEW_OPTIONS,
			ID_BRIDGE_EDIT = CommandIDs.ID_VIEW_BRIDGE,
			ID_BRIDGE_TOOL_CACHE_ADD_TO_CLUSTER = CommandIDs.ID_VIEW_BRIDGE_SERVICE,
			ID_BTN_CLUSTER_START = CommandIDs.ID_CLUSTER_START,
			ID_BTN_CLUSTER_STOP = CommandIDs.ID_CLUSTER_STOP,
			ID_ADD_MENU = CommandIDs.ID_ADD_NODE,
			ID_CLIENT_NODES_ADD = 1022,
			ID_BTN_CACHE_START = CommandIDs.ID_CACHE_START,
			ID_CACHE_CLEAR_CONTENTS = 1031,
			ID_CACHE_REMOVE = 1032,
			ID_CACHE_CONFIGURATION = CommandIDs.ID_CACHE_APPLY_CONFIGURATION,
			ID_BTN_CACHE_REFRESH_TOPOLOGY_CMD = CommandIDs.ID_VIEW_PERFORMANCE,
			ID_Install_As_Service = CommandIDs.ID_CLUSTER_PERFORMANCE,
			ID_CACHE_NODE_RESTART = 1045,
			ID_CACHE_NODE_STOP = 1046,
			ID_FILE_SAVE_PROJECT_CMD = CommandIDs.ID_FILE_SAVE,
			ID_MRU_LIST = CommandIDs.ID_RECENT_PROJECTS,
			ID_CACHE_BRIDGE_NEW_CONFIG = CommandIDs.ID_FILE_NEW_BRIDGE,
			ID_CACHE_BRIDGE_OPEN_CONFIG = CommandIDs.ID_FILE_OPEN_BRIDGE_FROM_NODE,
			ID_BTN_BRIDGE_REMOVE = 1102,
			ID_BTN_BRIDGE_START = CommandIDs.ID_BRIDGE_START,
			ID_BTN_BRIDGE_STOP = CommandIDs.ID_BRIDGE_STOP,
			ID_BTN_BRIDGE_NODE_START = 1105,
			ID_BTN_BRIDGE_NODE_STOP = 1106,
			ID_BTN_BRIDGE_ADD = CommandIDs.ID_BRIDGE_ADD_NODE,
			ID_Uninstall_Service = 1130,
			ID_BRIDGE_CONNECT_TO_CACHE = CommandIDs.ID_BRIDGE_ADD_CLUSTEREDCACHE,
			ID_BTN_BRIDGE_CACHE_REMOVE = CommandIDs.ID_BRIDGE_REMOVE_CLUSTEREDCACHE,
			ID_BTN_BRIDGE_CACHE_CONNECT = 1137,
			ID_BTN_BRIDGE_CACHE_DISCONNECT = 1138,
			ID_CLIENT_CACHE_NEW = 1143,
			ID_BTN_DISABLE_ALL_BRIDGE_CACHE = 1145,
			ID_BTN_ENABLE_ALL_BRIDGE_CACHE = 1146,
			ID_BTN_ENABLE_BY_CACHE_BRIDGE = 1147,
			ID_ENABLE_BY_BRIDGE_BRIDGE = 1149,
			ID_CLIENT_NODE_REGISTER_BRIDGE_MENU = 1152,
			ID_CACHE_BAR_APPLY_HOT = CommandIDs.ID_CLUSTER_HOT_APPLY_CONFIGURATION,
			ID_BTN_CACHE_APPLY_HOT_CMD = CommandIDs.ID_CACHE_HOT_APPLY_CONFIGURATION,
			ID_BTN_CLUSTER_RESTART_MENU = 1400,

			ID_FILE_NEW_PROJECT_CMD = 3001,
			ID_FILE_OPEN_PROJECT_CMD,
			ID_FILE_SAVE_ALL,
			ID_CLUSTER_SAVE_CONFIG,
			ID_CLUSTER_CLEAR_CONFIG,
			ID_VIEW_CONFIGURATION,
			ID_VIEW_LOGS,
			ID_VIEW_EVENT_LOG,
			ID_CLEAN_INPROC,
			ID_CLEAN_CLUSTER_INPROC,
			ID_BTN_CLUSTER_PERSIST_RUNTIME,
			ID_BTN_CLUSTER_SAVE_AS,
			ID_BTN_CLUSTER_ANALYSIS,
			ID_BTN_REMOVE_NODE,
			ID_BTN_REMOVE_BRIDGE_SERVER,
			ID_CACHE_NODE_STATISTICS,
			ID_CACHE_NODE_CLEAR,
			ID_CACHE_NODE_CLIENT_STATISTICS,
			ID_CACHE_CONN_ACCOUNT,
			ID_CACHE_STATISTICS,
			ID_CACHE_CLIENT_STATISTICS,
			ID_BTN_CACHE_START_MENU,
			ID_CACHE_PROPERTIES,
			ID_TREE_MENU,
			ID_CACHE_MENU,
			ID_BRIDGE_CACHES,
			ID_BRIDGE_PROPERTIES,
			ID_CLUSTER_NODE_PROPERTIES,
			ID_BRIDGE_NODE_PROPERTIES,
			ID_BRIDGE_REGISTERED_SERVERS,
			ID_BRIDGE_CONNECTED_SERVERS,
			ID_CLUSTER_DISABLE_GC_TUNING,
			ID_BTN_CLIENTN_NODE_ADD,
			ID_BRIDGE_ADD,
			ID_BTN_BRIDGE_NODE_RESTART_MENU,
			ID_BRIDGE_NODE_RESTART,
			ID_BRIDGE_DISCONNECT_FROM_CACHE,
			ID_CLIENT_NODE_REGISTERED_SERVERS,
			ID_CLIENT_NODE_COMMANDBAR_CONNECTED_SERVERS,
			ID_CLIENT_NODE_BROADCAST_MENU_REG_BRIDGE
		}

		/// <summary>
		/// Captions of toolbar buttons.
		/// </summary>
		public class DisplayNames
		{
			public const string ResetConfiguration = "Reset Configuration";
			public const string ApplyConfiguration = "Apply Configuration";
			public const string HotApplyConfiguration = "Hot Apply Configuration";
			public const string MonitorCluster = "Monitor Cluster";
			public const string ViewClusterConnectivity = "View Cluster Connectivity";
		}

		/// <summary>
		/// Tips of toolbar buttons, given to them as their captions.
		/// </summary>
		public class ToolTips
		{
			public const string ShowStatistics = "Show Statistics";
		}
	}
}
