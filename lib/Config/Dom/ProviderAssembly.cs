/*
 * Holds a provider class and its assembly, by display name and by file name, each mapped to its
 * own configuration attribute; unlike Provider, it carries no provider name or parameters.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A provider class and the assembly it is in.
    /// </summary>
    [Serializable]
    public class ProviderAssembly
    {
        /// <summary>
        /// Display name and file name are kept apart, and nothing here keeps them consistent.
        /// </summary>
        private string _assemblyName;
        private string _className;
        private string _fullProviderName;

        /// <summary>The assembly's display name.</summary>
        [ConfigurationAttribute("assembly-name")]
        public string AssemblyName
        {
            get { return _assemblyName; }
            // Stores the value as given, null or empty included.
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
    }
}
