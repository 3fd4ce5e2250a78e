namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    /// <summary>
    /// The Tag of a cell panel of a tabular dashboard: the row and the column of the cell in the
    /// dashboard's table.
    /// </summary>
    public class TabularPanelData
    {
        private int _row;
        private int _column;

        public TabularPanelData(int row, int column)
        {
            _row = row;
            _column = column;
        }

        public int Row
        {
            get { return _row; }
        }

        public int Column
        {
            get { return _column; }
        }
    }
}
