/*
 * Handler signature for backstage button MouseUp events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_MouseUpEventHandler(object sender, _DBackstageButtonEvents_MouseUpEvent e);
}
