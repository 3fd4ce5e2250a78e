using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A read-through or write-through provider of a cache, by the name clients use for it.
    /// </summary>
    [Serializable]
    public class Provider
    {
        private string _providerName;

        [ConfigurationAttribute("provider-name")]
        public string ProviderName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }
    }
}
