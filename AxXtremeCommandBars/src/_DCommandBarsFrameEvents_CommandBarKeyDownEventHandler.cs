/*
 * Handler signature for command bars frame CommandBarKeyDown events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_CommandBarKeyDownEventHandler(object sender, _DCommandBarsFrameEvents_CommandBarKeyDownEvent e);
}
