using System;
using System.Runtime.Serialization;

namespace Alachisoft.GardaRia.Runtime.Exceptions
{
    /// <summary>
    /// Thrown when a management operation on a cache or bridge server fails, such as when the
    /// server cannot be reached.
    /// </summary>
    [Serializable]
    public class ManagementException : Exception
    {
        public ManagementException(string message)
            : base(message)
        {
        }

        public ManagementException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ManagementException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
