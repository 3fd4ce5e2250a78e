using System;
using Alachisoft.GardaRia.NCMonitor.DOM;

namespace Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs
{
    /// <summary>
    /// Carries one monitor configuration between the main window, its controller and its model. It
    /// is set only in the constructor.
    /// </summary>
    public class MainWindowEventArgs : System.EventArgs
    {
        private MonitorConfig _monitorConfig;

        public MonitorConfig MontiorConfig
        {
            get
            {
                return _monitorConfig;
            }
        }

        public MainWindowEventArgs(MonitorConfig monitorConfig)
        {
            _monitorConfig = monitorConfig;
        }
    }
}
