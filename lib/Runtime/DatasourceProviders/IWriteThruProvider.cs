namespace Alachisoft.GardaRia.Runtime.DatasourceProviders
{
    /// <summary>
    /// Marks a class that writes a cache's changes to a data source. The manager finds it by this
    /// interface in an assembly a user picks.
    /// </summary>
    public interface IWriteThruProvider
    {
    }
}
