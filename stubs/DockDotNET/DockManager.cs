// Stand-in for DockDotNET's DockManager: the control that docks DockWindow forms, as tabs of its
// document area (DockStyle.Fill) or as panels along one of its sides (Left, Right, Top, Bottom),
// each side with a splitter. It keeps the list of docked documents. Nothing is dragged.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DockDotNET
{
	/// <summary>
	/// Docks forms into its area: documents as tabs, other windows as side panels.
	/// </summary>
	public class DockManager : DockContainer
	{
		private static List<DockPanel> _listDocument = new List<DockPanel>();
		private Dictionary<DockStyle, DockContainer> _sides = new Dictionary<DockStyle, DockContainer>();

		public DockManager(IContainer container)
		{
			container.Add(this);
			this.SplitterWidth = 4;
		}

		/// <summary>
		/// Whether windows are drawn while they are dragged (kept and not used: nothing is dragged).
		/// </summary>
		public static bool FastMoveDraw { get; set; }

		/// <summary>
		/// The panels of the documents docked by every manager, in the order they were docked.
		/// A document leaves the list when its form closes.
		/// </summary>
		public static List<DockPanel> ListDocument
		{
			get { return _listDocument; }
		}

		/// <summary>
		/// The width of the border where a dragged window docks (kept and not used).
		/// </summary>
		public int DockBorder { get; set; }

		/// <summary>
		/// Whether drawing is simplified while dragging (kept and not used).
		/// </summary>
		public bool FastDrawing { get; set; }

		/// <summary>
		/// The width of the splitter beside each side panel.
		/// </summary>
		public int SplitterWidth { get; set; }

		/// <summary>
		/// The drawing style; the stand-in draws every style alike.
		/// </summary>
		public DockVisualStyle VisualStyle { get; set; }

		/// <summary>
		/// Docks a <see cref="DockWindow"/> form given by its DockStyle value.
		/// </summary>
		public void DockWindow(object window, int dockStyle)
		{
			this.DockWindow(window, (DockStyle)dockStyle);
		}

		/// <summary>
		/// Docks a <see cref="DockWindow"/> form: Left, Right, Top and Bottom dock it as a panel
		/// along that side, any other style as a document tab. The window becomes the active tab
		/// of its container; a window docked elsewhere before is moved.
		/// </summary>
		public void DockWindow(object window, DockStyle dockStyle)
		{
			DockWindow form = (DockWindow)window;
			if (form.Panel == null)
			{
				form.Manager = this;
				form.Panel = new DockPanel(form);
				form.FormClosed += delegate { this.Undock(form); };
				form.Disposed += delegate
				{
					this.Undock(form);
					if (!form.Panel.IsDisposed && !form.Panel.Disposing)
					{
						form.Panel.Dispose();
					}
				};
			}

			DockContainer host = this;
			if (dockStyle == DockStyle.Left || dockStyle == DockStyle.Right || dockStyle == DockStyle.Top || dockStyle == DockStyle.Bottom)
			{
				host = this.Side(dockStyle, form);
			}

			if (form.HostContainer != null && form.HostContainer != host)
			{
				form.HostContainer.RemovePanel(form.Panel);
			}
			form.Docked(host, dockStyle);
			form.Show();
			if (host.Holds(form.Panel))
			{
				host.SetActivePanel = form.Panel;
			}
			else
			{
				host.AddPanel(form.Panel);
			}
			if (host == this && !_listDocument.Contains(form.Panel))
			{
				_listDocument.Add(form.Panel);
			}
		}

		/// <summary>
		/// The container along one side, made the first time a window docks there, as wide (or as
		/// high) as that window.
		/// </summary>
		private DockContainer Side(DockStyle dockStyle, DockWindow form)
		{
			DockContainer side;
			if (this._sides.TryGetValue(dockStyle, out side))
			{
				return side;
			}

			side = new DockContainer();
			side.DockType = DockContainerType.Docked;
			side.ShowIcons = this.ShowIcons;
			side.Dock = dockStyle;
			side.Splitter = new Splitter();
			side.Splitter.Dock = dockStyle;
			if (dockStyle == DockStyle.Left || dockStyle == DockStyle.Right)
			{
				side.Width = form.Width;
				side.Splitter.Width = this.SplitterWidth;
			}
			else
			{
				side.Height = form.Height;
				side.Splitter.Height = this.SplitterWidth;
			}
			// Added last, the side is laid out before the splitter, the tab row and the document area.
			this.Controls.Add(side.Splitter);
			this.Controls.Add(side);
			this._sides.Add(dockStyle, side);
			return side;
		}

		/// <summary>
		/// Takes a closed window out of its container and out of the document list.
		/// </summary>
		private void Undock(DockWindow form)
		{
			_listDocument.Remove(form.Panel);
			if (form.HostContainer != null)
			{
				form.HostContainer.RemovePanel(form.Panel);
			}
		}
	}
}
