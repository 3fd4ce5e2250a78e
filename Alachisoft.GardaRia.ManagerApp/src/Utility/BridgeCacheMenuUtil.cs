/*
 * Holds two application-wide bridge cache flags in static fields, which callers read and write
 * through static properties without locking. Both flags start false until some caller sets them.
 */
namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    class BridgeCacheMenuUtil
    {
        private static bool isActiveBridgeCache;
        private static bool isBridgeCacheConnected;


        public static bool IsActiveBridgeCache
        {
            get { return BridgeCacheMenuUtil.isActiveBridgeCache; }
            set { BridgeCacheMenuUtil.isActiveBridgeCache = value; }
        }

        public static bool IsBridgeCacheConnected
        {
            get { return BridgeCacheMenuUtil.isBridgeCacheConnected; }
            set { BridgeCacheMenuUtil.isBridgeCacheConnected = value; }
        }
    }
}
