using System;

namespace Alachisoft.GardaRia.Common.Configuration
{
    /// <summary>
    /// Names the XML element that holds a root configuration object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ConfigurationRootAttribute : Attribute
    {
        private string _rootSectionName;

        public ConfigurationRootAttribute(string rootSectionName)
        {
            _rootSectionName = rootSectionName;
        }

        public string RootSectionName
        {
            get { return _rootSectionName; }
        }
    }
}
