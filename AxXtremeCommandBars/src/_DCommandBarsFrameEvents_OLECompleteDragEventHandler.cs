/*
 * Handler signature for command bars frame OLECompleteDrag events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_OLECompleteDragEventHandler(object sender, _DCommandBarsFrameEvents_OLECompleteDragEvent e);
}
