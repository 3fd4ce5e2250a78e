using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The providers the cache reads through to its data source.
    /// </summary>
    [Serializable]
    public class Readthru
    {
        private Provider[] _providers;

        [ConfigurationSection("provider")]
        public Provider[] Providers
        {
            get { return _providers; }
            set { _providers = value; }
        }
    }
}
