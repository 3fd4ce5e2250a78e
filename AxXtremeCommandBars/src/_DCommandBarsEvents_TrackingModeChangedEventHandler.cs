/*
 * Handler signature for command bars TrackingModeChanged events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_TrackingModeChangedEventHandler(object sender, _DCommandBarsEvents_TrackingModeChangedEvent e);
}
