using System;
using System.Collections.Generic;

namespace Alachisoft.GardaRia.NCMonitor.Util
{
    /// <summary>
    /// Keeps one int per row, the column count of that row, with the row index used directly as the
    /// list index.
    /// </summary>
    class Table : ICloneable
    {
        /// <summary>
        /// DataStructure to store column counts on
        /// each row of the table
        /// </summary>
        List<int> lstColumns = null;

        public int RowCount
        {
            get { return this.lstColumns.Count; }
        }

        /// <summary>
        /// Default Constructor initializes the list
        /// </summary>
        public Table()
        {
            this.lstColumns = new List<int>();
        }

        /// <summary>
        /// Constructor initializing the table with the
        /// specified number of rows
        /// </summary>
        /// <param name="noOfRows"></param>
        public Table(int noOfRows, int noOfColumnInEachRow)
        {
            this.lstColumns = new List<int>();
            // Every row starts with the same column count, so Table(2, 4) holds the rows [4, 4].
            for (int i = 0; i < noOfRows; i++)
            {
                this.InsertRow(noOfColumnInEachRow);
            }
        }

        /// <summary>
        /// Copy Constructor for deep cloning
        /// </summary>
        /// <param name="table"></param>
        public Table(Table table)
        {
            this.lstColumns = new List<int>();
            // Only the ints are copied into a new list, so a later update or removal on either
            // table leaves the other unchanged.
            for (int i = 0; i < table.RowCount; i++)
            {
                this.lstColumns.Add(table[i]);
            }
        }

        /// <summary>
        /// Updates/Sets the column count on the given row index
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="noOfColumns"></param>
        public void UpdateRow(int rowIndex, int noOfColumns)
        {
            // An index at or past RowCount is ignored without an error, and no row is added for
            // it.
            if(rowIndex >= this.lstColumns.Count)
            {
                //nothing to update if rowindex is greater than or equal to the 
                //no of rows in table. Cant update these rows as nothing
                //has been added for them yet
                return;
            }

            this.lstColumns[rowIndex] = noOfColumns;
        }

        /// <summary>
        /// Appends a row to the end of the table
        /// </summary>
        /// <param name="noOfColumns"></param>
        public void InsertRow(int noOfColumns)
        {
            this.lstColumns.Add(noOfColumns);
        }

        /// <summary>
        /// Removes and deletes the row at the specified index
        /// </summary>
        /// <param name="rowIndex"></param>
        public void RemoveRow(int rowIndex)
        {
            if (rowIndex >= this.lstColumns.Count)
            {
                //nothing to remove if rowindex is greater than or equal to the 
                //no of rows in table. Cant remove these rows as they
                //dont exist
                return;
            }

            // Later rows shift down by one, so removing row 0 from [3, 5, 2] leaves [5, 2].
            this.lstColumns.RemoveAt(rowIndex);
        }

        /// <summary>
        /// Returns the no. of columns in the given row
        /// of the table
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public int this[int rowIndex]
        {
            // There is no range check here, so an index outside 0..RowCount-1 throws
            // ArgumentOutOfRangeException from the list.
            get { return this.lstColumns[rowIndex]; }
        }

        #region ICloneable Members

        /// <summary>
        /// The interface member is implemented explicitly so that callers holding a Table get the
        /// typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public Table Clone()
        {
           return new Table(this);
        }

        #endregion
    }
}
