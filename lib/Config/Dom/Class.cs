using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A class indexed for queries, by its full name, with the attributes indexed.
    /// </summary>
    [Serializable]
    public class Class
    {
        private string _name;
        private Dictionary<string, Attrib> _attributesTable = new Dictionary<string, Attrib>();

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>The indexed attributes, by name.</summary>
        public Dictionary<string, Attrib> AttributesTable
        {
            get { return _attributesTable; }
        }

        /// <summary>The indexed attributes, as an array made from <see cref="AttributesTable"/>.</summary>
        [ConfigurationSection("attrib")]
        public Attrib[] Attributes
        {
            get
            {
                Attrib[] attributes = new Attrib[_attributesTable.Count];
                _attributesTable.Values.CopyTo(attributes, 0);
                return attributes;
            }
            set
            {
                _attributesTable.Clear();
                if (value != null)
                {
                    foreach (Attrib attribute in value)
                        _attributesTable[attribute.Name] = attribute;
                }
            }
        }
    }
}
