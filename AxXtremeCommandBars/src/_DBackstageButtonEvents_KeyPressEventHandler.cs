/*
 * Handler signature for backstage button KeyPress events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DBackstageButtonEvents_KeyPressEventHandler(object sender, _DBackstageButtonEvents_KeyPressEvent e);
}
