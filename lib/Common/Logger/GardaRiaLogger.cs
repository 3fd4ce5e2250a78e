using System;
using System.Globalization;
using System.IO;

namespace Alachisoft.GardaRia.Common.Logger
{
    /// <summary>
    /// Appends timestamped entries to one of the product's logs, the file
    /// log-files/&lt;name&gt;.log under the install folder.
    /// </summary>
    public class GardaRiaLogger
    {
        private readonly object _sync = new object();
        private string _path;

        /// <summary>
        /// Opens the log <paramref name="name"/>, creating its folder; throws when the folder
        /// cannot be created.
        /// </summary>
        public void Initialize(LoggerNames name)
        {
            string folder = Path.Combine(AppUtil.InstallDir, "log-files");
            Directory.CreateDirectory(folder);
            _path = Path.Combine(folder, name + ".log");
        }

        /// <summary>
        /// Writes an error entry; throws when the logger was not initialized.
        /// </summary>
        public void Error(string message)
        {
            if (_path == null)
                throw new InvalidOperationException("The logger is not initialized.");
            lock (_sync)
            {
                File.AppendAllText(_path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " ERROR " + message + Environment.NewLine);
            }
        }
    }
}
