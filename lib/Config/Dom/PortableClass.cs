using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// One class that holds a shared type, with its attributes.
    /// </summary>
    [Serializable]
    public class PortableClass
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
