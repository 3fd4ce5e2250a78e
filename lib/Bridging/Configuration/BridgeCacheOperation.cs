namespace Alachisoft.GardaRia.Bridging.Configuration
{
    /// <summary>
    /// The role changes a bridge can make to one of its caches, as the codes
    /// IBridgeServer.ReplicatorRoleChange takes.
    /// </summary>
    public static class BridgeCacheOperation
    {
        public const int Connect = 0;
        public const int Disconnect = 1;
        public const int Make_Active = 2;
        public const int Make_Master = 3;
        public const int Make_Passive = 4;
    }
}
