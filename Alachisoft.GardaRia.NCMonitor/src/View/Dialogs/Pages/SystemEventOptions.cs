/*
 * Options page that edits system alert settings: a limit on displayed log entries and a list of
 * event source names. SetSystemAlertOptions loads a config into the numeric box and the grid. The
 * Add button and each row's Remove button edit the grid rows. OnApply writes the limit and a new
 * source array back into that same config object, so SetSystemAlertOptions must run first. Each
 * add or remove updates both the grid and _lstSource, so duplicate checks never scan the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Alachisoft.NCControls.OptionCtrl;
using Alachisoft.NCMonitor.Components.DOM.Preferences;

using Alachisoft.NCMonitor.Util;

namespace Alachisoft.GardaRia.NCMonitor.View.Dialogs.Pages
{
    public class SystemEventOptions : PropertyPage
    {
        /// <summary>
        /// Column order in the grid: source name text first, Remove button second; the click
        /// handler and OnApply read cells by these indexes.
        /// </summary>
        private const int GRID_CELL_ROW_SOURCE_INDEX = 0;
        private const int GRID_CELL_ROW_REMOVE_BUTTON_INDEX = 1;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblSources;
        private System.Windows.Forms.TextBox _txtbxSource;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGridView _dataGridViewEventSources;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.DataGridViewButtonColumn ButtonRemove;
        private System.Windows.Forms.Label _lblLogLimit;
        private System.Windows.Forms.NumericUpDown _numericUpDownLogLimit;
        
        private SystemAlertOptionsConfig _systemAlertOptionsConfig;
        
        /// <summary>
        /// Mirrors the source names shown in the grid and serves as the duplicate check on Add.
        /// </summary>
        private List<string> _lstSource = new List<string>();

        public SystemEventOptions()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.lblSources = new System.Windows.Forms.Label();
            this._txtbxSource = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this._dataGridViewEventSources = new System.Windows.Forms.DataGridView();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonRemove = new System.Windows.Forms.DataGridViewButtonColumn();
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblLogLimit = new System.Windows.Forms.Label();
            this._numericUpDownLogLimit = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewEventSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownLogLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSources
            // 
            this.lblSources.AutoSize = true;
            this.lblSources.Location = new System.Drawing.Point(18, 77);
            this.lblSources.Name = "lblSources";
            this.lblSources.Size = new System.Drawing.Size(72, 13);
            this.lblSources.TabIndex = 0;
            this.lblSources.Text = "Event Source";
            // 
            // _txtbxSource
            // 
            this._txtbxSource.Location = new System.Drawing.Point(102, 70);
            this._txtbxSource.Name = "_txtbxSource";
            this._txtbxSource.Size = new System.Drawing.Size(158, 20);
            this._txtbxSource.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(266, 68);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(39, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // _dataGridViewEventSources
            // 
            this._dataGridViewEventSources.AllowUserToAddRows = false;
            this._dataGridViewEventSources.AllowUserToDeleteRows = false;
            this._dataGridViewEventSources.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridViewEventSources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridViewEventSources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Source,
            this.ButtonRemove});
            this._dataGridViewEventSources.Location = new System.Drawing.Point(18, 97);
            this._dataGridViewEventSources.Name = "_dataGridViewEventSources";
            this._dataGridViewEventSources.ReadOnly = true;
            this._dataGridViewEventSources.Size = new System.Drawing.Size(340, 170);
            this._dataGridViewEventSources.TabIndex = 3;
            this._dataGridViewEventSources.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridViewEventSources_CellClick);
            // 
            // Source
            // 
            this.Source.HeaderText = "Source";
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            this.Source.Width = 195;
            // 
            // ButtonRemove
            // 
            this.ButtonRemove.HeaderText = "Remove";
            this.ButtonRemove.Name = "ButtonRemove";
            this.ButtonRemove.ReadOnly = true;
            this.ButtonRemove.Text = "Remove";
            this.ButtonRemove.UseColumnTextForButtonValue = true;
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(18, 50);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(197, 13);
            this._lblDescription.TabIndex = 8;
            this._lblDescription.Text = "Register the source you want to monitor.";
            // 
            // _lblLogLimit
            // 
            this._lblLogLimit.AutoSize = true;
            this._lblLogLimit.Location = new System.Drawing.Point(18, 20);
            this._lblLogLimit.Name = "_lblLogLimit";
            this._lblLogLimit.Size = new System.Drawing.Size(115, 13);
            this._lblLogLimit.TabIndex = 9;
            this._lblLogLimit.Text = "Number of log entries to be displayed:";
            // 
            // _numericUpDownLogLimit
            // 
            this._numericUpDownLogLimit.Location = new System.Drawing.Point(200, 15);
            this._numericUpDownLogLimit.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this._numericUpDownLogLimit.Name = "_numericUpDownLogLimit";
            this._numericUpDownLogLimit.Size = new System.Drawing.Size(75, 20);
            this._numericUpDownLogLimit.TabIndex = 10;
            // 
            // SystemEventOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._numericUpDownLogLimit);
            this.Controls.Add(this._lblLogLimit);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._dataGridViewEventSources);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this._txtbxSource);
            this.Controls.Add(this.lblSources);
            this.Name = "SystemEventOptions";
            this.Size = new System.Drawing.Size(426, 316);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewEventSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownLogLimit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public override string Text
        {
            get { return "Event Log"; }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Alachisoft.GardaRia.NCMonitor.Properties.Resources.systemeventoptions;
            }
        }
                
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string newSouce = _txtbxSource.Text.Trim();
            // Empty or whitespace-only input is ignored, and exact duplicates are rejected; the
            // check is case-sensitive, so "App" and "app" can both be added.
            if (newSouce.Length == 0)
                return;

            if (_lstSource.Contains(newSouce))
                return;

            // The grid does not allow users to add rows, so it has no placeholder row, and the new
            // row is always the last one.
            _dataGridViewEventSources.Rows.Add();
            _dataGridViewEventSources.Rows[_dataGridViewEventSources.Rows.Count - 1].Cells[GRID_CELL_ROW_SOURCE_INDEX].Value = newSouce;
            _lstSource.Add(newSouce);
        }

        private void _dataGridViewEventSources_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Header clicks give RowIndex -1 and are skipped; only the Remove column deletes a
            // row.
            if (e.RowIndex >= 0 && e.ColumnIndex == GRID_CELL_ROW_REMOVE_BUTTON_INDEX)
            {
                // The name is read before the row is removed, because removing the row first would
                // lose it.
                _lstSource.Remove(_dataGridViewEventSources.Rows[e.RowIndex].Cells[GRID_CELL_ROW_SOURCE_INDEX].Value.ToString());
                _dataGridViewEventSources.Rows.RemoveAt(e.RowIndex);                
            }
        }

        public void SetSystemAlertOptions(SystemAlertOptionsConfig systemAlertOptionsConfig)
        {
            _systemAlertOptionsConfig = systemAlertOptionsConfig;
            // A null argument is replaced by a default config, so OnApply still has an object to
            // write into.
            if (_systemAlertOptionsConfig == null)
                _systemAlertOptionsConfig = new SystemAlertOptionsConfig();

            // With no source array, the method returns before it loads the log limit or clears the
            // grid.
            if (_systemAlertOptionsConfig.Sources == null)
                return;

            // The control accepts values from 0 to 5000; a stored limit outside that range makes
            // this assignment throw.
            _numericUpDownLogLimit.Value = _systemAlertOptionsConfig.LogLimit;

            _dataGridViewEventSources.Rows.Clear();

            foreach (SystemAlertSourceConfig source in _systemAlertOptionsConfig.Sources)
            {
                _dataGridViewEventSources.Rows.Add();
                _dataGridViewEventSources.Rows[_dataGridViewEventSources.Rows.Count - 1].Cells[GRID_CELL_ROW_SOURCE_INDEX].Value = source.Name;
                _lstSource.Add(source.Name);
            }
        }

        public override void OnApply()
        {
            _systemAlertOptionsConfig.LogLimit = (int)_numericUpDownLogLimit.Value;
            

            // Builds the array from the grid rows in display order and replaces the config's
            // previous Sources entirely.
            SystemAlertSourceConfig[] sources = new SystemAlertSourceConfig[_dataGridViewEventSources.Rows.Count];

            for (int i = 0; i < _dataGridViewEventSources.Rows.Count; i++)
            {
                sources[i] = new SystemAlertSourceConfig();
                sources[i].Name = _dataGridViewEventSources.Rows[i].Cells[GRID_CELL_ROW_SOURCE_INDEX].Value.ToString();
            }

            _systemAlertOptionsConfig.Sources = sources;
        }
    }
}
