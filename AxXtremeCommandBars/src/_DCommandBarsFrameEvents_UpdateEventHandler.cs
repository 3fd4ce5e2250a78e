/*
 * Handler signature for command bars frame Update events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_UpdateEventHandler(object sender, _DCommandBarsFrameEvents_UpdateEvent e);
}
