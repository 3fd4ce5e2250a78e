namespace Alachisoft.GardaRia.NCMonitor.View.Wizard.CreateDashboard
{
    partial class SpecifyLayout
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.numericUpDownColumn = new System.Windows.Forms.NumericUpDown();
            this.lblColumn = new System.Windows.Forms.Label();
            this.dataGridDashboardLayout = new System.Windows.Forms.DataGridView();
            this.Row = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column = new Alachisoft.NCControls.DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.numericUpDownRow = new System.Windows.Forms.NumericUpDown();
            this.lblNoOfRows = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDashboardLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownColumn
            // 
            this.numericUpDownColumn.Location = new System.Drawing.Point(303, 17);
            this.numericUpDownColumn.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownColumn.Name = "numericUpDownColumn";
            this.numericUpDownColumn.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownColumn.TabIndex = 2;
            this.numericUpDownColumn.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownColumn.ValueChanged += new System.EventHandler(this.numericUpDownColumn_ValueChanged);
            // 
            // lblColumn
            // 
            this.lblColumn.AutoSize = true;
            this.lblColumn.Location = new System.Drawing.Point(226, 24);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new System.Drawing.Size(76, 13);
            this.lblColumn.TabIndex = 8;
            this.lblColumn.Text = "No of Columns";
            // 
            // dataGridDashboardLayout
            // 
            this.dataGridDashboardLayout.AllowUserToAddRows = false;
            this.dataGridDashboardLayout.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridDashboardLayout.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Row,
            this.Column});
            this.dataGridDashboardLayout.Location = new System.Drawing.Point(86, 47);
            this.dataGridDashboardLayout.Name = "dataGridDashboardLayout";
            this.dataGridDashboardLayout.Size = new System.Drawing.Size(277, 150);
            this.dataGridDashboardLayout.TabIndex = 7;
            // 
            // Row
            // 
            this.Row.HeaderText = "Row";
            this.Row.Name = "Row";
            this.Row.ReadOnly = true;
            this.Row.Width = 105;
            // 
            // Column
            // 
            this.Column.HeaderText = "Column";
            this.Column.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.Column.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Column.Name = "Column";
            this.Column.Width = 128;
            // 
            // numericUpDownRow
            // 
            this.numericUpDownRow.Location = new System.Drawing.Point(160, 17);
            this.numericUpDownRow.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownRow.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRow.Name = "numericUpDownRow";
            this.numericUpDownRow.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRow.TabIndex = 1;
            this.numericUpDownRow.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownRow.ValueChanged += new System.EventHandler(this.numericUpDownRow_ValueChanged);
            // 
            // lblNoOfRows
            // 
            this.lblNoOfRows.AutoSize = true;
            this.lblNoOfRows.Location = new System.Drawing.Point(85, 24);
            this.lblNoOfRows.Name = "lblNoOfRows";
            this.lblNoOfRows.Size = new System.Drawing.Size(63, 13);
            this.lblNoOfRows.TabIndex = 5;
            this.lblNoOfRows.Text = "No of Rows";
            // 
            // SpecifyLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.numericUpDownColumn);
            this.Controls.Add(this.lblColumn);
            this.Controls.Add(this.dataGridDashboardLayout);
            this.Controls.Add(this.numericUpDownRow);
            this.Controls.Add(this.lblNoOfRows);
            this.Name = "SpecifyLayout";
            this.Size = new System.Drawing.Size(447, 209);
            this.Load += new System.EventHandler(this.SpecifyLayout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDashboardLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.NumericUpDown numericUpDownColumn;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.DataGridView dataGridDashboardLayout;
        private System.Windows.Forms.NumericUpDown numericUpDownRow;
        private System.Windows.Forms.Label lblNoOfRows;
        private System.Windows.Forms.DataGridViewTextBoxColumn Row;
        private Alachisoft.NCControls.DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn Column;
    }
}
