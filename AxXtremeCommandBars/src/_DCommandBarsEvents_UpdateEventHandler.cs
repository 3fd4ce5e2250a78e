/*
 * Handler signature for command bars Update events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_UpdateEventHandler(object sender, _DCommandBarsEvents_UpdateEvent e);
}
