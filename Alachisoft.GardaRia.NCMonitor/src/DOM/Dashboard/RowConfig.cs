/*
 * Describes one dashboard row as a height stored as the "height" attribute in percent, default 33,
 * plus an array of columns read from "column" sections.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Dashboard
{
    [Serializable]
    public class RowConfig : ICloneable
    {
        private int _height = 33;
        private ColumnConfig[] _column;

        [ConfigurationSection("column")]
        public ColumnConfig[] Columns
        {
            get { return _column; }
            set { _column = value; }
        }

        [ConfigurationAttribute("height", "%")]
        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
            }
        }

        #region IClonable Members

        public object Clone()
        {
            RowConfig clone = new RowConfig();
            // Array.Clone makes a shallow copy. The clone gets a new array that holds the same
            // ColumnConfig objects, so a change made to a column through either row shows in both.
            clone.Columns = this.Columns != null ? (ColumnConfig[])this.Columns.Clone() : null;
            clone.Height = this.Height;
            return clone;
        }

        #endregion
    }
}
