namespace Alachisoft.GardaRia.Common.Enum
{
    /// <summary>
    /// How a cache is laid out over its server nodes.
    /// </summary>
    public enum CacheTopology
    {
        Local,
        Partitioned,
        PartitionedReplica,
        Replicated,
        Mirror
    }
}
