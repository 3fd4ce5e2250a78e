/*
 * Handler signature for command bars ControlSelected events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_ControlSelectedEventHandler(object sender, _DCommandBarsEvents_ControlSelectedEvent e);
}
