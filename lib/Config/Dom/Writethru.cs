using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The providers the cache writes through to its data source.
    /// </summary>
    [Serializable]
    public class Writethru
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
