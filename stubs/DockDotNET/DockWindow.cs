// Stand-in for DockDotNET's DockWindow: a form that a DockManager docks as a child window, as a
// document tab or as a side panel, and that can be hidden and shown again where it was docked.
using System;
using System.Windows.Forms;

namespace DockDotNET
{
	/// <summary>
	/// A form docked by a <see cref="DockManager"/>.
	/// </summary>
	public class DockWindow : Form
	{
		private bool _isVisible;
		private DockStyle _dockState;
		private DockContainer _hostContainer;

		/// <summary>
		/// The manager that docked this window, and the panel that holds it; null until docked.
		/// </summary>
		internal DockManager Manager;
		internal DockPanel Panel;

		/// <summary>
		/// Whether the window may be dragged into a dock position. The stand-in docks only where
		/// the code says, so this is kept and not used.
		/// </summary>
		public bool AllowDock { get; set; }

		/// <summary>
		/// Whether the window may be dragged out of its dock position (kept and not used).
		/// </summary>
		public bool AllowUnDock { get; set; }

		/// <summary>
		/// The kind of window: a document, a docked panel or a dockable one.
		/// </summary>
		public DockContainerType DockType { get; set; }

		/// <summary>
		/// Whether closing the window only hides it.
		/// </summary>
		public bool HideOnClose { get; set; }

		/// <summary>
		/// Where the window was last docked.
		/// </summary>
		public DockStyle DockState
		{
			get { return this._dockState; }
		}

		/// <summary>
		/// The container whose tab the window is.
		/// </summary>
		public DockContainer HostContainer
		{
			get { return this._hostContainer; }
		}

		/// <summary>
		/// Whether the window is shown in its container. Hiding takes its tab away; showing docks
		/// it again where it was. Before the window is docked the value is only kept.
		/// </summary>
		public bool IsVisible
		{
			get { return this._isVisible; }
			set
			{
				if (value == this._isVisible)
				{
					return;
				}
				this._isVisible = value;
				if (this.Manager == null)
				{
					return;
				}
				if (value)
				{
					this.Manager.DockWindow(this, this._dockState);
				}
				else
				{
					this._hostContainer.RemovePanel(this.Panel);
				}
			}
		}

		/// <summary>
		/// Records where the window is now docked.
		/// </summary>
		internal void Docked(DockContainer hostContainer, DockStyle dockState)
		{
			this._hostContainer = hostContainer;
			this._dockState = dockState;
			this._isVisible = true;
		}

		internal void RaiseActivated()
		{
			this.OnActivated(EventArgs.Empty);
		}

		internal void RaiseDeactivate()
		{
			this.OnDeactivate(EventArgs.Empty);
		}

		/// <summary>
		/// A docked window with HideOnClose is hidden instead of closed when the user closes it.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && this.HideOnClose && this.Manager != null && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.IsVisible = false;
			}
		}
	}
}
