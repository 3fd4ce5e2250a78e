using System;

namespace Alachisoft.GardaRia.ManagerApp.Snmp
{
    /// <summary>
    /// Carries one reading of a cache's (or bridge's) counters from a counter service to the
    /// handlers that show them.
    /// </summary>
    class SnmpCounterEventArgs : EventArgs
    {
        public string cacheName = null;
        public SnmpResult result = null;

        public SnmpCounterEventArgs(string cacheName, SnmpResult result)
        {
            this.cacheName = cacheName;
            this.result = result;
        }
    }
}
