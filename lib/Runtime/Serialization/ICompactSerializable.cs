namespace Alachisoft.GardaRia.Runtime.Serialization
{
    /// <summary>
    /// Marks a type that writes and reads itself in the cache's compact form. The manager accepts
    /// only such types where it asks for compact types.
    /// </summary>
    public interface ICompactSerializable
    {
    }
}
