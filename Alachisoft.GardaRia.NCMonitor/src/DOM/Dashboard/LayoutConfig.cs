/*
 * Holds a dashboard layout as an array of row settings read from the "row" configuration section.
 * Clone builds a new layout whose row array is copied but whose RowConfig objects are shared.
 */
using System;

using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Dashboard
{
    [Serializable]
    public class LayoutConfig:ICloneable
    {
         private RowConfig[] _rowsConfig;


         [ConfigurationSection("row")]
         public RowConfig[] Rows
         {
             get { return _rowsConfig; }
             set { _rowsConfig = value; }
         }

        #region ICloneable members

        public object Clone()
        {
            LayoutConfig obj = new LayoutConfig();

            // Array.Clone copies the array only, so both layouts point to the same RowConfig
            // instances. A null Rows stays null in the copy.
            obj.Rows = Rows != null ? (RowConfig[])Rows.Clone() : null;

            return obj;
        }

        #endregion
    }
}
