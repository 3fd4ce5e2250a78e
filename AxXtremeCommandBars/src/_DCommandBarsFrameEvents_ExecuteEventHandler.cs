/*
 * Handler signature for command bars frame Execute events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ExecuteEventHandler(object sender, _DCommandBarsFrameEvents_ExecuteEvent e);
}
