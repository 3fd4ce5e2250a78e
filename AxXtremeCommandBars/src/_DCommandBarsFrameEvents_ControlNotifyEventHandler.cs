/*
 * Handler signature for command bars frame ControlNotify events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_ControlNotifyEventHandler(object sender, _DCommandBarsFrameEvents_ControlNotifyEvent e);
}
