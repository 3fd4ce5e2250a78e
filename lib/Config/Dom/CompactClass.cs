using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A class a cache serializes in compact form, and the assembly it is in.
    /// </summary>
    [Serializable]
    public class CompactClass
    {
        private string _name;
        private string _assembly;

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ConfigurationAttribute("assembly")]
        public string Assembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }
    }
}
