// Stand-in for DockDotNET's DockPanel: the panel that holds one docked DockWindow form, and the
// tab that stands for it in its container's tab row.
using System.Windows.Forms;

namespace DockDotNET
{
	/// <summary>
	/// Holds one docked window, filling the panel as a child form.
	/// </summary>
	public class DockPanel : Panel
	{
		private DockWindow _form;

		/// <summary>
		/// The tab of this panel; it shows the window's title.
		/// </summary>
		internal ToolStripButton Tab;

		internal DockPanel(DockWindow form)
		{
			this._form = form;
			this.Dock = DockStyle.Fill;
			form.TopLevel = false;
			form.FormBorderStyle = FormBorderStyle.None;
			form.Dock = DockStyle.Fill;
			this.Controls.Add(form);
			this.Tab = new ToolStripButton(form.Text);
			form.TextChanged += delegate { this.Tab.Text = this._form.Text; };
		}

		/// <summary>
		/// The docked window.
		/// </summary>
		public DockWindow Form
		{
			get { return this._form; }
		}
	}
}
