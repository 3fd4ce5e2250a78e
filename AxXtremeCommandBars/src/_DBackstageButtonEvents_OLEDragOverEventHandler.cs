/*
 * Handler signature for backstage button OLEDragOver events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_OLEDragOverEventHandler(object sender, _DBackstageButtonEvents_OLEDragOverEvent e);
}
