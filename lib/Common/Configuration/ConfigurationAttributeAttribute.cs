using System;

namespace Alachisoft.GardaRia.Common.Configuration
{
    /// <summary>
    /// Binds a property to an XML attribute. The appended text, a unit such as "%", is written
    /// after the value and removed again when it is read.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ConfigurationAttributeAttribute : Attribute
    {
        private string _attributeName;
        private string _appendedText = string.Empty;

        public ConfigurationAttributeAttribute(string attributeName)
        {
            _attributeName = attributeName;
        }

        public ConfigurationAttributeAttribute(string attributeName, string appendedText)
            : this(attributeName)
        {
            _appendedText = appendedText;
        }

        public string AttributeName
        {
            get { return _attributeName; }
        }

        public string AppendedText
        {
            get { return _appendedText; }
        }
    }
}
