/*
 * Describes one dashboard column as an optional item plus a width stored as the "width" attribute
 * in percent. Clone makes a copy that owns a separate clone of the item.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;
using Alachisoft.NCMonitor.Components.DOM.Dashboard;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Dashboard
{
    [Serializable]
    public class ColumnConfig : ICloneable
    {
        #region Members

        /// <summary>
        /// Unless configuration sets it, a column takes a width of 33 percent.
        /// </summary>
        private int _width = 33;

        private DashboardItemConfig _item;

        #endregion
        #region Properties

        [ConfigurationSection("item")]
        public DashboardItemConfig Item
        {
            get { return _item; }
            set { _item = value; }
        }

        [ConfigurationAttribute("width", "%")]
        public int Width
        {
            get
            {
                return _width;
            }
            set { _width = value; }
        }
        #endregion

        #region IClonable Members

        public object Clone()
        {
            ColumnConfig clone = new ColumnConfig();
            // The item is copied through its own Clone. A null item stays null in the copy.
            clone.Item = this.Item != null ? (DashboardItemConfig)this.Item.Clone() : null;
            clone.Width = this.Width;
            return clone;
        }

        #endregion
    }
}
