namespace Alachisoft.GardaRia.Runtime.DatasourceProviders
{
    /// <summary>
    /// Marks a class that reads the items a cache misses from a data source. The manager finds it
    /// by this interface in an assembly a user picks.
    /// </summary>
    public interface IReadThruProvider
    {
    }
}
