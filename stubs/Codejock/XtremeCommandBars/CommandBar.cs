// Stand-in for the command bar of the Codejock CommandBars ActiveX control (XtremeCommandBars.CommandBar):
// a menu bar, toolbar or popup menu drawn by a WinForms ToolStrip (a MenuStrip, a ToolStrip or a drop-down).
using System.Drawing;
using System.Windows.Forms;

namespace XtremeCommandBars
{
	/// <summary>
	/// A menu bar, toolbar or popup menu and the controls on it.
	/// </summary>
	public class CommandBar
	{
		private ToolStrip _strip;
		private XTPBarPosition _position;
		private CommandBarControls _controls;
		private _DCommandBarsEvents _events;
		private XTPCommandBarStyle _style;
		private bool _visible = true;

		internal CommandBar(_DCommandBarsEvents events, ToolStrip strip, XTPBarPosition position)
		{
			this._events = events;
			this._strip = strip;
			this._position = position;
			this._controls = new CommandBarControls(this);
			this._style = strip.GripStyle == ToolStripGripStyle.Visible ? XTPCommandBarStyle.xtpToolBarGripper : XTPCommandBarStyle.xtpToolBarNoStyle;
		}

		/// <summary>
		/// The strip that shows this bar.
		/// </summary>
		internal ToolStrip Strip
		{
			get { return this._strip; }
		}

		/// <summary>
		/// Where the clicks and updates of this bar's controls go.
		/// </summary>
		internal _DCommandBarsEvents Events
		{
			get { return this._events; }
		}

		/// <summary>
		/// Id of the bar, chosen by the application.
		/// </summary>
		public int BarID { get; set; }

		/// <summary>
		/// The controls on the bar.
		/// </summary>
		public CommandBarControls Controls
		{
			get { return this._controls; }
		}

		/// <summary>
		/// Where the bar is docked.
		/// </summary>
		public XTPBarPosition Position
		{
			get { return this._position; }
		}

		/// <summary>
		/// Whether the bar is shown.
		/// </summary>
		public bool Visible
		{
			get { return this._visible; }
			set
			{
				this._visible = value;
				this._strip.Visible = value;
			}
		}

		/// <summary>
		/// The bar's rectangle on the screen.
		/// </summary>
		public void GetWindowRect(out int left, out int top, out int right, out int bottom)
		{
			Rectangle bounds = this._strip.RectangleToScreen(this._strip.ClientRectangle);
			left = bounds.Left;
			top = bounds.Top;
			right = bounds.Right;
			bottom = bounds.Bottom;
		}

		/// <summary>
		/// The control of this bar with the given type and id, or null. Every caller passes null for
		/// visible and recursive, so hidden controls count and the bars of popups are not searched.
		/// </summary>
		public CommandBarControl FindControl(XTPControlType type, int id, object visible, object recursive)
		{
			foreach (CommandBarControl control in this._controls.List)
			{
				if (control.Type == type && control.Id == id)
				{
					return control;
				}
			}
			return null;
		}

		/// <summary>
		/// Lets the bar dock; with xtpFlagStretched it spans its host. Only the menu bar is given it,
		/// and the menu strip always spans its host, so there is nothing to change.
		/// </summary>
		public void EnableDocking(XTPToolBarFlags flags)
		{
		}

		/// <summary>
		/// Takes the styles in remove off the bar and puts those in add on; the gripper is the one
		/// the strip can show.
		/// </summary>
		public void ModifyStyle(XTPCommandBarStyle remove, XTPCommandBarStyle add)
		{
			this._style = (this._style & ~remove) | add;
			this._strip.GripStyle = (this._style & XTPCommandBarStyle.xtpToolBarGripper) != 0 ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
		}

		/// <summary>
		/// Shows a popup bar at the screen point x, y (the mouse position when they are not given),
		/// after an Update for each of its controls. A click on a control raises Execute. flags (how
		/// the popup aligns) is not used: the menu opens with its corner at the point.
		/// </summary>
		public void ShowPopup(object flags = null, object x = null, object y = null)
		{
			Point point = Cursor.Position;
			if (x != null && y != null)
			{
				point = new Point(System.Convert.ToInt32(x), System.Convert.ToInt32(y));
			}
			UpdateControls();
			((ToolStripDropDown)this._strip).Show(point);
		}

		/// <summary>
		/// Raises Update for each control, so that the application sets its state before it is shown.
		/// </summary>
		internal void UpdateControls()
		{
			foreach (CommandBarControl control in this._controls.List.ToArray())
			{
				this._events.Update(control);
			}
		}
	}
}
