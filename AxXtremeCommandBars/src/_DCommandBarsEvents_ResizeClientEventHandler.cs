/*
 * Handler signature for command bars ResizeClient events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_ResizeClientEventHandler(object sender, _DCommandBarsEvents_ResizeClientEvent e);
}
