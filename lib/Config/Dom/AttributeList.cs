/*
 * Holds an array of PortableAttribute entries under the section name attribute; it is null until
 * set, and the setter keeps the caller's array itself rather than a copy.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The attributes a shared type shares.
    /// </summary>
    [Serializable]
    public class AttributeList
    {
        private PortableAttribute[] _portableAttributes;

        [ConfigurationSection("attribute")]
        public PortableAttribute[] PortableAttributes
        {
            get { return _portableAttributes; }
            set { _portableAttributes = value; }
        }
    }
}
