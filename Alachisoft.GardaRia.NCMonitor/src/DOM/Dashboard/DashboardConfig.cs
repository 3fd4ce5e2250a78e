using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Dashboard
{
    /// <summary>
    /// One dashboard: its title, its kind (a <see cref="Enums.DashboardTypes"/> value) and the table
    /// of its cells with the widget of each.
    /// </summary>
    [Serializable]
    public class DashboardConfig
    {
        #region Members

        private string _title;
        private int _type;

        /// <summary>
        /// A dashboard is shown when its configuration is loaded unless it was saved hidden.
        /// </summary>
        private bool _visible = true;

        private LayoutConfig _table;

        #endregion

        #region Properties

        [ConfigurationAttribute("title")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ConfigurationAttribute("type")]
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ConfigurationAttribute("visible")]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [ConfigurationSection("table")]
        public LayoutConfig Table
        {
            get { return _table; }
            set { _table = value; }
        }

        #endregion
    }
}
