// Stand-in for the tab workspace of the Codejock CommandBars ActiveX control (XtremeCommandBars.TabWorkspace):
// a row of plain tabs, one per MDI child of the frame, that switches between them.
using System.Collections.Generic;
using System.Windows.Forms;

namespace XtremeCommandBars
{
	/// <summary>
	/// Tabs over the MDI client; the tab of the active child is pressed, and clicking a tab activates
	/// its child.
	/// </summary>
	public class TabWorkspace
	{
		private ToolStrip _strip = new ToolStrip();
		private Dictionary<Form, ToolStripButton> _tabs = new Dictionary<Form, ToolStripButton>();
		private TabPaintManager _paintManager = new TabPaintManager();
		private Form _frame;

		internal TabWorkspace()
		{
			this._strip.Dock = DockStyle.Top;
			this._strip.GripStyle = ToolStripGripStyle.Hidden;
			this._strip.Visible = false;
		}

		internal ToolStrip Strip
		{
			get { return this._strip; }
		}

		/// <summary>
		/// The MDI frame whose children get tabs; null shows none.
		/// </summary>
		internal Form Frame
		{
			get { return this._frame; }
			set
			{
				if (this._frame != null)
				{
					this._frame.MdiChildActivate -= this.OnMdiChildActivate;
				}
				this._frame = value;
				if (this._frame != null)
				{
					this._frame.MdiChildActivate += this.OnMdiChildActivate;
				}
			}
		}

		/// <summary>
		/// Whether the tabs follow the command bars' theme; the plain tabs have one look.
		/// </summary>
		public bool AutoTheme { get; set; }

		/// <summary>
		/// How the tabs are drawn.
		/// </summary>
		public TabPaintManager PaintManager
		{
			get { return this._paintManager; }
		}

		/// <summary>
		/// Lets the user split the tabs into groups; the plain tab row is one group.
		/// </summary>
		public void EnableGroups()
		{
		}

		private void OnMdiChildActivate(object sender, System.EventArgs e)
		{
			foreach (Form child in this._frame.MdiChildren)
			{
				if (!this._tabs.ContainsKey(child))
				{
					AddTab(child);
				}
			}
			foreach (KeyValuePair<Form, ToolStripButton> tab in this._tabs)
			{
				tab.Value.Checked = tab.Key == this._frame.ActiveMdiChild;
			}
			// Each document fills the workspace, as a tabbed workspace shows it.
			if (this._frame.ActiveMdiChild != null && this._frame.ActiveMdiChild.WindowState != FormWindowState.Maximized)
			{
				this._frame.ActiveMdiChild.WindowState = FormWindowState.Maximized;
			}
		}

		private void AddTab(Form child)
		{
			ToolStripButton tab = new ToolStripButton(child.Text);
			if (this._paintManager.ShowIcons && child.Icon != null)
			{
				tab.Image = child.Icon.ToBitmap();
			}
			tab.Click += delegate { child.Activate(); };
			child.TextChanged += delegate { tab.Text = child.Text; };
			child.FormClosed += delegate
			{
				this._tabs.Remove(child);
				this._strip.Items.Remove(tab);
				this._strip.Visible = this._tabs.Count > 0;
			};
			this._tabs.Add(child, tab);
			this._strip.Items.Add(tab);
			this._strip.Visible = true;
			child.WindowState = FormWindowState.Maximized;
		}
	}

	/// <summary>
	/// Drawing options of the tabs.
	/// </summary>
	public class TabPaintManager
	{
		/// <summary>
		/// Whether a tab shows its form's icon.
		/// </summary>
		public bool ShowIcons { get; set; }
	}
}
