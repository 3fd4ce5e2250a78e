// Stand-in for the status bar of the Codejock CommandBars ActiveX control (XtremeCommandBars.StatusBar):
// a WinForms StatusStrip whose pane 0 shows the idle text and whose other panes are indicators.
using System.Drawing;
using System.Windows.Forms;

namespace XtremeCommandBars
{
	/// <summary>
	/// The status bar at the bottom of the command bars' host.
	/// </summary>
	public class StatusBar
	{
		private StatusStrip _strip = new StatusStrip();
		private ToolStripStatusLabel _messagePane;
		private string _idleText = "";
		private bool _visible;

		internal StatusBar()
		{
			this._strip.Visible = false;
		}

		internal StatusStrip Strip
		{
			get { return this._strip; }
		}

		/// <summary>
		/// Whether the status bar is shown; it starts hidden.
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
		/// The text of pane 0.
		/// </summary>
		public string IdleText
		{
			get { return this._idleText; }
			set
			{
				this._idleText = value;
				if (this._messagePane != null)
				{
					this._messagePane.Text = value;
				}
			}
		}

		/// <summary>
		/// Adds a pane: id 0 is the message pane that stretches and shows the idle text, any other id
		/// an indicator pane.
		/// </summary>
		public void AddPane(int id)
		{
			ToolStripStatusLabel pane = new ToolStripStatusLabel();
			pane.Name = id.ToString();
			if (id == 0)
			{
				pane.Spring = true;
				pane.TextAlign = ContentAlignment.MiddleLeft;
				pane.Text = this._idleText;
				this._messagePane = pane;
			}
			else
			{
				pane.AutoSize = false;
				pane.Width = 100;
				pane.BorderSides = ToolStripStatusLabelBorderSides.Left;
			}
			this._strip.Items.Add(pane);
		}
	}
}
