using System;
using System.Globalization;
using System.Windows.Forms;

namespace Alachisoft.NCControls.DataGridViewNumericUpDownElements
{
    /// <summary>
    /// The NumericUpDown a <see cref="DataGridViewNumericUpDownCell"/> is edited with.
    /// </summary>
    internal class DataGridViewNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        private DataGridView _dataGridView;
        private int _rowIndex;
        private bool _valueChanged;

        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return Value.ToString(CultureInfo.CurrentCulture); }
            set
            {
                // Text that is no number gives the smallest value; a number out of range is held to it.
                decimal number;
                if (!decimal.TryParse(value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
                {
                    number = Minimum;
                }
                Value = Math.Min(Maximum, Math.Max(Minimum, number));
            }
        }

        public int EditingControlRowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// Keeps the keys that move within the number or change it; the grid has the others.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                case Keys.Back:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                Select(0, Text.Length);
            }
        }

        /// <summary>
        /// Tells the grid the cell has changed, so that the new value is committed.
        /// </summary>
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            _valueChanged = true;
            if (_dataGridView != null)
            {
                _dataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
