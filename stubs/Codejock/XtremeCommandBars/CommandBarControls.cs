// Stand-in for the control collection of the Codejock CommandBars ActiveX control
// (XtremeCommandBars.CommandBarControls): adds controls to a bar and to the strip that shows it.
using System.Collections.Generic;
using System.Windows.Forms;

namespace XtremeCommandBars
{
	/// <summary>
	/// The controls of one command bar, counted from 1.
	/// </summary>
	public class CommandBarControls
	{
		private CommandBar _bar;
		private List<CommandBarControl> _list = new List<CommandBarControl>();

		internal CommandBarControls(CommandBar bar)
		{
			this._bar = bar;
		}

		internal List<CommandBarControl> List
		{
			get { return this._list; }
		}

		/// <summary>
		/// The control at index, counted from 1.
		/// </summary>
		public CommandBarControl this[int index]
		{
			get { return this._list[index - 1]; }
		}

		/// <summary>
		/// Adds a button or a popup with the given id and caption before the control at before
		/// (counted from 1; -1 adds it last). A popup is a CommandBarPopup with a bar of its own. On a
		/// toolbar a button is a ToolStripButton, on a menu bar or in a menu a ToolStripMenuItem.
		/// Nothing is saved, so every control is temporary whatever temporary says.
		/// </summary>
		public CommandBarControl Add(XTPControlType type, int id, string caption, int before = -1, bool temporary = false)
		{
			CommandBarControl control;
			if (type == XTPControlType.xtpControlPopup)
			{
				control = new CommandBarPopup(this._bar.Events, id, caption);
			}
			else if (this._bar.Strip is MenuStrip || this._bar.Strip is ToolStripDropDown)
			{
				control = new CommandBarControl(this._bar.Events, type, id, caption, new ToolStripMenuItem());
			}
			else
			{
				control = new CommandBarControl(this._bar.Events, type, id, caption, new ToolStripButton());
			}
			int index = before < 1 || before > this._list.Count ? this._list.Count : before - 1;
			this._list.Insert(index, control);
			// Each control owns two strip items, the separator that shows when it begins a group and
			// its own item.
			this._bar.Strip.Items.Insert(2 * index, control.Separator);
			this._bar.Strip.Items.Insert(2 * index + 1, control.Item);
			return control;
		}
	}
}
