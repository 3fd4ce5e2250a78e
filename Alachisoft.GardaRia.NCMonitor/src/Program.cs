using System;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.NCMonitor
{
    /// <summary>
    /// Starts the monitor: NCMonitor [cache node GardaRia|JvCache]. With the three arguments the
    /// window connects to the cache at once; otherwise it asks for a cluster.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new MonitorWindow(args));
        }
    }
}
