namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
	/// <summary>
	/// The buttons of the Cache Explorer's toolbar. Each is the command of that id in the main
	/// window's menus and the tree's popups, so the main window's handlers serve both.
	/// </summary>
	internal enum Commands
	{
		NewClusteredCache = CommandIDs.ID_FILE_NEW_CLUSTER,
		AddExistingClusteredCache = CommandIDs.ID_FILE_OPEN_CLUSTER,
		NewLocalCache = CommandIDs.ID_FILE_NEW_CACHE,
		AddExistingLocalCache = CommandIDs.ID_FILE_OPEN_CACHE_FROM_NODE,
		NewBridge = CommandIDs.ID_FILE_NEW_BRIDGE,
		AddExistingBridge = CommandIDs.ID_FILE_OPEN_BRIDGE_FROM_NODE,
		RefreshCacheTree = CommandIDs.ID_CLUSTER_REFRESH,
		/// <summary>
		/// Refreshes the caches of the selected server (the tree popup's 1047).
		/// </summary>
		RefreshCacheServers = 1047,
		/// <summary>
		/// Refreshes the in-process caches (the tree popup's 1062).
		/// </summary>
		RefreshInproc = 1062,
		RefreshBridges = CommandIDs.ID_BRIDGE_REFRESH
	}
}
