/*
 * Handler signature for backstage button MouseDown events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_MouseDownEventHandler(object sender, _DBackstageButtonEvents_MouseDownEvent e);
}
