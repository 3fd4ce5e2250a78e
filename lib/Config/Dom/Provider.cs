using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A read-through or write-through provider of a cache, by the name clients use for it, with
    /// the class that implements it and the parameters it is initialized with.
    /// </summary>
    [Serializable]
    public class Provider
    {
        private string _providerName;
        private string _assemblyName;
        private string _className;
        private string _fullProviderName;
        private Parameter[] _parameters;

        [ConfigurationAttribute("provider-name")]
        public string ProviderName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }

        /// <summary>The assembly's display name.</summary>
        [ConfigurationAttribute("assembly-name")]
        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; }
        }

        [ConfigurationAttribute("class-name")]
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        /// <summary>The assembly's file name.</summary>
        [ConfigurationAttribute("full-name")]
        public string FullProviderName
        {
            get { return _fullProviderName; }
            set { _fullProviderName = value; }
        }

        [ConfigurationSection("param")]
        public Parameter[] Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}
