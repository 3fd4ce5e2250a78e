namespace Alachisoft.GardaRia.ManagerApp.UI
{
	/// <summary>
	/// Ids of the commands of the main window's menus and toolbars, and of its status bar panes.
	/// A command keeps one id wherever it appears: the tree's popup menus (TreeViewHelper) add the
	/// same commands by number, Constants.CommandId names them for the update handler and the
	/// explorer's Commands for its toolbar. Ids from 1201 to 1299 are read as the id 200 below them,
	/// so none is given out here; nor is 1006 (the New popup), 1048, 1074 or 1123 (toolbar ids).
	/// </summary>
	internal static class CommandIDs
	{
		#region	/                 --- File ---           /

		public const int ID_FILE_NEW_CLUSTER = 1001;
		public const int ID_FILE_OPEN_CLUSTER = 1002;
		public const int ID_FILE_OPEN = 1003;
		public const int ID_FILE_CLOSE_PROJECT = 1004;
		public const int ID_FILE_NEW_CACHE = 1009;
		public const int ID_FILE_OPEN_CACHE_FROM_NODE = 1010;
		public const int ID_FILE_OPEN_PROJECT = 1051;
		public const int ID_FILE_SAVE = 1052;
		public const int ID_FILE_NEW_PROJECT = 1053;
		public const int ID_FILE_SAVE_AS = 1054;
		public const int ID_RECENT_PROJECTS = 1055;
		/// <summary>
		/// The first of the four Recent Projects slots, RECENTFILES to RECENTFILES + 3.
		/// </summary>
		public const int RECENTFILES = 1056;
		public const int ID_APP_EXIT = 1060;
		public const int ID_FILE_NEW_BRIDGE = 1100;
		public const int ID_FILE_OPEN_BRIDGE_FROM_NODE = 1101;

		#endregion

		#region	/                 --- View ---           /

		/// <summary>
		/// Also the id of the Cache Explorer docking pane.
		/// </summary>
		public const int ID_VIEW_CACHE_EXPLORER = 1011;
		public const int ID_VIEW_STANDARD = 1012;
		public const int ID_VIEW_CLUSTER = 1013;
		public const int ID_VIEW_CACHE = 1014;
		public const int ID_VIEW_CACHE_SERVICE = 1015;
		public const int ID_VIEW_OPTIONS = 1016;
		public const int ID_VIEW_BRIDGE = 1017;
		public const int ID_VIEW_BRIDGE_SERVICE = 1018;
		public const int ID_VIEW_PERFORMANCE = 1039;

		#endregion

		#region	/                 --- Cluster ---           /

		public const int ID_CLUSTER_CLUSTERED_CACHE = 1007;
		public const int ID_CLUSTER_START = 1019;
		public const int ID_CLUSTER_STOP = 1020;
		public const int ID_ADD_NODE = 1021;
		public const int ID_CLUSTER_REMOVE = 1025;
		public const int ID_CLUSTER_RESET_CONFIGURATION = 1026;
		public const int ID_CLUSTER_APPLY_CONFIGURATION = 1027;
		public const int ID_CLUSTER_PERFORMANCE = 1042;
		public const int ID_CLUSTER_REFRESH = 1043;
		public const int ID_CLUSTER_MONITOR = 1090;
		public const int ID_CLUSTER_RESTART = 1097;
		public const int ID_CLUSTER_VIEW_CONNECTIVITY = 1099;
		public const int ID_CLUSTER_HOT_APPLY_CONFIGURATION = 1355;

		#endregion

		#region	/                 --- Cache ---           /

		public const int ID_CACHE = 1028;
		public const int ID_CACHE_START = 1029;
		public const int ID_CACHE_STOP = 1030;
		public const int ID_CACHE_RESET_CONFIGURATION = 1033;
		public const int ID_CACHE_APPLY_CONFIGURATION = 1034;
		public const int ID_CACHE_PERFORMANCE = 1042;
		public const int ID_CACHE_REFRESH = 1044;
		public const int ID_CACHE_RESTART = 1096;
		public const int ID_CACHE_HOT_APPLY_CONFIGURATION = 1356;
		public const int ID_CACHE_GRACEFULSTOP = 1357;

		#endregion

		#region	/                 --- Bridge ---           /

		public const int ID_BRIDGE_START = 1103;
		public const int ID_BRIDGE_STOP = 1104;
		public const int ID_BRIDGE_REMOVE_NODE = 1107;
		public const int ID_BRIDGE_ADD_NODE = 1108;
		public const int ID_BRIDGE_REFRESH = 1109;
		public const int ID_BRIDGE_ADD_CLUSTEREDCACHE = 1131;
		public const int ID_BRIDGE_REMOVE_CLUSTEREDCACHE = 1132;

		#endregion

		#region	/                 --- Tools, Security and Help ---           /

		public const int ID_TOOLS = 1035;
		public const int ID_CONFIGURE_SECURITY = 1036;
		public const int ID_SECURITY_CREDENTIALS = 1037;
		public const int ID_HELP_CONTENTS = 1066;
		public const int ID_VIEW_START_PAGE = 1067;
		public const int ID_APP_ABOUT = 1068;
		public const int ID_SERVICE_START = 1071;
		public const int ID_SERVICE_STOP = 1072;
		public const int ID_SERVICE_RESTART = 1073;
		public const int ID_SERVICE_SETNIC = 1080;
		public const int ID_BRIDGESERVICE_START = 1120;
		public const int ID_BRIDGESERVICE_STOP = 1121;
		public const int ID_BRIDGESERVICE_RESTART = 1122;

		#endregion

		#region	/                 --- Status bar panes ---           /

		public const int IND_COMMAND = 1075;
		public const int IND_OPERATION = 1076;
		public const int IND_LASTUPDATE = 1077;

		#endregion
	}
}
