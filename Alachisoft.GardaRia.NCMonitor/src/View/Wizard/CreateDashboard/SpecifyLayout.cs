/*
 * Lets the user set how many dashboard rows to create and how many columns each row holds, then
 * turns that grid into a Table layout. On load the grid is filled to match the row spinner's
 * starting value; later row-spinner changes add or trim rows at the end of the grid. A
 * column-spinner change overwrites the column count in every row. OnApply reads the grid in order
 * and calls InsertRow once per grid row.
 */
using System.Windows.Forms;
using Alachisoft.NCControls.WizardCtrl;
using Alachisoft.GardaRia.NCMonitor.Util;
namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard
{
    internal partial class SpecifyLayout : WizardPage
    {
        // The constants GRID_CELL_COLUMN_VALUE_INDEX and GRID_CELL_ROW_VALUE_INDEX
        // store the cell index of the row number and of the number of columns inserted in that row
        #region - Member Declarations -

        private const byte GRID_CELL_COLUMN_VALUE_INDEX = 1;
        private const byte GRID_CELL_ROW_VALUE_INDEX = 0;

        /// <summary>
        /// Last row-spinner value seen. Set on load and after each change, so the next ValueChanged
        /// can tell whether the count went up or down.
        /// </summary>
        private decimal _oldNoOfRows;
        private Table _layout;
        #endregion

        #region - Constructor -
        public SpecifyLayout()
        {
            InitializeComponent();
            _layout = new Table();
        }
        #endregion

        #region - Public Properties -

        public Table DashboardLayout { get { return _layout; } }
        
        #endregion

        #region - Event Handlers -
        private void SpecifyLayout_Load(object sender, System.EventArgs e)
        {
            _oldNoOfRows = numericUpDownRow.Value;
            AddRowsDataGridDashBoardLayout(_oldNoOfRows);
        }
        private void numericUpDownRow_ValueChanged(object sender, System.EventArgs e)
        {
            NumericUpDown nudRow = (NumericUpDown)sender;
            
            if (nudRow.Value > _oldNoOfRows)
            {
                // Adds the gap between the new value and the grid's current row count. For
                // example, with 3 grid rows and the spinner moved to 4, one row numbered 4 is
                // added.
                AddRowsDataGridDashBoardLayout(nudRow.Value - dataGridDashboardLayout.Rows.Count);
            }
            else
            {
                if (dataGridDashboardLayout.Rows.Count > 0)
                {
                    // Rows are removed from the end, which keeps the row numbers contiguous. For
                    // example, going from 4 to 2 removes rows 4 and then 3.
                    while (dataGridDashboardLayout.Rows.Count > nudRow.Value)
                    {
                        dataGridDashboardLayout.Rows.RemoveAt(dataGridDashboardLayout.Rows.Count - 1);
                    }
                }
            }

            _oldNoOfRows = nudRow.Value;
        }
        private void numericUpDownColumn_ValueChanged(object sender, System.EventArgs e)
        {
            NumericUpDown nudColumn = (NumericUpDown)sender;
            for (int i = 0; i < dataGridDashboardLayout.Rows.Count; i++)
            {
                // Replaces any per-row column counts the user edited in the grid.
                dataGridDashboardLayout.Rows[i].Cells[GRID_CELL_COLUMN_VALUE_INDEX].Value = nudColumn.Value;
            }
        }
        #endregion

        #region - Override Methods -

        /// <summary>
        /// Event handler for OnApply event of GardaRia Wizard.
        /// Build layout by making InsertRow calls on DashBoardLayout instance.
        /// </summary>
        public override void OnApply()
        {
            for (int i = 0, count = dataGridDashboardLayout.Rows.Count ; i < count; i++)
            {
                // The column cell may hold a decimal from a spinner, so it is converted to int
                // before the row is inserted.
                _layout.InsertRow(System.Convert.ToInt32(dataGridDashboardLayout.Rows[i].Cells[GRID_CELL_COLUMN_VALUE_INDEX].Value));
            }
        }
        #endregion
        
        #region - Private Methods -
        private void AddRowsDataGridDashBoardLayout(decimal noOfRows)
        {
            for (int i = 0; i < noOfRows; i++)
            {
                dataGridDashboardLayout.Rows.Add();
                // Stores the 1-based number of the new row, taken from the count right after Add.
                dataGridDashboardLayout.Rows[dataGridDashboardLayout.Rows.Count - 1].Cells[GRID_CELL_ROW_VALUE_INDEX].Value = dataGridDashboardLayout.Rows.Count;
                dataGridDashboardLayout.Rows[dataGridDashboardLayout.Rows.Count - 1].Cells[GRID_CELL_COLUMN_VALUE_INDEX].Value = numericUpDownColumn.Value;
            }
        }
        #endregion
    }
}
