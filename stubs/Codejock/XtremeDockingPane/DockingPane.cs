// Stand-in for the Codejock DockingPane ActiveX type library (XtremeDockingPane): a pane is a WinForms panel
// docked at the side of its frame, with a caption; hidden, it folds to a narrow tab that opens it again.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeDockingPane
{
	/// <summary>
	/// The side of the frame a pane docks to.
	/// </summary>
	public enum DockingDirection
	{
		xtpPaneDockLeft
	}

	/// <summary>
	/// Look of the panes.
	/// </summary>
	public enum VisualTheme
	{
		xtpPaneThemeVisualStudio2010
	}

	/// <summary>
	/// Settings shared by every docking pane control.
	/// </summary>
	public class DockingPaneGlobalSettingsClass
	{
		private static string _license;

		/// <summary>
		/// The licence string the application gives; it is kept, not checked.
		/// </summary>
		public string License
		{
			get { return _license; }
			set { _license = value; }
		}
	}

	/// <summary>
	/// Options of the floating frames; the stand-in's panes do not float, so it keeps them only.
	/// </summary>
	public class DockingPaneOptions
	{
		public bool ThemedFloatingFrames { get; set; }
		public bool LunaColors { get; set; }
		public string FloatingFrameCaption { get; set; }
	}

	/// <summary>
	/// A docked pane. Its caption's button hides it to a narrow tab on the side; clicking the tab
	/// shows it again.
	/// </summary>
	public class Pane
	{
		private int _id;
		private int _handle;
		private int _width;
		private bool _hidden;
		private Panel _frame = new Panel();
		private Splitter _splitter = new Splitter();
		private Panel _caption = new Panel();
		private Label _title = new Label();
		private Panel _content = new Panel();
		private Button _tab = new Button();

		internal Pane(int id, int width)
		{
			this._id = id;
			this._width = width;
			this._frame.Dock = DockStyle.Left;
			this._frame.Width = width;
			this._splitter.Dock = DockStyle.Left;
			this._content.Dock = DockStyle.Fill;
			this._caption.Dock = DockStyle.Top;
			this._caption.Height = 20;
			this._caption.BackColor = SystemColors.ActiveCaption;
			this._title.Dock = DockStyle.Fill;
			this._title.ForeColor = SystemColors.ActiveCaptionText;
			this._title.TextAlign = ContentAlignment.MiddleLeft;
			Button hide = new Button();
			hide.Dock = DockStyle.Right;
			hide.Width = 20;
			hide.FlatStyle = FlatStyle.Flat;
			hide.Text = "<";
			hide.Click += delegate { this.Hidden = true; };
			this._caption.Controls.Add(this._title);
			this._caption.Controls.Add(hide);
			this._tab.Dock = DockStyle.Fill;
			this._tab.FlatStyle = FlatStyle.Flat;
			this._tab.Visible = false;
			this._tab.Click += delegate { this.Hidden = false; };
			this._tab.Paint += this.PaintTab;
			this._frame.Controls.Add(this._content);
			this._frame.Controls.Add(this._caption);
			this._frame.Controls.Add(this._tab);
		}

		/// <summary>
		/// The panel docked in the frame.
		/// </summary>
		internal Panel Frame
		{
			get { return this._frame; }
		}

		/// <summary>
		/// The splitter that resizes the pane.
		/// </summary>
		internal Splitter Splitter
		{
			get { return this._splitter; }
		}

		/// <summary>
		/// The pane's id.
		/// </summary>
		public int Id
		{
			get { return this._id; }
		}

		/// <summary>
		/// The caption.
		/// </summary>
		public string Title
		{
			get { return this._title.Text; }
			set
			{
				this._title.Text = value;
				this._tab.Invalidate();
			}
		}

		/// <summary>
		/// Whether the pane is folded to its tab.
		/// </summary>
		public bool Hidden
		{
			get { return this._hidden; }
			set
			{
				if (value && !this._hidden)
				{
					this._width = this._frame.Width;
				}
				this._hidden = value;
				this._content.Visible = !value;
				this._caption.Visible = !value;
				this._splitter.Visible = !value;
				this._tab.Visible = value;
				this._frame.Width = value ? 24 : this._width;
			}
		}

		/// <summary>
		/// Whether the pane is closed. The stand-in's panes have no close button, only a hide button,
		/// so a pane folded to its tab counts as closed.
		/// </summary>
		public bool Closed
		{
			get { return this._hidden; }
		}

		/// <summary>
		/// The window handle of the control the pane shows; setting it puts that control in the pane.
		/// </summary>
		public int Handle
		{
			get { return this._handle; }
			set
			{
				this._handle = value;
				Control control = Control.FromHandle(new IntPtr(value));
				control.Dock = DockStyle.Fill;
				this._content.Controls.Add(control);
			}
		}

		private void PaintTab(object sender, PaintEventArgs e)
		{
			// The caption runs down the folded tab.
			e.Graphics.TranslateTransform(this._tab.Width - 4, 4);
			e.Graphics.RotateTransform(90);
			e.Graphics.DrawString(this._title.Text, this._tab.Font, SystemBrushes.ControlText, 0, 0);
		}
	}
}
