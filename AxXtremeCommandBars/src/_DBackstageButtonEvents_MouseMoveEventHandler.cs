/*
 * Handler signature for backstage button MouseMove events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_MouseMoveEventHandler(object sender, _DBackstageButtonEvents_MouseMoveEvent e);
}
