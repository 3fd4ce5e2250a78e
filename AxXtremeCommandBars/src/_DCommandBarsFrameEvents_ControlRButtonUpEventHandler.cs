/*
 * Handler signature for command bars frame ControlRButtonUp events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ControlRButtonUpEventHandler(object sender, _DCommandBarsFrameEvents_ControlRButtonUpEvent e);
}
