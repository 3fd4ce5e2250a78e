/*
 * Maps XML to objects and back by reflection over public properties marked with attributes.
 * Callers register each root type first; ReadConfiguration then walks the document from its top
 * element and turns each element whose name matches a registered root into an object with
 * ReadObject. ReadObject recurses into child elements for section properties and converts
 * attribute text with ToValue. WriteConfiguration reverses this with WriteObject under a
 * configuration element and saves to the constructor's path. Registration must come before
 * reading, since elements with unregistered names are only searched through, never read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Alachisoft.GardaRia.Common.Configuration
{
    /// <summary>
    /// Builds configuration objects from XML and writes them back. Each registered root type names
    /// its element with <see cref="ConfigurationRootAttribute"/>; its properties are bound to
    /// attributes with <see cref="ConfigurationAttributeAttribute"/> and to child elements with
    /// <see cref="ConfigurationSectionAttribute"/> (one element for an object, one per entry for an
    /// array or a List). Root elements are found at any depth of the
    /// document, and a file of several roots keeps them under one &lt;configuration&gt; element.
    /// </summary>
    public class ConfigurationBuilder
    {
        private const string DocumentElement = "configuration";

        private string _path;
        /// <summary>
        /// Types are keyed by RootSectionName, so registering a second type with the same name
        /// replaces the first.
        /// </summary>
        private Dictionary<string, Type> _rootTypes = new Dictionary<string, Type>();
        private object[] _configuration;

        public ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The path serves both the parameterless ReadConfiguration and WriteConfiguration.
        /// </summary>
        public ConfigurationBuilder(string path)
        {
            _path = path;
        }

        /// <summary>
        /// The root objects read, in document order; null when none was found.
        /// </summary>
        public object[] Configuration
        {
            get { return _configuration; }
        }

        public void RegisterRootConfigurationObject(Type type)
        {
            // Types without ConfigurationRootAttribute are refused here, so every entry in
            // _rootTypes can be found again by its element name.
            ConfigurationRootAttribute root = (ConfigurationRootAttribute)Attribute.GetCustomAttribute(type, typeof(ConfigurationRootAttribute));
            if (root == null)
                throw new ArgumentException(type.FullName + " is not a root configuration object.");
            _rootTypes[root.RootSectionName] = type;
        }

        /// <summary>Reads the file given to the constructor.</summary>
        public void ReadConfiguration()
        {
            XmlDocument document = new XmlDocument();
            document.Load(_path);
            ReadConfiguration(document);
        }

        public void ReadConfiguration(XmlDocument document)
        {
            List<object> roots = new List<object>();
            FindRoots(document.DocumentElement, roots);
            // When no root is found the result is null rather than an empty array, so callers test
            // Configuration for null.
            _configuration = roots.Count > 0 ? roots.ToArray() : null;
        }

        /// <summary>
        /// Writes the root objects to the file given to the constructor.
        /// </summary>
        public void WriteConfiguration(object[] configuration)
        {
            XmlDocument document = new XmlDocument();
            XmlElement element = document.CreateElement(DocumentElement);
            document.AppendChild(element);
            foreach (object root in configuration)
            {
                // Each root's element name comes from its own type's attribute, so roots of
                // different types can share one file.
                ConfigurationRootAttribute attribute = (ConfigurationRootAttribute)Attribute.GetCustomAttribute(root.GetType(), typeof(ConfigurationRootAttribute));
                element.AppendChild(WriteObject(document, attribute.RootSectionName, root));
            }
            document.Save(_path);
        }

        private void FindRoots(XmlElement element, List<object> roots)
        {
            Type type;
            // A matching element is read whole and its children are not searched further, so a
            // root nested inside another root is never read on its own. Any other element is
            // searched at any depth.
            if (_rootTypes.TryGetValue(element.Name, out type))
            {
                roots.Add(ReadObject(element, type));
                return;
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                    FindRoots((XmlElement)child, roots);
            }
        }

        private static object ReadObject(XmlElement element, Type type)
        {
            object obj = Activator.CreateInstance(type);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                ConfigurationAttributeAttribute attribute = (ConfigurationAttributeAttribute)Attribute.GetCustomAttribute(property, typeof(ConfigurationAttributeAttribute));
                if (attribute != null)
                {
                    // A missing XML attribute leaves the property at whatever value the
                    // constructor set.
                    if (element.HasAttribute(attribute.AttributeName))
                        property.SetValue(obj, ToValue(element.GetAttribute(attribute.AttributeName), attribute.AppendedText, property.PropertyType), null);
                    continue;
                }

                ConfigurationSectionAttribute section = (ConfigurationSectionAttribute)Attribute.GetCustomAttribute(property, typeof(ConfigurationSectionAttribute));
                if (section == null) continue;

                // The child type comes from the property type: a Node[] or List<Node> property
                // reads each matching child as a Node, and any other property reads children as
                // its own type.
                bool isList = property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>);
                Type itemType = property.PropertyType.IsArray ? property.PropertyType.GetElementType()
                    : isList ? property.PropertyType.GetGenericArguments()[0] : property.PropertyType;
                ArrayList items = new ArrayList();
                // Only direct children with the section name are taken, in document order.
                foreach (XmlNode child in element.ChildNodes)
                {
                    if (child is XmlElement && child.Name == section.SectionName)
                        items.Add(ReadObject((XmlElement)child, itemType));
                }
                // An array gets null when no child matches. A single object takes only the first
                // matching child, and with no match the property keeps its constructed value.
                if (isList)
                {
                    // A list is filled in place, so a property without a setter works too.
                    IList list = (IList)property.GetValue(obj, null);
                    foreach (object item in items)
                        list.Add(item);
                }
                else if (property.PropertyType.IsArray)
                    property.SetValue(obj, items.Count > 0 ? items.ToArray(itemType) : null, null);
                else if (items.Count > 0)
                    property.SetValue(obj, items[0], null);
            }
            return obj;
        }

        private static XmlElement WriteObject(XmlDocument document, string name, object obj)
        {
            XmlElement element = document.CreateElement(name);
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Indexers and write-only properties are skipped, since they have no single value
                // to read.
                if (!property.CanRead || property.GetIndexParameters().Length > 0) continue;

                ConfigurationAttributeAttribute attribute = (ConfigurationAttributeAttribute)Attribute.GetCustomAttribute(property, typeof(ConfigurationAttributeAttribute));
                ConfigurationSectionAttribute section = (ConfigurationSectionAttribute)Attribute.GetCustomAttribute(property, typeof(ConfigurationSectionAttribute));
                if (attribute == null && section == null) continue;

                object value = property.GetValue(obj, null);
                // A null value writes nothing, so reading it back leaves the property at its
                // constructed value.
                if (value == null) continue;

                if (attribute != null)
                {
                    // Values are written in the invariant culture with AppendedText added, and
                    // ToValue strips it again on read; 30 with an AppendedText of "s" is written
                    // as "30s".
                    element.SetAttribute(attribute.AttributeName, Convert.ToString(value, CultureInfo.InvariantCulture) + attribute.AppendedText);
                }
                else if (value is IList)
                {
                    foreach (object item in (IList)value)
                    {
                        if (item != null)
                            element.AppendChild(WriteObject(document, section.SectionName, item));
                    }
                }
                else
                {
                    element.AppendChild(WriteObject(document, section.SectionName, value));
                }
            }
            return element;
        }

        private static object ToValue(string text, string appendedText, Type type)
        {
            // The suffix is removed only when present, so "30s" and "30" both read as 30 for a
            // suffix of "s".
            if (!string.IsNullOrEmpty(appendedText) && text.EndsWith(appendedText))
                text = text.Substring(0, text.Length - appendedText.Length);
            // Strings keep their spaces; only the bool and Convert paths below trim their text.
            if (type == typeof(string))
                return text;
            // Enum names match regardless of case. Other types go through Convert.ChangeType with
            // the invariant culture, so "1.5" reads as 1.5 whatever the machine's culture.
            if (type.IsEnum)
                return System.Enum.Parse(type, text, true);
            if (type == typeof(bool))
                return bool.Parse(text.Trim());
            return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
        }
    }
}
