using XtremeCommandBars;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Builds the controls of the command bars.
	/// </summary>
	internal static class Xtreme
	{
		/// <summary>
		/// Adds a control of the given type, id and caption at the end of controls; beginGroup puts
		/// a separator before it. A popup comes back as a CommandBarPopup, whose CommandBar takes
		/// its items.
		/// </summary>
		public static CommandBarControl AddButton(CommandBarControls controls, XTPControlType type, int id, string caption, bool beginGroup = false)
		{
			CommandBarControl control = controls.Add(type, id, caption, -1, false);
			control.BeginGroup = beginGroup;
			return control;
		}
	}
}
