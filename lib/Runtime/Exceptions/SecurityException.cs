using System;
using System.Runtime.Serialization;

namespace Alachisoft.GardaRia.Runtime.Exceptions
{
    /// <summary>
    /// Thrown by a cache server when the given credentials may not perform an operation.
    /// </summary>
    [Serializable]
    public class SecurityException : Exception
    {
        public SecurityException(string message)
            : base(message)
        {
        }

        protected SecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
