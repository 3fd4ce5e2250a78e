namespace Alachisoft.GardaRia.Common.Enum
{
    /// <summary>
    /// The state of a cache on a server node.
    /// </summary>
    public enum CacheStatus
    {
        Unavailable,
        Registered,
        Starting,
        Running,
        Stopping,
        Stopped,
        Expired,
        Disposed
    }
}
