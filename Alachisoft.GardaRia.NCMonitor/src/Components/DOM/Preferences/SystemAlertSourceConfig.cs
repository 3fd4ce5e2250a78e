using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.NCMonitor.Components.DOM.Preferences
{
    /// <summary>
    /// An event source whose entries the monitor shows.
    /// </summary>
    [Serializable]
    public class SystemAlertSourceConfig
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
