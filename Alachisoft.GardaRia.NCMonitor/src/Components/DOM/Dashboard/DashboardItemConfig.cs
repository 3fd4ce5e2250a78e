using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.NCMonitor.Components.DOM.Dashboard
{
    /// <summary>
    /// The widget of a dashboard cell: the name of its item, and for a report view the names of
    /// the counter items it shows.
    /// </summary>
    [Serializable]
    public class DashboardItemConfig : ICloneable
    {
        private string _name;
        private string _counters;

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The counter items of a report view, comma separated, in the order of its columns.
        /// </summary>
        [ConfigurationAttribute("counters")]
        public string Counters
        {
            get { return _counters; }
            set { _counters = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            DashboardItemConfig clone = new DashboardItemConfig();
            clone.Name = this.Name;
            clone.Counters = this.Counters;
            return clone;
        }

        #endregion
    }
}
