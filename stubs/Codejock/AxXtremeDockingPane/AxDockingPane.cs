// Stand-in for the Codejock DockingPane ActiveX control wrapper (AxXtremeDockingPane.AxDockingPane): creates
// panes as panels docked in the form that holds it and asks the application for each pane's content
// (AttachPaneEvent). ActiveX cannot be hosted under Mono, so it derives from Control, not AxHost.
using System.ComponentModel;
using System.Windows.Forms;
using XtremeDockingPane;

namespace AxXtremeDockingPane
{
	/// <summary>
	/// Handler of the AttachPane event.
	/// </summary>
	public delegate void _DDockingPaneEvents_AttachPaneEventHandler(object sender, _DDockingPaneEvents_AttachPaneEvent e);

	/// <summary>
	/// Arguments of the AttachPane event: the pane whose content is asked for. The handler sets
	/// item.Handle to the window handle of the control the pane shows.
	/// </summary>
	public class _DDockingPaneEvents_AttachPaneEvent
	{
		public Pane item;

		public _DDockingPaneEvents_AttachPaneEvent(Pane item)
		{
			this.item = item;
		}
	}

	/// <summary>
	/// The docking pane manager. It draws nothing itself; its panes go into its parent.
	/// </summary>
	public class AxDockingPane : Control, ISupportInitialize
	{
		private AxHost.State _ocxState;
		private DockingPaneOptions _options = new DockingPaneOptions();

		public event _DDockingPaneEvents_AttachPaneEventHandler AttachPaneEvent;

		public AxDockingPane()
		{
			this.Visible = false;
		}

		/// <summary>
		/// The ActiveX control's saved state. It is kept; the stand-in reads nothing from it, as the
		/// application creates every pane itself.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return this._ocxState; }
			set { this._ocxState = value; }
		}

		/// <summary>
		/// Options of the panes.
		/// </summary>
		public DockingPaneOptions Options
		{
			get { return this._options; }
		}

		/// <summary>
		/// Look of the panes; the plain panels have one look.
		/// </summary>
		public VisualTheme VisualTheme { get; set; }

		/// <summary>
		/// Ties the panes to the frame's command bars, so that they sit inside the bars. The stand-in's
		/// command bars keep themselves outside everything else docked in the frame, so nothing more is
		/// needed.
		/// </summary>
		public void SetCommandBars(object commandBars)
		{
		}

		/// <summary>
		/// Creates a pane docked at the left of the parent, width pixels wide (height is for panes
		/// docked at the top or bottom), and raises AttachPaneEvent for its content at once, so the
		/// content exists from the start. neighbour is a pane to dock beside; the callers pass null.
		/// </summary>
		public Pane CreatePane(int id, int width, int height, DockingDirection direction, object neighbour)
		{
			Pane pane = new Pane(id, width);
			// The splitter goes in first so that it docks to the right of the pane.
			this.Parent.Controls.Add(pane.Splitter);
			this.Parent.Controls.Add(pane.Frame);
			if (this.AttachPaneEvent != null)
			{
				this.AttachPaneEvent(this, new _DDockingPaneEvents_AttachPaneEvent(pane));
			}
			return pane;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
