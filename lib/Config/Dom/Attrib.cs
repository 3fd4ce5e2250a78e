using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// An attribute of a class indexed for queries.
    /// </summary>
    [Serializable]
    public class Attrib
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
