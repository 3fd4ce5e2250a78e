using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Lets the user open assemblies and tick the public classes to use. Each assembly opened
	/// shows as a node with its classes beneath; ticking an assembly ticks all its classes.
	/// </summary>
	public class AssemblyBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _lblClasses;
		private System.Windows.Forms.TreeView _tvwAssemblies;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// Set when the dialog is closed with OK; until then there is no selection.
		/// </summary>
		private bool _accepted = false;
		private bool _inProcess = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AssemblyBrowser()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The ticked classes, as one AssemblyInfo per assembly keyed by the assembly's full name;
		/// null unless the dialog was closed with OK.
		/// </summary>
		public Hashtable SelectedTypes
		{
			get
			{
				if (!_accepted) return null;

				Hashtable selected = new Hashtable();
				foreach (TreeNode assemblyNode in _tvwAssemblies.Nodes)
				{
					AssemblyInfo assembly = null;
					foreach (TreeNode typeNode in assemblyNode.Nodes)
					{
						if (!typeNode.Checked) continue;
						if (assembly == null)
						{
							assembly = new AssemblyInfo((string)assemblyNode.Tag);
							selected[assembly.FullName] = assembly;
						}
						assembly.AddType(new Data.TypeInfo((Type)typeNode.Tag));
					}
				}
				return selected;
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblClasses = new System.Windows.Forms.Label();
			this._tvwAssemblies = new System.Windows.Forms.TreeView();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lblClasses
			// 
			this._lblClasses.AutoSize = true;
			this._lblClasses.Location = new System.Drawing.Point(12, 6);
			this._lblClasses.Name = "_lblClasses";
			this._lblClasses.Size = new System.Drawing.Size(240, 16);
			this._lblClasses.TabIndex = 0;
			this._lblClasses.Text = "Open an assembly and select its classes:";
			// 
			// _tvwAssemblies
			// 
			this._tvwAssemblies.CheckBoxes = true;
			this._tvwAssemblies.Location = new System.Drawing.Point(15, 25);
			this._tvwAssemblies.Name = "_tvwAssemblies";
			this._tvwAssemblies.Size = new System.Drawing.Size(413, 344);
			this._tvwAssemblies.TabIndex = 1;
			this._tvwAssemblies.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this._tvwAssemblies_AfterCheck);
			// 
			// _btnBrowse
			// 
			this._btnBrowse.Location = new System.Drawing.Point(15, 387);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(80, 24);
			this._btnBrowse.TabIndex = 2;
			this._btnBrowse.Text = "&Browse...";
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Location = new System.Drawing.Point(260, 387);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(80, 24);
			this._btnOK.TabIndex = 3;
			this._btnOK.Text = "&OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(348, 387);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(80, 24);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "&Cancel";
			// 
			// AssemblyBrowser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(447, 429);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnBrowse);
			this.Controls.Add(this._tvwAssemblies);
			this.Controls.Add(this._lblClasses);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AssemblyBrowser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Assembly Browser";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Asks for an assembly and lists its classes.
		/// </summary>
		private void _btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe|All files (*.*)|*.*";
			ofd.CheckFileExists = ofd.CheckPathExists = true;
			if (ofd.ShowDialog(this) == DialogResult.OK)
				AddAssembly(ofd.FileName);
		}

		/// <summary>
		/// Lists the public classes of an assembly; an assembly already listed is not listed
		/// twice. An assembly that cannot be loaded is reported and left out.
		/// </summary>
		private void AddAssembly(string path)
		{
			try
			{
				DiscoverAssembly discover = new DiscoverAssembly();
				string fullName = discover.AssemblyFullName(path);
				foreach (TreeNode node in _tvwAssemblies.Nodes)
				{
					if ((string)node.Tag == fullName) return;
				}

				TreeNode assemblyNode = _tvwAssemblies.Nodes.Add(Path.GetFileName(path));
				assemblyNode.Tag = fullName;
				foreach (Type type in discover.GetTypes(path))
				{
					if (!type.IsClass || !type.IsVisible) continue;
					TreeNode typeNode = assemblyNode.Nodes.Add(type.FullName);
					typeNode.Tag = type;
				}
				assemblyNode.Expand();
			}
			catch (Exception exc)
			{
				UIShell.ErrorBox(this, exc.Message);
				ErrorLogger.WriteToLog(exc);
			}
		}

		/// <summary>
		/// Ticking or clearing an assembly does the same to all its classes; the nested events this
		/// raises are ignored.
		/// </summary>
		private void _tvwAssemblies_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (_inProcess) return;
			_inProcess = true;
			foreach (TreeNode child in e.Node.Nodes)
				child.Checked = e.Node.Checked;
			_inProcess = false;
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			_accepted = true;
			DialogResult = DialogResult.OK;
		}
	}
}
