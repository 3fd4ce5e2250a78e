/*
 * Handler signature for backstage button KeyUp events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_KeyUpEventHandler(object sender, _DBackstageButtonEvents_KeyUpEvent e);
}
