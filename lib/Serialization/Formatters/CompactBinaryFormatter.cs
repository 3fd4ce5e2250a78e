using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Alachisoft.GardaRia.Serialization.Formatters
{
    /// <summary>
    /// Turns objects into the bytes a cache stores.
    /// </summary>
    public static class CompactBinaryFormatter
    {
        /// <summary>
        /// The serialized form of <paramref name="graph"/>, which must be serializable.
        /// <paramref name="cacheContext"/> names the cache the bytes are for; the binary form is
        /// the same for every cache.
        /// </summary>
        public static byte[] ToByteBuffer(object graph, string cacheContext)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, graph);
                return stream.ToArray();
            }
        }
    }
}
