using System;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    /// <summary>
    /// Arguments of a change to a cache's configuration or status. It carries no data of its own.
    /// </summary>
    public class CacheConfigurationEventArg : EventArgs
    {
    }
}
