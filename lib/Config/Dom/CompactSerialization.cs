using System;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The compact-serialization section of a cache.
    /// </summary>
    [Serializable]
    public class CompactSerialization
    {
    }
}
