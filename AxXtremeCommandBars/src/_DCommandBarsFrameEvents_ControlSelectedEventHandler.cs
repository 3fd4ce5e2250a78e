/*
 * Handler signature for command bars frame ControlSelected events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ControlSelectedEventHandler(object sender, _DCommandBarsFrameEvents_ControlSelectedEvent e);
}
