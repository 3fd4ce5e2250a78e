/*
 * Handler signature for backstage button KeyDown events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_KeyDownEventHandler(object sender, _DBackstageButtonEvents_KeyDownEvent e);
}
