/*
 * A wizard page that collects read-through and write-through settings: a checkbox for each mode,
 * an assembly name and class name for each, and a write-behind option. All input fields start
 * disabled, and the checkbox handlers enable or disable each group to match its checkbox. The
 * read-only properties return live checkbox states and trimmed text. ValidateUserInput checks only
 * the groups that are turned on and reports whether the page may be accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	internal class PgDataSource : WizardPageBase
	{
		#region	Class Instance Members
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblReadThru;
		private System.Windows.Forms.Label _lblWriteThru;
		private System.Windows.Forms.CheckBox _chkReadThru;
		private System.Windows.Forms.CheckBox _chkWriteThru;
		private System.Windows.Forms.Label _lblRAssembly;
		private System.Windows.Forms.Label _lblWAssembly;
		private System.Windows.Forms.Label _lblRClsName;
		private System.Windows.Forms.TextBox _txtRAssembly;
		private System.Windows.Forms.TextBox _txtRClsName;
		private System.Windows.Forms.Label _lblWClsName;
		private System.Windows.Forms.TextBox _txtWClsName;
		private System.Windows.Forms.TextBox _txtWAssembly;
        private System.Windows.Forms.CheckBox _chkAsyncWrite;        
        private ToolTip toolTips;

        private System.ComponentModel.IContainer components = null;
		#endregion

		public PgDataSource()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components, such as the tooltip container, are released only on explicit
			// disposal and not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this._chkAsyncWrite = new System.Windows.Forms.CheckBox();
            this._txtRAssembly = new System.Windows.Forms.TextBox();
            this._lblRAssembly = new System.Windows.Forms.Label();
            this._chkReadThru = new System.Windows.Forms.CheckBox();
            this._lblReadThru = new System.Windows.Forms.Label();
            this._lblWriteThru = new System.Windows.Forms.Label();
            this._chkWriteThru = new System.Windows.Forms.CheckBox();
            this._lblWAssembly = new System.Windows.Forms.Label();
            this._lblRClsName = new System.Windows.Forms.Label();
            this._txtRClsName = new System.Windows.Forms.TextBox();
            this._lblWClsName = new System.Windows.Forms.Label();
            this._txtWClsName = new System.Windows.Forms.TextBox();
            this._txtWAssembly = new System.Windows.Forms.TextBox();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._chkAsyncWrite);
            this.panel1.Controls.Add(this._txtRAssembly);
            this.panel1.Controls.Add(this._lblRAssembly);
            this.panel1.Controls.Add(this._chkReadThru);
            this.panel1.Controls.Add(this._lblReadThru);
            this.panel1.Controls.Add(this._lblWriteThru);
            this.panel1.Controls.Add(this._chkWriteThru);
            this.panel1.Controls.Add(this._lblWAssembly);
            this.panel1.Controls.Add(this._lblRClsName);
            this.panel1.Controls.Add(this._txtRClsName);
            this.panel1.Controls.Add(this._lblWClsName);
            this.panel1.Controls.Add(this._txtWClsName);
            this.panel1.Controls.Add(this._txtWAssembly);
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 256);
            this.panel1.TabIndex = 0;
            // 
            // _chkAsyncWrite
            // 
            this._chkAsyncWrite.Enabled = false;
            this._chkAsyncWrite.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkAsyncWrite.Location = new System.Drawing.Point(35, 221);
            this._chkAsyncWrite.Name = "_chkAsyncWrite";
            this._chkAsyncWrite.Size = new System.Drawing.Size(269, 16);
            this._chkAsyncWrite.TabIndex = 12;
            this._chkAsyncWrite.Text = "Allow asynchronous writes (Write-Behind)";
            // 
            // _txtRAssembly
            // 
            this._txtRAssembly.Enabled = false;
            this._txtRAssembly.Location = new System.Drawing.Point(144, 58);
            this._txtRAssembly.Name = "_txtRAssembly";
            this._txtRAssembly.Size = new System.Drawing.Size(288, 21);
            this._txtRAssembly.TabIndex = 3;
            this.toolTips.SetToolTip(this._txtRAssembly, "Name of a .NET assembly registered in GAC. Assembly name should not contain file " +
                    "extension.");
            // 
            // _lblRAssembly
            // 
            this._lblRAssembly.Enabled = false;
            this._lblRAssembly.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRAssembly.Location = new System.Drawing.Point(35, 62);
            this._lblRAssembly.Name = "_lblRAssembly";
            this._lblRAssembly.Size = new System.Drawing.Size(101, 12);
            this._lblRAssembly.TabIndex = 2;
            this._lblRAssembly.Text = "Assembly Name:";
            // 
            // _chkReadThru
            // 
            this._chkReadThru.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkReadThru.Location = new System.Drawing.Point(16, 36);
            this._chkReadThru.Name = "_chkReadThru";
            this._chkReadThru.Size = new System.Drawing.Size(248, 15);
            this._chkReadThru.TabIndex = 1;
            this._chkReadThru.Text = "Enable Read-Through on this cache";
            this._chkReadThru.CheckedChanged += new System.EventHandler(this.OnChkChangeReadThru);
            // 
            // _lblReadThru
            // 
            this._lblReadThru.Location = new System.Drawing.Point(0, 0);
            this._lblReadThru.Name = "_lblReadThru";
            this._lblReadThru.Size = new System.Drawing.Size(448, 26);
            this._lblReadThru.TabIndex = 0;
            this._lblReadThru.Text = "A read-through enabled cache can automatically load requested items from datasour" +
                "ce as if the data is already in the cache.";
            // 
            // _lblWriteThru
            // 
            this._lblWriteThru.Location = new System.Drawing.Point(0, 115);
            this._lblWriteThru.Name = "_lblWriteThru";
            this._lblWriteThru.Size = new System.Drawing.Size(432, 32);
            this._lblWriteThru.TabIndex = 6;
            this._lblWriteThru.Text = "A write-through or write-behind enabled cache writes updates back to the datasour" +
                "ce. Write-behind cache writes the updates asynchronously.";
            // 
            // _chkWriteThru
            // 
            this._chkWriteThru.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkWriteThru.Location = new System.Drawing.Point(16, 150);
            this._chkWriteThru.Name = "_chkWriteThru";
            this._chkWriteThru.Size = new System.Drawing.Size(248, 15);
            this._chkWriteThru.TabIndex = 7;
            this._chkWriteThru.Text = "Enable Write-Through on this cache";
            this._chkWriteThru.CheckedChanged += new System.EventHandler(this.OnChkChangeWriteThru);
            // 
            // _lblWAssembly
            // 
            this._lblWAssembly.Enabled = false;
            this._lblWAssembly.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblWAssembly.Location = new System.Drawing.Point(35, 175);
            this._lblWAssembly.Name = "_lblWAssembly";
            this._lblWAssembly.Size = new System.Drawing.Size(101, 12);
            this._lblWAssembly.TabIndex = 8;
            this._lblWAssembly.Text = "Assembly Name:";
            // 
            // _lblRClsName
            // 
            this._lblRClsName.Enabled = false;
            this._lblRClsName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRClsName.Location = new System.Drawing.Point(35, 86);
            this._lblRClsName.Name = "_lblRClsName";
            this._lblRClsName.Size = new System.Drawing.Size(101, 12);
            this._lblRClsName.TabIndex = 4;
            this._lblRClsName.Text = "Class Name:";
            // 
            // _txtRClsName
            // 
            this._txtRClsName.Enabled = false;
            this._txtRClsName.Location = new System.Drawing.Point(144, 83);
            this._txtRClsName.Name = "_txtRClsName";
            this._txtRClsName.Size = new System.Drawing.Size(288, 21);
            this._txtRClsName.TabIndex = 5;
            this.toolTips.SetToolTip(this._txtRClsName, "Fully qualified name of class inside the assembly that implements Alachisoft.Cach" +
                    "ing.DatasourceProviders.IDatasourceReader.");
            // 
            // _lblWClsName
            // 
            this._lblWClsName.Enabled = false;
            this._lblWClsName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblWClsName.Location = new System.Drawing.Point(35, 198);
            this._lblWClsName.Name = "_lblWClsName";
            this._lblWClsName.Size = new System.Drawing.Size(101, 15);
            this._lblWClsName.TabIndex = 10;
            this._lblWClsName.Text = "Class Name:";
            // 
            // _txtWClsName
            // 
            this._txtWClsName.Enabled = false;
            this._txtWClsName.Location = new System.Drawing.Point(144, 195);
            this._txtWClsName.Name = "_txtWClsName";
            this._txtWClsName.Size = new System.Drawing.Size(288, 21);
            this._txtWClsName.TabIndex = 11;
            this.toolTips.SetToolTip(this._txtWClsName, "Fully qualified name of class inside the assembly that implements Alachisoft.Cach" +
                    "ing.DatasourceProviders.IDatasourceWriter.");
            // 
            // _txtWAssembly
            // 
            this._txtWAssembly.Enabled = false;
            this._txtWAssembly.Location = new System.Drawing.Point(144, 171);
            this._txtWAssembly.Name = "_txtWAssembly";
            this._txtWAssembly.Size = new System.Drawing.Size(288, 21);
            this._txtWAssembly.TabIndex = 9;
            this.toolTips.SetToolTip(this._txtWAssembly, "Name of a .NET assembly registered in GAC. Assembly name should not contain file " +
                    "extension.");
            // 
            // PgDataSource
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PgDataSource";
            this.Size = new System.Drawing.Size(1011, 488);
            this.Title = "";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region	Class Properties
		/// <summary>
		/// These properties read the controls at call time, so they always reflect the current
		/// entries.
		/// </summary>
		public bool ReadThru
		{
			get { return _chkReadThru.Checked; }
		}
		
		public string ReadThruAssembly
		{
			// Trimming means whitespace-only input reads as an empty string and fails the length
			// checks in ValidateUserInput.
			get { return _txtRAssembly.Text.Trim(); }
		}

		public string ReadThruClass
		{
			get { return _txtRClsName.Text.Trim(); }
		}

		public bool WriteThru
		{
			get { return _chkWriteThru.Checked; }
		}

        /// <summary>
        /// Unchecking write-through only disables this box and does not clear it, so this can still
        /// return true while WriteThru is false.
        /// </summary>
        public bool AsyncWrite
        {
            get { return _chkAsyncWrite.Checked; }
        }

		public string WriteThruAssembly
		{
			get { return _txtWAssembly.Text.Trim(); }
		}

		public string WriteThruClass
		{
			get { return _txtWClsName.Text.Trim(); }
		}
		#endregion

        /// <summary>
        /// Checks run in a fixed order: read assembly, read class, write assembly, write class. The
        /// first failure shows an error, moves focus to that box and returns false. A group whose
        /// checkbox is unchecked is skipped, so its fields may be empty.
        /// </summary>
        public bool ValidateUserInput()
        {
            if (this.ReadThru)
            {
                if (this.ReadThruAssembly.Length < 1)
                {
                    UIShell.ErrorBox(this, "Please enter a valid .NET assembly name");
                    _txtRAssembly.Focus();
                    return false;
                }

                // Class names must also contain no whitespace, so "My Class" fails, while assembly
                // names only need to be non-empty.
                if (this.ReadThruClass.Length < 1 || AppUtil.HasWhiteSpace(this.ReadThruClass))
                {
                    UIShell.ErrorBox(this, "Please enter a valid .NET class name");
                    _txtRClsName.Focus();
                    return false;
                }
            }
            if (this.WriteThru)
            {
                if (this.WriteThruAssembly.Length < 1)
                {
                    UIShell.ErrorBox(this, "Please enter a valid .NET assembly name");
                    _txtWAssembly.Focus();
                    return false;
                }

                if (this.WriteThruClass.Length < 1 || AppUtil.HasWhiteSpace(this.WriteThruClass))
                {
                    UIShell.ErrorBox(this, "Please enter a valid .NET class name");
                    _txtWClsName.Focus();
                    return false;
                }
            }

            return true;
        }

		/// <summary>
		/// Only the enabled state changes; typed text stays and reappears when the group is turned
		/// on again.
		/// </summary>
		private void OnChkChangeReadThru(object sender, System.EventArgs e)
		{
			_lblRAssembly.Enabled = _chkReadThru.Checked;
			_txtRAssembly.Enabled = _chkReadThru.Checked;
			_lblRClsName.Enabled = _chkReadThru.Checked;
			_txtRClsName.Enabled = _chkReadThru.Checked;
		}

		private void OnChkChangeWriteThru(object sender, System.EventArgs e)
		{
			_lblWAssembly.Enabled = _chkWriteThru.Checked;
			_txtWAssembly.Enabled = _chkWriteThru.Checked;
			_lblWClsName.Enabled = _chkWriteThru.Checked;
			_txtWClsName.Enabled = _chkWriteThru.Checked;
            // Write-behind can only be changed while write-through is checked.
            _chkAsyncWrite.Enabled = _chkWriteThru.Checked;
		}
    }
}
