using System.Windows.Forms;

namespace Alachisoft.NCControls.DataGridViewNumericUpDownElements
{
    /// <summary>
    /// A grid column of whole numbers between Minimum and Maximum, edited with a NumericUpDown.
    /// </summary>
    public class DataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        public DataGridViewNumericUpDownColumn()
            : base(new DataGridViewNumericUpDownCell())
        {
        }

        /// <summary>
        /// The largest value a cell takes.
        /// </summary>
        public decimal Maximum
        {
            get { return ((DataGridViewNumericUpDownCell)CellTemplate).Maximum; }
            set { ((DataGridViewNumericUpDownCell)CellTemplate).Maximum = value; }
        }

        /// <summary>
        /// The smallest value a cell takes.
        /// </summary>
        public decimal Minimum
        {
            get { return ((DataGridViewNumericUpDownCell)CellTemplate).Minimum; }
            set { ((DataGridViewNumericUpDownCell)CellTemplate).Minimum = value; }
        }
    }
}
