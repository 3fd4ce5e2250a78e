using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The bridge a cache is connected to: the bridge's id and servers, whether the cache is the
    /// bridge's target, and whether it is the active or the passive cache of the bridge.
    /// </summary>
    [Serializable]
    public class Bridge
    {
        private string _id;
        private string _servers;
        private bool _isBridgeTargetCache;
        private string _status;

        [ConfigurationAttribute("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>The bridge's servers, comma-separated.</summary>
        [ConfigurationAttribute("servers")]
        public string Servers
        {
            get { return _servers; }
            set { _servers = value; }
        }

        [ConfigurationAttribute("is-target-cache")]
        public bool IsBridgeTargetCache
        {
            get { return _isBridgeTargetCache; }
            set { _isBridgeTargetCache = value; }
        }

        /// <summary>"active" or "passive".</summary>
        [ConfigurationAttribute("status")]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
