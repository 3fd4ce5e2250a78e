namespace Alachisoft.GardaRia.Runtime.CacheLoader
{
    /// <summary>
    /// Marks a class that loads data into a cache when the cache starts. The tools and the
    /// manager find it by this interface's name in an assembly a user picks.
    /// </summary>
    public interface ICacheLoader
    {
    }
}
