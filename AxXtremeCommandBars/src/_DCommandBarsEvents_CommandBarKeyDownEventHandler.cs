/*
 * Handler signature for command bars CommandBarKeyDown events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_CommandBarKeyDownEventHandler(object sender, _DCommandBarsEvents_CommandBarKeyDownEvent e);
}
