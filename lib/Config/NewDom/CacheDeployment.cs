using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.NewDom
{
    /// <summary>
    /// Where a cache runs.
    /// </summary>
    [Serializable]
    public class CacheDeployment
    {
        private ServersNodes _servers;

        [ConfigurationSection("servers")]
        public ServersNodes Servers
        {
            get { return _servers; }
            set { _servers = value; }
        }
    }
}
