namespace Alachisoft.GardaRia.Runtime.Bridge
{
    /// <summary>
    /// Marks a class that decides between two versions of an item a bridge receives from both of
    /// its caches. The manager finds it by this interface in an assembly a user picks.
    /// </summary>
    public interface IBridgeConflictResolver
    {
    }
}
