using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// A name and value handed to a provider when it is initialized.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        private string _name;
        private string _paramValue;

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ConfigurationAttribute("value")]
        public string ParamValue
        {
            get { return _paramValue; }
            set { _paramValue = value; }
        }
    }
}
