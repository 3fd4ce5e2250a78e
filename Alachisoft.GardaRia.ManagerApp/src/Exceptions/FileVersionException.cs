using System;

namespace Alachisoft.GardaRia.ManagerApp.Exceptions
{
    /// <summary>
    /// Raised when a project file was written by another version of the manager and cannot be
    /// read by this one; the message says which versions are involved.
    /// </summary>
    class FileVersionException : Exception
    {
        public FileVersionException(string message)
            : base(message)
        {
        }
    }
}
