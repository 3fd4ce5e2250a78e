/*
 * Handler signature for command bars ControlRButtonUp events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_ControlRButtonUpEventHandler(object sender, _DCommandBarsEvents_ControlRButtonUpEvent e);
}
