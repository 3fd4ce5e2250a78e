using System.Diagnostics;
using System.IO;

namespace Alachisoft.GardaRia.Common
{
    /// <summary>
    /// Where the product is installed, and its entries in the event log.
    /// </summary>
    public static class AppUtil
    {
        private const string EventSource = "GardaRia";

        /// <summary>
        /// The folder the product's programs and this library are installed in, ending with a
        /// directory separator.
        /// </summary>
        public static string InstallDir
        {
            get { return Path.GetDirectoryName(typeof(AppUtil).Assembly.Location) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Writes an entry to the Application event log under the product's source.
        /// </summary>
        public static void LogEvent(string message, EventLogEntryType type)
        {
            EventLog.WriteEntry(EventSource, message, type);
        }
    }
}
