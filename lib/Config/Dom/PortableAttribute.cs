using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// An attribute of a shared type or of a class that holds one.
    /// </summary>
    [Serializable]
    public class PortableAttribute
    {
        private string _name;

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
