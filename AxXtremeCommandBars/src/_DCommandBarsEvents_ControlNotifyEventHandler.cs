/*
 * Handler signature for command bars ControlNotify events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_ControlNotifyEventHandler(object sender, _DCommandBarsEvents_ControlNotifyEvent e);
}
