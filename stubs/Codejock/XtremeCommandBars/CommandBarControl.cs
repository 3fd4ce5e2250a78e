// Stand-in for the controls of the Codejock CommandBars ActiveX control (XtremeCommandBars.CommandBarControl
// and CommandBarPopup): a button or popup on a command bar, shown by a ToolStrip item that follows its
// caption, state and group separator.
using System.Windows.Forms;

namespace XtremeCommandBars
{
	/// <summary>
	/// A button on a command bar. Clicking it raises Execute with it.
	/// </summary>
	public class CommandBarControl
	{
		private XTPControlType _type;
		private int _id;
		private ToolStripItem _item;
		private ToolStripSeparator _separator = new ToolStripSeparator();
		private bool _enabled = true;
		private bool _visible = true;
		private bool _checked;
		private bool _beginGroup;

		internal CommandBarControl(_DCommandBarsEvents events, XTPControlType type, int id, string caption, ToolStripItem item)
		{
			this._type = type;
			this._id = id;
			this._item = item;
			this._item.Text = caption;
			this._separator.Available = false;
			if (type != XTPControlType.xtpControlPopup)
			{
				this._item.Click += delegate { events.Execute(this); };
			}
		}

		internal XTPControlType Type
		{
			get { return this._type; }
		}

		internal ToolStripItem Item
		{
			get { return this._item; }
		}

		internal ToolStripSeparator Separator
		{
			get { return this._separator; }
		}

		/// <summary>
		/// The command id.
		/// </summary>
		public int Id
		{
			get { return this._id; }
		}

		/// <summary>
		/// The text shown; an ampersand marks the access key.
		/// </summary>
		public string Caption
		{
			get { return this._item.Text; }
			set { this._item.Text = value; }
		}

		/// <summary>
		/// Whether the control can be clicked. Like Visible and Checked, it touches the strip item only
		/// when it changes, as the application sets it over and over on every update.
		/// </summary>
		public bool Enabled
		{
			get { return this._enabled; }
			set
			{
				if (value != this._enabled)
				{
					this._enabled = value;
					this._item.Enabled = value;
				}
			}
		}

		/// <summary>
		/// Whether the control is shown; its group separator goes with it.
		/// </summary>
		public bool Visible
		{
			get { return this._visible; }
			set
			{
				if (value != this._visible)
				{
					this._visible = value;
					this._item.Available = value;
					this._separator.Available = value && this._beginGroup;
				}
			}
		}

		/// <summary>
		/// Whether the control shows a check mark (a pressed button on a toolbar).
		/// </summary>
		public bool Checked
		{
			get { return this._checked; }
			set
			{
				if (value != this._checked)
				{
					this._checked = value;
					if (this._item is ToolStripButton)
					{
						((ToolStripButton)this._item).Checked = value;
					}
					else
					{
						((ToolStripMenuItem)this._item).Checked = value;
					}
				}
			}
		}

		/// <summary>
		/// Whether a separator comes before the control.
		/// </summary>
		public bool BeginGroup
		{
			get { return this._beginGroup; }
			set
			{
				this._beginGroup = value;
				this._separator.Available = value && this._visible;
			}
		}
	}

	/// <summary>
	/// A control that opens a bar of its own. An Update is raised for each control of that bar as it
	/// opens.
	/// </summary>
	public class CommandBarPopup : CommandBarControl
	{
		private CommandBar _commandBar;

		internal CommandBarPopup(_DCommandBarsEvents events, int id, string caption)
			: base(events, XTPControlType.xtpControlPopup, id, caption, new ToolStripMenuItem())
		{
			ToolStripMenuItem item = (ToolStripMenuItem)this.Item;
			this._commandBar = new CommandBar(events, item.DropDown, XTPBarPosition.xtpBarPopup);
			item.DropDownOpening += delegate { this._commandBar.UpdateControls(); };
		}

		/// <summary>
		/// The bar the popup opens.
		/// </summary>
		public CommandBar CommandBar
		{
			get { return this._commandBar; }
		}
	}
}
