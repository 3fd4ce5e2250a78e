/*
 * Handler signature for command bars OLECompleteDrag events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_OLECompleteDragEventHandler(object sender, _DCommandBarsEvents_OLECompleteDragEvent e);
}
