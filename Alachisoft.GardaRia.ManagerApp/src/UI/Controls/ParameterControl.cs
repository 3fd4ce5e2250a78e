/*
 * Keeps a table of named string parameters and mirrors it in a two-column grid. Callers hand in or
 * read the table through Parameters. The Add, Edit and Remove buttons change the table first and
 * then rebuild the whole grid from it, so the table, not the grid, holds the truth. Selecting a
 * row copies its pair into the Name and Value boxes and enables Edit and Remove, and every rebuild
 * clears the selection and disables them again. After each change the control raises
 * OnParameterChanged so its owner can read the table back.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    /// <summary>
    /// Grid of name/value parameters of a provider. A pair is typed into the Name and Value boxes
    /// and added, or a selected row is changed or removed; every change raises OnParameterChanged.
    /// </summary>
    public class ParameterControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shared, not copied: the getter hands out this same table, so an owner that assigned it
        /// sees every Add, Edit and Remove made here without copying anything back.
        /// </summary>
        private Hashtable _parameters = new Hashtable();

        private System.Windows.Forms.ListView _lvParameters;
        private System.Windows.Forms.ColumnHeader _colName;
        private System.Windows.Forms.ColumnHeader _colValue;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblValue;
        private System.Windows.Forms.TextBox _txtName;
        private System.Windows.Forms.TextBox _txtValue;
        private System.Windows.Forms.Button _btnAdd;
        private System.Windows.Forms.Button _btnEdit;
        private System.Windows.Forms.Button _btnRemove;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised after a parameter is added, changed or removed.
        /// </summary>
        public event ParameterChangedCallback OnParameterChanged;

        public ParameterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this._lvParameters = new System.Windows.Forms.ListView();
            this._colName = new System.Windows.Forms.ColumnHeader();
            this._colValue = new System.Windows.Forms.ColumnHeader();
            this._lblName = new System.Windows.Forms.Label();
            this._lblValue = new System.Windows.Forms.Label();
            this._txtName = new System.Windows.Forms.TextBox();
            this._txtValue = new System.Windows.Forms.TextBox();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnEdit = new System.Windows.Forms.Button();
            this._btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lvParameters
            // 
            this._lvParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colName,
            this._colValue});
            this._lvParameters.FullRowSelect = true;
            this._lvParameters.GridLines = true;
            this._lvParameters.HideSelection = false;
            this._lvParameters.Location = new System.Drawing.Point(0, 0);
            this._lvParameters.MultiSelect = false;
            this._lvParameters.Name = "_lvParameters";
            this._lvParameters.Size = new System.Drawing.Size(310, 100);
            this._lvParameters.TabIndex = 0;
            this._lvParameters.UseCompatibleStateImageBehavior = false;
            this._lvParameters.View = System.Windows.Forms.View.Details;
            this._lvParameters.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // _colName
            // 
            this._colName.Text = "Name";
            this._colName.Width = 140;
            // 
            // _colValue
            // 
            this._colValue.Text = "Value";
            this._colValue.Width = 160;
            // 
            // _lblName
            // 
            this._lblName.Location = new System.Drawing.Point(0, 110);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(45, 16);
            this._lblName.TabIndex = 1;
            this._lblName.Text = "Name:";
            // 
            // _txtName
            // 
            this._txtName.Location = new System.Drawing.Point(48, 107);
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(262, 21);
            this._txtName.TabIndex = 2;
            // 
            // _lblValue
            // 
            this._lblValue.Location = new System.Drawing.Point(0, 137);
            this._lblValue.Name = "_lblValue";
            this._lblValue.Size = new System.Drawing.Size(45, 16);
            this._lblValue.TabIndex = 3;
            this._lblValue.Text = "Value:";
            // 
            // _txtValue
            // 
            this._txtValue.Location = new System.Drawing.Point(48, 134);
            this._txtValue.Name = "_txtValue";
            this._txtValue.Size = new System.Drawing.Size(262, 21);
            this._txtValue.TabIndex = 4;
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(320, 0);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(80, 23);
            this._btnAdd.TabIndex = 5;
            this._btnAdd.Text = "&Add";
            this._btnAdd.UseVisualStyleBackColor = true;
            this._btnAdd.Click += new System.EventHandler(this.OnAdd);
            // 
            // _btnEdit
            // 
            this._btnEdit.Enabled = false;
            this._btnEdit.Location = new System.Drawing.Point(320, 30);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(80, 23);
            this._btnEdit.TabIndex = 6;
            this._btnEdit.Text = "&Edit";
            this._btnEdit.UseVisualStyleBackColor = true;
            this._btnEdit.Click += new System.EventHandler(this.OnEdit);
            // 
            // _btnRemove
            // 
            this._btnRemove.Enabled = false;
            this._btnRemove.Location = new System.Drawing.Point(320, 60);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(80, 23);
            this._btnRemove.TabIndex = 7;
            this._btnRemove.Text = "&Remove";
            this._btnRemove.UseVisualStyleBackColor = true;
            this._btnRemove.Click += new System.EventHandler(this.OnRemove);
            // 
            // ParameterControl
            // 
            this.Controls.Add(this._lvParameters);
            this.Controls.Add(this._lblName);
            this.Controls.Add(this._txtName);
            this.Controls.Add(this._lblValue);
            this.Controls.Add(this._txtValue);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._btnEdit);
            this.Controls.Add(this._btnRemove);
            this.Name = "ParameterControl";
            this.Size = new System.Drawing.Size(416, 160);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The parameters, name to value. Entries may be added to the table directly; assigning the
        /// table (even the same one) shows its current entries in the grid.
        /// </summary>
        public Hashtable Parameters
        {
            get { return _parameters; }
            set
            {
                // A null assignment becomes an empty table, so the handlers below never test
                // _parameters for null.
                _parameters = value != null ? value : new Hashtable();
                FillGrid();
            }
        }

        /// <summary>
        /// Disables Edit and Remove until a row is selected again.
        /// </summary>
        public void DisableBtnCtrls()
        {
            _btnEdit.Enabled = false;
            _btnRemove.Enabled = false;
        }

        /// <summary>
        /// Rebuilds every row from the table in the Hashtable's own enumeration order, which need
        /// not match the order the pairs were added in. A null value shows as an empty cell.
        /// Clearing the items drops the selection, which is why Edit and Remove are disabled at the
        /// end.
        /// </summary>
        private void FillGrid()
        {
            _lvParameters.Items.Clear();
            IDictionaryEnumerator ide = _parameters.GetEnumerator();
            while (ide.MoveNext())
            {
                ListViewItem item = new ListViewItem(ide.Key.ToString());
                item.SubItems.Add(ide.Value != null ? ide.Value.ToString() : string.Empty);
                _lvParameters.Items.Add(item);
            }
            DisableBtnCtrls();
        }

        private ListViewItem SelectedItem
        {
            // MultiSelect is off, so at most one row is selected; the result is null when none is.
            get { return _lvParameters.SelectedItems.Count > 0 ? _lvParameters.SelectedItems[0] : null; }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            ListViewItem item = SelectedItem;
            // The boxes are loaded from the row so that Edit starts from the current pair; with no
            // selection they keep whatever was typed.
            _btnEdit.Enabled = _btnRemove.Enabled = item != null;
            if (item != null)
            {
                _txtName.Text = item.Text;
                _txtValue.Text = item.SubItems[1].Text;
            }
        }

        private void OnAdd(object sender, EventArgs e)
        {
            // The name is trimmed but the value is stored exactly as typed.
            string name = _txtName.Text.Trim();
            if (name.Length == 0)
            {
                UIShell.ErrorBox(this, "Please specify the parameter name.");
                return;
            }
            if (_parameters.ContainsKey(name))
            {
                UIShell.ErrorBox(this, "Parameter '" + name + "' already exists.");
                return;
            }
            _parameters[name] = _txtValue.Text;
            FillGrid();
            _txtName.Text = _txtValue.Text = string.Empty;
            ParameterChanged();
        }

        private void OnEdit(object sender, EventArgs e)
        {
            ListViewItem item = SelectedItem;
            if (item == null) return;

            string name = _txtName.Text.Trim();
            if (name.Length == 0)
            {
                UIShell.ErrorBox(this, "Please specify the parameter name.");
                return;
            }
            // Renaming onto another existing parameter would silently drop that one.
            if (name != item.Text && _parameters.ContainsKey(name))
            {
                UIShell.ErrorBox(this, "Parameter '" + name + "' already exists.");
                return;
            }
            // The old key goes first, so keeping the name only replaces the value, while a rename,
            // say from 'host' to 'server', leaves no 'host' entry behind.
            _parameters.Remove(item.Text);
            _parameters[name] = _txtValue.Text;
            FillGrid();
            ParameterChanged();
        }

        private void OnRemove(object sender, EventArgs e)
        {
            ListViewItem item = SelectedItem;
            if (item == null) return;

            _parameters.Remove(item.Text);
            FillGrid();
            _txtName.Text = _txtValue.Text = string.Empty;
            ParameterChanged();
        }

        private void ParameterChanged()
        {
            // With no subscriber the event field is null, so calling it unchecked would throw.
            if (OnParameterChanged != null)
                OnParameterChanged();
        }
    }
}
