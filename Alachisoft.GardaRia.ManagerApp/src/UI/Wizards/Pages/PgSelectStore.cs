/*
 * Wizard page that collects the store type from a drop-down and the maximum cache size in MB from
 * a spinner. The constructor selects the drop-down's only item after the designer code builds the
 * controls. The two read-only properties return the current control values whenever the wizard
 * asks for them. OnActivate only sets the Next flag, since no choice on the page can be invalid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Alachisoft.GardaRia.ManagerApp.UI.Controls;

namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
	/// <summary>
	/// Wizard page for a cache's store: the store type and the maximum size of the cache in MB.
	/// The wizards copy StoreType and MaxLimit into the cache's Storage.
	/// </summary>
	internal class PgSelectStore : WizardPageBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _lblTop;
		private System.Windows.Forms.Label _lblStoreType;
		private System.Windows.Forms.ComboBox _cmbStoreType;
		private System.Windows.Forms.Label _lblMaxStorage;
		private System.Windows.Forms.Label _lblMaxSize;
		private System.Windows.Forms.NumericUpDown _nudMaxSize;
		private System.Windows.Forms.Label _lblMemUnit;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PgSelectStore()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// Must follow InitializeComponent, which adds the single item "heap"; without it the
			// list would start unselected and StoreType would be empty.
			_cmbStoreType.SelectedIndex = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._lblTop = new System.Windows.Forms.Label();
			this._lblStoreType = new System.Windows.Forms.Label();
			this._cmbStoreType = new System.Windows.Forms.ComboBox();
			this._lblMaxStorage = new System.Windows.Forms.Label();
			this._lblMaxSize = new System.Windows.Forms.Label();
			this._nudMaxSize = new System.Windows.Forms.NumericUpDown();
			this._lblMemUnit = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudMaxSize)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._lblTop);
			this.panel1.Controls.Add(this._lblStoreType);
			this.panel1.Controls.Add(this._cmbStoreType);
			this.panel1.Controls.Add(this._lblMaxStorage);
			this.panel1.Controls.Add(this._lblMaxSize);
			this.panel1.Controls.Add(this._nudMaxSize);
			this.panel1.Controls.Add(this._lblMemUnit);
			this.panel1.Location = new System.Drawing.Point(16, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 200);
			this.panel1.TabIndex = 0;
			// 
			// _lblTop
			// 
			this._lblTop.Location = new System.Drawing.Point(0, 8);
			this._lblTop.Name = "_lblTop";
			this._lblTop.Size = new System.Drawing.Size(442, 28);
			this._lblTop.TabIndex = 0;
			this._lblTop.Text = "Select where the cache keeps its items. The heap store keeps them in the memory of the cache process.";
			// 
			// _lblStoreType
			// 
			this._lblStoreType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblStoreType.Location = new System.Drawing.Point(16, 48);
			this._lblStoreType.Name = "_lblStoreType";
			this._lblStoreType.Size = new System.Drawing.Size(112, 16);
			this._lblStoreType.TabIndex = 1;
			this._lblStoreType.Text = "Store type:";
			// 
			// _cmbStoreType
			// 
			this._cmbStoreType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbStoreType.Items.AddRange(new object[] {
            "heap"});
			this._cmbStoreType.Location = new System.Drawing.Point(136, 45);
			this._cmbStoreType.Name = "_cmbStoreType";
			this._cmbStoreType.Size = new System.Drawing.Size(120, 21);
			this._cmbStoreType.TabIndex = 2;
			// 
			// _lblMaxStorage
			// 
			this._lblMaxStorage.Location = new System.Drawing.Point(0, 84);
			this._lblMaxStorage.Name = "_lblMaxStorage";
			this._lblMaxStorage.Size = new System.Drawing.Size(442, 44);
			this._lblMaxStorage.TabIndex = 3;
			this._lblMaxStorage.Text = "Specify an upper limit on the size of cache in MB. The amount of items in cache is limited by maximum size of cache and amount of free memory (physical and virtual).";
			// 
			// _lblMaxSize
			// 
			this._lblMaxSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblMaxSize.Location = new System.Drawing.Point(16, 140);
			this._lblMaxSize.Name = "_lblMaxSize";
			this._lblMaxSize.Size = new System.Drawing.Size(112, 16);
			this._lblMaxSize.TabIndex = 4;
			this._lblMaxSize.Text = "Cache Max. Size:";
			// 
			// _nudMaxSize
			// 
			this._nudMaxSize.Location = new System.Drawing.Point(136, 137);
			this._nudMaxSize.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this._nudMaxSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._nudMaxSize.Name = "_nudMaxSize";
			this._nudMaxSize.Size = new System.Drawing.Size(80, 21);
			this._nudMaxSize.TabIndex = 5;
			this._nudMaxSize.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
			// 
			// _lblMemUnit
			// 
			this._lblMemUnit.Location = new System.Drawing.Point(222, 140);
			this._lblMemUnit.Name = "_lblMemUnit";
			this._lblMemUnit.Size = new System.Drawing.Size(32, 16);
			this._lblMemUnit.TabIndex = 6;
			this._lblMemUnit.Text = "MB";
			// 
			// PgSelectStore
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "PgSelectStore";
			this.Size = new System.Drawing.Size(474, 246);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._nudMaxSize)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		[Category("GardaRia Manager")]
		[Description("Type of the store, e.g. heap.")]
		[Browsable(true)]
		public string StoreType
		{
			get { return _cmbStoreType.Text; }
		}

		/// <summary>
		/// The maximum size of the cache in MB, 1 or more.
		/// </summary>
		[Category("GardaRia Manager")]
		[Description("Maximum size of the cache in MB.")]
		[Browsable(true)]
		public long MaxLimit
		{
			// The spinner allows 1 through Int32.MaxValue with a default of 250, so the decimal
			// always converts to a long without overflow.
			get { return Convert.ToInt64(_nudMaxSize.Value); }
		}

		internal override void OnActivate()
		{
			// Every choice on this page is valid, so Next is always available here.
			WizardPageParent.WizardButtons |= WizardForm.TWizardsButtons.Next;
		}
	}
}
