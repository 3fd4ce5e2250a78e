// Stand-in for the Codejock CommandBars ActiveX control wrapper (AxXtremeCommandBars.AxCommandBars): shows the
// menu bar, the toolbars, the status bar and the tab workspace it holds as WinForms strips docked in the
// control that holds it, raises Execute when a control is clicked and UpdateEvent before a control is shown
// (as a menu opens, and for the menu bar and the toolbars on a refresh four times a second).
// ActiveX cannot be hosted under Mono, so it derives from Control, not AxHost.
namespace AxXtremeCommandBars
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using XtremeCommandBars;

	/// <summary>
	/// The command bars of a form or control. It draws nothing itself: its bars go into its parent.
	/// </summary>
	public class AxCommandBars : Control, ISupportInitialize
	{
		private AxCommandBarsEventMulticaster _eventMulticaster;
		private AxHost.State _ocxState;
		private CommandBar _menuBar;
		private FlowLayoutPanel _toolBarPanel = new FlowLayoutPanel();
		// The toolbars row by row, each row from left to right.
		private List<List<CommandBar>> _toolBarRows = new List<List<CommandBar>>();
		private XtremeCommandBars.StatusBar _statusBar;
		private TabWorkspace _tabWorkspace;
		private Control _mdiClient;
		private CommandBarsOptions _options = new CommandBarsOptions();
		private Control _host;
		private Timer _refreshTimer = new Timer();

		public event _DCommandBarsEvents_ExecuteEventHandler Execute;
		public event _DCommandBarsEvents_UpdateEventHandler UpdateEvent;
		public event EventHandler ResizeEvent;

		public AxCommandBars()
		{
			this.Visible = false;
			this._eventMulticaster = new AxCommandBarsEventMulticaster(this);
			MenuStrip menuStrip = new MenuStrip();
			menuStrip.Dock = DockStyle.Top;
			this._menuBar = new CommandBar(this._eventMulticaster, menuStrip, XTPBarPosition.xtpBarTop);
			this._toolBarPanel.Dock = DockStyle.Top;
			this._toolBarPanel.AutoSize = true;
			this._toolBarPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			menuStrip.SizeChanged += this.OnBarsResized;
			this._toolBarPanel.SizeChanged += this.OnBarsResized;
			this._refreshTimer.Interval = 250;
			this._refreshTimer.Tick += this.OnRefresh;
		}

		/// <summary>
		/// The ActiveX control's saved state. It is kept; the stand-in reads nothing from it, as the
		/// application builds every bar itself.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return this._ocxState; }
			set { this._ocxState = value; }
		}

		/// <summary>
		/// The menu bar.
		/// </summary>
		public CommandBar ActiveMenuBar
		{
			get { return this._menuBar; }
		}

		/// <summary>
		/// The status bar; it starts hidden.
		/// </summary>
		public XtremeCommandBars.StatusBar StatusBar
		{
			get
			{
				if (this._statusBar == null)
				{
					this._statusBar = new XtremeCommandBars.StatusBar();
					this._statusBar.Strip.SizeChanged += this.OnBarsResized;
					this._statusBar.Strip.VisibleChanged += this.OnBarsResized;
					if (this._host != null)
					{
						this._host.Controls.Add(this._statusBar.Strip);
					}
				}
				return this._statusBar;
			}
		}

		/// <summary>
		/// The tab workspace, once ShowTabWorkspace has made it.
		/// </summary>
		public TabWorkspace TabWorkspace
		{
			get { return this._tabWorkspace; }
		}

		/// <summary>
		/// Options of the bars.
		/// </summary>
		public CommandBarsOptions Options
		{
			get { return this._options; }
		}

		/// <summary>
		/// The icons of the controls, keyed by command id.
		/// </summary>
		public ImageManagerIcons Icons { get; set; }

		/// <summary>
		/// Look of the bars; the strips have one look.
		/// </summary>
		public XTPVisualTheme VisualTheme { get; set; }

		/// <summary>
		/// Adds a toolbar on a row of its own at the top, or, with xtpBarPopup, a popup menu to be
		/// shown by ShowPopup.
		/// </summary>
		public CommandBar Add(string title, XTPBarPosition position)
		{
			if (position == XTPBarPosition.xtpBarPopup)
			{
				return new CommandBar(this._eventMulticaster, new ContextMenuStrip(), position);
			}
			ToolStrip strip = new ToolStrip();
			strip.Text = title;
			strip.Dock = DockStyle.None;
			CommandBar bar = new CommandBar(this._eventMulticaster, strip, position);
			this._toolBarPanel.Controls.Add(strip);
			this._toolBarRows.Add(new List<CommandBar>(new CommandBar[] { bar }));
			ArrangeToolBars();
			return bar;
		}

		/// <summary>
		/// Moves a toolbar to the row at the screen height top, after the bars of that row that start
		/// left of the screen point left; with no row there it gets a new row. The top is the only
		/// place toolbars dock, which is the position every caller gives.
		/// </summary>
		public void DockToolBar(CommandBar bar, int left, int top, XTPBarPosition position)
		{
			List<CommandBar> row = this._toolBarRows.Find(delegate(List<CommandBar> r) { return r.Contains(bar); });
			row.Remove(bar);
			if (row.Count == 0)
			{
				this._toolBarRows.Remove(row);
			}
			row = this._toolBarRows.Find(delegate(List<CommandBar> r)
			{
				return r.Exists(delegate(CommandBar b)
				{
					int l, t, rt, bt;
					b.GetWindowRect(out l, out t, out rt, out bt);
					return t <= top && top < bt;
				});
			});
			if (row == null)
			{
				row = new List<CommandBar>();
				this._toolBarRows.Add(row);
			}
			int index = row.FindAll(delegate(CommandBar b)
			{
				int l, t, rt, bt;
				b.GetWindowRect(out l, out t, out rt, out bt);
				return l <= left;
			}).Count;
			row.Insert(index, bar);
			ArrangeToolBars();
		}

		/// <summary>
		/// Lets the user rearrange the bars; the stand-in's bars cannot be rearranged.
		/// </summary>
		public void EnableCustomization(bool enable)
		{
		}

		/// <summary>
		/// The part of the parent's client area the bars leave free, in its client coordinates.
		/// </summary>
		public void GetClientRect(out int left, out int top, out int right, out int bottom)
		{
			left = 0;
			top = this._toolBarPanel.Bottom;
			right = this._host.ClientSize.Width;
			bottom = this._statusBar != null && this._statusBar.Visible ? this._statusBar.Strip.Top : this._host.ClientSize.Height;
		}

		/// <summary>
		/// The control's dispatch object, which other controls are given to work with it.
		/// </summary>
		public object GetDispatch()
		{
			return this;
		}

		/// <summary>
		/// Lays the bars out again now.
		/// </summary>
		public void RecalcLayout()
		{
			this._toolBarPanel.PerformLayout();
			this._host.PerformLayout();
		}

		/// <summary>
		/// Gives the bars the MDI client window of the frame, found by its handle.
		/// </summary>
		public void SetMDIClient(int hwnd)
		{
			this._mdiClient = Control.FromHandle(new IntPtr(hwnd));
			if (this._tabWorkspace != null && this._tabWorkspace.Frame != null)
			{
				this._tabWorkspace.Frame = (Form)this._mdiClient.Parent;
			}
		}

		/// <summary>
		/// Shows (or with false stops) a tab per MDI child over the MDI client given by SetMDIClient.
		/// </summary>
		public TabWorkspace ShowTabWorkspace(bool show)
		{
			if (this._tabWorkspace == null)
			{
				this._tabWorkspace = new TabWorkspace();
				if (this._host != null)
				{
					this._host.Controls.Add(this._tabWorkspace.Strip);
				}
			}
			this._tabWorkspace.Frame = show ? (Form)this._mdiClient.Parent : null;
			return this._tabWorkspace;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		internal void RaiseOnExecute(object sender, _DCommandBarsEvents_ExecuteEvent e)
		{
			if (this.Execute != null)
			{
				this.Execute(sender, e);
			}
		}

		internal void RaiseOnUpdateEvent(object sender, _DCommandBarsEvents_UpdateEvent e)
		{
			if (this.UpdateEvent != null)
			{
				this.UpdateEvent(sender, e);
			}
		}

		/// <summary>
		/// Moves the bars from the old parent to the new one.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (this._host != null)
			{
				this._host.ControlAdded -= this.OnHostControlAdded;
				this._host.Resize -= this.OnBarsResized;
				this._refreshTimer.Stop();
				foreach (Control strip in this.Strips())
				{
					this._host.Controls.Remove(strip);
				}
			}
			this._host = this.Parent;
			if (this._host != null)
			{
				foreach (Control strip in this.Strips())
				{
					this._host.Controls.Add(strip);
				}
				ArrangeHost();
				this._host.ControlAdded += this.OnHostControlAdded;
				this._host.Resize += this.OnBarsResized;
				this._refreshTimer.Start();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this._refreshTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private List<Control> Strips()
		{
			List<Control> strips = new List<Control>();
			strips.Add(this._menuBar.Strip);
			strips.Add(this._toolBarPanel);
			if (this._statusBar != null)
			{
				strips.Add(this._statusBar.Strip);
			}
			if (this._tabWorkspace != null)
			{
				strips.Add(this._tabWorkspace.Strip);
			}
			return strips;
		}

		private void OnHostControlAdded(object sender, ControlEventArgs e)
		{
			ArrangeHost();
		}

		/// <summary>
		/// Orders the parent's children so that the bars dock first, along its edges (the menu bar
		/// above the toolbars, the status bar along the bottom), then whatever else is docked there
		/// (such as panes), then the tab row, and a child that fills what is left comes last.
		/// </summary>
		private void ArrangeHost()
		{
			if (this._tabWorkspace != null)
			{
				this._tabWorkspace.Strip.BringToFront();
			}
			Control[] children = new Control[this._host.Controls.Count];
			this._host.Controls.CopyTo(children, 0);
			foreach (Control child in children)
			{
				if (child.Dock == DockStyle.Fill)
				{
					child.BringToFront();
				}
			}
			this._toolBarPanel.SendToBack();
			this._menuBar.Strip.SendToBack();
			if (this._statusBar != null)
			{
				this._statusBar.Strip.SendToBack();
			}
		}

		/// <summary>
		/// Puts the toolbars into the panel in row order, each row ending in a break.
		/// </summary>
		private void ArrangeToolBars()
		{
			int index = 0;
			foreach (List<CommandBar> row in this._toolBarRows)
			{
				foreach (CommandBar bar in row)
				{
					this._toolBarPanel.Controls.SetChildIndex(bar.Strip, index++);
					this._toolBarPanel.SetFlowBreak(bar.Strip, bar == row[row.Count - 1]);
				}
			}
		}

		/// <summary>
		/// Raises UpdateEvent for the controls of the menu bar and of each shown toolbar, while the
		/// parent is on screen, so that the application's enable, check and visible rules apply to them.
		/// </summary>
		private void OnRefresh(object sender, EventArgs e)
		{
			if (!this._menuBar.Strip.Visible)
			{
				return;
			}
			this._menuBar.UpdateControls();
			foreach (List<CommandBar> row in this._toolBarRows.ToArray())
			{
				foreach (CommandBar bar in row.ToArray())
				{
					if (bar.Visible)
					{
						bar.UpdateControls();
					}
				}
			}
		}

		private void OnBarsResized(object sender, EventArgs e)
		{
			if (this.ResizeEvent != null)
			{
				this.ResizeEvent(this, EventArgs.Empty);
			}
		}
	}
}
