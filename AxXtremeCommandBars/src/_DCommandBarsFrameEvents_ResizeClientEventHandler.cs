/*
 * Handler signature for command bars frame ResizeClient events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ResizeClientEventHandler(object sender, _DCommandBarsFrameEvents_ResizeClientEvent e);
}
