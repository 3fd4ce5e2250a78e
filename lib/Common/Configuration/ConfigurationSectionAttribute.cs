using System;

namespace Alachisoft.GardaRia.Common.Configuration
{
    /// <summary>
    /// Binds a property to child elements of that name: one element for an object, one element
    /// per entry for an array.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ConfigurationSectionAttribute : Attribute
    {
        private string _sectionName;

        public ConfigurationSectionAttribute(string sectionName)
        {
            _sectionName = sectionName;
        }

        public string SectionName
        {
            get { return _sectionName; }
        }
    }
}
