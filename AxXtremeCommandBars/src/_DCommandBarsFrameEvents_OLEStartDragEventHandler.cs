/*
 * Handler signature for command bars frame OLEStartDrag events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_OLEStartDragEventHandler(object sender, _DCommandBarsFrameEvents_OLEStartDragEvent e);
}
