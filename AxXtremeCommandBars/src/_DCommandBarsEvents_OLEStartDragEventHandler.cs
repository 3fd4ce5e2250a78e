/*
 * Handler signature for command bars OLEStartDrag events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_OLEStartDragEventHandler(object sender, _DCommandBarsEvents_OLEStartDragEvent e);
}
