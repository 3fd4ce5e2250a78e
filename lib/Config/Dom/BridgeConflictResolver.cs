using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The class that decides which copy of an item wins when the caches of a bridge both changed
    /// it, with the parameters it is initialized with.
    /// </summary>
    [Serializable]
    public class BridgeConflictResolver
    {
        private bool _enabled;
        private ProviderAssembly _provider;
        private Parameter[] _parameters;

        [ConfigurationAttribute("enable-resolver")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [ConfigurationSection("provider")]
        public ProviderAssembly Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        [ConfigurationSection("param")]
        public Parameter[] Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}
