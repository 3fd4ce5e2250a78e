using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Management.ClientConfiguration.Dom
{
    /// <summary>
    /// A server a client reaches a cache on, and its place in the client's order (0 first).
    /// </summary>
    [Serializable]
    public class CacheServer
    {
        private string _serverName;
        private int _priority;

        [ConfigurationAttribute("name")]
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        [ConfigurationAttribute("priority")]
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>The server's name, as lists show it.</summary>
        public override string ToString()
        {
            return _serverName;
        }
    }
}
