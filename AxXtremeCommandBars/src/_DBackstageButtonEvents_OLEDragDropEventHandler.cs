/*
 * Handler signature for backstage button OLEDragDrop events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_OLEDragDropEventHandler(object sender, _DBackstageButtonEvents_OLEDragDropEvent e);
}
