// Stand-in for the host container of the DockDotNET docking library (the type of a DockWindow's
// HostContainer, and the base of DockManager): a row of tabs over the panels it holds, one panel
// shown at a time. The row also carries a close button for the shown window.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DockDotNET
{
	/// <summary>
	/// Holds docked panels under a row of tabs, one tab per panel. Only the active panel is shown;
	/// its window is told it is activated, and the window it replaces that it is deactivated.
	/// </summary>
	public class DockContainer : Panel
	{
		private List<DockPanel> _panels = new List<DockPanel>();
		private DockPanel _activePanel;
		private ToolStrip _tabs;
		private ToolStripButton _close;
		private Panel _area;

		/// <summary>
		/// The splitter beside a side container, shown and hidden with it; null for documents.
		/// </summary>
		internal Splitter Splitter;

		public DockContainer()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this._area = new Panel();
			this._area.Dock = DockStyle.Fill;
			this._tabs = new ToolStrip();
			this._tabs.Dock = DockStyle.Top;
			this._tabs.GripStyle = ToolStripGripStyle.Hidden;
			this._tabs.Visible = false;
			this._close = new ToolStripButton("x");
			this._close.Alignment = ToolStripItemAlignment.Right;
			this._close.ToolTipText = "Close";
			this._close.Click += delegate { this._activePanel.Form.Close(); };
			this._tabs.Items.Add(this._close);
			// The area is laid out last, so that it fills what the tab row and the side containers leave.
			this.Controls.Add(this._area);
			this.Controls.Add(this._tabs);
		}

		/// <summary>
		/// The kind of container this is.
		/// </summary>
		public DockContainerType DockType { get; set; }

		/// <summary>
		/// Whether the tabs show their window's icon.
		/// </summary>
		public bool ShowIcons { get; set; }

		/// <summary>
		/// The panel shown; setting it switches to that panel's tab.
		/// </summary>
		public DockPanel SetActivePanel
		{
			get { return this._activePanel; }
			set
			{
				if (value == this._activePanel)
				{
					return;
				}
				if (value != null && !this._panels.Contains(value))
				{
					throw new ArgumentException("The panel is not docked in this container.");
				}

				DockPanel previous = this._activePanel;
				this._activePanel = value;
				if (previous != null)
				{
					previous.Visible = false;
					previous.Tab.Checked = false;
					previous.Form.RaiseDeactivate();
				}
				if (value != null)
				{
					value.Visible = true;
					value.Tab.Checked = true;
					value.Form.RaiseActivated();
				}
				this._close.Visible = value != null && value.Form.ControlBox;
			}
		}

		/// <summary>
		/// Whether the panel is one of this container's tabs.
		/// </summary>
		internal bool Holds(DockPanel panel)
		{
			return this._panels.Contains(panel);
		}

		/// <summary>
		/// Adds the panel as the last tab and makes it the active one.
		/// </summary>
		internal void AddPanel(DockPanel panel)
		{
			this._panels.Add(panel);
			panel.Visible = false;
			this._area.Controls.Add(panel);
			panel.Tab.Image = this.ShowIcons && panel.Form.Icon != null ? panel.Form.Icon.ToBitmap() : null;
			panel.Tab.Click += new EventHandler(this.Tab_Click);
			this._tabs.Items.Add(panel.Tab);
			this._tabs.Visible = true;
			if (this.Splitter != null)
			{
				this.Visible = true;
				this.Splitter.Visible = true;
			}
			this.SetActivePanel = panel;
		}

		/// <summary>
		/// Takes the panel's tab away. When it was the active one, the last tab left becomes
		/// active; a side container left empty is hidden with its splitter.
		/// </summary>
		internal void RemovePanel(DockPanel panel)
		{
			if (!this._panels.Remove(panel) || this.IsDisposed || this.Disposing)
			{
				return;
			}

			panel.Tab.Click -= new EventHandler(this.Tab_Click);
			this._tabs.Items.Remove(panel.Tab);
			this._area.Controls.Remove(panel);
			if (this._activePanel == panel)
			{
				this._activePanel = null;
				this.SetActivePanel = this._panels.Count > 0 ? this._panels[this._panels.Count - 1] : null;
			}
			if (this._panels.Count == 0)
			{
				this._tabs.Visible = false;
				if (this.Splitter != null)
				{
					this.Visible = false;
					this.Splitter.Visible = false;
				}
			}
		}

		/// <summary>
		/// The active window is activated when the container comes into view and deactivated when
		/// it goes out of view.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this._activePanel == null)
			{
				return;
			}
			if (this.Visible)
			{
				this._activePanel.Form.RaiseActivated();
			}
			else
			{
				this._activePanel.Form.RaiseDeactivate();
			}
		}

		private void Tab_Click(object sender, EventArgs e)
		{
			foreach (DockPanel panel in this._panels)
			{
				if (panel.Tab == sender)
				{
					this.SetActivePanel = panel;
					return;
				}
			}
		}
	}
}
