/*
 * Defines internal enums for bridge cache states and service state. ServiceStatus starts at 1, not
 * 0.
 */
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.ManagerApp.UI
{
    enum BridgeCacheStatus
    {
        active = 0,
        passive,
        connect,
        disconnect,
        master,
    }
    enum ServiceStatus
    {
        running = 1,
        stopped = 2
    }
    
}
