/*
 * A grid cell for decimal values that shows its number as plain text and edits it in a
 * DataGridViewNumericUpDownEditingControl. The cell keeps its own Minimum and Maximum and passes
 * them to the editor in InitializeEditingControl. Clone copies the range, and the grid uses Clone
 * to make new cells from a template.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alachisoft.NCControls.DataGridViewNumericUpDownElements
{
    /// <summary>
    /// A cell of a <see cref="DataGridViewNumericUpDownColumn"/>: shown as its number, edited with
    /// a NumericUpDown held to the column's range.
    /// </summary>
    internal class DataGridViewNumericUpDownCell : DataGridViewCell
    {
        /// <summary>
        /// The range is 0 through 100 until a caller sets it.
        /// </summary>
        private decimal _maximum = 100;
        private decimal _minimum = 0;

        public decimal Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        public decimal Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        public override Type EditType
        {
            get { return typeof(DataGridViewNumericUpDownEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(decimal); }
        }

        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Gives the editor the range and the cell's value, brought into the range.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // By this point the grid has created the editor of EditType, which is why the cast
            // holds.
            DataGridViewNumericUpDownEditingControl editor = (DataGridViewNumericUpDownEditingControl)DataGridView.EditingControl;
            // The range goes in before the value, so the value is set against this cell's bounds
            // rather than the editor's earlier ones.
            editor.Minimum = _minimum;
            editor.Maximum = _maximum;
            editor.EditingControlFormattedValue = initialFormattedValue;
        }

        public override object Clone()
        {
            // base.Clone does not carry these two fields, so they are copied here; without this, a
            // cloned cell would fall back to 0 through 100.
            DataGridViewNumericUpDownCell cell = (DataGridViewNumericUpDownCell)base.Clone();
            cell._maximum = _maximum;
            cell._minimum = _minimum;
            return cell;
        }

        /// <summary>
        /// Draws the background, the border and the number.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The selection state picks the selection colors for both the fill and the text.
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            using (Brush background = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
            {
                graphics.FillRectangle(background, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            // formattedValue is drawn left-aligned and centered vertically; a value that is not a
            // string draws no text.
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, cellBounds, selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
