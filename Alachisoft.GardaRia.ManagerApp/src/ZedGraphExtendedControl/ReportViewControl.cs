using System;
using System.Collections;
using System.Windows.Forms;

namespace ZedGraphExtendedControl
{
    /// <summary>
    /// A read-only grid of counter rows. The columns are made from the public properties of the
    /// rows' type, in declaration order (counter name, value, then the replica or bridge-cache
    /// values), so callers address them by index.
    /// </summary>
    public class ReportViewControl : UserControl
    {
        private DataGridView _grid;

        public ReportViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The rows shown, a list of counter view models. Each assignment builds the columns
        /// afresh, so headers and hidden columns must be set again afterwards.
        /// </summary>
        public object DataSource
        {
            get { return _grid.DataSource; }
            set { _grid.DataSource = value; }
        }

        /// <summary>
        /// Titles the value column (the second) with the name of the cache or bridge shown.
        /// </summary>
        public void setHeader(string header)
        {
            SetColumnHeader(1, header);
        }

        /// <summary>
        /// Titles the replica's value column (the third).
        /// </summary>
        public void setRepHeader(string header)
        {
            SetColumnHeader(2, header);
        }

        /// <summary>
        /// Titles the bridge-cache value columns, from the third on, with the caches' names in
        /// the given order.
        /// </summary>
        public void setBridgeCachesHeader(ArrayList cachesName)
        {
            for (int i = 0; i < cachesName.Count; i++)
            {
                SetColumnHeader(2 + i, Convert.ToString(cachesName[i]));
            }
        }

        /// <summary>
        /// Hides the column at the given index; an index past the last column is ignored.
        /// </summary>
        public void HideColumn(int index)
        {
            if (index >= 0 && index < _grid.Columns.Count)
                _grid.Columns[index].Visible = false;
        }

        /// <summary>
        /// The index of the first row in view, or -1 when there are no rows.
        /// </summary>
        public int GetScroll()
        {
            return _grid.FirstDisplayedScrollingRowIndex;
        }

        /// <summary>
        /// Scrolls the given row to the top of the view, as GetScroll read it before the rows were
        /// replaced; a row that no longer exists leaves the view at the top.
        /// </summary>
        public void SetScroll(int index)
        {
            if (index >= 0 && index < _grid.Rows.Count)
                _grid.FirstDisplayedScrollingRowIndex = index;
        }

        private void SetColumnHeader(int index, string header)
        {
            if (index < _grid.Columns.Count)
                _grid.Columns[index].HeaderText = header;
        }

        private void InitializeComponent()
        {
            this._grid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            this.SuspendLayout();
            // 
            // _grid
            // 
            this._grid.AllowUserToAddRows = false;
            this._grid.AllowUserToDeleteRows = false;
            this._grid.AutoGenerateColumns = true;
            this._grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._grid.BackgroundColor = System.Drawing.Color.White;
            this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grid.Location = new System.Drawing.Point(0, 0);
            this._grid.Name = "_grid";
            this._grid.ReadOnly = true;
            this._grid.RowHeadersVisible = false;
            this._grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._grid.Size = new System.Drawing.Size(400, 300);
            this._grid.TabIndex = 0;
            // 
            // ReportViewControl
            // 
            this.Controls.Add(this._grid);
            this.Name = "ReportViewControl";
            this.Size = new System.Drawing.Size(400, 300);
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
