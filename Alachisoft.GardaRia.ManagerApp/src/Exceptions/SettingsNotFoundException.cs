using System;

namespace Alachisoft.GardaRia.ManagerApp.Exceptions
{
    /// <summary>
    /// Class used to indicate that a particular setting of user is not saved yet
    /// </summary>
    class SettingsNotFoundException : Exception
    {
        /// <summary>
        /// Without a reason, the base Exception supplies its default message.
        /// </summary>
        public SettingsNotFoundException()
            : base()
        {
        }

        public SettingsNotFoundException(string reason)
            : base(reason)
        {
        }
        /// <summary>
        /// Keeps the underlying failure reachable through InnerException.
        /// </summary>
        public SettingsNotFoundException(string reason, Exception inner)
            : base(reason, inner)
        {
        }
    }
}
