using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A type shared through a cache: the attributes it shares and the classes that hold it.
    /// </summary>
    [Serializable]
    public class Type
    {
        private AttributeList _attributeList;
        private List<PortableClass> _portableClassList = new List<PortableClass>();

        /// <summary>The attributes the type shares.</summary>
        [ConfigurationSection("attribute-list")]
        public AttributeList AttributeList
        {
            get { return _attributeList; }
            set { _attributeList = value; }
        }

        /// <summary>The classes that hold the type, one per application.</summary>
        [ConfigurationSection("class")]
        public List<PortableClass> PortableClassList
        {
            get { return _portableClassList; }
        }
    }
}
